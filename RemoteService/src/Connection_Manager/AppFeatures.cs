/*
 * Holds the application version that session requests send under "appFeatures".
 */
namespace MiriVia.Connection_Manager
{
    public class AppFeatures
    {
        public string AppVersion = "1.0.0.0";
    }
}
