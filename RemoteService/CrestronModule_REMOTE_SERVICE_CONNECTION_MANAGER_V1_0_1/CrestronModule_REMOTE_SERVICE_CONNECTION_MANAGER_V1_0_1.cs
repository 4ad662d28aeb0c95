/*
 * Connects control-system signals to a session manager object held in ALEXASESSION. Button pushes
 * call Initialize and switch static logging on or off, and a changed registration code string is
 * passed to SendRegister. State reports flow back the other way: FunctionMain stores four callback
 * delegates on the session manager, and the callbacks copy each reported state or ID onto an
 * output signal. LogosSimplSharpInitialize creates the session object and LogosSplusInitialize
 * creates the signals and attaches the input handlers. FunctionMain dereferences ALEXASESSION, so
 * that object must exist before it runs.
 */
using System;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
 
namespace CrestronModule_REMOTE_SERVICE_CONNECTION_MANAGER_V1_0_1
{
    public class CrestronModuleClass_REMOTE_SERVICE_CONNECTION_MANAGER_V1_0_1 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        /// <summary>
        /// Each signal kind (digital input, digital output, string input, string output) is
        /// numbered from 0 on its own. Indices repeat across kinds because each kind is kept in its
        /// own list in LogosSplusInitialize.
        /// </summary>
        const uint INITIALIZE__DigitalInput__ = 0;
        const uint ENABLELOGGING__DigitalInput__ = 1;
        const uint DISABLELOGGING__DigitalInput__ = 2;
        const uint REGISTRATIONCODE__AnalogSerialInput__ = 0;
        const uint INITIALIZED__DigitalOutput__ = 0;
        const uint REGISTERED__DigitalOutput__ = 1;
        const uint SESSIONESTABLISHED__DigitalOutput__ = 2;
        const uint CONNECTED__DigitalOutput__ = 3;
        const uint REGISTRATIONID__AnalogSerialOutput__ = 0;
        
        
        /// <summary>
        /// Created in LogosSimplSharpInitialize and shared by the input handlers and the delegate
        /// wiring in FunctionMain.
        /// </summary>
        MiriVia.Connection_Manager.SessionManager ALEXASESSION;
        StringInput REGISTRATIONCODE;
        private Crestron.Logos.SplusObjects.DigitalInput INITIALIZE;
        private Crestron.Logos.SplusObjects.DigitalInput ENABLELOGGING;
        private Crestron.Logos.SplusObjects.DigitalInput DISABLELOGGING;
        private Crestron.Logos.SplusObjects.DigitalOutput INITIALIZED;
        private Crestron.Logos.SplusObjects.DigitalOutput REGISTERED;
        private Crestron.Logos.SplusObjects.DigitalOutput SESSIONESTABLISHED;
        private Crestron.Logos.SplusObjects.DigitalOutput CONNECTED;
        private Crestron.Logos.SplusObjects.StringOutput REGISTRATIONID;
        private SplusNVRAM _SplusNVRAM;
        /// <summary>
        /// Sets INITIALIZED to 1 only after Initialize returns. If Initialize throws, the catch
        /// handler takes over and the output keeps its old value. No shown code ever sets it back
        /// to 0.
        /// </summary>
        object INITIALIZE_OnPush_0 (object __EventInfo__)
        
            { 
            try
            {
                SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 31;
                ALEXASESSION . Initialize ( ) ; 
                __context__.SourceCodeLine = 32;
                INITIALIZED  .Value = (ushort) ( 1 ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__EventInfo__); }
            return this;
            
        }
        
    /// <summary>
    /// Calls a static method on ConnectionManager, so the setting does not belong to this
    /// instance's session object.
    /// </summary>
    object ENABLELOGGING_OnPush_1 (object __EventInfo__)
    
        { 
        try
        {
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            MiriVia.Connection_Manager.ConnectionManager . EnableLogging ( ) ; 
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__EventInfo__); }
        return this;
        
    }
    
/// <summary>
/// Counterpart of ENABLELOGGING_OnPush_1, again through the static ConnectionManager rather than
/// ALEXASESSION.
/// </summary>
object DISABLELOGGING_OnPush_2 (object __EventInfo__)

    { 
    try
    {
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        MiriVia.Connection_Manager.ConnectionManager . DisableLogging ( ) ; 
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__EventInfo__); }
    return this;
    
}

/// <summary>
/// Runs on every change of the input and sends the whole current string unaltered, including an
/// empty one. The string input is created with a 255-character limit.
/// </summary>
object REGISTRATIONCODE_OnChange_3 (object __EventInfo__)

    { 
    try
    {
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 47;
        ALEXASESSION . SendRegister ( REGISTRATIONCODE  .ToString() ) ; 
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__EventInfo__); }
    return this;
    
}

/// <summary>
/// Invoked by the session manager through RegisterStateChangedSimpl. STATE is copied to REGISTERED
/// as given. There is no catch clause, so an exception goes back to the session manager's calling
/// code once the finally handler has run.
/// </summary>
public void REGISTERSTATECHANGED ( ushort STATE )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 52;
        REGISTERED  .Value = (ushort) ( STATE ) ; 
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Same pattern as REGISTERSTATECHANGED, wired through SessionStateChangedSimpl and driving
/// SESSIONESTABLISHED.
/// </summary>
public void SESSIONSTATECHANGED ( ushort STATE )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 57;
        SESSIONESTABLISHED  .Value = (ushort) ( STATE ) ; 
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Wired through IDChangedSimpl. UpdateValue puts the new ID text onto the REGISTRATIONID string
/// output.
/// </summary>
public void IDCHANGED ( SimplSharpString NEWID )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 62;
        REGISTRATIONID  .UpdateValue ( NEWID  .ToString() ) ; 
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Same pattern as REGISTERSTATECHANGED, wired through ConnectionStateChangedSimpl and driving
/// CONNECTED.
/// </summary>
public void CONNECTIONSTATECHANGED ( ushort STATE )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 67;
        CONNECTED  .Value = (ushort) ( STATE ) ; 
        
    }
    finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Assigns the delegates rather than adding to them, so each replaces any callback already stored
/// on those properties. Until this runs, state changes from the session manager do not reach the
/// outputs.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        __context__.SourceCodeLine = 76;
        ALEXASESSION . RegisterStateChangedSimpl  = new MiriVia.Connection_Manager.SessionManager.DelegateUshort( REGISTERSTATECHANGED ) ; 
        __context__.SourceCodeLine = 77;
        ALEXASESSION . SessionStateChangedSimpl  = new MiriVia.Connection_Manager.SessionManager.DelegateUshort( SESSIONSTATECHANGED ) ; 
        __context__.SourceCodeLine = 78;
        ALEXASESSION . IDChangedSimpl  = new MiriVia.Connection_Manager.SessionManager.DelegateSimplString( IDCHANGED ) ; 
        __context__.SourceCodeLine = 79;
        ALEXASESSION . ConnectionStateChangedSimpl  = new MiriVia.Connection_Manager.SessionManager.DelegateUshort( CONNECTIONSTATECHANGED ) ; 
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    return __obj__;
    }


public override void LogosSplusInitialize()
{
    
    // Created first so it can be published through NVRAM at the end of this method.
    _SplusNVRAM = new SplusNVRAM( this );
    
    // Every signal is built with its index constant and then added to the matching list under that
    // same index. That pairing is how an index resolves to its signal object.
    INITIALIZE  = new Crestron.Logos.SplusObjects.DigitalInput( INITIALIZE__DigitalInput__, this );
    m_DigitalInputList.Add( INITIALIZE__DigitalInput__, INITIALIZE );
    
    ENABLELOGGING  = new Crestron.Logos.SplusObjects.DigitalInput( ENABLELOGGING__DigitalInput__, this );
    m_DigitalInputList.Add( ENABLELOGGING__DigitalInput__, ENABLELOGGING );
    
    DISABLELOGGING  = new Crestron.Logos.SplusObjects.DigitalInput( DISABLELOGGING__DigitalInput__, this );
    m_DigitalInputList.Add( DISABLELOGGING__DigitalInput__, DISABLELOGGING );
    
    INITIALIZED  = new Crestron.Logos.SplusObjects.DigitalOutput( INITIALIZED__DigitalOutput__, this );
    m_DigitalOutputList.Add( INITIALIZED__DigitalOutput__, INITIALIZED );
    
    REGISTERED  = new Crestron.Logos.SplusObjects.DigitalOutput( REGISTERED__DigitalOutput__, this );
    m_DigitalOutputList.Add( REGISTERED__DigitalOutput__, REGISTERED );
    
    SESSIONESTABLISHED  = new Crestron.Logos.SplusObjects.DigitalOutput( SESSIONESTABLISHED__DigitalOutput__, this );
    m_DigitalOutputList.Add( SESSIONESTABLISHED__DigitalOutput__, SESSIONESTABLISHED );
    
    CONNECTED  = new Crestron.Logos.SplusObjects.DigitalOutput( CONNECTED__DigitalOutput__, this );
    m_DigitalOutputList.Add( CONNECTED__DigitalOutput__, CONNECTED );
    
    REGISTRATIONCODE = new Crestron.Logos.SplusObjects.StringInput( REGISTRATIONCODE__AnalogSerialInput__, 255, this );
    m_StringInputList.Add( REGISTRATIONCODE__AnalogSerialInput__, REGISTRATIONCODE );
    
    REGISTRATIONID  = new Crestron.Logos.SplusObjects.StringOutput( REGISTRATIONID__AnalogSerialOutput__, this );
    m_StringOutputList.Add( REGISTRATIONID__AnalogSerialOutput__, REGISTRATIONID );
    
    // Copies a host-name resolver from a SocketInfo onto InitialParametersClass.
    SocketInfo __SocketInfo__ = new SocketInfo( 1, this );
    InitialParametersClass.ResolveHostName = __SocketInfo__.ResolveHostName;
    
    // Handlers are attached only after every signal exists. A push or serial change then runs the
    // numbered handler above, which is wrapped in InputChangeHandlerWrapper.
    INITIALIZE.OnDigitalPush.Add( new InputChangeHandlerWrapper( INITIALIZE_OnPush_0, false ) );
    ENABLELOGGING.OnDigitalPush.Add( new InputChangeHandlerWrapper( ENABLELOGGING_OnPush_1, false ) );
    DISABLELOGGING.OnDigitalPush.Add( new InputChangeHandlerWrapper( DISABLELOGGING_OnPush_2, false ) );
    REGISTRATIONCODE.OnSerialChange.Add( new InputChangeHandlerWrapper( REGISTRATIONCODE_OnChange_3, false ) );
    
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
}

public override void LogosSimplSharpInitialize()
{
    // The session object is created here, separately from signal setup, and FunctionMain then
    // reads it to wire the callbacks.
    ALEXASESSION = new MiriVia.Connection_Manager.SessionManager();
    
    
}

public CrestronModuleClass_REMOTE_SERVICE_CONNECTION_MANAGER_V1_0_1 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}

/// <summary>
/// Returns an int because the caller side has no bool type: 1 for a null reference, 0 for anything
/// else.
/// </summary>
public int  IsNull ( object  obj )
    {
    int __return__ = 0;
    if (  ( Object.ReferenceEquals( obj, null ) ) )
        { 
        
        __return__ = (int) ( 1 ) ; 
        return __return__; 
		
        } 
        
    else 
        { 
        
        __return__ = (int) ( 0 ) ; 
        return __return__; 
		
        } 
        
    }
    



/// <summary>
/// Wraps CEvent so Reset, Set and Wait report success as 1 and failure as 0 instead of a bool. For
/// example, a Wait that times out returns 0.
/// </summary>
public class __CEvent__ : CEvent
{
    public __CEvent__() {}
    public void Close() { base.Close(); }
	public int  Reset() { return (int) ( (base.Reset() ? 1 : 0) ); }
	public int  Set() { return (int) ( (base.Set() ? 1 : 0) ); }
	public int  Wait( int timeOutInMs ) { return (int) ( (base.Wait( timeOutInMs ) ? 1 : 0) ); }
}

/// <summary>
/// Same bool-to-int wrapping for CMutex. WaitForMutex returns 1 on success, and ReleaseMutex passes
/// straight through.
/// </summary>
public class __CMutex__ : CMutex
{
    public __CMutex__() {}
    public void Close() { base.Close(); }
	public void  ReleaseMutex() { base.ReleaseMutex(); }
	public int  WaitForMutex() { return (int) ( (base.WaitForMutex() ? 1 : 0) ); }
}

/// <summary>
/// Declares no fields, so this instance has nothing for NVRAM to hold.
/// </summary>
[SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : SplusStructureBase
{

    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) { }
    
    
}

}
}
