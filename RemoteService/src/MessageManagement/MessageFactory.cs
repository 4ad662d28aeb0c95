/*
 * Builds request and response messages, each wrapped in a Message carrying a sender ID and a
 * transaction ID. It turns a Message into a sendable string by serializing it to JSON with
 * Newtonsoft.Json and passing that JSON to a Packetizer. Transaction numbers come from a counter
 * guarded by a critical section, so concurrent callers each receive a distinct number until the
 * counter wraps. Callers generate a message first, then call GenerateMessageWithHeaders to get the
 * framed string.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;

using MiriVia.Room;
using MiriVia.Connection_Manager;
using Newtonsoft.Json;

namespace MiriVia.MessageManagement
{
    class MessageFactory
    {
        #region Variables

        /// <summary>
        /// Holds the last number handed out; it starts at 0, so the first value returned is 1.
        /// </summary>
        long _InternalTransactionNumber;

        private Packetizer _Packetizer = new Packetizer();

        private CCriticalSection _TransactionNumberLock = new CCriticalSection();

        #endregion

        #region Constructor

        internal MessageFactory()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each read advances the counter, so reading the property twice uses up two numbers.
        /// Example: from 999999 the increment gives 1000000, which exceeds the limit and resets to
        /// 1, so values stay in 1..999999 and 0 is never returned.
        /// </summary>
        internal long NextTransactionNumber
        {
            get
            {
                try
                {
                    _TransactionNumberLock.Enter();

                    _InternalTransactionNumber = _InternalTransactionNumber + 1;
                    if (_InternalTransactionNumber > 999999)
                        _InternalTransactionNumber = 1;

                    return _InternalTransactionNumber;
                }
                finally
                {
                    _TransactionNumberLock.Leave();
                }
            }
        }

        #endregion

        #region Methods

        internal Message GenerateRequestMessage(string requestedAction, Dictionary<string, object> parameters, string senderID, long transactionId)
        {
            Request request = new Request { Action = requestedAction, Params = parameters };

            // The Request built above becomes the Data of the Message, and the caller supplies the
            // transaction ID instead of drawing it from NextTransactionNumber.
            Message message = new Message { Type = MessageTypes.Request, SenderId = senderID, Data = request, TransactionId = transactionId };

            return message;
        }

        internal Message GenerateResponseMessage(string action, ResponseResultCode resultCode, object data, long transactionID, string senderID)
        {
            ResponseResult result = new ResponseResult { ResultCode = resultCode, Data = data };

            Response response = new Response { Action = action, Result = result };
            
            Message message = new Message { Type = MessageTypes.Response, SenderId = senderID, Data = response, TransactionId = transactionID };

            return message;
        }

        internal string GenerateMessageWithHeaders(Message message)
        {
            try
            {
                string serializedData = JsonConvert.SerializeObject(message);

                string packetizedString = _Packetizer.CreateMessage(serializedData);

                return packetizedString;
            }
            catch (Exception e)
            {
                ErrorLog.Error("Remote Service: MessageFactory.GenerateMessageWithHeaders encountered an exception during serialization \r\n" + e.ToString());
                // On a serialization or packetizing failure the error is logged and an empty
                // string is returned, so no exception reaches the caller.
                return "";
            }
        }

        #endregion
    }
}
