/*
 * Moves framed JSON messages between this processor and the remote side. Enqueue stores incoming
 * byte chunks as strings, and ProcessQueue drains them. GetMessage rebuilds whole frames from
 * split or merged chunks, resynchronizing on the "cZ" marker when a header is bad. ProcessMessage
 * then hands requests to AlexaRoomManager and responses to callbacks stored by transaction ID. An
 * outgoing request registers its callback and a one-shot timer before it is sent, so a registered
 * callback is later called with the matching response or with a TimedOutLocal result. The sender
 * ID is the MAC address of Ethernet adapter 0, read lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiriVia.Connection_Manager;
using MiriVia.Message_Management.Extensions;
using Crestron.SimplSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MiriVia.Room;

namespace MiriVia.MessageManagement
{
    static class MessageManager
    {
        #region FIELDS AND PROPERTIES
        /// <summary>
        /// When true, each received request or response is printed to the console with a timestamp.
        /// </summary>
        static internal bool EnableRxPrints = false;

        static Packetizer _Packetizer = new Packetizer();
        static MessageFactory _MessageFactory = new MessageFactory();
        #region SenderID
        private static string _SenderID;

        static internal string SenderID
        {
            // Reading the ID while none is cached queries the MAC address, which may raise
            // IDChanged.
            get { if (String.IsNullOrEmpty(_SenderID)) UpdateSenderID(); return _SenderID; }

            private set
            {
                _SenderID = value;
            }
        }
        #endregion

        #region CallbackExpiration
        private static int _CallbackDictionaryExpirationTimeMS = 30000; //Milliseconds
        /// <summary>
        /// Requests trigger a sweep of stale callbacks at most once per this interval.
        /// </summary>
        private static TimeSpan _CallbackDictionaryMaintenanceIntervalTimeSpan = new TimeSpan(0, 5, 0); // Min
        /// <summary>
        /// Derived by integer division: 30000 ms / 1000 = 30, giving 30 seconds; any sub-second
        /// part of the millisecond value is dropped.
        /// </summary>
        private static TimeSpan _CallbackDictionaryItemExpirationTimeSpan = new TimeSpan(0, 0, _CallbackDictionaryExpirationTimeMS/1000); // Sec
        private static Dictionary<long, CTimer> _CallbackDictionaryExpirationTimers = new
            Dictionary<long, CTimer>(); //One timer set with a duration equal to _CallbackDictionaryExpirationTimeMS for each callback object in _CallbackDictionary
        #endregion

        #region MessageQueue
        private static CCriticalSection _MessageQueueLock = new CCriticalSection();
        /// <summary>
        /// Raw received chunks in arrival order. A chunk may hold part of a frame, one frame or
        /// several, and GetMessage rewrites the head nodes to rebuild frame boundaries.
        /// </summary>
        private static LinkedList<String> _MessageQueue = new LinkedList<string>();
        #endregion

        #region Callbackdictionary
        static CCriticalSection _CallbackDictionaryLock = new CCriticalSection();
        private static Dictionary<long, CallbackObject> _CallbackDictionary = new Dictionary<long, CallbackObject>();
        /// <summary>
        /// Starts at DateTime.MinValue, so the first request with a callback runs a sweep.
        /// </summary>
        private static DateTime _LastCallbackDictionaryMaintenanceTime = new DateTime();
        #endregion
        #endregion
        #region EVENT HANDLING
        static event Action<string> _IDChanged;
        #endregion

        #region PUBLIC METHODS
        static CCriticalSection IDChangedLock = new CCriticalSection();
        static internal event Action<string> IDChanged
        {
            add
            {
                try
                {
                    IDChangedLock.Enter();
                    _IDChanged += value;
                }
                finally
                {
                    IDChangedLock.Leave();
                }
            }
            remove
            {
                try
                {
                    IDChangedLock.Enter();
                    _IDChanged -= value;
                }
                finally
                {
                    IDChangedLock.Leave();
                }
            }
        }

        /// <summary>
        /// Builds and sends a request. When a callback is given, it is stored under the message's
        /// transaction ID before sending, so a quick response can find it. Returns false for an
        /// empty action or when no MAC address is available; otherwise returns the result of
        /// ConnectionManager.Send.
        /// </summary>
        static internal bool GenerateRequest(string requestedAction, Dictionary<string, object> parameters, ResponseCallback callback, long transactionID)
        {
            if (string.IsNullOrEmpty(requestedAction)) return false;

            // The SenderID getter already tries UpdateSenderID once when the ID is empty; this
            // retries and reports failure.
            if (string.IsNullOrEmpty(SenderID))
            {
                if (!UpdateSenderID())
                {
                    ErrorLog.Notice("MiriVia: MessageManager.GenerateRequest was unable to obtain a valid MAC address");
                    return false;
                }
            }
            var message = _MessageFactory.GenerateRequestMessage(requestedAction, parameters, SenderID, transactionID);
            if (callback != null) //No need to add to callback dictionary if there's no need for a callback
            {
                try
                {
                    _CallbackDictionaryLock.Enter();
                    if (_LastCallbackDictionaryMaintenanceTime < DateTime.Now - _CallbackDictionaryMaintenanceIntervalTimeSpan)
                    {
                        PerformCallbackMaintenance(null);
                    }
                    // Reusing a transaction ID replaces the earlier callback, and the earlier
                    // timer is stopped below so it cannot time out the new entry.
                    _CallbackDictionary[message.TransactionId] = new CallbackObject(callback, requestedAction);
                    CTimer existingTimer;
                    if (_CallbackDictionaryExpirationTimers.TryGetValue(message.TransactionId, out existingTimer))
                    {
                        existingTimer.Stop();
                        existingTimer.Dispose();
                    }
                    // One-shot 30 s timer carrying the transaction ID as its state;
                    // ProcessResponse stops it when the reply arrives.
                    _CallbackDictionaryExpirationTimers[message.TransactionId] = new CTimer(ExpiredMessageHandler, message.TransactionId, _CallbackDictionaryExpirationTimeMS);

                }
                finally
                {
                    _CallbackDictionaryLock.Leave();
                }
            }

            // The callback stays registered even if Send fails, and then ends as a local timeout.
            return ConnectionManager.Send(_MessageFactory.GenerateMessageWithHeaders(message));
        }

        /// <summary>
        /// Builds, logs and sends a response; returns false for an empty action or when no MAC
        /// address is available.
        /// </summary>
        static internal bool GenerateResponse(string action, ResponseResultCode resultCode, object data, long transactionID)
        {
            if (string.IsNullOrEmpty(action)) return false;

            if (string.IsNullOrEmpty(SenderID))
            {
                if (!UpdateSenderID())
                {
                    ErrorLog.Notice("MiriVia: MessageManager.GenerateResponse was unable to obtain a valid MAC address");
                    return false;
                }
            }

            var message = _MessageFactory.GenerateResponseMessage(action, resultCode, data, transactionID, SenderID);
            string messageString = _MessageFactory.GenerateMessageWithHeaders(message);
            // Logs the framed string without its first 8 characters.
            ConnectionManager.WriteToLog("MessageManager", "Sending response: " + messageString.Substring(8));
            return ConnectionManager.Send(messageString);

        }

        /// <summary>
        /// Latin-1 maps each byte to exactly one character, so string lengths equal byte counts and
        /// can be compared with the lengths read from frame headers. Empty chunks are ignored.
        /// </summary>
        static internal void Enqueue(byte[] data)
        {

            if (data.Length == 0) return;

            string strVal;

            try
            {
                _MessageQueueLock.Enter();
                strVal = System.Text.Encoding.Latin1.GetString(data, 0, data.Length);
                _MessageQueue.AddLast(strVal);
            }
            finally
            {
                _MessageQueueLock.Leave();
            }


            // Processing runs on the calling thread right after the chunk is queued.
            ProcessQueue();

        }

        /// <summary>
        /// TryEnter lets only one thread drain at a time. A thread that finds the lock held returns
        /// at once, and its chunk is left for the draining thread or a later call.
        /// </summary>
        static internal void ProcessQueue()
        {
            bool entered = false;
            try
            {
                entered = _MessageQueueLock.TryEnter();
                if (entered)
                {
                    while (_MessageQueue.Count > 0)
                    {
                        string messageString = GetMessage();
                        // An empty result means the head frame is still incomplete or the queue
                        // was cleared; draining stops and the partial data waits for the next
                        // chunk.
                        if (string.IsNullOrEmpty(messageString)) return;
                        // A deserialization exception ends this drain and is logged below;
                        // GetMessage has already removed the frame.
                        Message message = JsonConvert.DeserializeObject<Message>(messageString);
                        ProcessMessage(message);
                    }
                }
            }
            catch (Exception e)
            {
                ErrorLog.Notice("MiriVia: MessageManager.ProcessQueue encountered an exception:\r\n" + e.ToString());
            }
            finally
            {
                if (entered) _MessageQueueLock.Leave();
            }
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Returns one complete frame's payload and removes it from the queue, or returns an empty
        /// string when no full frame is available yet. It is called from ProcessQueue, whose thread
        /// already holds the queue lock.
        /// </summary>
        static string GetMessage()
        {
            try
            {
                _MessageQueueLock.Enter();
                string messageString = _MessageQueue.First();
                if (!_Packetizer.ValidateHeader(messageString))
                {
                    // SynchronizeQueue discards data before the next "cZ" marker; if no marker
                    // remains, everything queued is dropped.
                    if (!SynchronizeQueue())
                    {//We probably won't recover... Client lost hope and nuked its queue
                        _MessageQueue.Clear();
                        return "";
                    }
                    if (_MessageQueue.Count > 0)
                        messageString = _MessageQueue.First();
                }

                // The header's length is compared with the whole string, header included.
                long expectedLength = _Packetizer.GetLength(messageString);
                if (messageString.Length < expectedLength)
                {
                    // Merges the head with the next chunk until it is long enough. Example: with
                    // an expected length of 100, chunks of 60 and 50 become one 110-character
                    // head, which the split below cuts to 100 with a 10-character remainder.
                    while (messageString.Length < expectedLength && _MessageQueue.Count > 1)
                    {
                        messageString += _MessageQueue.First.Next.Value;
                        _MessageQueue.RemoveFirst();
                        _MessageQueue.RemoveFirst();
                        _MessageQueue.AddFirst(messageString);
                    }
                    // Still short with no more chunks: the merged prefix stays at the head for the
                    // next call.
                    if (messageString.Length < expectedLength)
                        return "";

                }
                // Surplus belongs to the next frame. The head is replaced by the frame followed by
                // the remainder, so after the RemoveFirst below the remainder becomes the new
                // head.
                if (messageString.Length > expectedLength)
                {
                    string remainder = messageString.Substring((int)expectedLength);
                    messageString = messageString.Remove((int)expectedLength, messageString.Length - (int)expectedLength);
                    _MessageQueue.RemoveFirst();
                    _MessageQueue.AddFirst(remainder);
                    _MessageQueue.AddFirst(messageString);
                }
                _MessageQueue.RemoveFirst();
                // ExtractMessage strips the framing, leaving the JSON text.
                messageString = _Packetizer.ExtractMessage(messageString);
                return messageString;
            }
            finally
            {
                _MessageQueueLock.Leave();
            }
        }

        /// <summary>
        /// Makes the head chunk start at a "cZ" marker: chunks without the marker are dropped
        /// whole, then the first chunk holding it is trimmed to start there. Returns true if the
        /// head already had a valid header or was trimmed, and false if the queue empties.
        /// </summary>
        static bool SynchronizeQueue()
        {
            try
            {
                _MessageQueueLock.Enter();
                if (_MessageQueue.Count == 0) return false;

                string nextMessage = _MessageQueue.First();

                if (_Packetizer.ValidateHeader(nextMessage)) return true;

                while (!nextMessage.Contains("cZ") && _MessageQueue.Count > 0)
                {
                    _MessageQueue.RemoveFirst();
                    if (_MessageQueue.Count > 0)
                        nextMessage = _MessageQueue.First();
                }
                if (_MessageQueue.Count == 0) return false;
                if (nextMessage.Contains("cZ"))
                {
                    int headerIndex = nextMessage.IndexOf("cZ");
                    nextMessage = nextMessage.Substring(headerIndex, nextMessage.Length - headerIndex);
                    _MessageQueue.RemoveFirst();
                    _MessageQueue.AddFirst(nextMessage);
                    return true;
                }

                return false;
            }
            finally
            {
                _MessageQueueLock.Leave();
            }

        }





        /// <summary>
        /// Message.Data arrives as a loosely typed object; serializing it back to JSON and
        /// deserializing it gives a typed Request or Response. Exceptions are logged here, so one
        /// bad message does not stop ProcessQueue's loop.
        /// </summary>
        static void ProcessMessage(Message message)
        {
            if (message == null)
                return;

            try
            {
                if (message.Type == MessageTypes.Request && message.Data != null)
                {
                    string requestString = JsonConvert.SerializeObject(message.Data);
                    Request messageRequest = JsonConvert.DeserializeObject<Request>(requestString);
                    if (EnableRxPrints)
                        CrestronConsole.PrintLine("{1} Received Request: requestString {0}", requestString, DateTime.Now.ToString());
                    ProcessRequest(message.TransactionId, messageRequest);
                }
                else if (message.Type == MessageTypes.Response && message.Data != null)
                {
                    string responseString = JsonConvert.SerializeObject(message.Data);
                    Response messageResponse = JsonConvert.DeserializeObject<Response>(responseString);
                    if (EnableRxPrints)
                        CrestronConsole.PrintLine("{1} Received Response: responseString {0}", responseString, DateTime.Now.ToString());
                    ProcessResponse(message.TransactionId, messageResponse);
                }
                else
                {
                    // Also reached when Data is null for a known type.
                    ErrorLog.Notice("MiriVia: MessageManager.ProcessMessage encountered unknown type:{0}", message.Type);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Notice("MiriVia: MessageManager: Process Message encountered an exception: {0}", ex.ToString());
            }

        }

        static void ProcessRequest(long transactionID, Request messageRequest)
        {
            AlexaRoomManager.HandleRequest(messageRequest.Action, messageRequest.Params, transactionID);
        }


        /// <summary>
        /// The timer is stopped and removed first, under the same lock the timeout handler takes,
        /// so a response and its timeout do not both call the callback. IDs with no entry, such as
        /// ones already timed out, are ignored.
        /// </summary>
        static void ProcessResponse(long transactionID, Response messageResponse)
        {
            try
            {
                _CallbackDictionaryLock.Enter();

                CTimer existingTimer;
                if (_CallbackDictionaryExpirationTimers.TryGetValue(transactionID, out existingTimer))
                {
                    existingTimer.Stop();
                    existingTimer.Dispose();
                    _CallbackDictionaryExpirationTimers.Remove(transactionID);
                }

                CallbackObject callbackObject;
                if (_CallbackDictionary.TryGetValue(transactionID, out callbackObject))
                {
                    JObject responseData = null;
                    if (messageResponse.Result.Data != null)
                    {
                        string responseDataString = JsonConvert.SerializeObject(messageResponse.Result.Data);
                        // JObject.Parse throws if the data is not a JSON object; ProcessMessage
                        // logs that, and the entry stays until a maintenance sweep times it out.
                        responseData = JObject.Parse(responseDataString);
                    }

                    ResponseCallback callback = callbackObject.Callback;
                    // The callback runs while _CallbackDictionaryLock is held.
                    if (callback != null) callback(messageResponse.Action, messageResponse.Result.ResultCode, responseData, transactionID);
                    _CallbackDictionary.Remove(transactionID);
                }
            }
            finally
            {
                _CallbackDictionaryLock.Leave();
            }
        }

        /// <summary>
        /// Timer callback for one request, whose state is the boxed transaction ID. Calls the
        /// callback with TimedOutLocal and null data, drops the timer, then sweeps any other stale
        /// entries.
        /// </summary>
        static void ExpiredMessageHandler(object transactionIDObject)
        {
            long transactionID = (long)transactionIDObject;
            try
            {
                //Any elements with this transactionID and a timer set with this ExpiredMessageHandler delegate will be sent TimeOut failures
                _CallbackDictionaryLock.Enter();
                if (_CallbackDictionary.Count > 0)
                {
                    CallbackObject expiredCallbackObject;
                    if (_CallbackDictionary.TryGetValue(transactionID, out expiredCallbackObject))
                    {
                        ResponseCallback callback = expiredCallbackObject.Callback;
                        if (callback != null) callback(expiredCallbackObject.Action, ResponseResultCode.TimedOutLocal, null, transactionID);
                        _CallbackDictionary.Remove(transactionID);
                    }
                    CTimer expireTimer;
                    if (_CallbackDictionaryExpirationTimers.TryGetValue(transactionID, out expireTimer))
                    {
                        expireTimer.Dispose();
                        _CallbackDictionaryExpirationTimers.Remove(transactionID);
                    }
                }
            }
            finally
            {
                _CallbackDictionaryLock.Leave();
            }
            PerformCallbackMaintenance(null);
        }

        /// <summary>
        /// Times out every entry whose TimeStamp is at least 30 s old, copying the list first
        /// because entries are removed while iterating. Example: an entry created 31 s ago is
        /// reported as TimedOutLocal and removed, while one created 10 s ago stays.
        /// </summary>
        static void PerformCallbackMaintenance(object notUsed)
        {
            try
            {
                _CallbackDictionaryLock.Enter();
                if (_CallbackDictionary.Count > 0)
                {
                    List<KeyValuePair<long, CallbackObject>> keysToDelete =
                        _CallbackDictionary.Where(x => x.Value.TimeStamp <= DateTime.Now - _CallbackDictionaryItemExpirationTimeSpan).ToList();
                    foreach (var keyValue in keysToDelete)
                    {
                        ResponseCallback c = keyValue.Value.Callback;
                        if (c != null) c(keyValue.Value.Action, ResponseResultCode.TimedOutLocal, null, keyValue.Key);
                        _CallbackDictionary.Remove(keyValue.Key);
                    }
                }
            }
            finally
            {
                _CallbackDictionaryLock.Leave();
            }
            // Recorded after every sweep, including those started by ExpiredMessageHandler, which
            // also postpones the next request-triggered sweep.
            _LastCallbackDictionaryMaintenanceTime = DateTime.Now;
        }

        /// <summary>
        /// Reads the MAC address of adapter 0, raises IDChanged only when it differs from the
        /// cached value, and returns whether an ID is now known.
        /// </summary>
        static bool UpdateSenderID()
        {
            string newID = CrestronEthernetHelper.GetEthernetParameter(CrestronEthernetHelper.ETHERNET_PARAMETER_TO_GET.GET_MAC_ADDRESS, 0);
            if (newID != _SenderID)
            {
                _SenderID = newID;
                if (_IDChanged != null) _IDChanged(_SenderID);
            }
            return !string.IsNullOrEmpty(_SenderID);
        }

        /// <summary>
        /// Hands out the factory's next transaction number.
        /// </summary>
        static internal long GetTransactionID()
        {
            return _MessageFactory.NextTransactionNumber;
        }
        #endregion

    }

    /// <summary>
    /// Record of a pending request; TimeStamp is set at creation and is what
    /// PerformCallbackMaintenance compares against.
    /// </summary>
    class CallbackObject
    {
        string _Action;
        ResponseCallback _Callback;
        DateTime _TimeStamp;

        internal CallbackObject(ResponseCallback callback, string action)
        {
            TimeStamp = DateTime.Now;
            Callback = callback;
            Action = action;
        }

        internal string Action
        {
            get { return _Action; }
            private set { _Action = value; }
        }

        internal ResponseCallback Callback
        {
            get { return _Callback; }
            private set { _Callback = value; }
        }

        internal DateTime TimeStamp
        {
            get { return _TimeStamp; }
            private set { _TimeStamp = value; }
        }

    }
}
