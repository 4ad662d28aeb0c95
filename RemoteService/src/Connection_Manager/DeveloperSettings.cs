/*
 * Options parsed from the developer JSON file: a connection URL, console prints and logging.
 */
namespace MiriVia.Connection_Manager
{
    public class DeveloperSettings
    {
        public ConnectionManager.Url ConnectionURL;
        public bool EnableConsolePrints;
        public bool EnableLogging;
    }
}
