/*
 * Holds a message's type, data payload, transaction ID and sender ID.
 */
using Newtonsoft.Json.Linq;

namespace MiriVia.MessageManagement
{
    public class Message
    {
        public string Type;
        public object Data;
        public long TransactionId;
        public string SenderId;
    }
}
