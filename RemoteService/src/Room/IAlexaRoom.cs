using System;
using MiriVia.MessageManagement;
using Newtonsoft.Json.Linq;

namespace MiriVia.Room
{
    /// <summary>
    /// The interface to the Crestron Alexa Room Controller.
    /// The Alexa Room (or other smart service) connects to 
    /// this interface to receive commands over the API.
    /// </summary>
    public interface IAlexaRoom
    {
        /// <summary>
        /// Turns on the specified device. If no load id is supplied then the 
        /// default lights load is turned on.
        /// </summary>
        /// <param name="id">
        /// (optional) The device unique id. If no id is supplied then the id of 
        /// the default lighting load is used.
        /// </param>
        /// <param name = "room"> The name of the room containing the device to send 
        /// the command to. </param>
        Result DeviceOn(string id, string room);

        /// <summary>
        /// Turns off the specified device. If no device id is supplied the default 
        /// lights are turned off.
        /// </summary>
        /// <param name="id">
        /// (optional) The device unique id. If no id is supplied then the id of 
        /// the default lighting load is used.
        /// </param>
        /// <param name = "room"> The name of the room containing the device to send 
        /// the command to. </param>
        Result DeviceOff(string id, string room);

        /// <summary>
        /// Sets the level of the specified device, where the specified device is dimmable and defaults to 
        /// the master lighting load if no device id is supplied.
        /// </summary>
        /// <param name="id">
        /// (optional) The device unique id. If no id is supplied then the id of 
        /// the default lighting load is used.
        /// </param>
        /// <param name="level">
        /// The new load level. The units of level are percentage (range betwen 0 and 100).
        /// </param>
        /// <param name = "room"> The name of the room containing the device to send 
        /// the command to. </param>
        Result SetDeviceLevel(string id, int level, string room);

        /// <summary>
        /// Increments the level of the specified device by the specified amount, where the specified device
        /// is dimmable and defaults to the master lighting load if no device id is supplied. 
        /// The resulting incremented level should be capped at 100.
        /// </summary>
        /// <param name="id">
        /// (optional) The device unique id. If no id is supplied then the id of 
        /// the default lighting load is used.
        /// </param>
        /// <param name="level">
        /// The new load level. The units of level are percentage (range betwen 0 and 100).
        /// </param>
        /// <param name = "room"> The name of the room containing the device to send 
        /// the command to. </param>
        Result IncrementDeviceLevel(string id, int level, string room);
        /// <summary>
        /// Decrements the level of the specified device by the specified amount, where the specified device
        /// is dimmable and defaults to the master lighting load if no device id is supplied.
        /// The resulting decremented level should be capped at 0.
        /// </summary>
        /// <param name="id">
        /// (optional) The device unique id. If no id is supplied then the id of 
        /// the default lighting load is used.
        /// </param>
        /// <param name="level">
        /// The new load level. The units of level are percentage (range betwen 0 and 100).
        /// </param>
        /// <param name = "room"> The name of the room containing the device to send 
        /// the command to. </param>
        Result DecrementDeviceLevel(string id, int level, string room);

        /// <summary>
        /// Sets the specified device to the specified setpoint, where the specified device is
        /// a thermostat and defaults to the master thermostat load if no device id is supplied.
        /// If no setpoint or no device id is supplied an error response is sent.
        /// </summary>
        /// <param name="id">
        /// (optional) The device unique id. If no id is supplied then the id of 
        /// the default thermostat is used.
        /// </param>
        /// <param name="setpoint">
        /// The new setpoint temperature. The units of setpoint are specified
        /// by the units field, or by the default device temperature format if no unit is supplied.
        /// </param>
        /// <param name="type">Type of setpoint (one of cool, heat or auto); defaults to auto</param>
        /// <param name="room">The name of the room containing the device to send the command to.</param>
        /// <param name="unit">Temperature unit for the setpoint; one of celsius, fahrenheit, or unknown.</param>
        Result SetDeviceSetpoint(string id, double setpoint, SetpointTypes type, string room, TemperatureUnits unit);
        
        /// <summary>
        /// Increments the specified device by the specified setpoint, where the specified device is
        /// a thermostat and defaults to the master thermostat load if no device id is supplied.
        /// If the area is currently unoccupied, only set the area into the occupancy
        /// state.
        /// </summary>
        /// <param name="id">
        /// (optional) The device unique id. If no id is supplied then the id of 
        /// the default thermostat is used.
        /// </param>
        /// <param name="setpoint">
        /// The incremented setpoint temperature. The units of setpoint are specified
        /// by the units field, or by the default device temperature format if no unit is supplied.
        /// </param>
        /// <param name="type">Type of setpoint (one of cool, heat or auto); defaults to auto</param>
        /// <param name="room">The name of the room containing the device to send the command to.</param>
        /// <param name="unit">Temperature unit for the setpoint; one of celsius, fahrenheit, or unknown.</param>
        Result IncrementDeviceSetpoint(string id, double setpoint, SetpointTypes type, string room, TemperatureUnits unit);
        
        /// <summary>
        /// Decrements the specified device by the specified setpoint, where the specified device is
        /// a thermostat and defaults to the master thermostat load if no device id is supplied.
        /// If the area is currently unoccupied, only set the area into the occupancy
        /// state.
        /// </summary>
        /// <param name="id">
        /// (optional) The device unique id. If no id is supplied then the id of 
        /// the default thermostat is used.
        /// </param>
        /// <param name="setpoint">
        /// The decremented setpoint temperature. The units of setpoint are specified
        /// by the units field, or by the default device temperature format if no unit is supplied.
        /// </param>
        /// <param name="type">Type of setpoint (one of cool, heat or auto); defaults to auto</param>
        /// <param name="room">The name of the room containing the device to send the command to.</param>
        /// <param name="unit">Temperature unit for the setpoint; one of celsius, fahrenheit, or unknown.</param>
        Result DecrementDeviceSetpoint(string id, double setpoint, SetpointTypes type, string room, TemperatureUnits unit);

        /// <summary>
        /// Get a list of the scenes for the given room.
        /// </summary>
        /// <param name="room">The room to get scenes for.</param>
        /// <param name="type">
        /// The type of scene, lights, shades, or all
        /// </param>
        Result GetSceneList(string room, SceneType type);

        /// <summary>
        /// Recall the specified device scene.
        /// </summary>
        /// <param name="name">The name of the scene to recall.</param>
        /// <param name="type">
        /// The type of scene, lights, shades, or all. Used to determine
        /// which device types to recall the scene for.
        /// </param>
        /// <param name = "room"> The name of the room containing the device to send 
        /// the command to. </param>
        /// <returns>OK on success, otherwise will indicate an error.</returns>
        Result RecallScene(string name, SceneType type, string room);

        /// <summary>
        /// Sets the thermostat mode to the specified mode.
        /// </summary>
        /// <param name="id">
        /// The device unique id. 
        /// </param>
        /// <param name="mode">The mode; one of cool, heat, auto, or off</param>
        /// <param name = "room"> The name of the room containing the device to send 
        /// the command to. </param>
        /// <returns>
        /// The function returns an error if the thermostat id is not found,
        /// or if the id does not refer to a thermostat.
        /// </returns>
        Result SetThermostatMode(string id, ThermostatMode mode, string room);
        
        /// <summary>
        /// Sets the thermostat fan speed to the specified speed.
        /// </summary>
        /// <param name="id">
        /// The device unique id. 
        /// </param>
        /// <param name="speed">Speed; one of auto, on, low, medium, high, or off</param>
        /// <param name = "room"> The name of the room containing the device to send 
        /// the command to. </param>
        /// <returns>
        /// The function returns an error if the thermostat id is not found,
        /// or if the id does not refer to a thermostat.
        /// </returns>
        Result SetThermostatFanSpeed(string id, FanSpeed speed, string room);
        /// <summary>
        /// Activate a reserved macro with the given environmental condition.
        /// </summary>
        /// <param name="macro">The conditon to set.</param>
        /// <param name = "room"> The name of the room containing the reserved
        /// macros to activate. </param>
        Result TriggerReservedMacro(ReservedMacros macro, string room);
    }
    
    /// <summary>
    /// Type of setpoints for thermostats
    /// </summary>
    public enum SetpointTypes
    {
        /// <summary>
        /// Not used in SetDeviceSetpoint commands; indicates that the command is not
        /// directly setting a setpoint; for example, a SetThermostatMode command is
        /// used to set the thermostat mode to auto.
        /// </summary>
        any,
        /// <summary>
        /// Sets the cooling setpoint of a thermostat.
        /// </summary>
        cool,
        /// <summary>
        /// Sets the heating setpoint of a thermostat.
        /// </summary>
        heat,
        /// <summary>
        /// Used when setting the thermostat mode to auto.
        /// </summary>
        auto
    }
    
    /// <summary>
    /// Thermostat operating modes
    /// </summary>
    public enum ThermostatMode
    {
        /// <summary>
        /// When the thermostat is in this mode, the SetDeviceLevel, 
        /// DecrementDeviceLevel, andIncrementDeviceLevel commands are applied
        /// to the cooling setpoint.
        /// </summary>
        off,
        /// <summary>
        /// Sets the thermostat into cooling mode, which is the mode that must be in
        /// effect for the SetDeviceSetpoint, DecrementDeviceSetpoint, and
        /// IncrementDeviceSetpoint commands to work with a type of cool.
        /// </summary>
        cool,
        /// <summary>
        /// Sets the thermostat into heating mode, which is the mode that must be in
        /// effect for the SetDeviceSetpoint, DecrementDeviceSetpoint, and
        /// IncrementDeviceSetpoint commands to work with a type of heat.
        /// </summary>
        heat,
        /// <summary>
        /// Sets the thermostat into the auto mode.        
        /// </summary>
        auto
    }
    
    /// <summary>
    /// Fan speed for thermostats
    /// </summary>
    public enum FanSpeed
    {
        /// <summary>
        /// Automatically determines fan speed based on mode and calling stage.
        /// </summary>
        auto,
        /// <summary>
        /// Set automatic operation to value high-speed natural mode: Fan Runs by
        /// default unless HVAC system is off.
        /// </summary>
        on,
        /// <summary>
        /// Manual operation at low speed.
        /// </summary>
        low,
        /// <summary>
        /// Manual operation at medium speed.
        /// </summary>
        medium,
        /// <summary>
        /// Manual operation at high speed.
        /// </summary>
        high,
        /// <summary>
        /// Set automatic operation to value off natural mode: Fan is off unless
        /// HVAC system is heating or cooling.
        /// </summary>
        off
    }
    
    /// <summary>
    /// Members have no explicit values, so they number 0 to 3 in declaration order and
    /// default(DeviceTypes) is Light. A field or array element that is never assigned therefore
    /// reads as Light, not Other. Inserting or reordering members changes the numbers of every
    /// member after the change.
    /// </summary>
    internal enum DeviceTypes
    {
        Light,
        Shade,
        Thermostat,
        /// <summary>
        /// Other is 3. Adding a member before it changes that number, while adding one after it
        /// leaves Other no longer last.
        /// </summary>
        Other
    }
    
    /// <summary>
    /// Special scene names to indicate special recall conditions.
    /// </summary>
    public enum DefaultLoadNames
    {
        /// <summary>
        /// These lowercase names match SceneType's lights and shades. Enum.ToString returns the
        /// name exactly as written, and Enum.Parse is case-sensitive unless told otherwise.
        /// Renaming or recasing a member therefore changes any text built from it or matched
        /// against it.
        /// </summary>
        lights,
        shades,
        /// <summary>
        /// thermostat has no counterpart in SceneType, which covers only lights, shades and all.
        /// </summary>
        thermostat
    }
        
    /// <summary>
    /// Type of scene
    /// </summary>
    public enum SceneType
    {
        /// <summary>
        /// A scene recall command sends levels for lights only.
        /// </summary>
        lights,
        /// <summary>
        /// A scene recall command sends levels for shades only.
        /// </summary>
        shades,
        /// <summary>
        /// A scene recall command sends levels for all types of devices.
        /// </summary>
        all
    };
    
    /// <summary>
    /// Attempt to determine what temperature units the user is using. Generally,
    /// temperature units can only be determined by the user interface language.
    /// Since the remote service is language independent, the unit type is
    /// determined based on the temperature value. This could potentially return
    /// the wrong type of temperature for a particular location or user
    /// language.
    /// </summary>
    public enum TemperatureUnits
    {
        /// <summary>
        /// The temperature was determined to be Celsius.
        /// </summary>
        celsius,
        /// <summary>
        /// The temperature was determined to be Fahreneit.
        /// </summary>
        fahrenheit,
        /// <summary>
        /// The temperatures detected temperature type is unknown. Unit unknown
        /// types are treated as an error.
        /// </summary>
        unknown
    }
    
    /// <summary>
    /// Reserved macro conditions
    /// </summary>
    public enum ReservedMacros
    {
        /// <summary>
        /// User feels too cold
        /// </summary>
        TooCold,
        /// <summary>
        /// User feels too warm
        /// </summary>
        TooWarm,
        /// <summary>
        /// User feels too dark
        /// </summary>
        TooDark,
        /// <summary>
        /// User feels too bright
        /// </summary>
        TooBright,
        /// <summary>
        /// Control processor should take steps to setup for user meeting
        /// </summary>
        StartMeeting,
        /// <summary>
        /// Control processor should take steps to wind down after user meeting
        /// </summary>
        StopMeeting
    }
    
    /// <summary>
    /// Limits on values used to indicate the minimum and maximum setpoint values
    /// </summary>
    public enum SetpointLimitTypes
    {
        /// <summary>
        /// Minimum cooling setpoint, if applicable.
        /// </summary>
        MinCool,
        /// <summary>
        /// Maximum cooling setpoint, if applicable.
        /// </summary>
        MaxCool,
        /// <summary>
        /// Minimum heating setpoint, if applicable.
        /// </summary>
        MinHeat,
        /// <summary>
        /// Maximum heating setpoint, if applicable.
        /// </summary>
        MaxHeat,
        /// <summary>
        /// Minimum automatic, if applicable.
        /// </summary>
        MinAuto,
        /// <summary>
        /// Maximum automatic setpoint, if applicable.
        /// </summary>
        MaxAuto
    }
    
    /// <summary>
    /// This uses the same implicit numbering, so Absolute is 0 and is the value of any ValueUnits
    /// that is never set. The public TemperatureUnits has an unknown member, but this enum does
    /// not, so an unset unit cannot be told apart from Absolute.
    /// </summary>
    internal enum ValueUnits
    {
        Absolute,
        /// <summary>
        /// Percentage fits the 0 to 100 range that IAlexaRoom gives for device levels.
        /// </summary>
        Percentage,
        Decibel,
        /// <summary>
        /// Celsius (3) and Fahrenheit (4) do not share numbers with TemperatureUnits.celsius (0)
        /// and fahrenheit (1). A plain cast from Celsius gives 3, which is not a TemperatureUnits
        /// member, so converting between the two enums needs an explicit mapping.
        /// </summary>
        Celsius,
        Fahrenheit,
        /// <summary>
        /// The time units run from Second (5) to Year (11) in increasing length. Any comparison of
        /// these by numeric value depends on that order being kept.
        /// </summary>
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year
    }

}
