using SyreVan.Logging;
using SyreVan.Services;

namespace SyreVan.Deployment.Client.Model
{
    public static class Logger
    {
        /// <summary>The logger registered in the global service container.</summary>
        public static ILogger Instance => ServiceContainer.GlobalInstance.GetService<ILogger>();
    }
}
