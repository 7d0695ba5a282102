using System;
using System.Collections.Generic;

namespace SyreVan.Services
{
    /// <summary>
    /// Holds one service object per type, registered at start-up and looked up by the code that
    /// needs it.
    /// </summary>
    public class ServiceContainer
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static ServiceContainer GlobalInstance { get; } = new ServiceContainer();

        public void AddService<T>(T service)
        {
            lock (_services)
                _services[typeof(T)] = service;
        }

        public T GetService<T>()
        {
            lock (_services)
                return _services.TryGetValue(typeof(T), out var service) ? (T)service : default(T);
        }
    }
}
