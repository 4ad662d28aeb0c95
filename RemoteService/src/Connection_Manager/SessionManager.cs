/*
 * Registers this device with a remote service and keeps a session with it alive, sending every
 * request through MessageManager. Initialize subscribes to public-key, sender-ID and
 * connection-state changes, then restores registration from a file in NVRAM. Moving Registered to
 * true raises RegisterStateChanged, whose handler calls SendCreateSession. A successful
 * CreateSession stores the session ID and chains into SendStartSession, whose success marks the
 * session established and starts a 30 s heartbeat. CreateSession and StartSession failures enable
 * a recovery timer that re-sends CreateSession, and every state change is reported through both
 * .NET events and SIMPL delegates.
 */
using System;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronIO;
using System.Collections.Generic;
using MiriVia.MessageManagement;
using Crestron.SimplSharp.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace MiriVia.Connection_Manager
{
    public class SessionManager
    {
        /// <summary>
        /// DelegateUshort carries state flags to SIMPL callers as 1 for true and 0 for false;
        /// DelegateSimplString carries the sender ID.
        /// </summary>
        public delegate void DelegateUshort (ushort state);
        public delegate void DelegateSimplString (SimplSharpString value);

        /// <summary>
        /// Each member's ToString() is sent as the action name, so renaming a member changes the
        /// action string on the wire.
        /// </summary>
        private enum ServerActions
        {
            ConnectionCheck,
            Register,
            CreateSession,
            StartSession,
            EndSession,
            Heartbeat
        }

        /// <summary>
        /// Generates the key pair and signs the StartSession message; its PublicKeyChanged event
        /// keeps _PublicKey current.
        /// </summary>
        private ConnectionSecurity _SecurityManager = new ConnectionSecurity();
        /// <summary>
        /// Sent in request bodies and compared in VerifyVersion, where only Major and Minor matter.
        /// </summary>
        private Version _ProtocolVersion = new Version("1.0.0.0");
        /// <summary>
        /// Sent with Register and StartSession and also included in the signed StartSession string.
        /// </summary>
        private string _AuthAlgorithm = "rsa2048-sha1";
        private string _PublicKey;
        /// <summary>
        /// Empty until a CreateSession response supplies an ID; nothing clears it afterwards, so
        /// StartSession always uses the most recently received ID.
        /// </summary>
        private string _SessionID = "";
        /// <summary>
        /// Both timers are constructed with a due time of -1, so they do not fire until Reset is
        /// called.
        /// </summary>
        private CTimer _RecoveryModeTimer;
        private CTimer _HeartbeatTimer;

        /// <summary>
        /// The file stores the registration code, and its mere presence is read as "registered" at
        /// startup.
        /// </summary>
        private string _RegisteredStatusFileName    = @"\NVRAM\User\AlexaAppData\Registration.dat";
        /// <summary>
        /// Serializes reads and writes of the registration file together with changes to
        /// Registered.
        /// </summary>
        private CCriticalSection _RegisteredStatusFileLock = new CCriticalSection();
        /// <summary>
        /// Makes the check and set of _RegistrationInProgress in SendRegister atomic between
        /// callers.
        /// </summary>
        private CCriticalSection _SendRegisterLock         = new CCriticalSection();
        private string _RegistrationCode;
        /// <summary>
        /// Milliseconds: 30000 is 30 s, used for the first ten recovery attempts and for the
        /// heartbeat period; 600000 is 10 minutes, used for recovery after that.
        /// </summary>
        private int _ShortRetryInterval = 30000;
        private int _LongRetryInterval = 600000;
        private int _ShortRetryMaxAttempts = 10;
        /// <summary>
        /// HeartbeatCallback compares with "&gt;", so the fifth consecutive non-success triggers
        /// session recreation.
        /// </summary>
        private int _HeartbeatFailureMaxAttempts = 4;
        private int _CreateSessionRetries = 0;
        /// <summary>
        /// IncrementCreateSessionRetries compares with "&gt;", so the fourth failure since the last
        /// reset rebuilds the connection.
        /// </summary>
        private int _CreateSessionFailureMaxRetriesForCurrentConnection = 3;

        private CCriticalSection _DeveloperFileLock        = new CCriticalSection();
        private string _DeveloperFileName                  = @"\NVRAM\User\AlexaAppData\Dev.dat";
        /// <summary>
        /// Parses as Major 1, Minor 501, Build 39; a lower firmware only produces a log notice.
        /// </summary>
        private Version _MinFirmwareVersion                = new Version("1.501.0039");

        /// <summary>
        /// Set at the end of Initialize; SendRegister refuses all work until then.
        /// </summary>
        private bool _Initialized                = false;
        private int _RecoveryModeRetryCount       = 0;
        private bool _RecoveryModeEnabled         = false;

        /// <summary>
        /// Cleared on every exit path of RegisterCallback, which is the only place that releases a
        /// pending registration.
        /// </summary>
        private bool _RegistrationInProgress                      = false;
        private int _HeartbeatRetryCount                          = 0;

        /// <summary>
        /// Each of these four locks guards the add and remove accessors of one event; raising the
        /// event does not take the lock.
        /// </summary>
        private CCriticalSection RegisterStateChangedLock   = new CCriticalSection();
        private CCriticalSection SessionStateChangedLock    = new CCriticalSection();
        private CCriticalSection IDChangedLock              = new CCriticalSection();
        private CCriticalSection ConnectionStateChangedLock = new CCriticalSection();

        /// <summary>
        /// Registered starts false, so the later SetRegistrationStatus(true) in Initialize counts
        /// as a change and fires its events. The firmware check result is ignored. Developer
        /// settings are applied here, so their connection URL reaches ConnectionManager before this
        /// instance's Initialize runs.
        /// </summary>
        public SessionManager()
        {

            _RecoveryModeTimer = new CTimer(RecoveryCallback, -1);
            _HeartbeatTimer    = new CTimer(HeartbeatTimerCallback, -1);

            Registered = false;

            ValidateFirmwareVersion();

            UpdateDeveloperSettings();
        }


        /// <summary>
        /// Example: firmware "1.500.10" compares below 1.501.39 because Minor 500 is less than 501,
        /// so the method logs and returns false.
        /// </summary>
        private bool ValidateFirmwareVersion()
        {
            var controlSystemVersion    = new Version(InitialParametersClass.FirmwareVersion);

            if (controlSystemVersion < _MinFirmwareVersion)
            {
                ErrorLog.Notice("Remote Service: SessionManager.ValidateFirmwareVersion: " +
                    "This control system does not meet the minimum firmware requirements for the Alexa modules, please upgrade the firmware.  " +
                    "Minimum Firmware Required (cab version): {0}, this control system:{1}", _MinFirmwareVersion.ToString(), controlSystemVersion.ToString());

                return false;
            }

            return true;
        }

        #region Initialize Session

        /// <summary>
        /// Every subscription is removed before it is added, so repeated calls do not attach
        /// duplicate handlers. A known ID and the current connection state are pushed to listeners
        /// immediately. The handlers are attached before ConnectionManager.Initialize, so any state
        /// change it reports is forwarded.
        /// </summary>
        public void Initialize()
        {
            _SecurityManager.PublicKeyChanged -= PublicKeyChangedHandler;
            _SecurityManager.PublicKeyChanged += PublicKeyChangedHandler;
            _PublicKey                         = _SecurityManager.GetPublicKey();

            MessageManager.IDChanged             -= IDChangedHandler;
            MessageManager.IDChanged             += IDChangedHandler;
            if (!string.IsNullOrEmpty(ID))
                IDChangedHandler(ID);

            ConnectionManager.ConnectionStateChanged -= ConnectionStateChangedHandler;
            ConnectionManager.ConnectionStateChanged += ConnectionStateChangedHandler;

            RegisterStateChanged     -= RegisterStateChangedHandler;
            RegisterStateChanged     += RegisterStateChangedHandler;

            if (ConnectionStateChangedSimpl != null)
                ConnectionStateChangedSimpl(ConnectionManager.Connected ? (ushort)1 : (ushort)0);

            ConnectionManager.Initialize();

            // If the file exists, Registered flips to true and RegisterStateChangedHandler starts
            // SendCreateSession; if it does not, Registered stays false and nothing fires.
            var registered = GetRegistrationStatus();
            SetRegistrationStatus(registered);

            _Initialized     = true;
        }

        /// <summary>
        /// Also loads _RegistrationCode from the file as a side effect; any exception is logged and
        /// reported as not registered.
        /// </summary>
        private bool GetRegistrationStatus()
        {
            try
            {
                _RegisteredStatusFileLock.Enter();

                if (File.Exists(_RegisteredStatusFileName))
                {
                    // Kept in memory so that SendRegister can reject a repeat of the same code and
                    // SetRegistrationStatus can compare it with the file.
                    _RegistrationCode = File.ReadToEnd(_RegisteredStatusFileName, Encoding.Default);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                ErrorLog.Exception("Remote Service: SessionManager.GetRegistrationStatus: Exception occurred while obtaining registration status.", e);
                return false;
            }
            finally
            {
                _RegisteredStatusFileLock.Leave();
            }
        }
        #endregion
        #region Public API
        //used to indicate whether or not the system is registered with the cloud
        public bool Registered
        {
            get;
            private set;
        }

        //used to indicate whether or not the active session is valid
        public bool SessionEstablished
        {
            get;
            private set;
        }

        //this returns the current ID.
        public string ID
        {
            // Not cached here; each read returns the current MessageManager.SenderID.
            get { return MessageManager.SenderID; }
        }

        /// <summary>
        /// Backing delegate raised in SetRegistrationStatus; the public accessors below only lock
        /// around subscribe and unsubscribe.
        /// </summary>
        private event Action<bool> _RegisterStateChanged;
        public event Action<bool> RegisterStateChanged
        {
            add
            {
                try
                {
                    RegisterStateChangedLock.Enter();
                    _RegisterStateChanged += value;
                }
                finally
                {
                    RegisterStateChangedLock.Leave();
                }
            }
            remove
            {
                try
                {
                    RegisterStateChangedLock.Enter();
                    _RegisterStateChanged -= value;
                }
                finally
                {
                    RegisterStateChangedLock.Leave();
                }    
            }
        }
        /// <summary>
        /// Receives 1 when registered and 0 when not, at the same points as RegisterStateChanged.
        /// </summary>
        public DelegateUshort RegisterStateChangedSimpl { get; set; }

        /// <summary>
        /// Raised from UpdateSessionStatus only when SessionEstablished actually changes.
        /// </summary>
        private event Action<bool> _SessionStateChanged;
        public event Action<bool> SessionStateChanged
        {
            add
            {
                try
                {
                    SessionStateChangedLock.Enter();
                    _SessionStateChanged += value;
                }
                finally
                {
                    SessionStateChangedLock.Leave();
                }
            }
            remove
            {
                try
                {
                    SessionStateChangedLock.Enter();
                    _SessionStateChanged -= value;
                }
                finally
                {
                    SessionStateChangedLock.Leave();
                }
                
            }
        }
        public DelegateUshort SessionStateChangedSimpl { get; set; }

        /// <summary>
        /// Raised from IDChangedHandler whenever MessageManager reports a new sender ID, and once
        /// during Initialize if an ID already exists.
        /// </summary>
        private event Action<string> _IDChanged;
        public event Action<string> IDChanged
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

        public DelegateSimplString IDChangedSimpl { get; set; }

        /// <summary>
        /// Raised from ConnectionStateChangedHandler, which forwards ConnectionManager's own event.
        /// </summary>
        private event Action<bool> _ConnectionStateChanged;
        public event Action<bool> ConnectionStateChanged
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

        public DelegateUshort ConnectionStateChangedSimpl { get; set; }

        /// <summary>
        /// The response is ignored because ConnectionCheckCallback has an empty body, so this
        /// changes no local state.
        /// </summary>
        public void SendConnectionCheck()
        {
            var action            = ServerActions.ConnectionCheck.ToString();
            var body              = new Dictionary<string, object>();

            body["protocolVersion"] = _ProtocolVersion.ToString();
            body["appFeatures"]     = new AppFeatures();
            
            var transactionId       = MessageManager.GetTransactionID();
            MessageManager.GenerateRequest(action, body, ConnectionCheckCallback, transactionId);
        }

        private void ConnectionCheckCallback(string action, ResponseResultCode resultCode, JObject data, long transactionID)
        {
            
        }

        /// <summary>
        /// Example: already registered with code A, a call with A is logged and dropped, while a
        /// call with B clears the registration and registers anew.
        /// </summary>
        public void SendRegister(string registrationCode)
        {
            if (!_Initialized)
            {
                ErrorLog.Notice("Remote Service: SessionManager.SendRegister:  Unable to process registration request.  Registration request received before initialization completed.");
                return;
            }

            if (Registered && registrationCode == _RegistrationCode)
            {
                ErrorLog.Notice("Remote Service: SessionManager.SendRegister: User is already registered with code {0}.  " +
                                "The registration code is a one time use code which should only be sent once during initial registration.",registrationCode);
                return;
            }

            try
            {
                _SendRegisterLock.Enter();
                if (!_RegistrationInProgress)
                {
                    _RegistrationInProgress     = true;

                    // Clearing first deletes the file and raises RegisterStateChanged(false), so
                    // Registered stays false until this request succeeds.
                    SetRegistrationStatus(false);

                    var action = ServerActions.Register.ToString();
                    var body   = new Dictionary<string, object>();

                    // The body reads _PublicKey, which follows the security manager through
                    // PublicKeyChangedHandler.
                    _SecurityManager.GenerateKeys();
                
                    body["protocolVersion"] = _ProtocolVersion.ToString();
                    body["appFeatures"]     = new AppFeatures();            
                    body["regCode"]         = registrationCode;
                    body["publicKey"]       = _PublicKey;
                    body["authAlgorithm"]   = _AuthAlgorithm;

                    var transactionId   = MessageManager.GetTransactionID();
                    // Stored before sending so that SetRegistrationStatus(true) in the callback
                    // writes this code to the file.
                    _RegistrationCode   = registrationCode;
                    MessageManager.GenerateRequest(action, body, RegisterCallback, transactionId);
                }
                else
                {
                    // A second request made while one is pending is dropped, not queued.
                    ErrorLog.Notice("Remote Service: SessionManager.SendRegister: Received registration request while a request is currently in progress.  A registration request may take up to 30 seconds.");
                }
            }
            finally
            {
                _SendRegisterLock.Leave();
            }
        }

        /// <summary>
        /// Registration becomes true only on Success with a non-null body whose ProtocolVersion
        /// passes VerifyVersion. Every other path logs, clears the in-progress flag and does not
        /// retry.
        /// </summary>
        private void RegisterCallback(string action, ResponseResultCode resultCode, JObject data, long transactionID)
        {
            if (resultCode == ResponseResultCode.Success)
            {
                try
                {
                    if (data == null)//This should never occur
                    {
                        ErrorLog.Notice("Remote Service: SessionManager.RegisterCallback: Registration error, Received a null response");
                        _RegistrationInProgress = false;
                        return;
                    }

                    // Value<string> returns null for a missing key; the ?? "" lets one emptiness
                    // check cover both a missing and an empty version.
                    var responseProtocolVersion         = data.Value<string>("ProtocolVersion") ?? "";//We should always get a protocol Version!
                    if (string.IsNullOrEmpty(responseProtocolVersion))
                    {
                        ErrorLog.Notice("Remote Service: SessionManager.RegisterCallback: Registration error, Unable to locate the protocol version");
                        _RegistrationInProgress = false;
                        return;
                    }
                    if (!VerifyVersion(responseProtocolVersion))
                    {
                        ErrorLog.Notice("Remote Service: SessionManager.RegisterCallback: Registration failed, Unsupported protocol version." +
                                                "  Please update the Alexa modules.  Server Version:{0}, Client Version:{1}", 
                                                responseProtocolVersion, _ProtocolVersion.ToString());

                        _RegistrationInProgress = false;
                        return;
                    }
                }
                catch(Exception e)
                {
                    ErrorLog.Error("Remote Service: SessionManager.RegisterCallback: Registration failed, Exception occurred during processing. Exception:{0}", e.ToString());
                    _RegistrationInProgress = false;
                    return;
                }

                // Writes the code to the file and raises RegisterStateChanged(true), whose handler
                // starts session creation.
                SetRegistrationStatus(true);// This is a final state (command successful), there is no retry attempt after this is called
            }
            else if (resultCode == ResponseResultCode.InvalidCode)
            {
                ErrorLog.Error("Remote Service: SessionManager.RegisterCallback: Registration failed, Registration Code was invalid.  Please re-register.");
            }
            else
            {
                ErrorLog.Error("Remote Service: SessionManager.RegisterCallback: Registration failed, ResultCode:{0}-{1}",(int)resultCode, resultCode.ToString());
            }

            _RegistrationInProgress = false;
        }

        /// <summary>
        /// Clearing the session first stops the heartbeat timer. When not yet registered, the
        /// request is deferred to RegisterStateChangedHandler instead of being sent now.
        /// </summary>
        public void SendCreateSession()
        {
            UpdateSessionStatus(false);//This should be invalidated as soon as we try to create a new one!

            if (Registered)
            {
                var action = ServerActions.CreateSession.ToString();
                var body   = new Dictionary<string, object>();

                body["protocolVersion"] = _ProtocolVersion.ToString();
                body["appFeatures"]     = new AppFeatures();

                var transactionId       = MessageManager.GetTransactionID();
                MessageManager.GenerateRequest(action, body, CreateSessionCallback, transactionId);
            }
            else
            {
                RegisterStateChanged     -= RegisterStateChangedHandler;
                RegisterStateChanged     += RegisterStateChangedHandler;

                // Re-checking after subscribing catches a registration that completed before the
                // handler was attached.
                if (Registered) //Race condition.... Registered could be toggled before we hookup the event..
                {
                    SendCreateSession();
                    RegisterStateChanged     -= RegisterStateChangedHandler;
                }
            }
        }

        /// <summary>
        /// Every failure path increments the retry counter; all of them except a protocol mismatch
        /// also turn on recovery mode. The counter is reset only by a successful StartSession or
        /// when it forces a reconnect.
        /// </summary>
        private void CreateSessionCallback(string action, ResponseResultCode resultCode, JObject data, long transactionID)
        {
            if (resultCode == ResponseResultCode.Success)
            {
                try
                {
                    if (data == null)//This should never occur
                    {
                        IncrementCreateSessionRetries();
                        ErrorLog.Notice("Remote Service: SessionManager.CreateSessionCallback: Create Session failed, Received a null response");
                        UpdateRecoveryMode(true); //Only if creat sessions comes back with "true" response and we can't parse.. Maintaining recovery mode also to be ultra safe
                        return;
                    }
                    var responseProtocolVersion         = data.Value<string>("ProtocolVersion") ?? "";//We should always get a protocol Version!
                    if (string.IsNullOrEmpty(responseProtocolVersion))
                    {
                        IncrementCreateSessionRetries();
                        ErrorLog.Notice("Remote Service: SessionManager.CreateSessionCallback: Create Session failed, Unable to locate the protocol version");
                        UpdateRecoveryMode(true); //Only if creat sessions comes back with "true" response and we can't parse.. Maintaining recovery mode also to be ultra safe
                        return;
                    }
                    // A malformed version string makes new Version throw inside VerifyVersion,
                    // which the catch below treats as a failure with recovery enabled.
                    if (!VerifyVersion(responseProtocolVersion))
                    {
                        IncrementCreateSessionRetries();
                        ErrorLog.Notice("Remote Service: SessionManager.CreateSessionCallback: Create Session failed, Unsupported protocol version." +
                                                "  Please update the Alexa modules.  Server Version:{0}, Client Version:{1}",
                                                                    responseProtocolVersion, _ProtocolVersion.ToString());
                        // Turning recovery off here stops its timer, so a version mismatch leaves
                        // no automatic CreateSession retry running.
                        if (_RecoveryModeEnabled)
                            UpdateRecoveryMode(false); // Don't set recovery mode if we're attempting a create session as a result of a bad session
                        return;
                    }

                    var sessionID = data.Value<string>("SessionId") ?? "";
                    if (string.IsNullOrEmpty(sessionID))
                    {
                        IncrementCreateSessionRetries();
                        UpdateRecoveryMode(true); //Only if creat sessions comes back with "true" response and we can't parse.. Maintaining recovery mode also to be ultra safe
                        ErrorLog.Notice("Remote Service: SessionManager.CreateSessionCallback: Create Session failed, Unable to locate the session ID");
                        return;
                    }

                    _SessionID = sessionID;
                }
                catch (Exception e)
                {
                    ErrorLog.Error("Remote Service: SessionManager.CreateSessionCallback: Create Session failed, Exception Occurred during processing. Exception:{0}", e.ToString());
                    IncrementCreateSessionRetries();
                    UpdateRecoveryMode(true);
                    return;
                }
            }
            else if (resultCode == ResponseResultCode.TimedOutLocal)
            {
                ErrorLog.Notice("Remote Service: SessionManager.CreateSessionCallback:  Create Session failed, request timed out.");
                IncrementCreateSessionRetries();
                UpdateRecoveryMode(true); //We're looking for a timely cloud response, otherwise re-send!
                return;
            }
            else
            {
                ErrorLog.Notice("Remote Service: SessionManager.CreateSessionCallback: Create Session failed, ResultCode:{0}-{1}", (int)resultCode, resultCode.ToString());
                IncrementCreateSessionRetries();
                UpdateRecoveryMode(true);
                return;
            }

            // Reached only on Success with a supported version and a non-empty session ID.
            SendStartSession();
        }

        /// <summary>
        /// The signed string concatenates, with no separators, the device's unique identifier, the
        /// transaction ID in decimal, the session ID, the name, the public key and the algorithm.
        /// For example, transaction 42 contributes "42" between the identifier and the session ID.
        /// The same transaction ID is then passed to GenerateRequest, so the signed value matches
        /// the request it travels with.
        /// </summary>
        public void SendStartSession()
        {            
            var action = ServerActions.StartSession.ToString();
            var name   = "Crestron";
            var body   = new Dictionary<string, object>();

            var dcid          = CrestronEthernetHelper.GetEthernetParameter(CrestronEthernetHelper.ETHERNET_PARAMETER_TO_GET.UNIQUE_IDENTIFIER,0);
            var transactionId = MessageManager.GetTransactionID();
            var msgToSign     = dcid + transactionId + _SessionID + name + _PublicKey + _AuthAlgorithm;
            
            var signature     = _SecurityManager.CreateSignature(Encoding.Default.GetBytes(msgToSign));
            
            body["sessionId"]       = _SessionID;
            body["name"]            = name;
            body["publicKey"]       = _PublicKey;
            body["authAlgorithm"]   = _AuthAlgorithm;
            body["signature"]       = signature;
  
            MessageManager.GenerateRequest(action, body, StartSessionCallback, transactionId);
        }

        /// <summary>
        /// Success resets the CreateSession retry count, establishes the session (heartbeat first
        /// due in 30 s) and ends recovery. A failure drops the session and enables recovery but
        /// does not count toward the reconnect limit.
        /// </summary>
        private void StartSessionCallback(string action, ResponseResultCode resultCode, JObject data, long transactionID)
        {
            if (resultCode == ResponseResultCode.Success)
            {
                _CreateSessionRetries = 0;
                UpdateSessionStatus(true);

                if (_RecoveryModeEnabled)
                    UpdateRecoveryMode(false);
            }
            else
            {
                ErrorLog.Notice("Remote Service: SessionManager.StartSessionCallback: Start Session failed, ResultCode:{0}-{1}",(int)resultCode, resultCode.ToString());
                UpdateSessionStatus(false);
                UpdateRecoveryMode(true);
            }
        }

        /// <summary>
        /// Sends no body and ignores the response; SessionEstablished is not changed here.
        /// </summary>
        public void SendEndSession()
        {
            var action        = ServerActions.EndSession.ToString();
            var transactionId = MessageManager.GetTransactionID();
            MessageManager.GenerateRequest(action, null, EndSessionCallback, transactionId);
        }

        private void EndSessionCallback(string action, ResponseResultCode resultCode, JObject data, long transactionID)
        {
        }

        public void SendHeartbeat()
        {
            var action        = ServerActions.Heartbeat.ToString();
            var transactionId = MessageManager.GetTransactionID();
            MessageManager.GenerateRequest(action, null, HeartbeatCallback, transactionId);
        }

        /// <summary>
        /// Success and failure share one counter. A BadSession response recreates the session
        /// immediately on every occurrence, while other failures do so only when the count passes
        /// 4. Example: four timeouts leave the count at 4, and a fifth raises it to 5, triggering
        /// recreation and a reset to 0.
        /// </summary>
        private void HeartbeatCallback(string action, ResponseResultCode resultCode, JObject data, long transactionID)
        {
            if (resultCode == ResponseResultCode.Success)
            {
                _HeartbeatRetryCount   = 0;

            }
            //These two conditions are to speed up reconnection from the device side.  In event of a bad session,
            //the cloud still needs to try 4 attempts before we create the session ourselves.  Based on heartbeat
            //time, that can occur up to 90s after the session state has changed on the cloud.
            else if (resultCode == ResponseResultCode.BadSession)
            {
                _HeartbeatRetryCount++;
                ErrorLog.Notice("Remote Service: SessionManager.HeartbeatCallback: Received bad session response, recreating session...");
                // SendCreateSession first marks the session down, which stops the heartbeat timer
                // until a new StartSession succeeds.
                SendCreateSession();

                if (_HeartbeatRetryCount > _HeartbeatFailureMaxAttempts)
                {
                    _HeartbeatRetryCount = 0;
                }
            }
            else
            {
                _HeartbeatRetryCount++; 
                //the server may receive a heartbeat right before the device creates a new session.. once this count
                //reaches the max we're going to preemptively create a new session w/ the cloud
                if (_HeartbeatRetryCount > _HeartbeatFailureMaxAttempts)
                {
                    ErrorLog.Notice("Remote Service: SessionManager.HeartbeatCallback: Heartbeat failed, ResultCode:{0}-{1}.. attempting to recreate session", (int)resultCode, resultCode.ToString());
                    SendCreateSession();
                    _HeartbeatRetryCount = 0;
                }
            }
            
        }

        #endregion

        #region Event Handlers

        private void PublicKeyChangedHandler(string publicKey)
        {
            _PublicKey = publicKey;
        }

        /// <summary>
        /// Only a change to registered starts session creation; unregistering does not end the
        /// current session here.
        /// </summary>
        private void RegisterStateChangedHandler(bool registered)
        {
            if (registered)
                SendCreateSession();
        }

        /// <summary>
        /// Forwards the new ID to the .NET event subscribers and to the SIMPL delegate, in that
        /// order.
        /// </summary>
        private void IDChangedHandler(string newID)
        {
            if (_IDChanged != null)
                _IDChanged(newID);

            if (IDChangedSimpl != null)
                IDChangedSimpl(newID);
        }

        /// <summary>
        /// The SIMPL delegate receives 1 for connected and 0 for disconnected.
        /// </summary>
        private void ConnectionStateChangedHandler(bool connectedState)
        {
            if (_ConnectionStateChanged != null)
                _ConnectionStateChanged(connectedState);

            if (ConnectionStateChangedSimpl != null)
                ConnectionStateChangedSimpl(connectedState ? (ushort)1 : (ushort)0);
        }

        /// <summary>
        /// Accepts a server major lower than ours, or an equal major with a minor at or below ours;
        /// Build and Revision are ignored. With ours at 1.0, "0.9" and "1.0.7" pass, while "1.1"
        /// and "2.0" fail.
        /// </summary>
        private bool VerifyVersion(string serverProtocolVersion)
        {
            var serverVersion  = new Version(serverProtocolVersion);

            if (serverVersion.Major < _ProtocolVersion.Major || (serverVersion.Major == _ProtocolVersion.Major &&
                serverVersion.Minor <= _ProtocolVersion.Minor))
            {
                return true;
            }
            else
                return false;
        }
        
        #endregion

        #region Utilities

        /// <summary>
        /// Does nothing unless the value changes, so listeners see only transitions. Both the file
        /// update and the event callbacks run while the file lock is held.
        /// </summary>
        private void SetRegistrationStatus(bool registered)
        {
            try
            {
                _RegisteredStatusFileLock.Enter();
                if (registered != Registered)
                {
                    Registered     = registered;
                
                    if (registered)
                    {
                        var registrationCode = "";
                        if (File.Exists(_RegisteredStatusFileName))
                        {
                            registrationCode = File.ReadToEnd(_RegisteredStatusFileName, Encoding.Default);
                        }
                        // The file is rewritten only when the in-memory code is non-empty and
                        // differs from what is already stored, which avoids rewriting after a
                        // startup restore.
                        if (_RegistrationCode != registrationCode && _RegistrationCode != string.Empty)
                        {
                            // FileMode.Create truncates any existing file, so the file always
                            // holds exactly one code.
                            var file         = new FileStream(_RegisteredStatusFileName, FileMode.Create, FileAccess.Write);
                            try
                            {
                                file.Write(_RegistrationCode, Encoding.Default);
                            }
                            finally
                            {
                                file.Close();
                            }
                        }
                    }
                    else
                    {
                        // Unregistering removes the file, so the next startup reads the device as
                        // unregistered.
                        if (File.Exists(_RegisteredStatusFileName))
                        {
                            File.Delete(_RegisteredStatusFileName);
                        }
                    }

                    if (_RegisterStateChanged != null)
                        _RegisterStateChanged(registered);

                    if (RegisterStateChangedSimpl != null)
                        RegisterStateChangedSimpl(registered ? (ushort)1 : (ushort)0);
                }
            }
            finally
            {
                _RegisteredStatusFileLock.Leave();
            }
        }

        /// <summary>
        /// Acts only on a change. Establishing schedules the first heartbeat after 30 s; dropping
        /// stops the heartbeat timer.
        /// </summary>
        private void UpdateSessionStatus(bool sessionState)
        {
            if (sessionState != SessionEstablished)
            {
                SessionEstablished = sessionState;

                if (sessionState)
                    _HeartbeatTimer.Reset(_ShortRetryInterval);
                else
                    _HeartbeatTimer.Stop();

                if (_SessionStateChanged != null)
                    _SessionStateChanged(sessionState);

                if(SessionStateChangedSimpl != null)
                    SessionStateChangedSimpl(sessionState ? (ushort)1 : (ushort)0);
            }
        }

        /// <summary>
        /// Enabling resets the attempt count and schedules the first CreateSession after 30 s.
        /// Enabling again while already on does nothing, so further failures do not push back the
        /// pending attempt.
        /// </summary>
        private void UpdateRecoveryMode(bool state)
        {
            if (state != _RecoveryModeEnabled)
            {
                _RecoveryModeEnabled  = state;
                _RecoveryModeRetryCount = 0;
                if (_RecoveryModeEnabled)
                    _RecoveryModeTimer.Reset(_ShortRetryInterval);
                else
                    _RecoveryModeTimer.Stop();
            }
        }

        /// <summary>
        /// Example: after enabling, attempts 1 through 9 each reschedule after 30 s, and from
        /// attempt 10 on the gap is 10 minutes. If the device is no longer registered, recovery is
        /// switched off.
        /// </summary>
        private void RecoveryCallback(object notUsed)
        {
            if (!Registered)
            {
                UpdateRecoveryMode(false);
                return;
            }

            if (_RecoveryModeEnabled && !SessionEstablished)
            {
                SendCreateSession();
                _RecoveryModeRetryCount++;
                if (_RecoveryModeRetryCount < _ShortRetryMaxAttempts)
                    _RecoveryModeTimer.Reset(_ShortRetryInterval);
                else
                    _RecoveryModeTimer.Reset(_LongRetryInterval);
            }
        }

        /// <summary>
        /// Reschedules itself only after sending a heartbeat, so once the session or the
        /// registration drops, the cycle stops until UpdateSessionStatus(true) resets the timer.
        /// </summary>
        private void HeartbeatTimerCallback(object notUsed)
        {
            if (!Registered || !SessionEstablished)
            {
                return;
            }

            SendHeartbeat();
            _HeartbeatTimer.Reset(_ShortRetryInterval);
        }

        /// <summary>
        /// The file is optional JSON mapped onto DeveloperSettings. A parse error, or a null result
        /// from JSON "null", throws into the catch, which only logs, so the flags and URL stay at
        /// their defaults.
        /// </summary>
        private void UpdateDeveloperSettings()
        {
            try
            {
                _DeveloperFileLock.Enter();
                if (File.Exists(_DeveloperFileName))
                {
                    CrestronConsole.PrintLine("Alexa thinks developers are awesome!");
                    var developerSettings = File.ReadToEnd(_DeveloperFileName, Encoding.Default);
                    var developerOptions = JsonConvert.DeserializeObject<DeveloperSettings>(developerSettings);

                    if (developerOptions.EnableConsolePrints)
                    {
                        CrestronConsole.PrintLine("Enabling Alexa Console print statements ...");
                        ConnectionManager.TxPrintsEnabled = true;
                        MessageManager.EnableRxPrints = true;
                    }
                    if (developerOptions.EnableLogging)
                    {
                        CrestronConsole.PrintLine("Enabling Alexa logging ...");
                        ConnectionManager.LoggingEnabled = true;
                    }

                    // The URL is passed on even when the JSON omitted it, in which case it is the
                    // field's default value.
                    ConnectionManager.UpdateConnectionURL(developerOptions.ConnectionURL);
                }
            }
            catch (Exception)
            {
                ErrorLog.Notice("Remote Service: Session Manager encountered an exception while parsing the developer file");
            }
            finally
            {
                _DeveloperFileLock.Leave();
            }
        }

        /// <summary>
        /// Example: failures 1 to 3 only count; the fourth exceeds 3, resets the count, then
        /// disconnects and reinitializes ConnectionManager.
        /// </summary>
        private void IncrementCreateSessionRetries()
        {
            _CreateSessionRetries++;
            if (_CreateSessionRetries > _CreateSessionFailureMaxRetriesForCurrentConnection)
            {
                ErrorLog.Notice("MiriVia: Session Manager.CreateSession failed too many times... Creating a new connection");
                _CreateSessionRetries = 0;
                ConnectionManager.Disconnect();
                ConnectionManager.Initialize();
            }
        }
        #endregion  
    }
}
