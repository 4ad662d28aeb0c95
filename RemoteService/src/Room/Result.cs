/*
 * Pairs a response result code with an untyped data payload.
 */
using MiriVia.MessageManagement;

namespace MiriVia.Room
{
    public class Result
    {
        internal ResponseResultCode ResultCode;
        public object Data;
    }

}
