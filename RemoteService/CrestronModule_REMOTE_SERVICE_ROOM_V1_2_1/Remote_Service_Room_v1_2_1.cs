/*
 * Bridges a SIMPL program to a room component object held in ROOM: input joins carry device state
 * in, and the component's delegates drive output joins back out. LogosSplusInitialize creates
 * every input, output and parameter, gives each its join number and attaches the change handlers;
 * LogosSimplSharpInitialize creates ROOM, and FunctionMain hands ROOM one delegate per outbound
 * command. A push on INITIALIZE names the room and registers lighting, shade, thermostat and
 * generic loads from the parameters, then raises INITIALIZED. After that, level, setpoint, mode,
 * offline and scene-name inputs are forwarded to ROOM. Index 0 stands for the room-wide light or
 * shade throughout.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace CrestronModule_REMOTE_SERVICE_ROOM_V1_2_1
{
    /// <summary>
    /// Module class whose fields are the join objects, the ROOM component and an NVRAM structure.
    /// Every input and output array is addressed from 1 to its size, so loops and indices passed to
    /// or from ROOM for individual devices run from 1, and 0 is kept for the room-wide light or
    /// shade.
    /// </summary>
    public class CrestronModuleClass_REMOTE_SERVICE_ROOM_V1_2_1 : Crestron.Logos.SplusObjects.SplusObject
    {
        /// <summary>
        /// Static, so a single lock object is shared by every instance of this module class in the
        /// program rather than one per instance.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        /// <summary>
        /// Digital input join numbers, counted from 0 in declaration order; each scalar input takes
        /// one number, and an array takes as many consecutive numbers as it has elements.
        /// </summary>
        const uint INITIALIZE__DigitalInput__ = 0;
        const uint ROOMLIGHTISON__DigitalInput__ = 1;
        const uint ROOMLIGHTISOFFLINE__DigitalInput__ = 2;
        /// <summary>
        /// Analog and string inputs share one AnalogSerialInput numbering separate from the digital
        /// inputs, so ROOMLIGHTSETLEVEL at 0 and ROOMSHADESETPOSITION at 1 sit beside the setpoint
        /// inputs at 2 through 10 without clashing with digital join 0.
        /// </summary>
        const uint ROOMLIGHTSETLEVEL__AnalogSerialInput__ = 0;
        const uint ROOMSHADEISOPEN__DigitalInput__ = 3;
        const uint ROOMSHADEISCLOSED__DigitalInput__ = 4;
        const uint ROOMSHADEISOFFLINE__DigitalInput__ = 5;
        const uint ROOMSHADESETPOSITION__AnalogSerialInput__ = 1;
        const uint INHEATMODE__DigitalInput__ = 6;
        const uint HEATMODEAVAILABLE__DigitalInput__ = 7;
        const uint INCOOLMODE__DigitalInput__ = 8;
        const uint COOLMODEAVAILABLE__DigitalInput__ = 9;
        const uint INAUTOMODE__DigitalInput__ = 10;
        const uint AUTOMODEAVAILABLE__DigitalInput__ = 11;
        const uint INOFFMODE__DigitalInput__ = 12;
        const uint THERMOSTATISOFFLINE__DigitalInput__ = 13;
        const uint AUTOMODEISSINGLESETPOINT__DigitalInput__ = 14;
        const uint CURRENTHEATSETPOINT__AnalogSerialInput__ = 2;
        const uint CURRENTCOOLSETPOINT__AnalogSerialInput__ = 3;
        const uint CURRENTAUTOSETPOINT__AnalogSerialInput__ = 4;
        const uint MINHEATSETPOINT__AnalogSerialInput__ = 5;
        const uint MAXHEATSETPOINT__AnalogSerialInput__ = 6;
        const uint MINCOOLSETPOINT__AnalogSerialInput__ = 7;
        const uint MAXCOOLSETPOINT__AnalogSerialInput__ = 8;
        const uint MINAUTOSETPOINT__AnalogSerialInput__ = 9;
        const uint MAXAUTOSETPOINT__AnalogSerialInput__ = 10;
        const uint FANSPEEDISAUTO__DigitalInput__ = 15;
        const uint FANSPEEDISON__DigitalInput__ = 16;
        const uint FANSPEEDISLOW__DigitalInput__ = 17;
        const uint FANSPEEDISMEDIUM__DigitalInput__ = 18;
        const uint FANSPEEDISHIGH__DigitalInput__ = 19;
        const uint FANSPEEDISOFF__DigitalInput__ = 20;
        const uint TEMPERATUREINDEGF__DigitalInput__ = 21;
        const uint TEMPERATUREINDEGC__DigitalInput__ = 22;
        /// <summary>
        /// LIGHTISON is a 10-element array based at 23, so it covers 23 through 32 and
        /// LIGHTISOFFLINE must start at 33; each following base is the previous base plus that
        /// array's size, giving SHADEISOPEN 43 to 52, SHADEISCLOSED 53 to 62, SHADEISOFFLINE 63 to
        /// 72, then five-element generic arrays at 73 to 77 and 78 to 82.
        /// </summary>
        const uint LIGHTISON__DigitalInput__ = 23;
        const uint LIGHTISOFFLINE__DigitalInput__ = 33;
        /// <summary>
        /// LIGHTLEVEL occupies analog joins 11 to 20 and SHADEPOSITION 21 to 30; GENERICDEVICELEVEL
        /// has five elements, 31 to 35, so the string arrays follow at 36 to 45 for light scene
        /// names and 46 to 55 for shade scene names.
        /// </summary>
        const uint LIGHTLEVEL__AnalogSerialInput__ = 11;
        const uint SHADEISOPEN__DigitalInput__ = 43;
        const uint SHADEISCLOSED__DigitalInput__ = 53;
        const uint SHADEISOFFLINE__DigitalInput__ = 63;
        const uint SHADEPOSITION__AnalogSerialInput__ = 21;
        const uint GENERICDEVICEISON__DigitalInput__ = 73;
        const uint GENERICDEVICEISOFFLINE__DigitalInput__ = 78;
        const uint GENERICDEVICELEVEL__AnalogSerialInput__ = 31;
        const uint LIGHTSCENENAME__AnalogSerialInput__ = 36;
        const uint SHADESCENENAME__AnalogSerialInput__ = 46;
        /// <summary>
        /// Digital output numbering is independent of the inputs: the scalar outputs take 0 through
        /// 18, then the arrays follow with LIGHTINGDEVICEON at 19 to 28, LIGHTINGDEVICEOFF 29 to
        /// 38, SHADEDEVICEOPEN 39 to 48, SHADEDEVICECLOSE 49 to 58, the generic pairs 59 to 63 and
        /// 64 to 68, and the two scene arrays 69 to 78 and 79 to 88.
        /// </summary>
        const uint INITIALIZED__DigitalOutput__ = 0;
        const uint ROOMLIGHTON__DigitalOutput__ = 1;
        const uint ROOMLIGHTOFF__DigitalOutput__ = 2;
        /// <summary>
        /// Analog outputs have their own numbering: five scalars take 0 to 4, then
        /// LIGHTINGDEVICELEVEL spans 5 to 14, SHADEDEVICEPOSITION 15 to 24 and
        /// GENERICDEVICESETLEVEL 25 to 29.
        /// </summary>
        const uint ROOMLIGHTLEVEL__AnalogSerialOutput__ = 0;
        const uint ROOMSHADEOPEN__DigitalOutput__ = 3;
        const uint ROOMSHADECLOSE__DigitalOutput__ = 4;
        const uint ROOMSHADEPOSITION__AnalogSerialOutput__ = 1;
        const uint SETTHERMOSTATMODEHEAT__DigitalOutput__ = 5;
        const uint SETTHERMOSTATMODECOOL__DigitalOutput__ = 6;
        const uint SETTHERMOSTATMODEAUTO__DigitalOutput__ = 7;
        const uint SETTHERMOSTATMODEOFF__DigitalOutput__ = 8;
        const uint SETHEATSETPOINT__AnalogSerialOutput__ = 2;
        const uint SETCOOLSETPOINT__AnalogSerialOutput__ = 3;
        const uint SETAUTOSETPOINT__AnalogSerialOutput__ = 4;
        const uint SETFANSPEEDAUTO__DigitalOutput__ = 9;
        const uint SETFANSPEEDON__DigitalOutput__ = 10;
        const uint SETFANSPEEDLOW__DigitalOutput__ = 11;
        const uint SETFANSPEEDMEDIUM__DigitalOutput__ = 12;
        const uint SETFANSPEEDHIGH__DigitalOutput__ = 13;
        const uint SETFANSPEEDOFF__DigitalOutput__ = 14;
        const uint RECALLTOOCOLD__DigitalOutput__ = 15;
        const uint RECALLTOOWARM__DigitalOutput__ = 16;
        const uint RECALLTOODARK__DigitalOutput__ = 17;
        const uint RECALLTOOBRIGHT__DigitalOutput__ = 18;
        const uint LIGHTINGDEVICEON__DigitalOutput__ = 19;
        const uint LIGHTINGDEVICEOFF__DigitalOutput__ = 29;
        const uint LIGHTINGDEVICELEVEL__AnalogSerialOutput__ = 5;
        const uint SHADEDEVICEOPEN__DigitalOutput__ = 39;
        const uint SHADEDEVICECLOSE__DigitalOutput__ = 49;
        const uint SHADEDEVICEPOSITION__AnalogSerialOutput__ = 15;
        const uint GENERICDEVICEON__DigitalOutput__ = 59;
        const uint GENERICDEVICEOFF__DigitalOutput__ = 64;
        const uint GENERICDEVICESETLEVEL__AnalogSerialOutput__ = 25;
        const uint RECALLLIGHTSCENE__DigitalOutput__ = 69;
        const uint RECALLSHADESCENE__DigitalOutput__ = 79;
        /// <summary>
        /// Parameter numbering starts at 10 rather than 0. After the six scalars at 10 to 15,
        /// LIGHTDEVICENAME spans 16 to 25, LIGHTDEVICEDESCRIPTION 26 to 35, the two light flag
        /// arrays 36 to 45 and 46 to 55, the four shade arrays 56 to 95, and the five-element
        /// generic arrays 96 to 100, 101 to 105, 106 to 110 and 111 to 115.
        /// </summary>
        const uint ROOMNAME__Parameter__ = 10;
        const uint THERMOSTATNAME__Parameter__ = 11;
        const uint THERMOSTATDESCRIPTION__Parameter__ = 12;
        const uint ROOMLIGHTENABLED__Parameter__ = 13;
        const uint ROOMSHADEENABLED__Parameter__ = 14;
        const uint ROOMTHERMOSTATENABLED__Parameter__ = 15;
        const uint LIGHTDEVICENAME__Parameter__ = 16;
        const uint LIGHTDEVICEDESCRIPTION__Parameter__ = 26;
        const uint LIGHTDEVICESUPPORTSONOFF__Parameter__ = 36;
        const uint LIGHTDEVICESUPPORTSLEVELS__Parameter__ = 46;
        const uint SHADEDEVICENAME__Parameter__ = 56;
        const uint SHADEDEVICEDESCRIPTION__Parameter__ = 66;
        const uint SHADEDEVICESUPPORTSOPENCLOSE__Parameter__ = 76;
        const uint SHADEDEVICESUPPORTSPOSITION__Parameter__ = 86;
        const uint GENERICDEVICENAME__Parameter__ = 96;
        const uint GENERICDEVICEDESCRIPTION__Parameter__ = 101;
        const uint GENERICDEVICESUPPORTSONOFF__Parameter__ = 106;
        const uint GENERICDEVICESUPPORTSLEVELS__Parameter__ = 111;
        /// <summary>
        /// Input join objects; they stay null until LogosSplusInitialize constructs them, so no
        /// handler may run before that method has finished.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput INITIALIZE;
        Crestron.Logos.SplusObjects.DigitalInput ROOMLIGHTISON;
        Crestron.Logos.SplusObjects.DigitalInput ROOMLIGHTISOFFLINE;
        Crestron.Logos.SplusObjects.AnalogInput ROOMLIGHTSETLEVEL;
        Crestron.Logos.SplusObjects.DigitalInput ROOMSHADEISOPEN;
        Crestron.Logos.SplusObjects.DigitalInput ROOMSHADEISCLOSED;
        Crestron.Logos.SplusObjects.DigitalInput ROOMSHADEISOFFLINE;
        Crestron.Logos.SplusObjects.AnalogInput ROOMSHADESETPOSITION;
        Crestron.Logos.SplusObjects.DigitalInput INHEATMODE;
        Crestron.Logos.SplusObjects.DigitalInput HEATMODEAVAILABLE;
        Crestron.Logos.SplusObjects.DigitalInput INCOOLMODE;
        Crestron.Logos.SplusObjects.DigitalInput COOLMODEAVAILABLE;
        Crestron.Logos.SplusObjects.DigitalInput INAUTOMODE;
        Crestron.Logos.SplusObjects.DigitalInput AUTOMODEAVAILABLE;
        Crestron.Logos.SplusObjects.DigitalInput INOFFMODE;
        Crestron.Logos.SplusObjects.DigitalInput THERMOSTATISOFFLINE;
        Crestron.Logos.SplusObjects.DigitalInput AUTOMODEISSINGLESETPOINT;
        Crestron.Logos.SplusObjects.AnalogInput CURRENTHEATSETPOINT;
        Crestron.Logos.SplusObjects.AnalogInput CURRENTCOOLSETPOINT;
        Crestron.Logos.SplusObjects.AnalogInput CURRENTAUTOSETPOINT;
        Crestron.Logos.SplusObjects.AnalogInput MINHEATSETPOINT;
        Crestron.Logos.SplusObjects.AnalogInput MAXHEATSETPOINT;
        Crestron.Logos.SplusObjects.AnalogInput MINCOOLSETPOINT;
        Crestron.Logos.SplusObjects.AnalogInput MAXCOOLSETPOINT;
        Crestron.Logos.SplusObjects.AnalogInput MINAUTOSETPOINT;
        Crestron.Logos.SplusObjects.AnalogInput MAXAUTOSETPOINT;
        /// <summary>
        /// The six fan-speed state inputs are created and registered as joins, but no handler is
        /// attached to them in LogosSplusInitialize, so their values are not forwarded anywhere by
        /// this class.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput FANSPEEDISAUTO;
        Crestron.Logos.SplusObjects.DigitalInput FANSPEEDISON;
        Crestron.Logos.SplusObjects.DigitalInput FANSPEEDISLOW;
        Crestron.Logos.SplusObjects.DigitalInput FANSPEEDISMEDIUM;
        Crestron.Logos.SplusObjects.DigitalInput FANSPEEDISHIGH;
        Crestron.Logos.SplusObjects.DigitalInput FANSPEEDISOFF;
        Crestron.Logos.SplusObjects.DigitalInput TEMPERATUREINDEGF;
        Crestron.Logos.SplusObjects.DigitalInput TEMPERATUREINDEGC;
        /// <summary>
        /// Per-device input arrays. Element i of each light array (1 to 10) describes the same
        /// physical light as element i of the light parameter arrays, and the same pairing holds
        /// for shades and for the five generic devices.
        /// </summary>
        InOutArray<DigitalInput> LIGHTISON;
        InOutArray<DigitalInput> LIGHTISOFFLINE;
        InOutArray<AnalogInput> LIGHTLEVEL;
        InOutArray<DigitalInput> SHADEISOPEN;
        InOutArray<DigitalInput> SHADEISCLOSED;
        InOutArray<DigitalInput> SHADEISOFFLINE;
        InOutArray<AnalogInput> SHADEPOSITION;
        InOutArray<DigitalInput> GENERICDEVICEISON;
        InOutArray<DigitalInput> GENERICDEVICEISOFFLINE;
        InOutArray<AnalogInput> GENERICDEVICELEVEL;
        InOutArray<StringInput> LIGHTSCENENAME;
        InOutArray<StringInput> SHADESCENENAME;
        /// <summary>
        /// Output join objects written by the delegates that ROOM invokes; the digital ones are
        /// mostly driven as momentary pulses, the analog ones hold the last value written.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalOutput INITIALIZED;
        Crestron.Logos.SplusObjects.DigitalOutput ROOMLIGHTON;
        Crestron.Logos.SplusObjects.DigitalOutput ROOMLIGHTOFF;
        Crestron.Logos.SplusObjects.AnalogOutput ROOMLIGHTLEVEL;
        Crestron.Logos.SplusObjects.DigitalOutput ROOMSHADEOPEN;
        Crestron.Logos.SplusObjects.DigitalOutput ROOMSHADECLOSE;
        Crestron.Logos.SplusObjects.AnalogOutput ROOMSHADEPOSITION;
        Crestron.Logos.SplusObjects.DigitalOutput SETTHERMOSTATMODEHEAT;
        Crestron.Logos.SplusObjects.DigitalOutput SETTHERMOSTATMODECOOL;
        Crestron.Logos.SplusObjects.DigitalOutput SETTHERMOSTATMODEAUTO;
        Crestron.Logos.SplusObjects.DigitalOutput SETTHERMOSTATMODEOFF;
        Crestron.Logos.SplusObjects.AnalogOutput SETHEATSETPOINT;
        Crestron.Logos.SplusObjects.AnalogOutput SETCOOLSETPOINT;
        Crestron.Logos.SplusObjects.AnalogOutput SETAUTOSETPOINT;
        Crestron.Logos.SplusObjects.DigitalOutput SETFANSPEEDAUTO;
        Crestron.Logos.SplusObjects.DigitalOutput SETFANSPEEDON;
        Crestron.Logos.SplusObjects.DigitalOutput SETFANSPEEDLOW;
        Crestron.Logos.SplusObjects.DigitalOutput SETFANSPEEDMEDIUM;
        Crestron.Logos.SplusObjects.DigitalOutput SETFANSPEEDHIGH;
        Crestron.Logos.SplusObjects.DigitalOutput SETFANSPEEDOFF;
        Crestron.Logos.SplusObjects.DigitalOutput RECALLTOOCOLD;
        Crestron.Logos.SplusObjects.DigitalOutput RECALLTOOWARM;
        Crestron.Logos.SplusObjects.DigitalOutput RECALLTOODARK;
        Crestron.Logos.SplusObjects.DigitalOutput RECALLTOOBRIGHT;
        /// <summary>
        /// Per-device output arrays, indexed 1 to 10 for lights and shades and 1 to 5 for generic
        /// devices, matching the index ROOM passes into the corresponding delegate.
        /// </summary>
        InOutArray<DigitalOutput> LIGHTINGDEVICEON;
        InOutArray<DigitalOutput> LIGHTINGDEVICEOFF;
        InOutArray<AnalogOutput> LIGHTINGDEVICELEVEL;
        InOutArray<DigitalOutput> SHADEDEVICEOPEN;
        InOutArray<DigitalOutput> SHADEDEVICECLOSE;
        InOutArray<AnalogOutput> SHADEDEVICEPOSITION;
        InOutArray<DigitalOutput> GENERICDEVICEON;
        InOutArray<DigitalOutput> GENERICDEVICEOFF;
        InOutArray<AnalogOutput> GENERICDEVICESETLEVEL;
        InOutArray<DigitalOutput> RECALLLIGHTSCENE;
        InOutArray<DigitalOutput> RECALLSHADESCENE;
        /// <summary>
        /// Parameters are only read inside the INITIALIZE push handler, so a changed parameter
        /// value takes effect only after INITIALIZE is pushed again.
        /// </summary>
        StringParameter ROOMNAME;
        StringParameter THERMOSTATNAME;
        StringParameter THERMOSTATDESCRIPTION;
        UShortParameter ROOMLIGHTENABLED;
        UShortParameter ROOMSHADEENABLED;
        UShortParameter ROOMTHERMOSTATENABLED;
        /// <summary>
        /// Parallel parameter arrays: for slot i, the name, description and capability flags are
        /// all passed together to one Add call, and a blank name makes the whole slot be skipped
        /// regardless of the other values.
        /// </summary>
        InOutArray<StringParameter> LIGHTDEVICENAME;
        InOutArray<StringParameter> LIGHTDEVICEDESCRIPTION;
        InOutArray<UShortParameter> LIGHTDEVICESUPPORTSONOFF;
        InOutArray<UShortParameter> LIGHTDEVICESUPPORTSLEVELS;
        InOutArray<StringParameter> SHADEDEVICENAME;
        InOutArray<StringParameter> SHADEDEVICEDESCRIPTION;
        InOutArray<UShortParameter> SHADEDEVICESUPPORTSOPENCLOSE;
        InOutArray<UShortParameter> SHADEDEVICESUPPORTSPOSITION;
        InOutArray<StringParameter> GENERICDEVICENAME;
        InOutArray<StringParameter> GENERICDEVICEDESCRIPTION;
        InOutArray<UShortParameter> GENERICDEVICESUPPORTSONOFF;
        InOutArray<UShortParameter> GENERICDEVICESUPPORTSLEVELS;
        /// <summary>
        /// The room component every handler calls into and that calls back through the delegates;
        /// it is created in LogosSimplSharpInitialize, and FunctionMain and all handlers
        /// dereference it.
        /// </summary>
        private MiriVia.Room.AlexaRoomSimplComponent ROOM;
        /// <summary>
        /// Holds the module's NVRAM structure, created first in LogosSplusInitialize and exposed
        /// through the inherited NVRAM field at the end of that method.
        /// </summary>
        SplusNVRAM _SplusNVRAM;
        /// <summary>
        /// Runs on a rising edge of INITIALIZE. It names the room, then registers loads in a fixed
        /// order: named lights, the default light, named shades, the default shade, the named
        /// thermostat, the default thermostat and named generic devices, and finally raises
        /// INITIALIZED. Each named load is given its current offline input as its starting state,
        /// so ROOM does not have to wait for an offline change to learn it.
        /// </summary>
        object INITIALIZE_OnPush_0 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                // Sets up the execution context from the signal event; the matching
                // ObjectFinallyHandler call in the finally block releases it on every exit path.
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                
                ushort I = 0;
                ushort INITIALOFFLINESTATUS = 0;
                
                
                __context__.SourceCodeLine = 175;
                // The room name goes to ROOM before any load is added, so every Add call below
                // targets a room that has already been given its name.
                ROOM . Initialize ( ROOMNAME .ToString() ) ; 
                __context__.SourceCodeLine = 177;
                ushort __FN_FOREND_VAL__1 = (ushort)10; 
                int __FN_FORSTEP_VAL__1 = (int)1; 
                for ( I  = 1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= 1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= 1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                    { 
                    __context__.SourceCodeLine = 179;
                    // A blank name means the slot is unused and nothing is sent for it. Slots need
                    // not be filled in order here: names only in slots 1 and 3 register loads 1
                    // and 3, each keeping its own slot number as its index.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (CrestronString) LIGHTDEVICENAME [ I ]  !=  "" ) ) ) )
                        { 
                        __context__.SourceCodeLine = 181;
                        // The offline input is sampled at the moment of the push so the new load
                        // starts with the current state; later changes reach ROOM through
                        // LIGHTISOFFLINE_OnChange_29 instead.
                        INITIALOFFLINESTATUS = (ushort) ( LIGHTISOFFLINE[ I ] .Value ) ; 
                        __context__.SourceCodeLine = 182;
                        // Arguments are index, name, description, the fixed strings "Crestron" and
                        // "Light", the supports-levels flag, the supports-on/off flag and the
                        // offline state. The levels flag comes before the on/off flag, the reverse
                        // of the parameter declaration order, so keep that order when editing the
                        // call.
                        ROOM . AddLightingLoad ( (ushort)( I ), LIGHTDEVICENAME[ I ] .ToString(), LIGHTDEVICEDESCRIPTION[ I ] .ToString(), "Crestron", "Light", (ushort)( LIGHTDEVICESUPPORTSLEVELS[ I ] .Value ), (ushort)( LIGHTDEVICESUPPORTSONOFF[ I ] .Value ), (ushort)( INITIALOFFLINESTATUS )) ; 
                        } 
                    
                    __context__.SourceCodeLine = 177;
                    } 
                
                __context__.SourceCodeLine = 186;
                // Any non-zero ROOMLIGHTENABLED adds the default lighting load, the one this
                // module's handlers address with index 0 (ROOMLIGHTON, ROOMLIGHTOFF,
                // ROOMLIGHTLEVEL and ROOMLIGHTISOFFLINE).
                if ( Functions.TestForTrue  ( ( ROOMLIGHTENABLED  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 188;
                    ROOM . AddDefaultLightingLoad ( ) ; 
                    } 
                
                __context__.SourceCodeLine = 191;
                ushort __FN_FOREND_VAL__2 = (ushort)10; 
                int __FN_FORSTEP_VAL__2 = (int)1; 
                for ( I  = 1; (__FN_FORSTEP_VAL__2 > 0)  ? ( (I  >= 1) && (I  <= __FN_FOREND_VAL__2) ) : ( (I  <= 1) && (I  >= __FN_FOREND_VAL__2) ) ; I  += (ushort)__FN_FORSTEP_VAL__2) 
                    { 
                    __context__.SourceCodeLine = 193;
                    // As with lights, a blank shade name skips only that slot, and later filled
                    // slots are still registered with their own numbers.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (CrestronString) SHADEDEVICENAME [ I ]  !=  "" ) ) ) )
                        { 
                        __context__.SourceCodeLine = 195;
                        // Initial offline state for shade slot I, read from the SHADEISOFFLINE
                        // element with the same index.
                        INITIALOFFLINESTATUS = (ushort) ( SHADEISOFFLINE[ I ] .Value ) ; 
                        __context__.SourceCodeLine = 196;
                        // Shade arguments keep the same layout with "Shade" as the type string;
                        // here the supports-position flag comes before the supports-open/close
                        // flag, again reversed from the parameter declaration order.
                        ROOM . AddShadeLoad ( (ushort)( I ), SHADEDEVICENAME[ I ] .ToString(), SHADEDEVICEDESCRIPTION[ I ] .ToString(), "Crestron", "Shade", (ushort)( SHADEDEVICESUPPORTSPOSITION[ I ] .Value ), (ushort)( SHADEDEVICESUPPORTSOPENCLOSE[ I ] .Value ), (ushort)( INITIALOFFLINESTATUS )) ; 
                        } 
                    
                    __context__.SourceCodeLine = 191;
                    } 
                
                __context__.SourceCodeLine = 200;
                // Any non-zero ROOMSHADEENABLED adds the default shade load, which this module's
                // callbacks and feedback handlers reach through index 0.
                if ( Functions.TestForTrue  ( ( ROOMSHADEENABLED  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 202;
                    ROOM . AddDefaultShadeLoad ( ) ; 
                    } 
                
                __context__.SourceCodeLine = 205;
                // At most one thermostat is registered, and only when THERMOSTATNAME is non-empty;
                // it always uses index 1, which is why THERMOSTATISOFFLINE_OnChange_33 updates
                // index 1 as well as index 0.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (CrestronString) THERMOSTATNAME != "" ) ) ) )
                    { 
                    __context__.SourceCodeLine = 207;
                    // The thermostat's initial offline state comes from the single
                    // THERMOSTATISOFFLINE input, read at the moment of the push.
                    INITIALOFFLINESTATUS = (ushort) ( THERMOSTATISOFFLINE.Value ) ; 
                    __context__.SourceCodeLine = 208;
                    ROOM . AddThermostatLoad ( (ushort)( 1 ), THERMOSTATNAME .ToString(), THERMOSTATDESCRIPTION .ToString(), "Crestron", "Thermostat", (ushort)( INITIALOFFLINESTATUS )) ; 
                    } 
                
                __context__.SourceCodeLine = 211;
                // The default thermostat is added independently of the named one, so with a name
                // set and ROOMTHERMOSTATENABLED non-zero both loads exist in ROOM.
                if ( Functions.TestForTrue  ( ( ROOMTHERMOSTATENABLED  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 213;
                    ROOM . AddDefaultThermostatLoad ( ) ; 
                    } 
                
                __context__.SourceCodeLine = 216;
                // The generic loop stops at 5, matching the five-element generic arrays; indexing
                // past 5 would go beyond every generic array built in LogosSplusInitialize.
                ushort __FN_FOREND_VAL__3 = (ushort)5; 
                int __FN_FORSTEP_VAL__3 = (int)1; 
                for ( I  = 1; (__FN_FORSTEP_VAL__3 > 0)  ? ( (I  >= 1) && (I  <= __FN_FOREND_VAL__3) ) : ( (I  <= 1) && (I  >= __FN_FOREND_VAL__3) ) ; I  += (ushort)__FN_FORSTEP_VAL__3) 
                    { 
                    __context__.SourceCodeLine = 218;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (CrestronString) GENERICDEVICENAME [ I ]  !=  "" ) ) ) )
                        { 
                        __context__.SourceCodeLine = 220;
                        INITIALOFFLINESTATUS = (ushort) ( GENERICDEVICEISOFFLINE[ I ] .Value ) ; 
                        __context__.SourceCodeLine = 221;
                        // Generic loads use "Device" as the type string and pass supports-levels
                        // before supports-on/off, the same ordering as the light call.
                        ROOM . AddGenericLoad ( (ushort)( I ), GENERICDEVICENAME[ I ] .ToString(), GENERICDEVICEDESCRIPTION[ I ] .ToString(), "Crestron", "Device", (ushort)( GENERICDEVICESUPPORTSLEVELS[ I ] .Value ), (ushort)( GENERICDEVICESUPPORTSONOFF[ I ] .Value ), (ushort)( INITIALOFFLINESTATUS )) ; 
                        } 
                    
                    __context__.SourceCodeLine = 216;
                    } 
                
                __context__.SourceCodeLine = 225;
                // Raised only after every Add call has returned. Nothing in this class clears it,
                // so a second push of INITIALIZE re-runs all of the calls above while INITIALIZED
                // stays at 1.
                INITIALIZED  .Value = (ushort) ( 1 ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            // The handler returns the module instance as its result object, as every signal
            // handler in this class does.
            return this;
            
        }
        
    /// <summary>
    /// Invoked by ROOM through the LightingDeviceOnSimpl delegate set in FunctionMain. INDEX 0
    /// pulses the room-wide ROOMLIGHTON output; any other INDEX pulses that element of
    /// LIGHTINGDEVICEON, so INDEX 3 pulses digital output join 21 (base 19 plus 2).
    /// </summary>
    public void LIGHTINGDEVICEONCALLBACK ( ushort INDEX )
        {
        // There is no catch block, so an exception thrown here propagates back into ROOM, which
        // made the call; ObjectFinallyHandler still runs on every exit.
        try
        {
        // The delegate variant of the start code is used because this call comes from ROOM rather
        // than from a signal change, so there is no SignalEventArgs to pass.
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 458;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( INDEX == 0 ) ) ) )
            { 
            __context__.SourceCodeLine = 460;
            // Setting the output high and then immediately low makes a momentary pulse, so the
            // SIMPL logic sees a fresh rising edge each time even when the same command repeats.
            ROOMLIGHTON  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 461;
            ROOMLIGHTON  .Value = (ushort) ( 0 ) ; 
            } 
        
        else 
            {
            __context__.SourceCodeLine = 465;
            // INDEX 1 to 10 select elements 1 to 10, which sit on digital output joins 19 to 28.
            LIGHTINGDEVICEON [ INDEX]  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 466;
            LIGHTINGDEVICEON [ INDEX]  .Value = (ushort) ( 0 ) ; 
            }
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Mirror of LIGHTINGDEVICEONCALLBACK for the off command: INDEX 0 pulses ROOMLIGHTOFF, and any
/// other INDEX pulses LIGHTINGDEVICEOFF, so INDEX 10 pulses join 38 (base 29 plus 9).
/// </summary>
public void LIGHTINGDEVICEOFFCALLBACK ( ushort INDEX )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 472;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( INDEX == 0 ) ) ) )
            { 
            __context__.SourceCodeLine = 474;
            // High then low, giving a single off pulse to the room-wide lighting logic.
            ROOMLIGHTOFF  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 475;
            ROOMLIGHTOFF  .Value = (ushort) ( 0 ) ; 
            } 
        
        else 
            {
            __context__.SourceCodeLine = 479;
            LIGHTINGDEVICEOFF [ INDEX]  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 480;
            LIGHTINGDEVICEOFF [ INDEX]  .Value = (ushort) ( 0 ) ; 
            }
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Sets a level and leaves it in place instead of pulsing. INDEX 0 with LEVEL 32768 sets
/// ROOMLIGHTLEVEL to 32768; INDEX 2 with the same LEVEL sets LIGHTINGDEVICELEVEL[2], analog output
/// join 6 (base 5 plus 1), to 32768. LEVEL is a ushort and is written through unchanged, so the
/// full 0 to 65535 range is possible.
/// </summary>
public void LIGHTINGDEVICESETLEVELCALLBACK ( ushort INDEX , ushort LEVEL )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 486;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( INDEX == 0 ) ) ) )
            { 
            __context__.SourceCodeLine = 488;
            ROOMLIGHTLEVEL  .Value = (ushort) ( LEVEL ) ; 
            } 
        
        else 
            {
            __context__.SourceCodeLine = 492;
            // The analog output holds this value until ROOM calls again with the same index.
            LIGHTINGDEVICELEVEL [ INDEX]  .Value = (ushort) ( LEVEL ) ; 
            }
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Shade counterpart of the light on command, wired to ShadeDeviceOnSimpl: an on request opens the
/// shade, pulsing ROOMSHADEOPEN for INDEX 0 or SHADEDEVICEOPEN[INDEX] otherwise, so INDEX 1 pulses
/// join 39.
/// </summary>
public void SHADEDEVICEONCALLBACK ( ushort INDEX )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 498;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( INDEX == 0 ) ) ) )
            { 
            __context__.SourceCodeLine = 500;
            // Momentary open pulse for the room-wide shade.
            ROOMSHADEOPEN  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 501;
            ROOMSHADEOPEN  .Value = (ushort) ( 0 ) ; 
            } 
        
        else 
            {
            __context__.SourceCodeLine = 505;
            SHADEDEVICEOPEN [ INDEX]  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 506;
            SHADEDEVICEOPEN [ INDEX]  .Value = (ushort) ( 0 ) ; 
            }
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Wired to ShadeDeviceOffSimpl, so an off request closes the shade: INDEX 0 pulses ROOMSHADECLOSE,
/// and any other INDEX pulses SHADEDEVICECLOSE[INDEX], whose joins run 49 to 58.
/// </summary>
public void SHADEDEVICEOFFCALLBACK ( ushort INDEX )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 512;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( INDEX == 0 ) ) ) )
            { 
            __context__.SourceCodeLine = 514;
            ROOMSHADECLOSE  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 515;
            ROOMSHADECLOSE  .Value = (ushort) ( 0 ) ; 
            } 
        
        else 
            {
            __context__.SourceCodeLine = 519;
            SHADEDEVICECLOSE [ INDEX]  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 520;
            SHADEDEVICECLOSE [ INDEX]  .Value = (ushort) ( 0 ) ; 
            }
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Position counterpart of the light level callback: INDEX 0 writes ROOMSHADEPOSITION, any other
/// INDEX writes SHADEDEVICEPOSITION[INDEX], whose analog joins run 15 to 24. The value is written
/// through unchanged and held.
/// </summary>
public void SHADEDEVICESETPOSITIONCALLBACK ( ushort INDEX , ushort LEVEL )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 526;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( INDEX == 0 ) ) ) )
            { 
            __context__.SourceCodeLine = 528;
            ROOMSHADEPOSITION  .Value = (ushort) ( LEVEL ) ; 
            } 
        
        else 
            {
            __context__.SourceCodeLine = 532;
            SHADEDEVICEPOSITION [ INDEX]  .Value = (ushort) ( LEVEL ) ; 
            }
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Generic devices have no room-wide output, so there is no INDEX 0 branch; INDEX 1 to 5 pulse
/// GENERICDEVICEON elements on joins 59 to 63.
/// </summary>
public void GENERICDEVICEONCALLBACK ( ushort INDEX )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 538;
        // High then low for a single momentary on command.
        GENERICDEVICEON [ INDEX]  .Value = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 539;
        GENERICDEVICEON [ INDEX]  .Value = (ushort) ( 0 ) ; 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Off command for generic device INDEX, pulsing GENERICDEVICEOFF on joins 64 to 68 for INDEX 1 to
/// 5.
/// </summary>
public void GENERICDEVICEOFFCALLBACK ( ushort INDEX )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 544;
        GENERICDEVICEOFF [ INDEX]  .Value = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 545;
        GENERICDEVICEOFF [ INDEX]  .Value = (ushort) ( 0 ) ; 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Writes the requested level to GENERICDEVICESETLEVEL[INDEX], analog joins 25 to 29 for INDEX 1 to
/// 5, and holds it there.
/// </summary>
public void GENERICDEVICESETLEVELCALLBACK ( ushort INDEX , ushort LEVEL )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 550;
        GENERICDEVICESETLEVEL [ INDEX]  .Value = (ushort) ( LEVEL ) ; 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Called by ROOM with a new heat setpoint, which is passed to SETHEATSETPOINT unchanged; any scale
/// or unit is whatever ROOM supplies, as nothing here converts it.
/// </summary>
public void THERMOSTATLOADSETHEATSETPOINTCALLBACK ( ushort SETPOINT )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 555;
        SETHEATSETPOINT  .Value = (ushort) ( SETPOINT ) ; 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Cool setpoint request from ROOM, passed straight through to the SETCOOLSETPOINT analog output.
/// </summary>
public void THERMOSTATLOADSETCOOLSETPOINTCALLBACK ( ushort SETPOINT )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 560;
        SETCOOLSETPOINT  .Value = (ushort) ( SETPOINT ) ; 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Single auto setpoint request from ROOM, passed straight through to SETAUTOSETPOINT.
/// </summary>
public void THERMOSTATLOADSETAUTOSETPOINTCALLBACK ( ushort SETPOINT )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 565;
        SETAUTOSETPOINT  .Value = (ushort) ( SETPOINT ) ; 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Mode codes are 0 off, 1 cool, 2 heat and 3 auto, the same numbering the INOFFMODE, INCOOLMODE,
/// INHEATMODE and INAUTOMODE handlers report back to ROOM. Each matching case pulses one output; a
/// MODE above 3 matches no case and changes nothing.
/// </summary>
public void THERMOSTATLOADSETMODECALLBACK ( ushort MODE )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 570;
        switch ( MODE  )
            { 
            case 0 : 
            
                {
                __context__.SourceCodeLine = 574;
                // Pulse rather than hold, so repeated off requests each produce a new rising edge.
                SETTHERMOSTATMODEOFF  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 575;
                SETTHERMOSTATMODEOFF  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 576;
                break ; 
                }
            
            case 1 : 
            
                {
                __context__.SourceCodeLine = 580;
                SETTHERMOSTATMODECOOL  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 581;
                SETTHERMOSTATMODECOOL  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 582;
                break ; 
                }
            
            case 2 : 
            
                {
                __context__.SourceCodeLine = 586;
                SETTHERMOSTATMODEHEAT  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 587;
                SETTHERMOSTATMODEHEAT  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 588;
                break ; 
                }
            
            case 3 : 
            
                {
                __context__.SourceCodeLine = 592;
                SETTHERMOSTATMODEAUTO  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 593;
                SETTHERMOSTATMODEAUTO  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 594;
                break ; 
                }
            
            } 
            
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Pulses the RECALLLIGHTSCENE element whose number matches the slot the scene was registered with
/// in REPOPULATELIGHTINGSCENES, so scene 2 pulses digital output join 70. An INDEX above 10 fails
/// the guard and is ignored, because the array has only ten elements.
/// </summary>
public void RECALLLIGHTINGSCENE ( ushort INDEX )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 601;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( INDEX <= 10 ) ) ) )
            { 
            __context__.SourceCodeLine = 603;
            // High then low, a momentary recall pulse for the scene.
            RECALLLIGHTSCENE [ INDEX]  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 604;
            RECALLLIGHTSCENE [ INDEX]  .Value = (ushort) ( 0 ) ; 
            } 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Shade-scene version of RECALLLIGHTINGSCENE: INDEX up to 10 pulses that element of
/// RECALLSHADESCENE (joins 79 to 88), and larger values are ignored by the guard.
/// </summary>
public void RECALLSHADINGSCENE ( ushort INDEX )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 610;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( INDEX <= 10 ) ) ) )
            { 
            __context__.SourceCodeLine = 612;
            RECALLSHADESCENE [ INDEX]  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 613;
            RECALLSHADESCENE [ INDEX]  .Value = (ushort) ( 0 ) ; 
            } 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Delegate with no arguments; ROOM calls it and the RECALLTOOCOLD output gets a single pulse.
/// </summary>
public void RECALLTOOCOLDSIMPLCALLBACK ( )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 619;
        RECALLTOOCOLD  .Value = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 620;
        RECALLTOOCOLD  .Value = (ushort) ( 0 ) ; 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Pulses RECALLTOOWARM once per call from ROOM; like the other no-argument recalls it takes no
/// index.
/// </summary>
public void RECALLTOOWARMSIMPLCALLBACK ( )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 625;
        RECALLTOOWARM  .Value = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 626;
        RECALLTOOWARM  .Value = (ushort) ( 0 ) ; 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Pulses RECALLTOODARK once per call from ROOM.
/// </summary>
public void RECALLTOODARKSIMPLCALLBACK ( )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 631;
        RECALLTOODARK  .Value = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 632;
        RECALLTOODARK  .Value = (ushort) ( 0 ) ; 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Pulses RECALLTOOBRIGHT once per call from ROOM.
/// </summary>
public void RECALLTOOBRIGHTSIMPLCALLBACK ( )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 637;
        RECALLTOOBRIGHT  .Value = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 638;
        RECALLTOOBRIGHT  .Value = (ushort) ( 0 ) ; 
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Fan codes are 0 auto, 1 on, 2 low, 3 medium, 4 high and 5 off, each pulsing one SETFANSPEED
/// output; a MODE above 5 matches no case and nothing happens. For example, MODE 3 pulses
/// SETFANSPEEDMEDIUM, digital output join 12.
/// </summary>
public void THERMOSTATLOADSETFANSPEEDCALLBACK ( ushort MODE )
        {
        try
        {
        Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
        __context__.SourceCodeLine = 643;
        switch ( MODE  )
            { 
            case 0 : 
            
                {
                __context__.SourceCodeLine = 647;
                SETFANSPEEDAUTO  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 648;
                SETFANSPEEDAUTO  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 649;
                break ; 
                }
            
            case 1 : 
            
                {
                __context__.SourceCodeLine = 653;
                SETFANSPEEDON  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 654;
                SETFANSPEEDON  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 655;
                break ; 
                }
            
            case 2 : 
            
                {
                __context__.SourceCodeLine = 659;
                SETFANSPEEDLOW  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 660;
                SETFANSPEEDLOW  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 661;
                break ; 
                }
            
            case 3 : 
            
                {
                __context__.SourceCodeLine = 665;
                SETFANSPEEDMEDIUM  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 666;
                SETFANSPEEDMEDIUM  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 667;
                break ; 
                }
            
            case 4 : 
            
                {
                __context__.SourceCodeLine = 671;
                SETFANSPEEDHIGH  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 672;
                SETFANSPEEDHIGH  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 673;
                break ; 
                }
            
            case 5 : 
            
                {
                __context__.SourceCodeLine = 677;
                SETFANSPEEDOFF  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 678;
                SETFANSPEEDOFF  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 679;
                break ; 
                }
            
            } 
            
        
        
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
/// <summary>
/// Walks the ten light scene name inputs in order and sends each to ROOM with its slot number,
/// stopping at the first blank name. Names in slots 1, 2 and 4 therefore register only scenes 1 and
/// 2 on this pass; slot 4 is not sent until slot 3 is filled. Every call re-sends all leading
/// scenes, not just the one that changed.
/// </summary>
void REPOPULATELIGHTINGSCENES ( Crestron.Logos.SplusObjects.SplusExecutionContext __context__ )
        {
        ushort I = 0;
        
        
        __context__.SourceCodeLine = 151;
        ushort __FN_FOREND_VAL__1 = (ushort)10; 
        int __FN_FORSTEP_VAL__1 = (int)1; 
        for ( I  = 1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= 1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= 1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
            { 
            __context__.SourceCodeLine = 153;
            // Returning on the first empty name makes the scene list end at the first gap, so
            // scene names have to be filled contiguously from slot 1.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (CrestronString) LIGHTSCENENAME [ I ]  ==  "" ) ) ) )
                {
                __context__.SourceCodeLine = 154;
                return ; 
                }
            
            __context__.SourceCodeLine = 155;
            // The slot number doubles as the scene index that ROOM later passes back to
            // RECALLLIGHTINGSCENE, so slot and output element always agree.
            ROOM . AddLightingScene ( (ushort)( I ), LIGHTSCENENAME[ I ] .ToString()) ; 
            __context__.SourceCodeLine = 151;
            } 
        
        
        }
        
    /// <summary>
    /// Any of the ten light scene name inputs changing rebuilds the scene list from slot 1,
    /// regardless of which element changed.
    /// </summary>
    object LIGHTSCENENAME_OnChange_35 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 686;
                 REPOPULATELIGHTINGSCENES (  __context__  ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Same walk as REPOPULATELIGHTINGSCENES over the ten shade scene names, stopping at the first
    /// blank and sending each earlier name with its slot number.
    /// </summary>
    void REPOPULATESHADESCENES ( Crestron.Logos.SplusObjects.SplusExecutionContext __context__ )
        {
        ushort I = 0;
        
        
        __context__.SourceCodeLine = 162;
        ushort __FN_FOREND_VAL__1 = (ushort)10; 
        int __FN_FORSTEP_VAL__1 = (int)1; 
        for ( I  = 1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= 1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= 1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
            { 
            __context__.SourceCodeLine = 164;
            // A blank name ends the shade scene list here, so later non-blank slots are not sent.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (CrestronString) SHADESCENENAME [ I ]  ==  "" ) ) ) )
                {
                __context__.SourceCodeLine = 165;
                return ; 
                }
            
            __context__.SourceCodeLine = 166;
            ROOM . AddShadeScene ( (ushort)( I ), SHADESCENENAME[ I ] .ToString()) ; 
            __context__.SourceCodeLine = 162;
            } 
        
        
        }
        
    /// <summary>
    /// Any change to a shade scene name input re-sends the whole leading run of shade scenes.
    /// </summary>
    object SHADESCENENAME_OnChange_36 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 691;
                 REPOPULATESHADESCENES (  __context__  ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    /// <summary>
    /// One handler serves all ten LIGHTLEVEL inputs. It asks which element fired and reports that
    /// element's value as lighting feedback under the same index: if LIGHTLEVEL[3] (analog join 13)
    /// changes to 32768, ROOM receives index 3 and level 32768.
    /// </summary>
    object LIGHTLEVEL_OnChange_1 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                
                ushort ANALOGINDEX = 0;
                ushort LEVEL = 0;
                
                
                __context__.SourceCodeLine = 232;
                // Returns the 1-based element of the array that triggered this event, which is
                // also the device index used when the load was registered.
                ANALOGINDEX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
                __context__.SourceCodeLine = 233;
                // Reads the current value of the element that fired; a handler running a little
                // later sees the value present at that moment.
                LEVEL = (ushort) ( LIGHTLEVEL[ ANALOGINDEX ] .UshortValue ) ; 
                __context__.SourceCodeLine = 235;
                ROOM . SetLightingDeviceFeedback ( (ushort)( ANALOGINDEX ), (ushort)( LEVEL )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Per-shade position feedback: the changed SHADEPOSITION element's index and value go to ROOM,
    /// so a change on analog join 24, element 4, is reported as index 4.
    /// </summary>
    object SHADEPOSITION_OnChange_2 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                
                ushort ANALOGINDEX = 0;
                ushort LEVEL = 0;
                
                
                __context__.SourceCodeLine = 242;
                ANALOGINDEX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
                __context__.SourceCodeLine = 243;
                LEVEL = (ushort) ( SHADEPOSITION[ ANALOGINDEX ] .UshortValue ) ; 
                __context__.SourceCodeLine = 245;
                ROOM . SetShadeDeviceFeedback ( (ushort)( ANALOGINDEX ), (ushort)( LEVEL )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Generic device level feedback: one handler for all five elements; the changed element's
    /// index (1 to 5) and its value are forwarded to ROOM.
    /// </summary>
    object GENERICDEVICELEVEL_OnChange_3 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                
                ushort ANALOGINDEX = 0;
                ushort LEVEL = 0;
                
                
                __context__.SourceCodeLine = 253;
                ANALOGINDEX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
                __context__.SourceCodeLine = 254;
                LEVEL = (ushort) ( GENERICDEVICELEVEL[ ANALOGINDEX ] .UshortValue ) ; 
                __context__.SourceCodeLine = 256;
                ROOM . SetGenericDeviceFeedback ( (ushort)( ANALOGINDEX ), (ushort)( LEVEL )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Each change of the current heat setpoint input is forwarded to ROOM unchanged as thermostat
    /// feedback; there is no index because only the thermostat-level methods are called.
    /// </summary>
    object CURRENTHEATSETPOINT_OnChange_4 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort SETPOINT = 0;
                
                __context__.SourceCodeLine = 262;
                SETPOINT = (ushort) ( CURRENTHEATSETPOINT  .UshortValue ) ; 
                __context__.SourceCodeLine = 263;
                ROOM . SetThermostatLoadHeatSetpointFeedback ( (ushort)( SETPOINT )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Current cool setpoint feedback, forwarded to ROOM on each change.
    /// </summary>
    object CURRENTCOOLSETPOINT_OnChange_5 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort SETPOINT = 0;
                
                __context__.SourceCodeLine = 269;
                SETPOINT = (ushort) ( CURRENTCOOLSETPOINT  .UshortValue ) ; 
                __context__.SourceCodeLine = 270;
                ROOM . SetThermostatLoadCoolSetpointFeedback ( (ushort)( SETPOINT )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Current auto setpoint feedback, forwarded to ROOM on each change.
    /// </summary>
    object CURRENTAUTOSETPOINT_OnChange_6 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort SETPOINT = 0;
                
                __context__.SourceCodeLine = 276;
                SETPOINT = (ushort) ( CURRENTAUTOSETPOINT  .UshortValue ) ; 
                __context__.SourceCodeLine = 277;
                ROOM . SetThermostatLoadAutoSetpointFeedback ( (ushort)( SETPOINT )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Setpoint limits are forwarded as they change, independently of each other; nothing here
    /// checks that a minimum stays below its maximum.
    /// </summary>
    object MINHEATSETPOINT_OnChange_7 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort SETPOINT = 0;
                
                __context__.SourceCodeLine = 283;
                SETPOINT = (ushort) ( MINHEATSETPOINT  .UshortValue ) ; 
                __context__.SourceCodeLine = 284;
                ROOM . SetThermostatLoadMinHeatSetpoint ( (ushort)( SETPOINT )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Maximum heat setpoint, forwarded unchanged on each change.
    /// </summary>
    object MAXHEATSETPOINT_OnChange_8 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort SETPOINT = 0;
                
                __context__.SourceCodeLine = 290;
                SETPOINT = (ushort) ( MAXHEATSETPOINT  .UshortValue ) ; 
                __context__.SourceCodeLine = 291;
                ROOM . SetThermostatLoadMaxHeatSetpoint ( (ushort)( SETPOINT )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Minimum cool setpoint, forwarded unchanged on each change.
    /// </summary>
    object MINCOOLSETPOINT_OnChange_9 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort SETPOINT = 0;
                
                __context__.SourceCodeLine = 297;
                SETPOINT = (ushort) ( MINCOOLSETPOINT  .UshortValue ) ; 
                __context__.SourceCodeLine = 298;
                ROOM . SetThermostatLoadMinCoolSetpoint ( (ushort)( SETPOINT )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Maximum cool setpoint, forwarded unchanged on each change.
    /// </summary>
    object MAXCOOLSETPOINT_OnChange_10 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort SETPOINT = 0;
                
                __context__.SourceCodeLine = 304;
                SETPOINT = (ushort) ( MAXCOOLSETPOINT  .UshortValue ) ; 
                __context__.SourceCodeLine = 305;
                ROOM . SetThermostatLoadMaxCoolSetpoint ( (ushort)( SETPOINT )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Minimum auto setpoint, forwarded unchanged on each change.
    /// </summary>
    object MINAUTOSETPOINT_OnChange_11 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort SETPOINT = 0;
                
                __context__.SourceCodeLine = 311;
                SETPOINT = (ushort) ( MINAUTOSETPOINT  .UshortValue ) ; 
                __context__.SourceCodeLine = 312;
                ROOM . SetThermostatLoadMinAutoSetpoint ( (ushort)( SETPOINT )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Maximum auto setpoint, forwarded unchanged on each change.
    /// </summary>
    object MAXAUTOSETPOINT_OnChange_12 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort SETPOINT = 0;
                
                __context__.SourceCodeLine = 318;
                SETPOINT = (ushort) ( MAXAUTOSETPOINT  .UshortValue ) ; 
                __context__.SourceCodeLine = 319;
                ROOM . SetThermostatLoadMaxAutoSetpoint ( (ushort)( SETPOINT )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// The room-wide shade analog input is reported to ROOM as shade feedback for index 0, the same
    /// call SHADEPOSITION_OnChange_2 makes for indices 1 to 10.
    /// </summary>
    object ROOMSHADESETPOSITION_OnChange_13 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort LEVEL = 0;
                
                __context__.SourceCodeLine = 326;
                LEVEL = (ushort) ( ROOMSHADESETPOSITION  .UshortValue ) ; 
                __context__.SourceCodeLine = 327;
                ROOM . SetShadeDeviceFeedback ( (ushort)( 0 ), (ushort)( LEVEL )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// The room-wide light analog input is reported as lighting feedback for index 0, sharing the
    /// same ROOM method as the per-light inputs.
    /// </summary>
    object ROOMLIGHTSETLEVEL_OnChange_14 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort LEVEL = 0;
                
                __context__.SourceCodeLine = 333;
                LEVEL = (ushort) ( ROOMLIGHTSETLEVEL  .UshortValue ) ; 
                __context__.SourceCodeLine = 334;
                ROOM . SetLightingDeviceFeedback ( (ushort)( 0 ), (ushort)( LEVEL )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Mode feedback is sent only on a rising edge, with code 0 for off; a mode input going low
    /// sends nothing, so ROOM keeps the last reported mode until another mode input goes high.
    /// </summary>
    object INOFFMODE_OnPush_15 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 339;
                ROOM . SetThermostatLoadModeFeedback ( (ushort)( 0 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Rising edge of INCOOLMODE reports mode code 1, matching case 1 of
    /// THERMOSTATLOADSETMODECALLBACK.
    /// </summary>
    object INCOOLMODE_OnPush_16 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 344;
                ROOM . SetThermostatLoadModeFeedback ( (ushort)( 1 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Rising edge of INHEATMODE reports mode code 2.
    /// </summary>
    object INHEATMODE_OnPush_17 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 349;
                ROOM . SetThermostatLoadModeFeedback ( (ushort)( 2 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Rising edge of INAUTOMODE reports mode code 3.
    /// </summary>
    object INAUTOMODE_OnPush_18 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 354;
                ROOM . SetThermostatLoadModeFeedback ( (ushort)( 3 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Heat-mode availability follows the input level: the push handler sends 1 and the matching
    /// release handler sends 0, so ROOM's flag tracks the digital signal in both directions.
    /// </summary>
    object HEATMODEAVAILABLE_OnPush_19 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 359;
                ROOM . SetThermostatLoadHeatModeAvailable ( (ushort)( 1 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Falling edge of HEATMODEAVAILABLE clears availability with 0.
    /// </summary>
    object HEATMODEAVAILABLE_OnRelease_20 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 364;
                ROOM . SetThermostatLoadHeatModeAvailable ( (ushort)( 0 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Cool-mode availability set to 1 on the rising edge; the release handler below clears it.
    /// </summary>
    object COOLMODEAVAILABLE_OnPush_21 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 369;
                ROOM . SetThermostatLoadCoolModeAvailable ( (ushort)( 1 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Falling edge of COOLMODEAVAILABLE sends 0.
    /// </summary>
    object COOLMODEAVAILABLE_OnRelease_22 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 374;
                ROOM . SetThermostatLoadCoolModeAvailable ( (ushort)( 0 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Auto-mode availability set to 1 on the rising edge.
    /// </summary>
    object AUTOMODEAVAILABLE_OnPush_23 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 379;
                ROOM . SetThermostatLoadAutoModeAvailable ( (ushort)( 1 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Falling edge of AUTOMODEAVAILABLE sends 0.
    /// </summary>
    object AUTOMODEAVAILABLE_OnRelease_24 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 384;
                ROOM . SetThermostatLoadAutoModeAvailable ( (ushort)( 0 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Tells ROOM the auto mode uses a single setpoint while the input is high (1); the release
    /// handler resets it to 0.
    /// </summary>
    object AUTOMODEISSINGLESETPOINT_OnPush_25 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 389;
                ROOM . SetThermostatAutoModeIsSingleSetpoint ( (ushort)( 1 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Falling edge reverts to 0 for the single-setpoint flag.
    /// </summary>
    object AUTOMODEISSINGLESETPOINT_OnRelease_26 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 394;
                ROOM . SetThermostatAutoModeIsSingleSetpoint ( (ushort)( 0 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Unit code 1 is sent for Fahrenheit and 2 for Celsius. Both units are reported only on rising
    /// edges and neither has a release handler, so the last unit pushed stays in effect.
    /// </summary>
    object TEMPERATUREINDEGF_OnPush_27 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 399;
                ROOM . SetThermostatTemperatureUnitFeedback ( (ushort)( 1 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Rising edge of TEMPERATUREINDEGC sends unit code 2.
    /// </summary>
    object TEMPERATUREINDEGC_OnPush_28 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                __context__.SourceCodeLine = 404;
                ROOM . SetThermostatTemperatureUnitFeedback ( (ushort)( 2 )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Fires on both edges of any LIGHTISOFFLINE element. The offline calls take (index, type,
    /// status), with type 0 for lights, 1 for shades, 2 for the thermostat and 3 for generic
    /// devices; so light 5 going offline sends (5, 0, 1), and coming back sends (5, 0, 0).
    /// </summary>
    object LIGHTISOFFLINE_OnChange_29 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                
                ushort INDEX = 0;
                ushort STATUS = 0;
                
                
                __context__.SourceCodeLine = 411;
                // The changed element's 1-based index, which matches the index that light was
                // registered with during INITIALIZE.
                INDEX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
                __context__.SourceCodeLine = 412;
                STATUS = (ushort) ( LIGHTISOFFLINE[ INDEX ] .Value ) ; 
                __context__.SourceCodeLine = 413;
                ROOM . UpdateOfflineStatus ( (ushort)( INDEX ), (ushort)( 0 ), (ushort)( STATUS )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Room-wide light offline changes are sent with index 0 and type 0, the index the default
    /// lighting load is addressed by elsewhere in this module.
    /// </summary>
    object ROOMLIGHTISOFFLINE_OnChange_30 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort STATUS = 0;
                
                __context__.SourceCodeLine = 419;
                STATUS = (ushort) ( ROOMLIGHTISOFFLINE.Value ) ; 
                __context__.SourceCodeLine = 420;
                ROOM . UpdateOfflineStatus ( (ushort)( 0 ), (ushort)( 0 ), (ushort)( STATUS )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Shade offline changes, sent with the changed element's index and type 1; shade 2 going
    /// offline sends (2, 1, 1).
    /// </summary>
    object SHADEISOFFLINE_OnChange_31 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                
                ushort INDEX = 0;
                ushort STATUS = 0;
                
                
                __context__.SourceCodeLine = 426;
                INDEX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
                __context__.SourceCodeLine = 427;
                STATUS = (ushort) ( SHADEISOFFLINE[ INDEX ] .Value ) ; 
                __context__.SourceCodeLine = 428;
                ROOM . UpdateOfflineStatus ( (ushort)( INDEX ), (ushort)( 1 ), (ushort)( STATUS )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Room-wide shade offline state is sent as index 0, type 1.
    /// </summary>
    object ROOMSHADEISOFFLINE_OnChange_32 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort STATUS = 0;
                
                __context__.SourceCodeLine = 434;
                STATUS = (ushort) ( ROOMSHADEISOFFLINE.Value ) ; 
                __context__.SourceCodeLine = 435;
                ROOM . UpdateOfflineStatus ( (ushort)( 0 ), (ushort)( 1 ), (ushort)( STATUS )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// One thermostat offline input drives two entries: index 0 for the default thermostat and
    /// index 1 for the named thermostat registered in INITIALIZE, both with type 2 and the same
    /// status.
    /// </summary>
    object THERMOSTATISOFFLINE_OnChange_33 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                ushort STATUS = 0;
                
                __context__.SourceCodeLine = 442;
                STATUS = (ushort) ( THERMOSTATISOFFLINE.Value ) ; 
                __context__.SourceCodeLine = 444;
                // Updated first for index 0; the index 1 update follows with the identical status
                // value.
                ROOM . UpdateOfflineStatus ( (ushort)( 0 ), (ushort)( 2 ), (ushort)( STATUS )) ; 
                __context__.SourceCodeLine = 445;
                ROOM . UpdateOfflineStatus ( (ushort)( 1 ), (ushort)( 2 ), (ushort)( STATUS )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
    /// <summary>
    /// Generic device offline changes use type 3 and the changed element's index, 1 to 5.
    /// </summary>
    object GENERICDEVICEISOFFLINE_OnChange_34 ( object __EventInfo__ )
        { Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode( __SignalEventArg__);
                
                
                ushort INDEX = 0;
                ushort STATUS = 0;
                
                
                __context__.SourceCodeLine = 451;
                INDEX = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
                __context__.SourceCodeLine = 452;
                STATUS = (ushort) ( GENERICDEVICEISOFFLINE[ INDEX ] .Value ) ; 
                __context__.SourceCodeLine = 453;
                ROOM . UpdateOfflineStatus ( (ushort)( INDEX ), (ushort)( 3 ), (ushort)( STATUS )) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    
/// <summary>
/// Points ROOM's twenty outbound delegates at the callback methods above. Until this runs, ROOM
/// holds none of this module's callbacks, and it dereferences ROOM, so it depends on
/// LogosSimplSharpInitialize having created the component. Single-argument callbacks use
/// DelegateInt, the two-argument level and position callbacks use DelegateIntInt, and the four
/// recall callbacks use DelegateNoParams.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
        try
        {
            Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
            __context__.SourceCodeLine = 702;
            // The three lighting delegates carry a device index where 0 means the room-wide light.
            ROOM . LightingDeviceOnSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( LIGHTINGDEVICEONCALLBACK ) ; 
            __context__.SourceCodeLine = 703;
            ROOM . LightingDeviceOffSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( LIGHTINGDEVICEOFFCALLBACK ) ; 
            __context__.SourceCodeLine = 704;
            ROOM . LightingDeviceSetLevelSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateIntInt ( LIGHTINGDEVICESETLEVELCALLBACK ) ; 
            __context__.SourceCodeLine = 706;
            // The shade delegates are named On and Off in ROOM but drive the open and close
            // outputs here.
            ROOM . ShadeDeviceOnSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( SHADEDEVICEONCALLBACK ) ; 
            __context__.SourceCodeLine = 707;
            ROOM . ShadeDeviceOffSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( SHADEDEVICEOFFCALLBACK ) ; 
            __context__.SourceCodeLine = 708;
            ROOM . ShadeDeviceSetPositionSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateIntInt ( SHADEDEVICESETPOSITIONCALLBACK ) ; 
            __context__.SourceCodeLine = 710;
            // The generic device delegates have no index 0 branch in their callbacks; only indices
            // 1 to 5 map to outputs.
            ROOM . GenericDeviceOnSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( GENERICDEVICEONCALLBACK ) ; 
            __context__.SourceCodeLine = 711;
            ROOM . GenericDeviceOffSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( GENERICDEVICEOFFCALLBACK ) ; 
            __context__.SourceCodeLine = 712;
            ROOM . GenericDeviceSetLevelSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateIntInt ( GENERICDEVICESETLEVELCALLBACK ) ; 
            __context__.SourceCodeLine = 714;
            // Setpoint delegates pass values straight to the analog setpoint outputs; the mode and
            // fan-speed delegates pass codes translated by switch statements.
            ROOM . ThermostatLoadSetHeatSetpointSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( THERMOSTATLOADSETHEATSETPOINTCALLBACK ) ; 
            __context__.SourceCodeLine = 715;
            ROOM . ThermostatLoadSetCoolSetpointSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( THERMOSTATLOADSETCOOLSETPOINTCALLBACK ) ; 
            __context__.SourceCodeLine = 716;
            ROOM . ThermostatLoadSetAutoSetpointSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( THERMOSTATLOADSETAUTOSETPOINTCALLBACK ) ; 
            __context__.SourceCodeLine = 717;
            ROOM . ThermostatLoadSetModeSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( THERMOSTATLOADSETMODECALLBACK ) ; 
            __context__.SourceCodeLine = 718;
            ROOM . ThermostatLoadSetFanSpeedSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( THERMOSTATLOADSETFANSPEEDCALLBACK ) ; 
            __context__.SourceCodeLine = 720;
            // Scene recall delegates carry the slot index given to ROOM when the scene names were
            // sent.
            ROOM . RecallLightSceneSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( RECALLLIGHTINGSCENE ) ; 
            __context__.SourceCodeLine = 721;
            ROOM . RecallShadeSceneSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateInt ( RECALLSHADINGSCENE ) ; 
            __context__.SourceCodeLine = 723;
            // Parameterless recall delegates, each pulsing one fixed output.
            ROOM . RecallTooColdSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateNoParams ( RECALLTOOCOLDSIMPLCALLBACK ) ; 
            __context__.SourceCodeLine = 724;
            ROOM . RecallTooWarmSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateNoParams ( RECALLTOOWARMSIMPLCALLBACK ) ; 
            __context__.SourceCodeLine = 725;
            ROOM . RecallTooDarkSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateNoParams ( RECALLTOODARKSIMPLCALLBACK ) ; 
            __context__.SourceCodeLine = 726;
            ROOM . RecallTooBrightSimpl = new MiriVia.Room.AlexaRoomSimplComponent.DelegateNoParams ( RECALLTOOBRIGHTSIMPLCALLBACK ) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(); }
        // Returns the object it was given, as the override requires.
        return __obj__;
        }
        
        /// <summary>
        /// NVRAM structure with no fields, so nothing in this module is kept across restarts
        /// through it.
        /// </summary>
        [Crestron.Logos.SplusObjects.SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : Crestron.Logos.SplusObjects.SplusStructureBase
        {
        
            public SplusNVRAM( Crestron.Logos.SplusObjects.SplusObject __caller__ ) : base( __caller__ ) {}
            
            
        }
        
        /// <summary>
        /// Builds every join object, registers each in the base class list for its kind keyed by
        /// join number, and only then attaches the change handlers, because a handler can only be
        /// added to an object that already exists. Finally it hands the NVRAM structure to the base
        /// class.
        /// </summary>
        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM( this );
            
            // Each scalar input is constructed with its join number and immediately added to the
            // digital input list under the same number, so the number in the constant and the list
            // key always match.
            INITIALIZE = new Crestron.Logos.SplusObjects.DigitalInput( INITIALIZE__DigitalInput__, this );
            m_DigitalInputList.Add( INITIALIZE__DigitalInput__, INITIALIZE );
            
            ROOMLIGHTISON = new Crestron.Logos.SplusObjects.DigitalInput( ROOMLIGHTISON__DigitalInput__, this );
            m_DigitalInputList.Add( ROOMLIGHTISON__DigitalInput__, ROOMLIGHTISON );
            
            ROOMLIGHTISOFFLINE = new Crestron.Logos.SplusObjects.DigitalInput( ROOMLIGHTISOFFLINE__DigitalInput__, this );
            m_DigitalInputList.Add( ROOMLIGHTISOFFLINE__DigitalInput__, ROOMLIGHTISOFFLINE );
            
            ROOMSHADEISOPEN = new Crestron.Logos.SplusObjects.DigitalInput( ROOMSHADEISOPEN__DigitalInput__, this );
            m_DigitalInputList.Add( ROOMSHADEISOPEN__DigitalInput__, ROOMSHADEISOPEN );
            
            ROOMSHADEISCLOSED = new Crestron.Logos.SplusObjects.DigitalInput( ROOMSHADEISCLOSED__DigitalInput__, this );
            m_DigitalInputList.Add( ROOMSHADEISCLOSED__DigitalInput__, ROOMSHADEISCLOSED );
            
            ROOMSHADEISOFFLINE = new Crestron.Logos.SplusObjects.DigitalInput( ROOMSHADEISOFFLINE__DigitalInput__, this );
            m_DigitalInputList.Add( ROOMSHADEISOFFLINE__DigitalInput__, ROOMSHADEISOFFLINE );
            
            INHEATMODE = new Crestron.Logos.SplusObjects.DigitalInput( INHEATMODE__DigitalInput__, this );
            m_DigitalInputList.Add( INHEATMODE__DigitalInput__, INHEATMODE );
            
            HEATMODEAVAILABLE = new Crestron.Logos.SplusObjects.DigitalInput( HEATMODEAVAILABLE__DigitalInput__, this );
            m_DigitalInputList.Add( HEATMODEAVAILABLE__DigitalInput__, HEATMODEAVAILABLE );
            
            INCOOLMODE = new Crestron.Logos.SplusObjects.DigitalInput( INCOOLMODE__DigitalInput__, this );
            m_DigitalInputList.Add( INCOOLMODE__DigitalInput__, INCOOLMODE );
            
            COOLMODEAVAILABLE = new Crestron.Logos.SplusObjects.DigitalInput( COOLMODEAVAILABLE__DigitalInput__, this );
            m_DigitalInputList.Add( COOLMODEAVAILABLE__DigitalInput__, COOLMODEAVAILABLE );
            
            INAUTOMODE = new Crestron.Logos.SplusObjects.DigitalInput( INAUTOMODE__DigitalInput__, this );
            m_DigitalInputList.Add( INAUTOMODE__DigitalInput__, INAUTOMODE );
            
            AUTOMODEAVAILABLE = new Crestron.Logos.SplusObjects.DigitalInput( AUTOMODEAVAILABLE__DigitalInput__, this );
            m_DigitalInputList.Add( AUTOMODEAVAILABLE__DigitalInput__, AUTOMODEAVAILABLE );
            
            INOFFMODE = new Crestron.Logos.SplusObjects.DigitalInput( INOFFMODE__DigitalInput__, this );
            m_DigitalInputList.Add( INOFFMODE__DigitalInput__, INOFFMODE );
            
            THERMOSTATISOFFLINE = new Crestron.Logos.SplusObjects.DigitalInput( THERMOSTATISOFFLINE__DigitalInput__, this );
            m_DigitalInputList.Add( THERMOSTATISOFFLINE__DigitalInput__, THERMOSTATISOFFLINE );
            
            AUTOMODEISSINGLESETPOINT = new Crestron.Logos.SplusObjects.DigitalInput( AUTOMODEISSINGLESETPOINT__DigitalInput__, this );
            m_DigitalInputList.Add( AUTOMODEISSINGLESETPOINT__DigitalInput__, AUTOMODEISSINGLESETPOINT );
            
            FANSPEEDISAUTO = new Crestron.Logos.SplusObjects.DigitalInput( FANSPEEDISAUTO__DigitalInput__, this );
            m_DigitalInputList.Add( FANSPEEDISAUTO__DigitalInput__, FANSPEEDISAUTO );
            
            FANSPEEDISON = new Crestron.Logos.SplusObjects.DigitalInput( FANSPEEDISON__DigitalInput__, this );
            m_DigitalInputList.Add( FANSPEEDISON__DigitalInput__, FANSPEEDISON );
            
            FANSPEEDISLOW = new Crestron.Logos.SplusObjects.DigitalInput( FANSPEEDISLOW__DigitalInput__, this );
            m_DigitalInputList.Add( FANSPEEDISLOW__DigitalInput__, FANSPEEDISLOW );
            
            FANSPEEDISMEDIUM = new Crestron.Logos.SplusObjects.DigitalInput( FANSPEEDISMEDIUM__DigitalInput__, this );
            m_DigitalInputList.Add( FANSPEEDISMEDIUM__DigitalInput__, FANSPEEDISMEDIUM );
            
            FANSPEEDISHIGH = new Crestron.Logos.SplusObjects.DigitalInput( FANSPEEDISHIGH__DigitalInput__, this );
            m_DigitalInputList.Add( FANSPEEDISHIGH__DigitalInput__, FANSPEEDISHIGH );
            
            FANSPEEDISOFF = new Crestron.Logos.SplusObjects.DigitalInput( FANSPEEDISOFF__DigitalInput__, this );
            m_DigitalInputList.Add( FANSPEEDISOFF__DigitalInput__, FANSPEEDISOFF );
            
            TEMPERATUREINDEGF = new Crestron.Logos.SplusObjects.DigitalInput( TEMPERATUREINDEGF__DigitalInput__, this );
            m_DigitalInputList.Add( TEMPERATUREINDEGF__DigitalInput__, TEMPERATUREINDEGF );
            
            TEMPERATUREINDEGC = new Crestron.Logos.SplusObjects.DigitalInput( TEMPERATUREINDEGC__DigitalInput__, this );
            m_DigitalInputList.Add( TEMPERATUREINDEGC__DigitalInput__, TEMPERATUREINDEGC );
            
            // For array inputs, element i+1 gets join base+i and also receives the array's base
            // join as its second argument. LIGHTISON[1] becomes join 23 and LIGHTISON[10] becomes
            // join 32; the element index later returned by GetLastModifiedArrayIndex runs 1 to 10.
            LIGHTISON = new InOutArray<DigitalInput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTISON[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( LIGHTISON__DigitalInput__ + i, LIGHTISON__DigitalInput__, this );
                m_DigitalInputList.Add( LIGHTISON__DigitalInput__ + i, LIGHTISON[i+1] );
            }
            
            LIGHTISOFFLINE = new InOutArray<DigitalInput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTISOFFLINE[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( LIGHTISOFFLINE__DigitalInput__ + i, LIGHTISOFFLINE__DigitalInput__, this );
                m_DigitalInputList.Add( LIGHTISOFFLINE__DigitalInput__ + i, LIGHTISOFFLINE[i+1] );
            }
            
            SHADEISOPEN = new InOutArray<DigitalInput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEISOPEN[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( SHADEISOPEN__DigitalInput__ + i, SHADEISOPEN__DigitalInput__, this );
                m_DigitalInputList.Add( SHADEISOPEN__DigitalInput__ + i, SHADEISOPEN[i+1] );
            }
            
            SHADEISCLOSED = new InOutArray<DigitalInput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEISCLOSED[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( SHADEISCLOSED__DigitalInput__ + i, SHADEISCLOSED__DigitalInput__, this );
                m_DigitalInputList.Add( SHADEISCLOSED__DigitalInput__ + i, SHADEISCLOSED[i+1] );
            }
            
            SHADEISOFFLINE = new InOutArray<DigitalInput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEISOFFLINE[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( SHADEISOFFLINE__DigitalInput__ + i, SHADEISOFFLINE__DigitalInput__, this );
                m_DigitalInputList.Add( SHADEISOFFLINE__DigitalInput__ + i, SHADEISOFFLINE[i+1] );
            }
            
            // The generic arrays have five elements, so loops over them run to 5 while the light
            // and shade loops run to 10.
            GENERICDEVICEISON = new InOutArray<DigitalInput>( 5, this );
            for( uint i = 0; i < 5; i++ )
            {
                GENERICDEVICEISON[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( GENERICDEVICEISON__DigitalInput__ + i, GENERICDEVICEISON__DigitalInput__, this );
                m_DigitalInputList.Add( GENERICDEVICEISON__DigitalInput__ + i, GENERICDEVICEISON[i+1] );
            }
            
            GENERICDEVICEISOFFLINE = new InOutArray<DigitalInput>( 5, this );
            for( uint i = 0; i < 5; i++ )
            {
                GENERICDEVICEISOFFLINE[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( GENERICDEVICEISOFFLINE__DigitalInput__ + i, GENERICDEVICEISOFFLINE__DigitalInput__, this );
                m_DigitalInputList.Add( GENERICDEVICEISOFFLINE__DigitalInput__ + i, GENERICDEVICEISOFFLINE[i+1] );
            }
            
            // Digital outputs are registered in the output list under their own numbering,
            // starting again at 0.
            INITIALIZED = new Crestron.Logos.SplusObjects.DigitalOutput( INITIALIZED__DigitalOutput__, this );
            m_DigitalOutputList.Add( INITIALIZED__DigitalOutput__, INITIALIZED );
            
            ROOMLIGHTON = new Crestron.Logos.SplusObjects.DigitalOutput( ROOMLIGHTON__DigitalOutput__, this );
            m_DigitalOutputList.Add( ROOMLIGHTON__DigitalOutput__, ROOMLIGHTON );
            
            ROOMLIGHTOFF = new Crestron.Logos.SplusObjects.DigitalOutput( ROOMLIGHTOFF__DigitalOutput__, this );
            m_DigitalOutputList.Add( ROOMLIGHTOFF__DigitalOutput__, ROOMLIGHTOFF );
            
            ROOMSHADEOPEN = new Crestron.Logos.SplusObjects.DigitalOutput( ROOMSHADEOPEN__DigitalOutput__, this );
            m_DigitalOutputList.Add( ROOMSHADEOPEN__DigitalOutput__, ROOMSHADEOPEN );
            
            ROOMSHADECLOSE = new Crestron.Logos.SplusObjects.DigitalOutput( ROOMSHADECLOSE__DigitalOutput__, this );
            m_DigitalOutputList.Add( ROOMSHADECLOSE__DigitalOutput__, ROOMSHADECLOSE );
            
            SETTHERMOSTATMODEHEAT = new Crestron.Logos.SplusObjects.DigitalOutput( SETTHERMOSTATMODEHEAT__DigitalOutput__, this );
            m_DigitalOutputList.Add( SETTHERMOSTATMODEHEAT__DigitalOutput__, SETTHERMOSTATMODEHEAT );
            
            SETTHERMOSTATMODECOOL = new Crestron.Logos.SplusObjects.DigitalOutput( SETTHERMOSTATMODECOOL__DigitalOutput__, this );
            m_DigitalOutputList.Add( SETTHERMOSTATMODECOOL__DigitalOutput__, SETTHERMOSTATMODECOOL );
            
            SETTHERMOSTATMODEAUTO = new Crestron.Logos.SplusObjects.DigitalOutput( SETTHERMOSTATMODEAUTO__DigitalOutput__, this );
            m_DigitalOutputList.Add( SETTHERMOSTATMODEAUTO__DigitalOutput__, SETTHERMOSTATMODEAUTO );
            
            SETTHERMOSTATMODEOFF = new Crestron.Logos.SplusObjects.DigitalOutput( SETTHERMOSTATMODEOFF__DigitalOutput__, this );
            m_DigitalOutputList.Add( SETTHERMOSTATMODEOFF__DigitalOutput__, SETTHERMOSTATMODEOFF );
            
            SETFANSPEEDAUTO = new Crestron.Logos.SplusObjects.DigitalOutput( SETFANSPEEDAUTO__DigitalOutput__, this );
            m_DigitalOutputList.Add( SETFANSPEEDAUTO__DigitalOutput__, SETFANSPEEDAUTO );
            
            SETFANSPEEDON = new Crestron.Logos.SplusObjects.DigitalOutput( SETFANSPEEDON__DigitalOutput__, this );
            m_DigitalOutputList.Add( SETFANSPEEDON__DigitalOutput__, SETFANSPEEDON );
            
            SETFANSPEEDLOW = new Crestron.Logos.SplusObjects.DigitalOutput( SETFANSPEEDLOW__DigitalOutput__, this );
            m_DigitalOutputList.Add( SETFANSPEEDLOW__DigitalOutput__, SETFANSPEEDLOW );
            
            SETFANSPEEDMEDIUM = new Crestron.Logos.SplusObjects.DigitalOutput( SETFANSPEEDMEDIUM__DigitalOutput__, this );
            m_DigitalOutputList.Add( SETFANSPEEDMEDIUM__DigitalOutput__, SETFANSPEEDMEDIUM );
            
            SETFANSPEEDHIGH = new Crestron.Logos.SplusObjects.DigitalOutput( SETFANSPEEDHIGH__DigitalOutput__, this );
            m_DigitalOutputList.Add( SETFANSPEEDHIGH__DigitalOutput__, SETFANSPEEDHIGH );
            
            SETFANSPEEDOFF = new Crestron.Logos.SplusObjects.DigitalOutput( SETFANSPEEDOFF__DigitalOutput__, this );
            m_DigitalOutputList.Add( SETFANSPEEDOFF__DigitalOutput__, SETFANSPEEDOFF );
            
            RECALLTOOCOLD = new Crestron.Logos.SplusObjects.DigitalOutput( RECALLTOOCOLD__DigitalOutput__, this );
            m_DigitalOutputList.Add( RECALLTOOCOLD__DigitalOutput__, RECALLTOOCOLD );
            
            RECALLTOOWARM = new Crestron.Logos.SplusObjects.DigitalOutput( RECALLTOOWARM__DigitalOutput__, this );
            m_DigitalOutputList.Add( RECALLTOOWARM__DigitalOutput__, RECALLTOOWARM );
            
            RECALLTOODARK = new Crestron.Logos.SplusObjects.DigitalOutput( RECALLTOODARK__DigitalOutput__, this );
            m_DigitalOutputList.Add( RECALLTOODARK__DigitalOutput__, RECALLTOODARK );
            
            RECALLTOOBRIGHT = new Crestron.Logos.SplusObjects.DigitalOutput( RECALLTOOBRIGHT__DigitalOutput__, this );
            m_DigitalOutputList.Add( RECALLTOOBRIGHT__DigitalOutput__, RECALLTOOBRIGHT );
            
            // Output array elements are built with just their join number, base+i, without the
            // base-join argument the input arrays use; element 1 of LIGHTINGDEVICEON is join 19.
            LIGHTINGDEVICEON = new InOutArray<DigitalOutput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTINGDEVICEON[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( LIGHTINGDEVICEON__DigitalOutput__ + i, this );
                m_DigitalOutputList.Add( LIGHTINGDEVICEON__DigitalOutput__ + i, LIGHTINGDEVICEON[i+1] );
            }
            
            LIGHTINGDEVICEOFF = new InOutArray<DigitalOutput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTINGDEVICEOFF[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( LIGHTINGDEVICEOFF__DigitalOutput__ + i, this );
                m_DigitalOutputList.Add( LIGHTINGDEVICEOFF__DigitalOutput__ + i, LIGHTINGDEVICEOFF[i+1] );
            }
            
            SHADEDEVICEOPEN = new InOutArray<DigitalOutput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEDEVICEOPEN[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( SHADEDEVICEOPEN__DigitalOutput__ + i, this );
                m_DigitalOutputList.Add( SHADEDEVICEOPEN__DigitalOutput__ + i, SHADEDEVICEOPEN[i+1] );
            }
            
            SHADEDEVICECLOSE = new InOutArray<DigitalOutput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEDEVICECLOSE[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( SHADEDEVICECLOSE__DigitalOutput__ + i, this );
                m_DigitalOutputList.Add( SHADEDEVICECLOSE__DigitalOutput__ + i, SHADEDEVICECLOSE[i+1] );
            }
            
            GENERICDEVICEON = new InOutArray<DigitalOutput>( 5, this );
            for( uint i = 0; i < 5; i++ )
            {
                GENERICDEVICEON[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( GENERICDEVICEON__DigitalOutput__ + i, this );
                m_DigitalOutputList.Add( GENERICDEVICEON__DigitalOutput__ + i, GENERICDEVICEON[i+1] );
            }
            
            GENERICDEVICEOFF = new InOutArray<DigitalOutput>( 5, this );
            for( uint i = 0; i < 5; i++ )
            {
                GENERICDEVICEOFF[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( GENERICDEVICEOFF__DigitalOutput__ + i, this );
                m_DigitalOutputList.Add( GENERICDEVICEOFF__DigitalOutput__ + i, GENERICDEVICEOFF[i+1] );
            }
            
            RECALLLIGHTSCENE = new InOutArray<DigitalOutput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                RECALLLIGHTSCENE[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( RECALLLIGHTSCENE__DigitalOutput__ + i, this );
                m_DigitalOutputList.Add( RECALLLIGHTSCENE__DigitalOutput__ + i, RECALLLIGHTSCENE[i+1] );
            }
            
            RECALLSHADESCENE = new InOutArray<DigitalOutput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                RECALLSHADESCENE[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( RECALLSHADESCENE__DigitalOutput__ + i, this );
                m_DigitalOutputList.Add( RECALLSHADESCENE__DigitalOutput__ + i, RECALLSHADESCENE[i+1] );
            }
            
            // Analog inputs are registered in the analog input list, starting from the
            // AnalogSerialInput numbering at 0.
            ROOMLIGHTSETLEVEL = new Crestron.Logos.SplusObjects.AnalogInput( ROOMLIGHTSETLEVEL__AnalogSerialInput__, this );
            m_AnalogInputList.Add( ROOMLIGHTSETLEVEL__AnalogSerialInput__, ROOMLIGHTSETLEVEL );
            
            ROOMSHADESETPOSITION = new Crestron.Logos.SplusObjects.AnalogInput( ROOMSHADESETPOSITION__AnalogSerialInput__, this );
            m_AnalogInputList.Add( ROOMSHADESETPOSITION__AnalogSerialInput__, ROOMSHADESETPOSITION );
            
            CURRENTHEATSETPOINT = new Crestron.Logos.SplusObjects.AnalogInput( CURRENTHEATSETPOINT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( CURRENTHEATSETPOINT__AnalogSerialInput__, CURRENTHEATSETPOINT );
            
            CURRENTCOOLSETPOINT = new Crestron.Logos.SplusObjects.AnalogInput( CURRENTCOOLSETPOINT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( CURRENTCOOLSETPOINT__AnalogSerialInput__, CURRENTCOOLSETPOINT );
            
            CURRENTAUTOSETPOINT = new Crestron.Logos.SplusObjects.AnalogInput( CURRENTAUTOSETPOINT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( CURRENTAUTOSETPOINT__AnalogSerialInput__, CURRENTAUTOSETPOINT );
            
            MINHEATSETPOINT = new Crestron.Logos.SplusObjects.AnalogInput( MINHEATSETPOINT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( MINHEATSETPOINT__AnalogSerialInput__, MINHEATSETPOINT );
            
            MAXHEATSETPOINT = new Crestron.Logos.SplusObjects.AnalogInput( MAXHEATSETPOINT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( MAXHEATSETPOINT__AnalogSerialInput__, MAXHEATSETPOINT );
            
            MINCOOLSETPOINT = new Crestron.Logos.SplusObjects.AnalogInput( MINCOOLSETPOINT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( MINCOOLSETPOINT__AnalogSerialInput__, MINCOOLSETPOINT );
            
            MAXCOOLSETPOINT = new Crestron.Logos.SplusObjects.AnalogInput( MAXCOOLSETPOINT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( MAXCOOLSETPOINT__AnalogSerialInput__, MAXCOOLSETPOINT );
            
            MINAUTOSETPOINT = new Crestron.Logos.SplusObjects.AnalogInput( MINAUTOSETPOINT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( MINAUTOSETPOINT__AnalogSerialInput__, MINAUTOSETPOINT );
            
            MAXAUTOSETPOINT = new Crestron.Logos.SplusObjects.AnalogInput( MAXAUTOSETPOINT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( MAXAUTOSETPOINT__AnalogSerialInput__, MAXAUTOSETPOINT );
            
            // Array element i+1 maps to analog join base+i, so LIGHTLEVEL[1] is join 11 and
            // SHADEPOSITION[10] is join 30.
            LIGHTLEVEL = new InOutArray<AnalogInput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTLEVEL[i+1] = new Crestron.Logos.SplusObjects.AnalogInput( LIGHTLEVEL__AnalogSerialInput__ + i, LIGHTLEVEL__AnalogSerialInput__, this );
                m_AnalogInputList.Add( LIGHTLEVEL__AnalogSerialInput__ + i, LIGHTLEVEL[i+1] );
            }
            
            SHADEPOSITION = new InOutArray<AnalogInput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEPOSITION[i+1] = new Crestron.Logos.SplusObjects.AnalogInput( SHADEPOSITION__AnalogSerialInput__ + i, SHADEPOSITION__AnalogSerialInput__, this );
                m_AnalogInputList.Add( SHADEPOSITION__AnalogSerialInput__ + i, SHADEPOSITION[i+1] );
            }
            
            GENERICDEVICELEVEL = new InOutArray<AnalogInput>( 5, this );
            for( uint i = 0; i < 5; i++ )
            {
                GENERICDEVICELEVEL[i+1] = new Crestron.Logos.SplusObjects.AnalogInput( GENERICDEVICELEVEL__AnalogSerialInput__ + i, GENERICDEVICELEVEL__AnalogSerialInput__, this );
                m_AnalogInputList.Add( GENERICDEVICELEVEL__AnalogSerialInput__ + i, GENERICDEVICELEVEL[i+1] );
            }
            
            // Analog outputs get their own list, starting again at 0.
            ROOMLIGHTLEVEL = new Crestron.Logos.SplusObjects.AnalogOutput( ROOMLIGHTLEVEL__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( ROOMLIGHTLEVEL__AnalogSerialOutput__, ROOMLIGHTLEVEL );
            
            ROOMSHADEPOSITION = new Crestron.Logos.SplusObjects.AnalogOutput( ROOMSHADEPOSITION__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( ROOMSHADEPOSITION__AnalogSerialOutput__, ROOMSHADEPOSITION );
            
            SETHEATSETPOINT = new Crestron.Logos.SplusObjects.AnalogOutput( SETHEATSETPOINT__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( SETHEATSETPOINT__AnalogSerialOutput__, SETHEATSETPOINT );
            
            SETCOOLSETPOINT = new Crestron.Logos.SplusObjects.AnalogOutput( SETCOOLSETPOINT__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( SETCOOLSETPOINT__AnalogSerialOutput__, SETCOOLSETPOINT );
            
            SETAUTOSETPOINT = new Crestron.Logos.SplusObjects.AnalogOutput( SETAUTOSETPOINT__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( SETAUTOSETPOINT__AnalogSerialOutput__, SETAUTOSETPOINT );
            
            LIGHTINGDEVICELEVEL = new InOutArray<AnalogOutput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTINGDEVICELEVEL[i+1] = new Crestron.Logos.SplusObjects.AnalogOutput( LIGHTINGDEVICELEVEL__AnalogSerialOutput__ + i, this );
                m_AnalogOutputList.Add( LIGHTINGDEVICELEVEL__AnalogSerialOutput__ + i, LIGHTINGDEVICELEVEL[i+1] );
            }
            
            SHADEDEVICEPOSITION = new InOutArray<AnalogOutput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEDEVICEPOSITION[i+1] = new Crestron.Logos.SplusObjects.AnalogOutput( SHADEDEVICEPOSITION__AnalogSerialOutput__ + i, this );
                m_AnalogOutputList.Add( SHADEDEVICEPOSITION__AnalogSerialOutput__ + i, SHADEDEVICEPOSITION[i+1] );
            }
            
            GENERICDEVICESETLEVEL = new InOutArray<AnalogOutput>( 5, this );
            for( uint i = 0; i < 5; i++ )
            {
                GENERICDEVICESETLEVEL[i+1] = new Crestron.Logos.SplusObjects.AnalogOutput( GENERICDEVICESETLEVEL__AnalogSerialOutput__ + i, this );
                m_AnalogOutputList.Add( GENERICDEVICESETLEVEL__AnalogSerialOutput__ + i, GENERICDEVICESETLEVEL[i+1] );
            }
            
            // String inputs take numbers from the same AnalogSerialInput sequence as the analog
            // inputs but go into the string input list; each element holds up to 255 characters.
            LIGHTSCENENAME = new InOutArray<StringInput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTSCENENAME[i+1] = new Crestron.Logos.SplusObjects.StringInput( LIGHTSCENENAME__AnalogSerialInput__ + i, LIGHTSCENENAME__AnalogSerialInput__, 255, this );
                m_StringInputList.Add( LIGHTSCENENAME__AnalogSerialInput__ + i, LIGHTSCENENAME[i+1] );
            }
            
            SHADESCENENAME = new InOutArray<StringInput>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADESCENENAME[i+1] = new Crestron.Logos.SplusObjects.StringInput( SHADESCENENAME__AnalogSerialInput__ + i, SHADESCENENAME__AnalogSerialInput__, 255, this );
                m_StringInputList.Add( SHADESCENENAME__AnalogSerialInput__ + i, SHADESCENENAME[i+1] );
            }
            
            // Numeric parameters, read in INITIALIZE with any non-zero value counting as enabled.
            ROOMLIGHTENABLED = new Crestron.Logos.SplusObjects.UShortParameter( ROOMLIGHTENABLED__Parameter__, this );
            m_ParameterList.Add( ROOMLIGHTENABLED__Parameter__, ROOMLIGHTENABLED );
            
            ROOMSHADEENABLED = new Crestron.Logos.SplusObjects.UShortParameter( ROOMSHADEENABLED__Parameter__, this );
            m_ParameterList.Add( ROOMSHADEENABLED__Parameter__, ROOMSHADEENABLED );
            
            ROOMTHERMOSTATENABLED = new Crestron.Logos.SplusObjects.UShortParameter( ROOMTHERMOSTATENABLED__Parameter__, this );
            m_ParameterList.Add( ROOMTHERMOSTATENABLED__Parameter__, ROOMTHERMOSTATENABLED );
            
            // Per-device capability flags; element i describes device slot i and is passed to the
            // matching Add call when that slot's name is non-empty.
            LIGHTDEVICESUPPORTSONOFF = new InOutArray<UShortParameter>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTDEVICESUPPORTSONOFF[i+1] = new Crestron.Logos.SplusObjects.UShortParameter( LIGHTDEVICESUPPORTSONOFF__Parameter__ + i, LIGHTDEVICESUPPORTSONOFF__Parameter__, this );
                m_ParameterList.Add( LIGHTDEVICESUPPORTSONOFF__Parameter__ + i, LIGHTDEVICESUPPORTSONOFF[i+1] );
            }
            
            LIGHTDEVICESUPPORTSLEVELS = new InOutArray<UShortParameter>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTDEVICESUPPORTSLEVELS[i+1] = new Crestron.Logos.SplusObjects.UShortParameter( LIGHTDEVICESUPPORTSLEVELS__Parameter__ + i, LIGHTDEVICESUPPORTSLEVELS__Parameter__, this );
                m_ParameterList.Add( LIGHTDEVICESUPPORTSLEVELS__Parameter__ + i, LIGHTDEVICESUPPORTSLEVELS[i+1] );
            }
            
            SHADEDEVICESUPPORTSOPENCLOSE = new InOutArray<UShortParameter>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEDEVICESUPPORTSOPENCLOSE[i+1] = new Crestron.Logos.SplusObjects.UShortParameter( SHADEDEVICESUPPORTSOPENCLOSE__Parameter__ + i, SHADEDEVICESUPPORTSOPENCLOSE__Parameter__, this );
                m_ParameterList.Add( SHADEDEVICESUPPORTSOPENCLOSE__Parameter__ + i, SHADEDEVICESUPPORTSOPENCLOSE[i+1] );
            }
            
            SHADEDEVICESUPPORTSPOSITION = new InOutArray<UShortParameter>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEDEVICESUPPORTSPOSITION[i+1] = new Crestron.Logos.SplusObjects.UShortParameter( SHADEDEVICESUPPORTSPOSITION__Parameter__ + i, SHADEDEVICESUPPORTSPOSITION__Parameter__, this );
                m_ParameterList.Add( SHADEDEVICESUPPORTSPOSITION__Parameter__ + i, SHADEDEVICESUPPORTSPOSITION[i+1] );
            }
            
            GENERICDEVICESUPPORTSONOFF = new InOutArray<UShortParameter>( 5, this );
            for( uint i = 0; i < 5; i++ )
            {
                GENERICDEVICESUPPORTSONOFF[i+1] = new Crestron.Logos.SplusObjects.UShortParameter( GENERICDEVICESUPPORTSONOFF__Parameter__ + i, GENERICDEVICESUPPORTSONOFF__Parameter__, this );
                m_ParameterList.Add( GENERICDEVICESUPPORTSONOFF__Parameter__ + i, GENERICDEVICESUPPORTSONOFF[i+1] );
            }
            
            GENERICDEVICESUPPORTSLEVELS = new InOutArray<UShortParameter>( 5, this );
            for( uint i = 0; i < 5; i++ )
            {
                GENERICDEVICESUPPORTSLEVELS[i+1] = new Crestron.Logos.SplusObjects.UShortParameter( GENERICDEVICESUPPORTSLEVELS__Parameter__ + i, GENERICDEVICESUPPORTSLEVELS__Parameter__, this );
                m_ParameterList.Add( GENERICDEVICESUPPORTSLEVELS__Parameter__ + i, GENERICDEVICESUPPORTSLEVELS[i+1] );
            }
            
            // String parameters are registered in the same parameter list as the numeric ones,
            // under their own numbers from the parameter sequence.
            ROOMNAME = new Crestron.Logos.SplusObjects.StringParameter( ROOMNAME__Parameter__, this );
            m_ParameterList.Add( ROOMNAME__Parameter__, ROOMNAME );
            
            THERMOSTATNAME = new Crestron.Logos.SplusObjects.StringParameter( THERMOSTATNAME__Parameter__, this );
            m_ParameterList.Add( THERMOSTATNAME__Parameter__, THERMOSTATNAME );
            
            THERMOSTATDESCRIPTION = new Crestron.Logos.SplusObjects.StringParameter( THERMOSTATDESCRIPTION__Parameter__, this );
            m_ParameterList.Add( THERMOSTATDESCRIPTION__Parameter__, THERMOSTATDESCRIPTION );
            
            // Name and description parameter arrays; a blank name is what marks a device slot as
            // unused.
            LIGHTDEVICENAME = new InOutArray<StringParameter>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTDEVICENAME[i+1] = new Crestron.Logos.SplusObjects.StringParameter( LIGHTDEVICENAME__Parameter__ + i, LIGHTDEVICENAME__Parameter__, this );
                m_ParameterList.Add( LIGHTDEVICENAME__Parameter__ + i, LIGHTDEVICENAME[i+1] );
            }
            
            LIGHTDEVICEDESCRIPTION = new InOutArray<StringParameter>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                LIGHTDEVICEDESCRIPTION[i+1] = new Crestron.Logos.SplusObjects.StringParameter( LIGHTDEVICEDESCRIPTION__Parameter__ + i, LIGHTDEVICEDESCRIPTION__Parameter__, this );
                m_ParameterList.Add( LIGHTDEVICEDESCRIPTION__Parameter__ + i, LIGHTDEVICEDESCRIPTION[i+1] );
            }
            
            SHADEDEVICENAME = new InOutArray<StringParameter>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEDEVICENAME[i+1] = new Crestron.Logos.SplusObjects.StringParameter( SHADEDEVICENAME__Parameter__ + i, SHADEDEVICENAME__Parameter__, this );
                m_ParameterList.Add( SHADEDEVICENAME__Parameter__ + i, SHADEDEVICENAME[i+1] );
            }
            
            SHADEDEVICEDESCRIPTION = new InOutArray<StringParameter>( 10, this );
            for( uint i = 0; i < 10; i++ )
            {
                SHADEDEVICEDESCRIPTION[i+1] = new Crestron.Logos.SplusObjects.StringParameter( SHADEDEVICEDESCRIPTION__Parameter__ + i, SHADEDEVICEDESCRIPTION__Parameter__, this );
                m_ParameterList.Add( SHADEDEVICEDESCRIPTION__Parameter__ + i, SHADEDEVICEDESCRIPTION[i+1] );
            }
            
            GENERICDEVICENAME = new InOutArray<StringParameter>( 5, this );
            for( uint i = 0; i < 5; i++ )
            {
                GENERICDEVICENAME[i+1] = new Crestron.Logos.SplusObjects.StringParameter( GENERICDEVICENAME__Parameter__ + i, GENERICDEVICENAME__Parameter__, this );
                m_ParameterList.Add( GENERICDEVICENAME__Parameter__ + i, GENERICDEVICENAME[i+1] );
            }
            
            GENERICDEVICEDESCRIPTION = new InOutArray<StringParameter>( 5, this );
            for( uint i = 0; i < 5; i++ )
            {
                GENERICDEVICEDESCRIPTION[i+1] = new Crestron.Logos.SplusObjects.StringParameter( GENERICDEVICEDESCRIPTION__Parameter__ + i, GENERICDEVICEDESCRIPTION__Parameter__, this );
                m_ParameterList.Add( GENERICDEVICEDESCRIPTION__Parameter__ + i, GENERICDEVICEDESCRIPTION[i+1] );
            }
            
            
            // From here on each handler is attached to its input. INITIALIZE uses a push handler,
            // so only the rising edge starts registration.
            INITIALIZE.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( INITIALIZE_OnPush_0, false ) );
            // The same handler instance is attached to all ten elements; inside,
            // GetLastModifiedArrayIndex tells it which element changed.
            for( uint i = 0; i < 10; i++ )
                LIGHTLEVEL[i+1].OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LIGHTLEVEL_OnChange_1, false ) );
            for( uint i = 0; i < 10; i++ )
                SHADEPOSITION[i+1].OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( SHADEPOSITION_OnChange_2, false ) );
            for( uint i = 0; i < 5; i++ )
                GENERICDEVICELEVEL[i+1].OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( GENERICDEVICELEVEL_OnChange_3, false ) );
            // Setpoint and limit inputs each get their own change handler, fired whenever the
            // analog value changes.
            CURRENTHEATSETPOINT.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( CURRENTHEATSETPOINT_OnChange_4, false ) );
            CURRENTCOOLSETPOINT.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( CURRENTCOOLSETPOINT_OnChange_5, false ) );
            CURRENTAUTOSETPOINT.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( CURRENTAUTOSETPOINT_OnChange_6, false ) );
            MINHEATSETPOINT.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( MINHEATSETPOINT_OnChange_7, false ) );
            MAXHEATSETPOINT.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( MAXHEATSETPOINT_OnChange_8, false ) );
            MINCOOLSETPOINT.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( MINCOOLSETPOINT_OnChange_9, false ) );
            MAXCOOLSETPOINT.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( MAXCOOLSETPOINT_OnChange_10, false ) );
            MINAUTOSETPOINT.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( MINAUTOSETPOINT_OnChange_11, false ) );
            MAXAUTOSETPOINT.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( MAXAUTOSETPOINT_OnChange_12, false ) );
            ROOMSHADESETPOSITION.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( ROOMSHADESETPOSITION_OnChange_13, false ) );
            ROOMLIGHTSETLEVEL.OnAnalogChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( ROOMLIGHTSETLEVEL_OnChange_14, false ) );
            // Mode inputs attach push handlers only, so releases are ignored.
            INOFFMODE.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( INOFFMODE_OnPush_15, false ) );
            INCOOLMODE.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( INCOOLMODE_OnPush_16, false ) );
            INHEATMODE.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( INHEATMODE_OnPush_17, false ) );
            INAUTOMODE.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( INAUTOMODE_OnPush_18, false ) );
            // Availability and single-setpoint inputs attach both push and release handlers, so
            // ROOM sees both transitions.
            HEATMODEAVAILABLE.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( HEATMODEAVAILABLE_OnPush_19, false ) );
            HEATMODEAVAILABLE.OnDigitalRelease.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( HEATMODEAVAILABLE_OnRelease_20, false ) );
            COOLMODEAVAILABLE.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( COOLMODEAVAILABLE_OnPush_21, false ) );
            COOLMODEAVAILABLE.OnDigitalRelease.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( COOLMODEAVAILABLE_OnRelease_22, false ) );
            AUTOMODEAVAILABLE.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( AUTOMODEAVAILABLE_OnPush_23, false ) );
            AUTOMODEAVAILABLE.OnDigitalRelease.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( AUTOMODEAVAILABLE_OnRelease_24, false ) );
            AUTOMODEISSINGLESETPOINT.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( AUTOMODEISSINGLESETPOINT_OnPush_25, false ) );
            AUTOMODEISSINGLESETPOINT.OnDigitalRelease.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( AUTOMODEISSINGLESETPOINT_OnRelease_26, false ) );
            // Temperature unit inputs attach push handlers only.
            TEMPERATUREINDEGF.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( TEMPERATUREINDEGF_OnPush_27, false ) );
            TEMPERATUREINDEGC.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( TEMPERATUREINDEGC_OnPush_28, false ) );
            // Offline inputs use change handlers, which fire on both rising and falling edges, so
            // going offline and coming back online are both reported.
            for( uint i = 0; i < 10; i++ )
                LIGHTISOFFLINE[i+1].OnDigitalChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LIGHTISOFFLINE_OnChange_29, false ) );
            ROOMLIGHTISOFFLINE.OnDigitalChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( ROOMLIGHTISOFFLINE_OnChange_30, false ) );
            for( uint i = 0; i < 10; i++ )
                SHADEISOFFLINE[i+1].OnDigitalChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( SHADEISOFFLINE_OnChange_31, false ) );
            ROOMSHADEISOFFLINE.OnDigitalChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( ROOMSHADEISOFFLINE_OnChange_32, false ) );
            THERMOSTATISOFFLINE.OnDigitalChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( THERMOSTATISOFFLINE_OnChange_33, false ) );
            for( uint i = 0; i < 5; i++ )
                GENERICDEVICEISOFFLINE[i+1].OnDigitalChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( GENERICDEVICEISOFFLINE_OnChange_34, false ) );
            // Scene name string inputs attach change handlers built with true as the second
            // argument, unlike the false used for every digital and analog handler above.
            for( uint i = 0; i < 10; i++ )
                LIGHTSCENENAME[i+1].OnSerialChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LIGHTSCENENAME_OnChange_35, true ) );
            for( uint i = 0; i < 10; i++ )
                SHADESCENENAME[i+1].OnSerialChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( SHADESCENENAME_OnChange_36, true ) );
            // Fills the NVRAM structure's attribute list before it is handed to the base class.
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            // Hands the NVRAM structure to the inherited NVRAM field.
            NVRAM = _SplusNVRAM;
            
        }
        
        /// <summary>
        /// Creates the room component that FunctionMain wires up and every handler calls into;
        /// nothing else in this class assigns ROOM.
        /// </summary>
        public override void LogosSimplSharpInitialize()
        {
            
            
            ROOM  = new MiriVia.Room.AlexaRoomSimplComponent();
            
            
        }
        
        /// <summary>
        /// Passes the instance name, reference ID and string encoding to the base class; all join
        /// setup happens in LogosSplusInitialize instead of here.
        /// </summary>
        public CrestronModuleClass_REMOTE_SERVICE_ROOM_V1_2_1 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        /// <summary>
        /// Returns 1 for a null reference and 0 otherwise, giving an integer test in place of a
        /// bool.
        /// </summary>
        public int IsNull ( object obj ){ return (obj == null) ? 1 : 0; }
        
        /// <summary>
        /// Thin wrapper over CEvent whose Reset, Set and Wait return 1 for true and 0 for false
        /// instead of a bool, using new to hide the base methods.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() {}
            public new void Close() { base.Close(); }
            public new int Reset() { return base.Reset() == true ? 1 : 0; }
            public new int Set() { return base.Set() == true ? 1 : 0; }
            /// <summary>
            /// Wait reports 1 when the base wait returns true within timeOutInMs, and 0 otherwise.
            /// </summary>
            public new int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) == true ? 1 : 0; }
        }
        
        /// <summary>
        /// Thin wrapper over CMutex that returns 1 or 0 from WaitForMutex in place of the base
        /// bool, and forwards Close and ReleaseMutex unchanged.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() {}
            public new void Close() { base.Close(); }
            public new void ReleaseMutex() { base.ReleaseMutex(); }
            public new int WaitForMutex() { return base.WaitForMutex() == true ? 1 : 0; }
        }
    }
}
