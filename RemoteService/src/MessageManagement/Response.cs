/*
 * A response: an action name plus a result holding a ResponseResultCode and its data.
 */
namespace MiriVia.MessageManagement
{
    public class Response
    {
        public string Action;
        public ResponseResult Result;
    }

    public class ResponseResult
    {
        public ResponseResultCode ResultCode;
        public object Data;
    }
}
