/*
 * Connects a SIMPL program, which speaks in ushort signals and delegate callbacks, to an AlexaRoom
 * that handles voice requests. Registration calls add lights, shades, generic devices, thermostats
 * and scenes both to local name-keyed registries and to the room. Feedback calls store levels and
 * setpoints locally and push them to the room. Requests coming back from the room arrive through
 * the private handlers. They are checked against the registries, scaled, and passed to the public
 * delegates. Thermostat values set before AddThermostatLoad are included in that load's
 * registration; values set afterwards reach the room only through the per-thermostat update loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiriVia.Room;
using Crestron.SimplSharp;                          	// For Basic SIMPL# Classes

namespace MiriVia.Room
{
    /// <summary>
    /// Holds one AlexaRoom and mirrors its devices and scenes locally. Room callbacks carry names
    /// and indexes, and these mirrors let the handlers check them and find the last known level
    /// before answering through the delegates below.
    /// </summary>
    public class AlexaRoomSimplComponent
    {
        #region Delegates

        /// <summary>
        /// Also used by the thermostat delegates. There the single ushort carries a scaled
        /// setpoint, a mode number or a fan speed rather than a device index.
        /// </summary>
        public delegate void DelegateInt(ushort index);

        /// <summary>
        /// Carries the device index and a level or position already scaled to 0–65535 by
        /// RoundLevel.
        /// </summary>
        public delegate void DelegateIntInt(ushort index, ushort value);

        /// <summary>
        /// Used for the reserved macros, which carry no index or value.
        /// </summary>
        public delegate void DelegateNoParams();

        #endregion Delegates

        #region Delegate Instances

        /// <summary>
        /// Every delegate is checked for null before it is invoked, so a callback that SIMPL never
        /// assigned is skipped without error.
        /// </summary>
        public DelegateInt LightingDeviceOnSimpl { get; set; }

        public DelegateInt LightingDeviceOffSimpl { get; set; }

        public DelegateIntInt LightingDeviceSetLevelSimpl { get; set; }

        public DelegateInt ShadeDeviceOnSimpl { get; set; }

        public DelegateInt ShadeDeviceOffSimpl { get; set; }

        public DelegateIntInt ShadeDeviceSetPositionSimpl { get; set; }

        public DelegateInt GenericDeviceOnSimpl { get; set; }

        public DelegateInt GenericDeviceOffSimpl { get; set; }

        public DelegateIntInt GenericDeviceSetLevelSimpl { get; set; }

        /// <summary>
        /// Receives the new heat setpoint in tenths of a degree, for example 72.5 degrees sent as
        /// 725.
        /// </summary>
        public DelegateInt ThermostatLoadSetHeatSetpointSimpl { get; set; }

        public DelegateInt ThermostatLoadSetCoolSetpointSimpl { get; set; }

        public DelegateInt ThermostatLoadSetAutoSetpointSimpl { get; set; }

        /// <summary>
        /// Receives a ThermostatMode cast to ushort. It fires only for modes listed as available.
        /// </summary>
        public DelegateInt ThermostatLoadSetModeSimpl { get; set; }

        /// <summary>
        /// Receives the FanSpeed value cast to ushort. No thermostat index is passed.
        /// </summary>
        public DelegateInt ThermostatLoadSetFanSpeedSimpl { get; set; }

        /// <summary>
        /// Receives the scene index as reported by the room, not the index stored in the scene
        /// registry.
        /// </summary>
        public DelegateInt RecallLightSceneSimpl { get; set; }

        public DelegateInt RecallShadeSceneSimpl { get; set; }

        /// <summary>
        /// Fired by RecallReservedMacroHandler for the matching reserved macro.
        /// </summary>
        public DelegateNoParams RecallTooColdSimpl { get; set; }

        public DelegateNoParams RecallTooWarmSimpl { get; set; }

        public DelegateNoParams RecallTooDarkSimpl { get; set; }

        public DelegateNoParams RecallTooBrightSimpl { get; set; }

        public DelegateNoParams RecallStartMeetingSimpl { get; set; }

        public DelegateNoParams RecallStopMeetingSimpl { get; set; }

        #endregion Delegate Instances

        #region Internal classes

		private class AlexaDevice
		{
			/// <summary>
			/// Same string as the registry key. It is the name passed to the room's update calls.
			/// </summary>
			internal string Name;
			/// <summary>
			/// Together with DeviceType, this is how feedback and offline calls from SIMPL find a
			/// device, because those calls carry no name.
			/// </summary>
			internal ushort Index;
			internal DeviceTypes DeviceType;
			/// <summary>
			/// Raw 0–65535 level from the Set...DeviceFeedback calls. It is the base for relative
			/// level changes and stays 0 until feedback arrives.
			/// </summary>
			internal ushort Level;
			/// <summary>
			/// Kept in step with UpdateOfflineStatus; the handlers here never read it.
			/// </summary>
			internal bool isOffline;
		}
	
		/// <summary>
		/// Scene names are stored lowercased. DeviceType is recorded, but the recall handlers do
		/// not check it.
		/// </summary>
		private class Scene
		{
			internal string Name;
			internal ushort Index;
			internal DeviceTypes DeviceType;
		}

		#endregion
		
        /// <summary>
        /// Created with the component; its events are wired in the constructor before Initialize is
        /// called.
        /// </summary>
        private AlexaRoom _Room = new AlexaRoom();
        private string _roomName;
        
        private CCriticalSection _DeviceRegistryLock = new CCriticalSection();
        /// <summary>
        /// Keyed by device name. Adding a device with an existing name replaces the old entry, even
        /// one of another type. Lookups by index scan all values.
        /// </summary>
        private Dictionary<string, AlexaDevice> _DeviceRegistry = new Dictionary<string, AlexaDevice>();
        private CCriticalSection _SceneRegistryLock = new CCriticalSection();
        /// <summary>
        /// Keys are lowercased scene names. Lighting and shade scenes share this one dictionary.
        /// </summary>
        private Dictionary<string, Scene> _SceneRegistry = new Dictionary<string, Scene>();

        /// <summary>
        /// Setpoints and limits in degrees, after the tenths from SIMPL are divided by 10. They
        /// hold a single thermostat state that is shared by every registered thermostat load.
        /// </summary>
        private double _ThermostatLoadCoolSetpoint = 0;
        private double _ThermostatLoadHeatSetpoint = 0;
        private double _ThermostatLoadAutoSetpoint = 0;
        private double _ThermostatLoadMinCoolSetpoint = 0;
        private double _ThermostatLoadMaxCoolSetpoint = 0;
        private double _ThermostatLoadMinHeatSetpoint = 0;
        private double _ThermostatLoadMaxHeatSetpoint = 0;
        private double _ThermostatLoadMinAutoSetpoint = 0;
        private double _ThermostatLoadMaxAutoSetpoint = 0;
        /// <summary>
        /// When true, the room is told that auto mode uses one setpoint instead of separate heat
        /// and cool values.
        /// </summary>
        private bool _ThermostatLoadAutoSetpointIsSingleSetpoint = false;
        /// <summary>
        /// Last mode reported by SIMPL. It selects which setpoint an untyped Alexa request adjusts.
        /// </summary>
        private ThermostatMode _ThermostatLoadMode = ThermostatMode.off;
        /// <summary>
        /// Starts as fahrenheit until SetThermostatTemperatureUnitFeedback reports otherwise.
        /// AdjustSetpoint converts incoming values into this unit.
        /// </summary>
        private TemperatureUnits _ThermostatLoadUnits = TemperatureUnits.fahrenheit;
        private CCriticalSection _ThermostatLoadAvailableModesLock = new CCriticalSection();
        /// <summary>
        /// Modes SIMPL has said the thermostat supports. Off is added by AddThermostatLoad, and
        /// heat, cool and auto are toggled by the Set...ModeAvailable calls. It has its own lock,
        /// separate from the device registry.
        /// </summary>
        private List<ThermostatMode> _ThermostatLoadAvailableModes = new List<ThermostatMode>();

        public AlexaRoomSimplComponent()
        {
            _Room.LightingLoadOnOff += LightingLoadOnOffHandler;
            _Room.LightingLoadChangeLevel += LightingLoadChangeLevelHandler;
            _Room.ShadeLoadOnOff += ShadeLoadOnOffHandler;
            _Room.ShadeLoadChangeLevel += ShadeLoadChangeLevelHandler;
            _Room.GenericLoadOnOff += GenericLoadOnOffHandler;
            _Room.GenericLoadChangeLevel += GenericLoadChangeLevelHandler;
            // Assigned rather than added, so it replaces any earlier handler. This handler returns
            // a ThermostatResponse that the room uses as its answer.
            _Room.ThermostatLoadChangeSetpoint = ThermostatLoadChangeSetpoint;
            _Room.ThermostatLoadSetMode += ThermostatLoadSetMode;
            _Room.ThermostatLoadSetFanSpeed += ThermostatLoadSetFanSpeed;
            _Room.RecallLightingScene += RecallLightingSceneHandler;
            _Room.RecallShadeScene += RecallShadeSceneHandler;
            _Room.RecallReservedMacro += RecallReservedMacroHandler;
        }

        /// <summary>
        /// Call this before adding loads so the room is named first. The name is passed straight to
        /// the room.
        /// </summary>
        public void Initialize(string roomName)
        {
            _roomName = roomName;
            _Room.Initialize(roomName);
        }

        /// <summary>
        /// The ushort flags count as true only when they equal 1; any other value means false. The
        /// registry entry is written under the lock, and the room is told afterwards, outside the
        /// lock.
        /// </summary>
        public void AddLightingLoad(ushort index, string name, string description, string manufacturer, string model, ushort supportsLevels, ushort supportsOnOff, ushort isOfflineNumber)
        {
            var isOffline = isOfflineNumber == 1;
            try
            {
				_DeviceRegistryLock.Enter();

                if (String.IsNullOrEmpty(description))
                    description = "Crestron Lighting Device";

	            // The indexer both inserts and overwrites, so calling this twice with one name
	            // keeps only the newer index and resets Level to 0.
	            _DeviceRegistry[name] = new AlexaDevice {Name = name, Index = index, DeviceType = DeviceTypes.Light, isOffline = isOffline};
            }
            finally
            {
				_DeviceRegistryLock.Leave();
            }

            _Room.AddLightingLoad(index, name, description, manufacturer, model, supportsLevels == 1, supportsOnOff == 1, isOffline, true);
        }

        /// <summary>
        /// Registers index 0 under the enum name, with levels and on/off supported and the device
        /// online.
        /// </summary>
        public void AddDefaultLightingLoad()
        {
            AddLightingLoad(0, DefaultLoadNames.lights.ToString(), "", "Crestron", "Crestron Lights", 1, 1, 0);
        }

        /// <summary>
        /// Same flow as AddLightingLoad, but stored as a Shade so that shade feedback and position
        /// handlers match it.
        /// </summary>
        public void AddShadeLoad(ushort index, string name, string description, string manufacturer, string model, ushort supportsLevels, ushort supportsOnOff, ushort isOfflineNumber)
        {
            var isOffline = isOfflineNumber == 1;
            try
            {
                _DeviceRegistryLock.Enter();

                if (String.IsNullOrEmpty(description))
                    description = "Crestron Shade Device";

                _DeviceRegistry[name] = new AlexaDevice { Name = name, Index = index, DeviceType = DeviceTypes.Shade, isOffline = isOffline };
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }

            _Room.AddShadeLoad(index, name, description, manufacturer, model, supportsLevels == 1, supportsOnOff == 1, isOffline, true);
        }

        public void AddDefaultShadeLoad()
        {
            AddShadeLoad(0, DefaultLoadNames.shades.ToString(), "", "Crestron", "Crestron Shades", 1, 1, 0);
        }

        /// <summary>
        /// Same flow as AddLightingLoad, stored as DeviceTypes.Other for the generic handlers.
        /// </summary>
        public void AddGenericLoad(ushort index, string name, string description, string manufacturer, string model, ushort supportsLevels, ushort supportsOnOff, ushort isOfflineNumber)
        {
            var isOffline = isOfflineNumber == 1;

            try
            {
                _DeviceRegistryLock.Enter();

                if (String.IsNullOrEmpty(description))
                    description = "Crestron Device";

                _DeviceRegistry[name] = new AlexaDevice { Name = name, Index = index, DeviceType = DeviceTypes.Other, isOffline = isOffline };
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }

            _Room.AddGenericLoad(index, name, description, manufacturer, model, supportsLevels == 1, supportsOnOff == 1, isOffline, true);
        }

        /// <summary>
        /// Thermostats have no level or on/off flags. Their setpoints, limits, mode, units and
        /// single-setpoint flag come from the shared fields instead.
        /// </summary>
        public void AddThermostatLoad(ushort index, string name, string description, string manufacturer, string model, ushort isOfflineNumber)
        {
            var isOffline = isOfflineNumber == 1;
            try
            {
                _DeviceRegistryLock.Enter();

                if (String.IsNullOrEmpty(description))
                    description = "Crestron Climate Device";

                _DeviceRegistry[name] = new AlexaDevice { Name = name, Index = index, DeviceType = DeviceTypes.Thermostat, isOffline = isOffline };
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }

            // Off is made available whenever a thermostat is added. The set keeps no duplicates,
            // so repeated adds are harmless.
            this.ThermostatLoadAddAvailableMode(ThermostatMode.off);

            // Passes the current values of the shared fields. Any setpoint or limit not yet
            // reported by SIMPL goes in as 0.
            _Room.AddThermostatLoad(index, name, description, manufacturer, model, isOffline, _ThermostatLoadHeatSetpoint, _ThermostatLoadCoolSetpoint, _ThermostatLoadAutoSetpoint, _ThermostatLoadMinHeatSetpoint, _ThermostatLoadMaxHeatSetpoint, _ThermostatLoadMinCoolSetpoint, _ThermostatLoadMaxCoolSetpoint, _ThermostatLoadMinAutoSetpoint, _ThermostatLoadMaxAutoSetpoint, _ThermostatLoadMode, _ThermostatLoadUnits, _ThermostatLoadAutoSetpointIsSingleSetpoint, true);
        }

        public void AddDefaultThermostatLoad()
        {
            this.AddThermostatLoad(0, DefaultLoadNames.thermostat.ToString(), "", "Crestron", "Crestron Climate Device", 0);
        }

        /// <summary>
        /// The name is lowercased before it is stored and registered, so "Movie" and "movie" are
        /// the same scene and the later call wins.
        /// </summary>
        public void AddLightingScene(ushort index, string name)
        {
            var sceneName = name.ToLower();
            
            try
            {
                _SceneRegistryLock.Enter();
                _SceneRegistry[sceneName] = new Scene { Name = sceneName, Index = index, DeviceType = DeviceTypes.Light };
            }
            finally
            {
                _SceneRegistryLock.Leave();
            }

            _Room.AddLightingScene(index, sceneName, true);
        }

        /// <summary>
        /// Same as AddLightingScene, writing into the same shared registry with Shade as the type.
        /// </summary>
        public void AddShadeScene(ushort index, string name)
        {
            var sceneName = name.ToLower();

            try
            {
                _SceneRegistryLock.Enter();
                _SceneRegistry[sceneName] = new Scene { Name = sceneName, Index = index, DeviceType = DeviceTypes.Shade };
            }
            finally
            {
                _SceneRegistryLock.Leave();
            }

            _Room.AddShadeScene(index, sceneName, true);
        }

        /// <summary>
        /// A deviceTypeNumber that is not a defined DeviceTypes value is ignored. Otherwise the
        /// first device with that type and index is updated, and the room is told by name.
        /// </summary>
        public void UpdateOfflineStatus(ushort index, ushort deviceTypeNumber, ushort isOfflineNumber)
        {
            var isOffline = isOfflineNumber == 1;
            var deviceType = (DeviceTypes)deviceTypeNumber;
            
            AlexaDevice device = null;
            if (Enum.IsDefined(typeof(DeviceTypes), deviceType))
            {
                try
                {
                    _DeviceRegistryLock.Enter();
                    // If two devices share a type and index, only the first one the dictionary
                    // yields is changed.
                    device = _DeviceRegistry.Values.Where(x => x.DeviceType == deviceType && x.Index == index).FirstOrDefault();
                    if (device != null)
                    {
                        device.isOffline = isOffline;
                        // The room update happens while the registry lock is still held, unlike
                        // the other room calls here.
                        _Room.UpdateOfflineStatus(device.Name, isOffline);
                    }
                }
                finally
                {
                    _DeviceRegistryLock.Leave();
                }
            }
        }

        /// <summary>
        /// Stores the raw 0–65535 level only. Nothing is pushed to the room; the value becomes the
        /// base for later Increment and Decrement requests. An unknown index is ignored.
        /// </summary>
        public void SetLightingDeviceFeedback(ushort index, ushort level)
        {
            AlexaDevice device;
            try
            {
                _DeviceRegistryLock.Enter();
                device = _DeviceRegistry.Values.Where(x => x.Index == index && x.DeviceType == DeviceTypes.Light).FirstOrDefault();
                if (device != null)
                    device.Level = level;
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }
        }

        public void SetShadeDeviceFeedback(ushort index, ushort level)
        {
            AlexaDevice device;
            try
            {
                _DeviceRegistryLock.Enter();
                device = _DeviceRegistry.Values.Where(x => x.Index == index && x.DeviceType == DeviceTypes.Shade).FirstOrDefault();
                if (device != null)
                    device.Level = level;
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }
        }

        public void SetGenericDeviceFeedback(ushort index, ushort level)
        {
            AlexaDevice device;
            try
            {
                _DeviceRegistryLock.Enter();
                device = _DeviceRegistry.Values.Where(x => x.Index == index && x.DeviceType == DeviceTypes.Other).FirstOrDefault();
                if (device != null)
                    device.Level = level;
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }
        }

        /// <summary>
        /// SIMPL sends tenths of a degree, so 725 becomes 72.5. The value is kept for later
        /// relative changes and pushed to every registered thermostat.
        /// </summary>
        public void SetThermostatLoadHeatSetpointFeedback(ushort setpoint)
        {
            _ThermostatLoadHeatSetpoint = setpoint/10.0;//original value will have a precision of 1 decimal spot, so divide by 10 to get back to degrees
            this.SetThermostatLoadSetpointFeedback(SetpointTypes.heat, _ThermostatLoadHeatSetpoint);
        }

        public void SetThermostatLoadCoolSetpointFeedback(ushort setpoint)
        {
            _ThermostatLoadCoolSetpoint = setpoint / 10.0;//original value will have a precision of 1 decimal spot, so divide by 10 to get back to degrees
            this.SetThermostatLoadSetpointFeedback(SetpointTypes.cool, _ThermostatLoadCoolSetpoint);
        }

        public void SetThermostatLoadAutoSetpointFeedback(ushort setpoint)
        {
            _ThermostatLoadAutoSetpoint = setpoint / 10.0;//original value will have a precision of 1 decimal spot, so divide by 10 to get back to degrees
            this.SetThermostatLoadSetpointFeedback(SetpointTypes.auto, _ThermostatLoadAutoSetpoint);
        }

        /// <summary>
        /// An undefined mode number is ignored entirely. The stored mode is left unchanged and
        /// nothing is pushed.
        /// </summary>
        public void SetThermostatLoadModeFeedback(ushort mode)
        {
            IEnumerable<AlexaDevice> devices = null;
            if (Enum.IsDefined(typeof(ThermostatMode), (ThermostatMode)mode))
            {
                _ThermostatLoadMode = (ThermostatMode)mode;
                try
                {
                    _DeviceRegistryLock.Enter();
                    // ToList copies the matches while the lock is held, so the room calls below
                    // run on a snapshot, outside the lock.
                    devices = _DeviceRegistry.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).ToList();
                }
                finally
                {
                    _DeviceRegistryLock.Leave();
                }
                if (devices != null)
                {
                    foreach(var device in devices)
                    {
                        _Room.UpdateThermostatLoadMode(device.Name, _ThermostatLoadMode);
                    }
                }
            }
        }

        public void SetThermostatTemperatureUnitFeedback(ushort unit)
        {
            // Only 1 selects fahrenheit; 0 or any other value selects celsius.
            _ThermostatLoadUnits = unit == 1 ? TemperatureUnits.fahrenheit : TemperatureUnits.celsius;

            IEnumerable<AlexaDevice> devices = null;
            try
            {
                _DeviceRegistryLock.Enter();
                devices = _DeviceRegistry.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).ToList();
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }
            if (devices != null)
            {
                foreach (var device in devices)
                {
                    _Room.UpdateThermostatLoadUnits(device.Name, _ThermostatLoadUnits);
                }
            }
        }

        /// <summary>
        /// Only 1 counts as true. The flag is stored for future thermostat registrations and pushed
        /// to the ones already registered.
        /// </summary>
        public void SetThermostatAutoModeIsSingleSetpoint(ushort autoModeIsSingleSetpoint)
        {
            _ThermostatLoadAutoSetpointIsSingleSetpoint = (autoModeIsSingleSetpoint == 1);

            IEnumerable<AlexaDevice> devices = null;
            try
            {
                _DeviceRegistryLock.Enter();
                devices = _DeviceRegistry.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).ToList();
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }
            if (devices != null)
            {
                foreach (var device in devices)
                {
                    _Room.UpdateThermostatLoadAutoSetpointIsSingleSetpoint(device.Name, _ThermostatLoadAutoSetpointIsSingleSetpoint);
                }
            }
        }

        public void SetThermostatLoadMinCoolSetpoint(ushort value)
        {
            // 650 becomes 65.0 degrees. If no thermostat is registered yet, the value is only kept
            // for AddThermostatLoad.
            _ThermostatLoadMinCoolSetpoint = value / 10.0; //original value will have a precision of 1 decimal spot, so divide by 10 to get back to degrees
            this.UpdateThermostatSetpointLimitsOnRoom(SetpointLimitTypes.MinCool, _ThermostatLoadMinCoolSetpoint);
        }

        public void SetThermostatLoadMaxCoolSetpoint(ushort value)
        {
            _ThermostatLoadMaxCoolSetpoint = value / 10.0; //original value will have a precision of 1 decimal spot, so divide by 10 to get back to degrees
            this.UpdateThermostatSetpointLimitsOnRoom(SetpointLimitTypes.MaxCool, _ThermostatLoadMaxCoolSetpoint);
        }
        
        public void SetThermostatLoadMinHeatSetpoint(ushort value)
        {
            _ThermostatLoadMinHeatSetpoint = value / 10.0; //original value will have a precision of 1 decimal spot, so divide by 10 to get back to degrees
            this.UpdateThermostatSetpointLimitsOnRoom(SetpointLimitTypes.MinHeat, _ThermostatLoadMinHeatSetpoint);
        }

        public void SetThermostatLoadMaxHeatSetpoint(ushort value)
        {
            _ThermostatLoadMaxHeatSetpoint = value / 10.0; //original value will have a precision of 1 decimal spot, so divide by 10 to get back to degrees
            this.UpdateThermostatSetpointLimitsOnRoom(SetpointLimitTypes.MaxHeat, _ThermostatLoadMaxHeatSetpoint);
        }
        
        public void SetThermostatLoadMinAutoSetpoint(ushort value)
        {
            _ThermostatLoadMinAutoSetpoint = value / 10.0; //original value will have a precision of 1 decimal spot, so divide by 10 to get back to degrees
            this.UpdateThermostatSetpointLimitsOnRoom(SetpointLimitTypes.MinAuto, _ThermostatLoadMinAutoSetpoint);
        }

        public void SetThermostatLoadMaxAutoSetpoint(ushort value)
        {
            _ThermostatLoadMaxAutoSetpoint = value / 10.0; //original value will have a precision of 1 decimal spot, so divide by 10 to get back to degrees
            this.UpdateThermostatSetpointLimitsOnRoom(SetpointLimitTypes.MaxAuto, _ThermostatLoadMaxAutoSetpoint);
        }

        /// <summary>
        /// Checks Contains before adding, so each mode appears at most once.
        /// </summary>
        private void ThermostatLoadAddAvailableMode(ThermostatMode mode)
        {
            try
            {
                _ThermostatLoadAvailableModesLock.Enter();
                if (!_ThermostatLoadAvailableModes.Contains(mode))
                    _ThermostatLoadAvailableModes.Add(mode);
            }
            finally
            {
                _ThermostatLoadAvailableModesLock.Leave();
            }
        }

        /// <summary>
        /// Removing a mode that is absent does nothing.
        /// </summary>
        private void ThermostatLoadRemoveAvailableMode(ThermostatMode mode)
        {
            try
            {
                _ThermostatLoadAvailableModesLock.Enter();
                if (_ThermostatLoadAvailableModes.Contains(mode))
                    _ThermostatLoadAvailableModes.Remove(mode);
            }
            finally
            {
                _ThermostatLoadAvailableModesLock.Leave();
            }
        }

        /// <summary>
        /// Only 1 makes heat available; any other value removes it, so ThermostatLoadSetMode will
        /// then drop heat requests.
        /// </summary>
        public void SetThermostatLoadHeatModeAvailable(ushort heatModeAvailable)
        {
            if (heatModeAvailable == 1)
            {
                this.ThermostatLoadAddAvailableMode(ThermostatMode.heat);
            }
            else
            {
                this.ThermostatLoadRemoveAvailableMode(ThermostatMode.heat);
            }
        }

        public void SetThermostatLoadCoolModeAvailable(ushort coolModeAvailable)
        {
            if (coolModeAvailable == 1)
            {
                this.ThermostatLoadAddAvailableMode(ThermostatMode.cool);
            }
            else
            {
                this.ThermostatLoadRemoveAvailableMode(ThermostatMode.cool);
            }
        }

        public void SetThermostatLoadAutoModeAvailable(ushort autoModeAvailable)
        {
            if (autoModeAvailable == 1)
            {
                this.ThermostatLoadAddAvailableMode(ThermostatMode.auto);
            }
            else
            {
                this.ThermostatLoadRemoveAvailableMode(ThermostatMode.auto);
            }
        }

        /// <summary>
        /// Snapshots the thermostat entries under the lock, then sends the one changed limit to
        /// each of them by name.
        /// </summary>
        private void UpdateThermostatSetpointLimitsOnRoom(SetpointLimitTypes type, double value)
        {
            IEnumerable<AlexaDevice> devices;
            try
            {
                _DeviceRegistryLock.Enter();
                devices = _DeviceRegistry.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).ToList();
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }
            if (devices != null)
            {
                foreach (var device in devices)
                {
                    _Room.UpdateThermostatLoadSetpointLimit(device.Name, type, value);
                }
            }
        }

        /// <summary>
        /// The room's int index is cast to ushort for SIMPL. Any state other than On is treated as
        /// Off.
        /// </summary>
        private void LightingLoadOnOffHandler(AlexaRoom.OnOffStateTypes state, int index, string loadName, string roomName)
        {
            if (state == AlexaRoom.OnOffStateTypes.On)
            {
                if (LightingDeviceOnSimpl != null)
                    LightingDeviceOnSimpl((ushort)index);
            }
            else
            {
                if (LightingDeviceOffSimpl != null)
                    LightingDeviceOffSimpl((ushort)index);
            }
        }

        /// <summary>
        /// The level is an Alexa percentage. Values outside 0–100 are dropped before any scaling.
        /// </summary>
        private void LightingLoadChangeLevelHandler(int level, AlexaRoom.LevelChangeTypes changeType, int index, string loadName, string roomName)
        {
            if (level < 0 || level > 100)
                return;

            if (changeType == AlexaRoom.LevelChangeTypes.Set)
            {
                // Scales a percentage to the 0–65535 range: 50 becomes 32767 (32767.5 truncated).
                // 100 lands at or just under 65535, and RoundLevel snaps it to 65535.
                var scaledLevel = this.RoundLevel((int)(level * 655.35));
                if (LightingDeviceSetLevelSimpl != null)
                    LightingDeviceSetLevelSimpl((ushort)index, scaledLevel);
            }
            else
            {
                // Relative changes need the last feedback level, so the device is looked up by
                // loadName under the lock. An unknown name sends nothing.
                try
                {
                    _DeviceRegistryLock.Enter();

                    AlexaDevice device;
                    if (_DeviceRegistry.TryGetValue(loadName, out device))
                    {
                        int newLevel = device.Level;
                        if (changeType == AlexaRoom.LevelChangeTypes.Increment)
                        {
                            // For example, a stored 32767 plus 10 percent (6553) gives 39320. The
                            // sum is capped at 65535 before it is cast to ushort.
                            newLevel = newLevel + ((int)(level * 655.35));
                            if (newLevel > UInt16.MaxValue)
                                newLevel = UInt16.MaxValue;
                        }
                        else if (changeType == AlexaRoom.LevelChangeTypes.Decrement)
                        {
                            // Stops at 0 rather than wrapping. For example, 700 minus 1 percent
                            // (655) gives 45, which RoundLevel then turns into 0.
                            newLevel = newLevel - ((int)(level * 655.35));
                            if (newLevel < 0)
                                newLevel = 0;
                        }

                        // If changeType is neither Increment nor Decrement, newLevel is still the
                        // stored level, and that level is resent unchanged.
                        newLevel = RoundLevel(newLevel);

                        if (LightingDeviceSetLevelSimpl != null)
                            LightingDeviceSetLevelSimpl((ushort)index, (ushort)newLevel);
                    }
                }
                finally
                {
                    _DeviceRegistryLock.Leave();
                }
            }
        }

        /// <summary>
        /// Same mapping as the lighting on/off handler, sent to the shade delegates.
        /// </summary>
        private void ShadeLoadOnOffHandler(AlexaRoom.OnOffStateTypes state, int index, string loadName, string roomName)
        {
            if (state == AlexaRoom.OnOffStateTypes.On)
            {
                if (ShadeDeviceOnSimpl != null)
                    ShadeDeviceOnSimpl((ushort)index);
            }
            else
            {
                if (ShadeDeviceOffSimpl != null)
                    ShadeDeviceOffSimpl((ushort)index);
            }
        }

        /// <summary>
        /// Same percentage scaling, clamping and RoundLevel snapping as the lighting level handler,
        /// sent to the shade position delegate.
        /// </summary>
        private void ShadeLoadChangeLevelHandler(int level, AlexaRoom.LevelChangeTypes changeType, int index, string loadName, string roomName)
        {
            if (level < 0 || level > 100)
                return;

            if (changeType == AlexaRoom.LevelChangeTypes.Set)
            {
                var scaledLevel = this.RoundLevel((int)(level * 655.35));
                if (ShadeDeviceSetPositionSimpl != null)
                    ShadeDeviceSetPositionSimpl((ushort)index, scaledLevel);
            }
            else
            {
                try
                {
                    _DeviceRegistryLock.Enter();

                    AlexaDevice device;
                    if (_DeviceRegistry.TryGetValue(loadName, out device))
                    {
                        int newLevel = device.Level;
                        if (changeType == AlexaRoom.LevelChangeTypes.Increment)
                        {
                            newLevel = newLevel + ((int)(level * 655.35));
                            if (newLevel > UInt16.MaxValue)
                                newLevel = UInt16.MaxValue;
                        }
                        else if (changeType == AlexaRoom.LevelChangeTypes.Decrement)
                        {
                            newLevel = newLevel - ((int)(level * 655.35));
                            if (newLevel < 0)
                                newLevel = 0;
                        }

                        newLevel = RoundLevel(newLevel);

                        if (ShadeDeviceSetPositionSimpl != null)
                            ShadeDeviceSetPositionSimpl((ushort)index, (ushort)newLevel);
                    }
                }
                finally
                {
                    _DeviceRegistryLock.Leave();
                }
            }
        }

        /// <summary>
        /// Same mapping as the lighting on/off handler, sent to the generic delegates.
        /// </summary>
        private void GenericLoadOnOffHandler(AlexaRoom.OnOffStateTypes state, int index, string loadName, string roomName)
        {
            if (state == AlexaRoom.OnOffStateTypes.On)
            {
                if (GenericDeviceOnSimpl != null)
                    GenericDeviceOnSimpl((ushort)index);
            }
            else
            {
                if (GenericDeviceOffSimpl != null)
                    GenericDeviceOffSimpl((ushort)index);
            }
        }

        /// <summary>
        /// Same percentage scaling, clamping and RoundLevel snapping as the lighting level handler,
        /// sent to the generic level delegate.
        /// </summary>
        private void GenericLoadChangeLevelHandler(int level, AlexaRoom.LevelChangeTypes changeType, int index, string loadName, string roomName)
        {
            if (level < 0 || level > 100)
                return;

            if (changeType == AlexaRoom.LevelChangeTypes.Set)
            {
                var scaledLevel = this.RoundLevel((int)(level * 655.35));
                if (GenericDeviceSetLevelSimpl != null)
                    GenericDeviceSetLevelSimpl((ushort)index, scaledLevel);
            }
            else
            {
                try
                {
                    _DeviceRegistryLock.Enter();

                    AlexaDevice device;
                    if (_DeviceRegistry.TryGetValue(loadName, out device))
                    {
                        int newLevel = device.Level;
                        if (changeType == AlexaRoom.LevelChangeTypes.Increment)
                        {
                            newLevel = newLevel + ((int)(level * 655.35));
                            if (newLevel > UInt16.MaxValue)
                                newLevel = UInt16.MaxValue;
                        }
                        else if (changeType == AlexaRoom.LevelChangeTypes.Decrement)
                        {
                            newLevel = newLevel - ((int)(level * 655.35));
                            if (newLevel < 0)
                                newLevel = 0;
                        }

                        newLevel = RoundLevel(newLevel);

                        if (GenericDeviceSetLevelSimpl != null)
                            GenericDeviceSetLevelSimpl((ushort)index, (ushort)newLevel);
                    }
                }
                finally
                {
                    _DeviceRegistryLock.Leave();
                }
            }
        }

        /// <summary>
        /// Answers the room's setpoint request with the previous and new setpoint, mode and unit.
        /// The loadName only has to exist in the registry; the adjustment itself uses the shared
        /// thermostat fields.
        /// </summary>
        private ThermostatResponse ThermostatLoadChangeSetpoint(double level, AlexaRoom.LevelChangeTypes changeType, SetpointTypes setpointType, TemperatureUnits unit, int index, string loadName, string roomName)
        {
            try
            {
                _DeviceRegistryLock.Enter();

                AlexaDevice device;
                // An unknown name returns a default-constructed response without touching SIMPL.
                if (!_DeviceRegistry.TryGetValue(loadName, out device))
                {
                    //no Thermostat device in the dictionary with the given name, so bail
                    return new ThermostatResponse();
                }
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }

            switch (setpointType)
            {
                // An untyped request adjusts whichever setpoint matches the current mode. In heat
                // mode, for example, "raise by 2" changes the heat setpoint.
                case SetpointTypes.any:
                    //if no type is given, then we are dealing with a single setpoint situation.
                    if (_ThermostatLoadMode == ThermostatMode.heat)
                        return this.AdjustHeatSetpoint(level, changeType, unit);
                    if (_ThermostatLoadMode == ThermostatMode.cool)
                        return this.AdjustCoolSetpoint(level, changeType, unit);
                    if (_ThermostatLoadMode == ThermostatMode.auto)
                    {
                        return this.AdjustAutoSetpoint(level, changeType, unit);
                    }
                    // In off mode nothing is sent to SIMPL. The reply reports zero setpoints and
                    // an unknown unit.
                    if (_ThermostatLoadMode == ThermostatMode.off)
                        return new ThermostatResponse
                        {
                            PreviousSetpoint = 0,
                            PreviousDeviceMode = _ThermostatLoadMode,
                            CurrentDeviceMode = _ThermostatLoadMode,
                            CurrentSetpoint = 0,
                            CurrentDeviceUnit = TemperatureUnits.unknown
                        };
                    // Any other current mode reaches here and falls through to the default
                    // response at the end.
                    break;
                case SetpointTypes.cool:
                    //only cool setpoint is specified, so we honor that request
                    return this.AdjustCoolSetpoint(level, changeType, unit);
                case SetpointTypes.heat:
                    //only heat setpoint is specified, so we honor that request
                    return this.AdjustHeatSetpoint(level, changeType, unit);
                case SetpointTypes.auto:
                    //only auto setpoint is specified, so we honor that request
                    return this.AdjustAutoSetpoint(level, changeType, unit);
                default:
                    //something unexpected was returned for setpoint type, so don't take action
                    break;
            }

            return new ThermostatResponse();
        }

        /// <summary>
        /// Only checks that loadName is registered; the fan speed itself is passed on as given.
        /// </summary>
        private void ThermostatLoadSetFanSpeed(FanSpeed fanSpeed, int index, string loadName, string roomName)
        {
            try
            {
                _DeviceRegistryLock.Enter();

                AlexaDevice device;
                if (!_DeviceRegistry.TryGetValue(loadName, out device))
                {
                    //no Thermostat device in the dictionary with the given name, so bail
                    return;
                }
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }

            if (ThermostatLoadSetFanSpeedSimpl != null)
                ThermostatLoadSetFanSpeedSimpl((ushort)fanSpeed);
        }

        /// <summary>
        /// A mode is forwarded only when its load is registered, the mode is in the available list,
        /// and it is one of off, heat, cool or auto. All other requests are dropped silently.
        /// </summary>
        private void ThermostatLoadSetMode(ThermostatMode mode, int index, string loadName, string roomName)
        {
            try
            {
				_DeviceRegistryLock.Enter();

				AlexaDevice device;
				if (!_DeviceRegistry.TryGetValue(loadName, out device))
				{
					//no Thermostat device in the dictionary with the given name, so bail
					return;
				}
			}
			finally
			{
				_DeviceRegistryLock.Leave();
			}

            // Read under the available-modes lock after the registry lock has been released, so
            // the two locks are never held together.
            bool modeAvailable;
            try
            {
                _ThermostatLoadAvailableModesLock.Enter();
                modeAvailable = _ThermostatLoadAvailableModes.Contains(mode);
            }
            finally
            {
                _ThermostatLoadAvailableModesLock.Leave();
            }

            if (modeAvailable && (mode == ThermostatMode.off ||
                mode == ThermostatMode.heat ||
                mode == ThermostatMode.cool||
                mode == ThermostatMode.auto))
            {
                if (ThermostatLoadSetModeSimpl != null)
                    ThermostatLoadSetModeSimpl((ushort)mode);
            }
        }

        /// <summary>
        /// The registry key is the lowercased name. A sceneName that still carries capitals finds
        /// no entry, and nothing is recalled.
        /// </summary>
        private void RecallLightingSceneHandler(int index, string sceneName)
        {
            Scene scene;
            // The stored DeviceType is not compared, so a name registered as a shade scene also
            // passes this check.
            if (_SceneRegistry.TryGetValue(sceneName, out scene))
            {
                if (RecallLightSceneSimpl != null)
                    RecallLightSceneSimpl((ushort)index);
            }
        }

        /// <summary>
        /// Same check as the lighting recall, against the same shared registry.
        /// </summary>
        private void RecallShadeSceneHandler(int index, string sceneName)
        {
            Scene scene;
            if (_SceneRegistry.TryGetValue(sceneName, out scene))
            {
                if (RecallShadeSceneSimpl != null)
                    RecallShadeSceneSimpl((ushort)index);
            }
        }

        /// <summary>
        /// Maps each reserved macro to its no-argument delegate. The room name is not used.
        /// </summary>
        private void RecallReservedMacroHandler(ReservedMacros macro, string roomName)
        {
            switch (macro)
            {
                case ReservedMacros.TooCold:
                    if (RecallTooColdSimpl != null)
                        RecallTooColdSimpl();
                    break;
                case ReservedMacros.TooWarm:
                    if (RecallTooWarmSimpl != null)
                        RecallTooWarmSimpl();
                    break;
                case ReservedMacros.TooDark:
                    if (RecallTooDarkSimpl != null)
                        RecallTooDarkSimpl();
                    break;
                case ReservedMacros.TooBright:
                    if (RecallTooBrightSimpl != null)
                        RecallTooBrightSimpl();
                    break;
                case ReservedMacros.StartMeeting:
                    if (RecallStartMeetingSimpl != null)
                        RecallStartMeetingSimpl();
                    break;
                case ReservedMacros.StopMeeting:
                    if (RecallStopMeetingSimpl != null)
                        RecallStopMeetingSimpl();
                    break;
                // Unlisted macros are ignored.
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the previous values before adjusting. Sends the result to SIMPL in tenths, for
        /// example 74.0 degrees as 740. The stored heat setpoint is not changed here; it changes
        /// only when SIMPL echoes the value back through feedback.
        /// </summary>
        private ThermostatResponse AdjustHeatSetpoint(double setpoint, AlexaRoom.LevelChangeTypes changeType, TemperatureUnits unit)
        {
            var previousSetpoint = this._ThermostatLoadHeatSetpoint;
            var previousMode = this._ThermostatLoadMode;

            // The incoming value may be in a different unit. AdjustSetpoint converts it to the
            // thermostat's unit before applying it.
            var endSetpoint = AdjustSetpoint(setpoint, this._ThermostatLoadHeatSetpoint, changeType, unit);
            if (this.ThermostatLoadSetHeatSetpointSimpl != null)
                this.ThermostatLoadSetHeatSetpointSimpl((ushort)(endSetpoint * 10));//Setpoint returned from Alexa will have 1 decimal spot precision, so make it a full int, and Simpl likes ushorts

            // CurrentSetpoint is the value just sent, not a value confirmed by feedback. The mode
            // is unchanged, so the previous and current modes match.
            return new ThermostatResponse
                {
                    PreviousSetpoint = previousSetpoint,
                    PreviousDeviceMode = previousMode,
                    CurrentDeviceMode = _ThermostatLoadMode,
                    CurrentSetpoint = endSetpoint,
                    CurrentDeviceUnit = _ThermostatLoadUnits
                };
        }

        /// <summary>
        /// Same flow as AdjustHeatSetpoint, using the cool setpoint and its delegate.
        /// </summary>
        private ThermostatResponse AdjustCoolSetpoint(double setpoint, AlexaRoom.LevelChangeTypes changeType, TemperatureUnits unit)
        {
            var previousSetpoint = this._ThermostatLoadCoolSetpoint;
            var previousMode = this._ThermostatLoadMode;

            var endSetpoint = AdjustSetpoint(setpoint, this._ThermostatLoadCoolSetpoint, changeType, unit);
            if (this.ThermostatLoadSetCoolSetpointSimpl != null)
                this.ThermostatLoadSetCoolSetpointSimpl((ushort)(endSetpoint * 10));//Setpoint returned from Alexa will have 1 decimal spot precision, so make it a full int, and Simpl likes ushorts

            return new ThermostatResponse
            {
                PreviousSetpoint = previousSetpoint,
                PreviousDeviceMode = previousMode,
                CurrentDeviceMode = _ThermostatLoadMode,
                CurrentSetpoint = endSetpoint,
                CurrentDeviceUnit = _ThermostatLoadUnits
            };
        }

        /// <summary>
        /// Same flow as AdjustHeatSetpoint, using the auto setpoint and its delegate.
        /// </summary>
        private ThermostatResponse AdjustAutoSetpoint(double setpoint, AlexaRoom.LevelChangeTypes changeType, TemperatureUnits unit)
        {
            var previousSetpoint = this._ThermostatLoadAutoSetpoint;
            var previousMode = this._ThermostatLoadMode;

            var endSetpoint = AdjustSetpoint(setpoint, this._ThermostatLoadAutoSetpoint, changeType, unit);
            if (this.ThermostatLoadSetAutoSetpointSimpl != null)
                this.ThermostatLoadSetAutoSetpointSimpl((ushort)(endSetpoint * 10));//Setpoint returned from Alexa will have 1 decimal spot precision, so make it a full int, and Simpl likes ushorts
            
            return new ThermostatResponse
            {
                PreviousSetpoint = previousSetpoint,
                PreviousDeviceMode = previousMode,
                CurrentDeviceMode = _ThermostatLoadMode,
                CurrentSetpoint = endSetpoint,
                CurrentDeviceUnit = _ThermostatLoadUnits
            };
            
        }

        /// <summary>
        /// Returns the new setpoint in the thermostat's unit. Set replaces the value, while
        /// Increment and Decrement add to or subtract from deviceSetpoint. Any other change type
        /// returns 0.
        /// </summary>
        private double AdjustSetpoint(double setpoint, double deviceSetpoint, AlexaRoom.LevelChangeTypes changeType, TemperatureUnits unit)
        {
            double result = 0;

            // Set values need the full conversion, but relative steps only scale. A 22 C set on a
            // fahrenheit thermostat becomes 71.6, rounded to 72, while a 2 C increment becomes
            // 3.6, rounded to 4. Matching or unknown units are used as given.
            if (unit == TemperatureUnits.celsius && this._ThermostatLoadUnits == TemperatureUnits.fahrenheit)
            {
                if (changeType == AlexaRoom.LevelChangeTypes.Set)
                    setpoint = this.ConvertCtoF(setpoint);
                else
                    setpoint = this.ConvertCtoFRelative(setpoint);
            }
            else if (unit == TemperatureUnits.fahrenheit && this._ThermostatLoadUnits == TemperatureUnits.celsius)
            {
                if (changeType == AlexaRoom.LevelChangeTypes.Set)
                    setpoint = this.ConvertFtoC(setpoint);
                else
                    setpoint = this.ConvertFtoCRelative(setpoint);
            }

            // Set values are not clamped, so a converted value outside 0–100 passes through.
            if (changeType == AlexaRoom.LevelChangeTypes.Set)
            {
                result = setpoint;
            }
            else if (changeType == AlexaRoom.LevelChangeTypes.Increment)
            {
                result = deviceSetpoint + setpoint;
                // Relative results are kept between 0 and 100. For example, 70 plus 4 gives 74,
                // while 98 plus 4 is capped at 100.
                if (result > 100)
                    result = 100;
            }
            else if (changeType == AlexaRoom.LevelChangeTypes.Decrement)
            {
                result = deviceSetpoint - setpoint;
                if (result < 0)
                    result = 0;
            }

            return result;
        }

        /// <summary>
        /// Pushes one setpoint to every registered thermostat by name, using a snapshot taken under
        /// the lock.
        /// </summary>
        private void SetThermostatLoadSetpointFeedback(SetpointTypes type, double setpoint)
        {
            IEnumerable<AlexaDevice> devices = null;
            try
            {
                _DeviceRegistryLock.Enter();
                devices = _DeviceRegistry.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).ToList();
            }
            finally
            {
                _DeviceRegistryLock.Leave();
            }
            if (devices != null)
            {
                foreach (var device in devices)
                {
                    _Room.UpdateThermostatLoadSetpoint(device.Name, type, setpoint);
                }
            }
        }

        private double ConvertFtoC(double value)
        {
            // Uses 0.5556 for 5/9 and keeps two decimals: 72 F gives 40 × 0.5556 = 22.224, which
            // becomes 22.22.
            return Math.Round((value - 32) * .5556, 2);
        }

        private double ConvertFtoCRelative(double value)
        {
            // Converts a step only, with no offset: 4 F gives 2.2224, which becomes 2.22.
            return Math.Round((value) * .5556, 2);
        }

        private int ConvertCtoF(double value)
        {
            // Returns a whole degree. Math.Round without a mode rounds exact halves to the even
            // neighbour.
            return (int)Math.Round((value * 1.8) + 32);
        }

        private int ConvertCtoFRelative(double value)
        {
            // Converts a step only, with no offset: 2 C gives 3.6, which rounds to 4.
            return (int)Math.Round((value * 1.8));
        }

        /// <summary>
        /// Snaps values near the ends of the range: above 65300 becomes 65535, and below 260
        /// becomes 0. For example, 65534 becomes 65535 and 45 becomes 0. Values in between pass
        /// unchanged.
        /// </summary>
        private ushort RoundLevel(int level)
        {
            if (level > 65300)
                level = UInt16.MaxValue;
            else if (level < 260)
                level = 0;

            return (ushort)level;
        }
    }
}
