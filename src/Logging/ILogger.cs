/*
 * Logging at three levels, where InfoFormat runs string.Format before logging.
 */
namespace SyreVan.Logging
{
    public interface ILogger
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void InfoFormat(string format, params object[] args);
    }
}
