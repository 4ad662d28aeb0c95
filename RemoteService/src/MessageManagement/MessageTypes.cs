/*
 * String constants naming the request and response message types.
 */
namespace MiriVia.MessageManagement
{
    public static class MessageTypes
    {
        public static string Request = "request";
        public static string Response = "response";
    }
}
