/*
 * Carries one typed value with an event, read through Data.
 */
using System;

namespace SyreVan.Deployment.Client.Model.Utils
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
