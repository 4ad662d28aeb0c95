using System.Text;
using System;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronIO;
using Crestron.SimplSharp.CrestronWebSocketClient;

using MiriVia.MessageManagement;

namespace MiriVia.Connection_Manager
{
    /// <summary>
    /// Static wrapper around one WebSocketClient shared by the whole program. Initialize replaces
    /// that client for every caller, and the callbacks below always act on whichever client is
    /// current.
    /// </summary>
    public static class ConnectionManager
   {
        #region Variables

        private static CCriticalSection _LogFileLock = new CCriticalSection();
        private static string _LogFileLocationA = "\\NVRAM\\User\\AlexaAppData\\LogA.dat";
        private static string _LogFileLocationB = "\\NVRAM\\User\\AlexaAppData\\LogB.dat";
        /// <summary>
        /// The two log files take turns and this flag picks the current one. It starts true on
        /// every start, so after a restart logging resumes in LogA whichever file was written last.
        /// </summary>
        private static bool _UsingLogA = true;
        private static WebSocketClient _Client = null;
        private static bool _DebugEnabled = false;
        internal static bool TxPrintsEnabled = false;
        public static bool LoggingEnabled = false;

        private static string _AlphaUrlbase = "wss://alpha.voice-relay.example/api/register?id=";
        private static string _AlphaHost = "alpha.voice-relay.example";

        private static string _DeveloperUrlbase = "wss://dev.voice-relay.example/api/register?id=";
        private static string _DeveloperHost = "dev.voice-relay.example";

        private static string _PreprodUrlbase = "wss://preprod.voice-relay.example/api/register?id=";
        private static string _PreprodHost = "preprod.voice-relay.example";

        /// <summary>
        /// Release hosts are the default. Connect reapplies _Urlbase each time, but _Host is copied
        /// into the client only by Initialize, so after UpdateConnectionURL the client must be
        /// rebuilt before it talks to the new host.
        /// </summary>
        private static string _Urlbase = _AlphaUrlbase;
        private static string _Host = _AlphaHost;

        /// <summary>
        /// Starting at success means the first failure code is always logged. After that a failure
        /// is logged only when its code differs from the previous one, so a retry loop that hits
        /// the same error does not flood the error log.
        /// </summary>
        private static WebSocketClient.WEBSOCKET_RESULT_CODES _LastConnectResultCode = WebSocketClient.WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS; 

        /// <summary>
        /// Starts false, so the first successful connection raises ConnectionStateChanged(true).
        /// </summary>
        private static bool _LastConnectedState;

        private static CCriticalSection ConnectionStateChangedLock = new CCriticalSection();

        /// <summary>
        /// Dev = Developers, PreProduction = System Testing
        /// </summary>
        public enum Url
        {
            /// <summary>
            /// Any value other than Dev or PreProduction selects the release hosts in
            /// UpdateConnectionURL.
            /// </summary>
            Dev = 0,
            PreProduction = 1,
            Release = 2,
        }
        #endregion // variables.

        #region Properties

        /// <summary>
        /// Returns true if the websocket is connected.
        /// </summary>
        public static bool Connected
        {
            // Reads false until Initialize has created a client.
            get
            {
                if (_Client != null)
                    return (_Client.Connected);
                return false;
            }
        }
        #endregion // Properties.

        #region Public Methods

        /// <summary>
        /// Sets up the websocket client
        /// </summary>
        public static void Initialize()
        {
            // The old client is disposed without calling UpdateConnectedState. Subscribers hear
            // about the change only at the next Connect, Disconnect or disconnect callback.
            if (_Client != null)
                _Client.Dispose();
            _Client = new WebSocketClient();
            // SenderID may still be empty here. Connect rebuilds the URL once it is known.
            _Client.URL = _Urlbase + MessageManager.SenderID;
            _Client.Host = _Host;
            _Client.Port = 443;
            _Client.SSL = true;

            // The callbacks are bound to each new client. ReceiveCallback re-arms itself, so there
            // is one receive chain per connection.
            _Client.ReceiveCallBack = new WebSocketClient.WebSocketClientAsyncReceiveCallback(ReceiveCallback);
            _Client.SendCallBack = new WebSocketClient.WebSocketClientAsyncSendCallback(SendCallback);
            _Client.ConnectionCallBack = new WebSocketClient.WebSocketClientAsyncConnectCallback(ConnectCallback);
            _Client.DisconnectCallBack = new WebSocketClient.WebSocketClientAsyncDisconnectCallback(DisconnectCallback);
        }

        /// <summary>
        /// Connects the websocket client to the websocket server
        /// </summary>
        /// <returns></returns>
        public static bool Connect()
        {
            try
            {
                // Initialize must have run first, otherwise this returns false.
                if (_Client == null)
                    return (false);

                // If MAC address hasn't been supplied yet, abort connection until Mac address is available to use for WS address
                if (String.IsNullOrEmpty(MessageManager.SenderID))
                {
                    ErrorLog.Notice("Alexa Remote Service: ConnectionManager.Connect: Unable to obtain a valid mac address. Connect failed.  Retrying...");
                    // If previosuly connected, reset the connection by disconnecting. This will raise a ConnectionStateChanged which will trigger a retry.
                    if (Connected)
                    {
                        Disconnect();
                    }
                    return (false);
                }
                
                // Update string with mac address
                _Client.URL = _Urlbase + MessageManager.SenderID;

                if (_DebugEnabled)
                    CrestronConsole.PrintLine("Websocket URL: " + _Client.URL);


                WebSocketClient.WEBSOCKET_RESULT_CODES result = _Client.Connect();

                if (_DebugEnabled)
                    CrestronConsole.PrintLine("Connect result: " + result);

                // ALREADY_CONNECTED counts as success, so calling Connect again still returns
                // true, re-arms a receive and resyncs the state.
                if ((result == WebSocketClient.WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS) || (result == WebSocketClient.WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_ALREADY_CONNECTED))
                {
                    // Resetting to success after a connect means the next failure is logged even
                    // if it has the same code as an earlier one.
                    _LastConnectResultCode = result;
                    ReceiveAsync();
                    UpdateConnectedState();
                    return (true);
                }
                else
                {
                    if (result != _LastConnectResultCode)
                    {
                        _LastConnectResultCode = result;
                        ErrorLog.Notice("Remote Service: ConnectionManager.Connect: Failed to connect.  Connect Result:{0}", result.ToString());
                    }
                }
                // The state is also updated on failure, so a link that dropped and then failed to
                // reconnect still notifies subscribers.
                UpdateConnectedState();
                return (false);
            }
            catch (Exception e)
            {
                // Exceptions are logged and turned into false, so callers only ever see a bool.
                ErrorLog.Notice("Remote Service: ConnectionManager.Connect: Exception occurred during connection.  Exception:{0}", e.ToString());
                return (false);
            }
        }

        /// <summary>
        /// Receives asynchronously forever until client is closed or socket is closed on websocket server side
        /// </summary>
        /// <param name="data"></param>
        /// <param name="datalen"></param>
        /// <param name="opcode"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private static int ReceiveCallback(byte[] data, uint datalen, WebSocketClient.WEBSOCKET_PACKET_TYPES opcode, WebSocketClient.WEBSOCKET_RESULT_CODES result)
        {
            // Handles one packet and asks for the next. A close frame ends the chain because no
            // new receive is requested. The library takes 0 as the return value.
            if (_DebugEnabled)
                CrestronConsole.PrintLine("Received Data");
            // If the received packet is a close, then we need to break out of this loop and send a close packet.
            if (opcode == WebSocketClient.WEBSOCKET_PACKET_TYPES.LWS_WS_OPCODE_07__CLOSE)
            {
                DisconnectAsync();
            }
            else
            {
                MessageManager.Enqueue(data);
                ReceiveAsync();
            }
            return 0;
        }

        /// <summary>
        /// 
        /// Receive messages asynchronously.
        /// </summary>
        internal static void ReceiveAsync()
        {
            if (_Client == null)
                return;

            WebSocketClient.WEBSOCKET_RESULT_CODES result = _Client.ReceiveAsync();

            if (_DebugEnabled)
                CrestronConsole.PrintLine("ReceiveA result: " + result);
        }

        /// <summary>
        /// Receive messages syncronously.
        /// </summary>
        internal static void Receive()
        {
            // Synchronous alternative to the async chain. Only non-empty payloads are passed to
            // MessageManager.
            if (_Client == null)
                return;

            byte[] data;
            WebSocketClient.WEBSOCKET_PACKET_TYPES opcode;
            WebSocketClient.WEBSOCKET_RESULT_CODES result = _Client.Receive(out data, out opcode);
            if(data.Length > 0)
                MessageManager.Enqueue(data);
        }

        /// <summary>
        /// Disconnects the websocket client from the websocket server
        /// </summary>
        internal static void Disconnect()
        {
            // Even with no client the state is resynced, so a previous true is reported as false.
            if (_Client == null)
            {
                UpdateConnectedState();
                return;
            }

            WebSocketClient.WEBSOCKET_RESULT_CODES result = _Client.Disconnect();

            if (_DebugEnabled)
                CrestronConsole.PrintLine("Disconnect return code: " + result);
            UpdateConnectedState();
        }

        /// <summary>
        /// Disconnects the websocket client from the websocket server
        /// </summary>
        internal static void DisconnectAsync()
        {
            if (_Client == null)
                return;
            // Used when the server sends a close frame. Completion arrives in DisconnectCallback,
            // which updates the connected state.
            WebSocketClient.WEBSOCKET_RESULT_CODES result = _Client.DisconnectAsync("notUsed");
            if (_DebugEnabled)
                CrestronConsole.PrintLine("DisconnectAsync return code: " + result);
        }

        /// <summary>
        /// Send messages.
        /// Should NOT use this to send a closing packet...need to use DisconnectAsync for that.
        /// </summary>
        /// <param name="message"></param>
        internal static bool Send(string message)
        {
            if (_Client == null)
                return (false);

            // Messages are sent as binary frames.
            WebSocketClient.WEBSOCKET_PACKET_TYPES opcode = WebSocketClient.WEBSOCKET_PACKET_TYPES.LWS_WS_OPCODE_07__BINARY_FRAME;

            // Latin1 maps each char 0–255 to one byte, so "é" becomes 0xE9 and the byte count
            // equals message.Length. Chars above 255 are not kept.
            byte[] data = System.Text.Encoding.Latin1.GetBytes(message);

            if (_DebugEnabled || TxPrintsEnabled)
                CrestronConsole.PrintLine("{1} Sending Message: {0}", message.Substring(8), DateTime.Now.ToString());

            WebSocketClient.WEBSOCKET_RESULT_CODES result;

            // Force a connect attempt if the client is unexpectedly disconnected
            if (_Client.Connected == true)
            {
                result = _Client.Send(data, (uint)data.Length, opcode);
                if (_DebugEnabled)
                    CrestronConsole.PrintLine("Send result: " + result);
            }
            else
            {
                // One inline reconnect is tried. If it fails the message is dropped and false is
                // returned; nothing is queued for later.
                Connect();
                if (_Client.Connected == true)
                {
                    result = _Client.Send(data, (uint)data.Length, opcode);
                    if (_DebugEnabled)
                        CrestronConsole.PrintLine("Send result: " + result);
                }
                else
                {
                    if (_DebugEnabled || TxPrintsEnabled)
                        CrestronConsole.PrintLine("Send failed... Client not connected");
                    return (false);
                }
            }

            if (result == WebSocketClient.WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS)
                return (true);
            else
            {
                // Only WEBSOCKET_CLIENT_ERROR rebuilds the client. The new client is not
                // connected, so the next Send or Connect has to connect it. Other failure codes
                // keep the current client.
                if (result == WebSocketClient.WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_ERROR)
                {
                    Initialize();
                    ErrorLog.Notice("Remote Service: ConnectionManager.Send returned Websocket Client Error... Creating a new connection");
                }
            }
            return (false);
        }

        /// <summary>
        /// Async callback when data is sent to the websocket server
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private static int SendCallback(WebSocketClient.WEBSOCKET_RESULT_CODES result)
        {
            if (_DebugEnabled)
                CrestronConsole.PrintLine("SendCallback result: " + result);
            return 0;
        }

        /// <summary>
        /// Callback when client is connected to the websocket server
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private static int ConnectCallback(WebSocketClient.WEBSOCKET_RESULT_CODES result)
        {
            if (_DebugEnabled)
                CrestronConsole.PrintLine("ConnectCallback result: " + result);
            return 0;
        }

        /// <summary>
        /// Callback when client is disconnected from the websocket server
        /// </summary>
        /// <param name="result"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static int DisconnectCallback(WebSocketClient.WEBSOCKET_RESULT_CODES result, object obj)
        {
            if (_DebugEnabled)
            {
                CrestronConsole.PrintLine("DisconnectCallback result: " + result);
                CrestronConsole.PrintLine("DisconnectCallback object: " + obj);
            }
            // This is the path that tells subscribers about server-side and async disconnects.
            UpdateConnectedState();
            return 0;
        }

        /// <summary>
        /// Enable Logging to a file (stored in NVRAM)
        /// </summary>
        public static void EnableLogging()
        {
            LoggingEnabled = true;
        }

        /// <summary>
        /// Disable Logging to a file (stored in NVRAM)
        /// </summary>
        public static void DisableLogging()
        {
            LoggingEnabled = false;
        }

        /// <summary>
        /// Appends one timestamped line to the current NVRAM log. When that file is over 100000
        /// bytes, writing switches to the other file and deletes it first. Example: LogA reaches
        /// 100001 bytes, so LogB is deleted and the line starts a fresh LogB; LogA is kept until
        /// LogB in turn passes 100000 bytes. Disk use therefore stays near two files of about 100
        /// KB.
        /// </summary>
        public static void WriteToLog(string caller, string message)
        {
            if (LoggingEnabled)
            {
                try
                {
                    // The lock spans file selection, rotation and the write, so two callers cannot
                    // rotate twice or interleave partial lines.
                    _LogFileLock.Enter();
                    string currentLogLocation = _UsingLogA ? _LogFileLocationA : _LogFileLocationB;
                    if (File.Exists(currentLogLocation))
                    {
                        FileInfo fi = new FileInfo(currentLogLocation);

                        if (fi.Length > 100000)
                        {
                            _UsingLogA = !_UsingLogA;
                            currentLogLocation = _UsingLogA ? _LogFileLocationA : _LogFileLocationB;
                            if (File.Exists(currentLogLocation))
                            { 
                                File.Delete(currentLogLocation);
                            }
                        }
                    }

                    string logString = string.Format("{0} \t {1}:{2} \r\n", DateTime.Now.ToString(), caller, message);
                    // Append mode creates the file when it is missing, for example just after
                    // rotation deleted it.
                    FileStream fStream = new FileStream(currentLogLocation, FileMode.Append, FileAccess.Write);
                    try
                    {
                        fStream.Write(logString, Encoding.Default);
                    }
                    finally
                    {
                        fStream.Close();
                    }
                }
                catch (Exception e)
                {
                    ErrorLog.Notice("Alexa Connection Manager: Exception occurred while writing to log file: {0}", e.ToString());
                }
                finally
                {
                    _LogFileLock.Leave();
                }
            }
        }

        // public event that a controller module can subscribe to in order to receive connection state changes.  The public
        // event's subscriptions are guarded by a lock, which protects the invocation list.
        private static event Action<bool> _ConnectionStateChanged;
        public static event Action<bool> ConnectionStateChanged
        {
            add
            {
                try
                {
                    ConnectionStateChangedLock.Enter();

                    _ConnectionStateChanged += value;
                }
                finally
                {
                    ConnectionStateChangedLock.Leave();
                }
            }
            remove
            {
                try
                {
                    ConnectionStateChangedLock.Enter();
                    _ConnectionStateChanged -= value;
                }
                finally
                {
                    ConnectionStateChangedLock.Leave();
                }
            }
        }

        /// <summary>
        /// called to perform an asynchronous receive call with the websocket server
        /// </summary>
        /// <param name="notUsed"></param>
        private static void ReceiveTimerCallback(object notUsed)
        {
            ReceiveAsync();
        }

        /// <summary>
        /// Called to invoke the event that reports the connected state of the websocket client.
        /// </summary>
        private static void UpdateConnectedState()
        {
            // Raises only on a real change. Handlers run on the calling thread: Connect,
            // Disconnect or the library's disconnect callback.
            if (Connected != _LastConnectedState)
            {
                // Capture the current state
                _LastConnectedState = Connected;

                // Raise the event, if we have subscribers
                var temp = _ConnectionStateChanged;
                // The local copy stops a concurrent unsubscribe from nulling the delegate between
                // the check and the call.
                if (temp != null)
                    temp(_LastConnectedState);
            }
        }

        /// <summary>
        /// Updates the URL to connect to when communicating with Amazon
        /// </summary>
        internal static void UpdateConnectionURL(Url url)
        {
            // Only the fields change here. The host takes effect at the next Initialize and the
            // URL at the next Connect.
            if (url == Url.Dev)
            {
                CrestronConsole.PrintLine("Enabling Alexa Developer URL ...");
                _Urlbase = _DeveloperUrlbase;
                _Host = _DeveloperHost;
            }
            else if (url == Url.PreProduction)
            {
                CrestronConsole.PrintLine("Enabling Alexa Preproduction URL ...");
                _Urlbase = _PreprodUrlbase;
                _Host = _PreprodHost;
            }
            else
            {
                CrestronConsole.PrintLine("Enabling Alexa Release URL ...");
                _Urlbase = _AlphaUrlbase;
                _Host = _AlphaHost;
            }
        }

        #endregion // Public Methods.
    }
}
