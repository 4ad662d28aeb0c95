using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.SimplSharp;
using Crestron.SimplSharp.Reflection;
using System.Text.RegularExpressions;
using MiriVia.MessageManagement;

namespace MiriVia.Room
{
	/// <summary>
	/// A class that represents an Alexa Room in SIMPL Windows.
	/// </summary>
	public class AlexaRoom : IAlexaRoom
	{
		/// <summary>
		/// Creates a new event on the SIMPL program to handle turning lights OFF/ON.
		/// </summary>
		/// <param name="state"> The turn on/off state of the lights to be set to. </param>
		/// <param name="index"> The index value that corresponds to a signal on the SIMPL program. </param>
		/// <param name="loadName"> The name of the load. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate void LoadOnOffEventArgs(OnOffStateTypes state, int index, string loadName, string roomName);
		/// <summary>
		/// Creates a new event on the SIMPL program to handle changing light levels.
		/// </summary>
		/// <param name="level"> The percentage that the lights will be set to. </param>
		/// <param name="index"> The index value that corresponds to a signal on the SIMPL program. </param>
		/// <param name="changeType"> The type of change the light will do when setting a new level. </param>
		/// <param name="loadName"> The name of the load. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate void LoadLevelChangeEventArgs(int level, LevelChangeTypes changeType, int index, string loadName, string roomName);
		/// <summary>
		/// Creates a new event on the SIMPL program to handle recalling lighting scenes.
		/// </summary>
		/// <param name="index"> The index value that corresponds to a signal on the SIMPL program. </param>
		/// <param name="sceneName"> The name of the scene. </param>
		public delegate void RecallSceneEventArgs(int index, string sceneName);

		/// <summary>
		/// Creates a new event on the SIMPL program to handle changing the level of a whole room.
		/// </summary>
		/// <param name="level"> The level to apply. </param>
		/// <param name="changeType"> The type of change. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate void RoomLevelChangeEventArgs(int level, LevelChangeTypes changeType, string roomName);
		/// <summary>
		/// Creates a new event on the SIMPL program to handle turning a whole room OFF/ON.
		/// </summary>
		/// <param name="state"> The on/off state to apply. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate void RoomOnOffEventArgs(OnOffStateTypes state, string roomName);

		/// <summary>
		/// Creates a new event on the SIMPL program to handle setting the mode of the thermostat.
		/// </summary>
		/// <param name="mode"> The mode that the thermostat will be set to. </param>
		/// <param name="index"> The index value that corresponds to a signal on the SIMPL program. </param>
		/// <param name="loadName"> The name of the load. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate void ThermostatLoadSetModeEventArgs(ThermostatMode mode, int index, string loadName, string roomName);
		/// <summary>
		/// Creates a new event on the SIMPL program to handle setting the fan speed of the thermostat.
		/// </summary>
		/// <param name="fanSpeed"> The fan speed of the thermostat. </param>
		/// <param name="index"> The index value that corresponds to a signal on the SIMPL program. </param>
		/// <param name="loadName"> The name of the load. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate void ThermostatLoadSetFanSpeedEventArgs(FanSpeed fanSpeed, int index, string loadName, string roomName);
		/// <summary>
		/// Creates a new event on the SIMPL program to handle changing the set point of the thermostat.
		/// </summary>
		/// <param name="level"> The temperature setpoint for thermostat in temperature units specified.</param>
		/// <param name="changeType">  The change type of the value provided. </param>
		/// <param name="setpointType"> The type of setpoint to adjust. </param>
		/// <param name="unit"> The type of units provided for the setpoint. </param>
		/// <param name="index"> The index value that corresponds to a signal on the SIMPL program. </param>
		/// <param name="loadName"> The name of the load. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate ThermostatResponse ThermostatLoadLevelChangeArgs(double level, LevelChangeTypes changeType, SetpointTypes setpointType, TemperatureUnits unit, int index, string loadName, string roomName);

		/// <summary>
		/// Creates a new event on the SIMPL program to handle changing the set point of a room's thermostat.
		/// </summary>
		/// <param name="level"> The temperature setpoint in the temperature units specified.</param>
		/// <param name="changeType"> The change type of the value provided. </param>
		/// <param name="setpointType"> The type of setpoint to adjust. </param>
		/// <param name="unit"> The type of units provided for the setpoint. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate ThermostatResponse ThermostatRoomLevelChangeArgs(double level, LevelChangeTypes changeType, SetpointTypes setpointType, TemperatureUnits unit, string roomName);
		/// <summary>
		/// Creates a new event on the SIMPL program to handle setting the fan speed of a room's thermostat.
		/// </summary>
		/// <param name="changeFanSpeed"> The fan speed to set. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate void ThermostatRoomSetFanSpeedEventArgs(FanSpeed changeFanSpeed, string roomName);
		/// <summary>
		/// Creates a new event on the SIMPL program to handle setting the mode of a room's thermostat.
		/// </summary>
		/// <param name="mode"> The mode to set. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate void ThermostatRoomSetModeEventArgs(ThermostatMode mode, string roomName);

		/// <summary>
		/// Creates a new event on the SIMPL program to handle project specific macros.
		/// </summary>
		/// <param name="macro"> The type of macro triggered. </param>
		/// <param name="roomName"> The name of the room. </param>
		public delegate void TriggerReservedMacroEventArgs(ReservedMacros macro, string roomName);

		/// <summary>
		/// Each event has its own lock around subscribe and unsubscribe. Code raising an event
		/// copies the delegate into a local first, so an unsubscribe between the null check and the
		/// call cannot null it.
		/// </summary>
		private event LoadOnOffEventArgs _LightingLoadOnOff;
		/// <summary>
		/// Event handler for <seealso cref="LoadOnOffEventArgs">LoadOnOffEventArgs</seealso>.
		/// </summary>
		public event LoadOnOffEventArgs LightingLoadOnOff
		{
			add
			{
				try
				{
					LightingLoadOnOffEventLock.Enter();
					_LightingLoadOnOff += value;
				}
				finally
				{ LightingLoadOnOffEventLock.Leave(); }
			}
			remove
			{
				try
				{
					LightingLoadOnOffEventLock.Enter();
					_LightingLoadOnOff -= value;
				}
				finally
				{ LightingLoadOnOffEventLock.Leave(); }
			}
		}
		private event LoadLevelChangeEventArgs _LightingLoadChangeLevel;
		/// <summary>
		/// Event handler for <seealso cref="LoadLevelChangeEventArgs">LoadLevelChangeEventArgs</seealso>.
		/// </summary>
		public event LoadLevelChangeEventArgs LightingLoadChangeLevel
		{
			add
			{
				try
				{
					LightingLoadChangeLevelEventLock.Enter();
					_LightingLoadChangeLevel += value;
				}
				finally
				{ LightingLoadChangeLevelEventLock.Leave(); }
			}
			remove
			{
				try
				{
					LightingLoadChangeLevelEventLock.Enter();
					_LightingLoadChangeLevel -= value;
				}
				finally
				{ LightingLoadChangeLevelEventLock.Leave(); }
			}
		}
		private event LoadOnOffEventArgs _ShadeLoadOnOff;
		/// <summary>
		/// Event handler for <seealso cref="LoadOnOffEventArgs">LoadOnOffEventArgs</seealso>.
		/// </summary>
		public event LoadOnOffEventArgs ShadeLoadOnOff
		{
			add
			{
				try
				{
					ShadeLoadOnOffEventLock.Enter();
					_ShadeLoadOnOff += value;
				}
				finally
				{ ShadeLoadOnOffEventLock.Leave(); }
			}
			remove
			{
				try
				{
					ShadeLoadOnOffEventLock.Enter();
					_ShadeLoadOnOff -= value;
				}
				finally
				{ ShadeLoadOnOffEventLock.Leave(); }
			}
		}
		private event LoadLevelChangeEventArgs _ShadeLoadChangeLevel;
		/// <summary>
		/// Event handler for <seealso cref="LoadLevelChangeEventArgs">LoadLevelChangeEventArgs</seealso>.
		/// </summary>
		public event LoadLevelChangeEventArgs ShadeLoadChangeLevel
		{
			add
			{
				try
				{
					ShadeLoadChangeLevelEventLock.Enter();
					_ShadeLoadChangeLevel += value;
				}
				finally
				{ ShadeLoadChangeLevelEventLock.Leave(); }
			}
			remove
			{
				try
				{
					ShadeLoadChangeLevelEventLock.Enter();
					_ShadeLoadChangeLevel -= value;
				}
				finally
				{ ShadeLoadChangeLevelEventLock.Leave(); }
			}
		}
		private event LoadOnOffEventArgs _GenericLoadOnOff;
		/// <summary>
		/// Event handler for <seealso cref="LoadOnOffEventArgs">LoadOnOffEventArgs</seealso>.
		/// </summary>
		public event LoadOnOffEventArgs GenericLoadOnOff
		{
			add
			{
				try
				{
					GenericLoadOnOffEventLock.Enter();
					_GenericLoadOnOff += value;
				}
				finally
				{ GenericLoadOnOffEventLock.Leave(); }
			}
			remove
			{
				try
				{
					GenericLoadOnOffEventLock.Enter();
					_GenericLoadOnOff -= value;
				}
				finally
				{ GenericLoadOnOffEventLock.Leave(); }
			}
		}
		private event LoadLevelChangeEventArgs _GenericLoadChangeLevel;
		/// <summary>
		/// Event handler for <seealso cref="LoadLevelChangeEventArgs">LoadLevelChangeEventArgs</seealso>.
		/// </summary>
		public event LoadLevelChangeEventArgs GenericLoadChangeLevel
		{
			add
			{
				try
				{
					GenericLoadChangeLevelEventLock.Enter();
					_GenericLoadChangeLevel += value;
				}
				finally
				{ GenericLoadChangeLevelEventLock.Leave(); }
			}
			remove
			{
				try
				{
					GenericLoadChangeLevelEventLock.Enter();
					_GenericLoadChangeLevel -= value;
				}
				finally
				{ GenericLoadChangeLevelEventLock.Leave(); }
			}
		}

		/// <summary>
		/// Event handler for <seealso cref="ThermostatLoadLevelChangeArgs">ThermostatLoadLevelChangeArgs</seealso>.
		/// </summary>
		public ThermostatLoadLevelChangeArgs ThermostatLoadChangeSetpoint { get; set; }
		private event ThermostatLoadSetModeEventArgs _ThermostatLoadSetMode;
		/// <summary>
		/// Event handler for <seealso cref="ThermostatLoadSetModeEventArgs">ThermostatLoadSetModeEventArgs</seealso>.
		/// </summary>
		public event ThermostatLoadSetModeEventArgs ThermostatLoadSetMode
		{
			add
			{
				try
				{
					ThermostatLoadSetModeEventLock.Enter();
					_ThermostatLoadSetMode += value;
				}
				finally
				{ ThermostatLoadSetModeEventLock.Leave(); }
			}
			remove
			{
				try
				{
					ThermostatLoadSetModeEventLock.Enter();
					_ThermostatLoadSetMode -= value;
				}
				finally
				{ ThermostatLoadSetModeEventLock.Leave(); }
			}
		}
		private event ThermostatLoadSetFanSpeedEventArgs _ThermostatLoadSetFanSpeed;
		/// <summary>
		/// Event handler for <seealso cref="ThermostatLoadSetFanSpeedEventArgs">ThermostatLoadSetFanSpeedEventArgs</seealso>.
		/// </summary>
		public event ThermostatLoadSetFanSpeedEventArgs ThermostatLoadSetFanSpeed
		{
			add
			{
				try
				{
					ThermostatLoadSetFanSpeedEventLock.Enter();
					_ThermostatLoadSetFanSpeed += value;
				}
				finally
				{ ThermostatLoadSetFanSpeedEventLock.Leave(); }
			}
			remove
			{
				try
				{
					ThermostatLoadSetFanSpeedEventLock.Enter();
					_ThermostatLoadSetFanSpeed -= value;
				}
				finally
				{ ThermostatLoadSetFanSpeedEventLock.Leave(); }
			}
		}

		private event RecallSceneEventArgs _RecallLightingScene;
		/// <summary>
		/// Event handler for <seealso cref="RecallSceneEventArgs">RecallSceneEventArgs</seealso>.
		/// </summary>
		public event RecallSceneEventArgs RecallLightingScene
		{
			add
			{
				try
				{
					_RecallLightingSceneEventLock.Enter();
					_RecallLightingScene += value;
				}
				finally
				{ _RecallLightingSceneEventLock.Leave(); }
			}
			remove
			{
				try
				{
					_RecallLightingSceneEventLock.Enter();
					_RecallLightingScene -= value;
				}
				finally
				{ _RecallLightingSceneEventLock.Leave(); }
			}
		}
		private event RecallSceneEventArgs _RecallShadeScene;
		/// <summary>
		/// Event handler for <seealso cref="RecallSceneEventArgs">RecallSceneEventArgs</seealso>.
		/// </summary>
		public event RecallSceneEventArgs RecallShadeScene
		{
			add
			{
				try
				{
					_RecallShadeSceneEventLock.Enter();
					_RecallShadeScene += value;
				}
				finally
				{ _RecallShadeSceneEventLock.Leave(); }
			}
			remove
			{
				try
				{
					_RecallShadeSceneEventLock.Enter();
					_RecallShadeScene -= value;
				}
				finally
				{ _RecallShadeSceneEventLock.Leave(); }
			}
		}
		private event TriggerReservedMacroEventArgs _RecallReservedMacro;
		/// <summary>
		/// Event handler for <seealso cref="TriggerReservedMacroEventArgs">TriggerReservedMacroEventArgs</seealso>.
		/// </summary>
		public event TriggerReservedMacroEventArgs RecallReservedMacro
		{
			add
			{
				try
				{
					_RecallReservedMacroEventLock.Enter();
					_RecallReservedMacro += value;
				}
				finally
				{ _RecallReservedMacroEventLock.Leave(); }
			}
			remove
			{
				try
				{
					_RecallReservedMacroEventLock.Enter();
					_RecallReservedMacro -= value;
				}
				finally
				{ _RecallReservedMacroEventLock.Leave(); }
			}
		}

		//The room name for the project.
		public string RoomName;
		//Thread safety.
		CCriticalSection LightingLoadOnOffEventLock = new CCriticalSection();
		CCriticalSection LightingLoadChangeLevelEventLock = new CCriticalSection();
		CCriticalSection ShadeLoadOnOffEventLock = new CCriticalSection();
		CCriticalSection ShadeLoadChangeLevelEventLock = new CCriticalSection();
		CCriticalSection GenericLoadOnOffEventLock = new CCriticalSection();
		CCriticalSection GenericLoadChangeLevelEventLock = new CCriticalSection();
		CCriticalSection ThermostatLoadSetModeEventLock = new CCriticalSection();
		CCriticalSection ThermostatLoadSetFanSpeedEventLock = new CCriticalSection();
		CCriticalSection _RecallLightingSceneEventLock = new CCriticalSection();
		CCriticalSection _RecallShadeSceneEventLock = new CCriticalSection();
		CCriticalSection _RecallReservedMacroEventLock = new CCriticalSection();

		/// <summary>
		/// Each load object is stored both here and in its per-type dictionary as the same
		/// instance, so a change made through one is visible through the other. Add and Remove take
		/// the two locks one after the other, never nested.
		/// </summary>
		CCriticalSection _AllLoadsDictionaryLock = new CCriticalSection();
		/// <summary>
		/// Stores data related to all loads added.
		/// </summary>
		Dictionary<string, AlexaDevice> _AllLoadsDictionary = new Dictionary<string, AlexaDevice>();
		CCriticalSection _LightingLoadsDictionaryLock = new CCriticalSection();
		/// <summary>
		/// Stores data related to all lighting loads added.
		/// </summary>
		Dictionary<string, AlexaDevice> _LightingLoadsDictionary = new Dictionary<string, AlexaDevice>();
		CCriticalSection _ShadeLoadsDictionaryLock = new CCriticalSection();
		/// <summary>
		/// Stores data related to all shade loads added.
		/// </summary>
		Dictionary<string, AlexaDevice> _ShadeLoadsDictionary = new Dictionary<string, AlexaDevice>();
		CCriticalSection _ThermostatLoadsDictionaryLock = new CCriticalSection();
		/// <summary>
		/// Stores data related to all thermostat loads added.
		/// </summary>
		Dictionary<string, AlexaClimateDevice> _ThermostatLoadsDictionary = new Dictionary<string, AlexaClimateDevice>();
		CCriticalSection _GenericLoadsDictionaryLock = new CCriticalSection();
		/// <summary>
		/// Stores data related to all generic loads added.
		/// </summary>
		Dictionary<string, AlexaDevice> _GenericLoadsDictionary = new Dictionary<string, AlexaDevice>();

		CCriticalSection _SceneListLock = new CCriticalSection();
		/// <summary>
		/// Stores data related to all scenes added.
		/// </summary>
		List<Scene> _SceneList = new List<Scene>();

		/// <summary>
		/// The types of Level Criteria Types.
		/// </summary>
		public enum LevelChangeTypes
		{
			Set,
			Increment,
			Decrement
		}

		/// <summary>
		/// The types of On/Off States.
		/// </summary>
		public enum OnOffStateTypes
		{
			On,
			Off
		}

		/// <summary>
		/// Supported actions for the current room driver.
		/// </summary>
		string[] _SupportedActions =
		{
			"GetDeviceList",
			"DeviceOn",
			"DeviceOff",
			"SetDeviceLevel",
			"IncrementDeviceLevel",
			"DecrementDeviceLevel",
			"SetDeviceSetpoint",
			"IncrementDeviceSetpoint",
			"DecrementDeviceSetpoint",
			"GetRoomList",
			"GetCurrentlyAvailableActions",
			"GetSupportedActions",
			"GetSceneList",
			"RecallScene",
			"SetThermostatMode",
			"SetThermostatFanSpeed",
			"TriggerReservedMacro"
		};
		#region Initialization.

		/// <summary>
		/// Initializes the room and adds it to the AlexaRoomManager.
		/// </summary>
		/// <param name="roomName"> The name of the new room. </param>
		public void Initialize(string roomName)
		{
			// A null or empty name leaves the room unregistered and RoomName null, so generated
			// names then start with a space.
			if (!string.IsNullOrEmpty(roomName))
			{
                // Lowercased so the room key and every generated load name are lowercase however
                // SIMPL spelled the room.
                RoomName = roomName.ToLower();
				AlexaRoomManager.RegisterRoom(RoomName, this);
			}
		}
		#endregion

		#region Add/Remove Device Methods.
		/// <summary>
		/// Register a new AlexaDevice instance within our current room.
		/// </summary>
		/// <param name="index">Index value that corresponds to a signal on the SIMPL program.</param>
		/// <param name="loadName">The name of the load.</param>
		/// <param name="description">A description of what the load is.</param>
		/// <param name="manufacturer">The manufacturer of the load.</param>
		/// <param name="model">The load model/type.</param>
		/// <param name="supportsLevels">Does the load support level controlling?</param>
		/// <param name="supportsOnOff">Does the load support on/off?</param>
		/// <param name="indexIsUnique">True if the index is unique, false if not</param>
		public void AddLightingLoad(int index, string loadName, string description, string manufacturer, string model, bool supportsLevels, bool supportsOnOff, bool isOffline, bool indexIsUnique)
		{
			// The room name is part of the ID, so the same load name in two rooms gives two
			// distinct IDs.
			var fullLoadName = GenerateName(loadName);
			var alexaDeviceId = GenerateID(fullLoadName);
			var device = new AlexaDevice
						 {
							 Description = description,
							 Id = alexaDeviceId,
							 Manufacturer = manufacturer,
							 Model = model,
							 Name = fullLoadName,
							 LoadName = loadName,
							 Room = RoomName,
							 SupportsLevels = supportsLevels,
							 SupportsOnOff = supportsOnOff,
							 SupportsTemperature = false,
							 Version = "1.0.0.0",
							 Index = index,
							 DeviceType = DeviceTypes.Light,
							 IsOffline = isOffline
						 };

			// Filled inside the lighting lock and reused afterwards, so the same IDs are also
			// dropped from _AllLoadsDictionary and unregistered from the manager.
			var oldEntries = new List<string>();
			try
			{
				_LightingLoadsDictionaryLock.Enter();
				// With indexIsUnique, any lighting load already on this index is replaced, even
				// one with a different name. Without it, several loads may share an index.
				if (indexIsUnique)
				{
					oldEntries = _LightingLoadsDictionary.Values.Where(x => x.Index == index).Select(x => x.Id).ToList();
					if (oldEntries.Count() > 0)
						foreach (var entry in oldEntries)
							_LightingLoadsDictionary.Remove(entry);
				}
				// The indexer overwrites an entry with the same ID instead of throwing as Add
				// would.
				_LightingLoadsDictionary[alexaDeviceId] = device;
			}
			finally
			{ _LightingLoadsDictionaryLock.Leave(); }

			try
			{
				_AllLoadsDictionaryLock.Enter();
				if (oldEntries.Count() > 0)
					foreach (var entry in oldEntries)
						_AllLoadsDictionary.Remove(entry);
				_AllLoadsDictionary[alexaDeviceId] = device;
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }

			// Unregister runs before register because oldEntries can contain this same ID. The
			// other order would unregister the load just added.
			if (oldEntries.Count() > 0)
				foreach (var entry in oldEntries)
					AlexaRoomManager.UnregisterLoad(entry);
			AlexaRoomManager.RegisterLoad(alexaDeviceId, this, device);
		}

		/// <summary>
		/// Tries to remove the AlexaDevice from the current room.
		/// </summary>
		/// <param name="loadName">The name of the load to remove</param>
		public void RemoveLightingLoad(string loadName)
		{
			// Uses the same name-to-ID derivation as the Add methods. A null or empty name gives
			// "" and nothing is removed.
			var alexaDeviceId = GenerateID(GenerateName(loadName));
			if (string.IsNullOrEmpty(alexaDeviceId))
				return;
			try
			{
				_LightingLoadsDictionaryLock.Enter();
				_LightingLoadsDictionary.Remove(alexaDeviceId);
			}
			finally
			{ _LightingLoadsDictionaryLock.Leave(); }
			try
			{
				_AllLoadsDictionaryLock.Enter();
				_AllLoadsDictionary.Remove(alexaDeviceId);
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }
			AlexaRoomManager.UnregisterLoad(alexaDeviceId);
		}

		/// <summary>
		/// Register a new AlexaDevice instance within our current room.
		/// </summary>
		/// <param name="index">Index value that corresponds to a signal on the SIMPL program.</param>
		/// <param name="loadName">The name of the load.</param>
		/// <param name="description">A description of what the load is.</param>
		/// <param name="manufacturer">The manufacturer of the load.</param>
		/// <param name="model">The load model/type.</param>
		/// <param name="supportsLevels">Does the load support level controlling?</param>
		/// <param name="supportsOnOff">Does the load support on/off?</param>
		/// <param name="indexIsUnique">True if the index is unique, false if not</param>
		public void AddShadeLoad(int index, string loadName, string description, string manufacturer, string model, bool supportsLevels, bool supportsOnOff, bool isOffline, bool indexIsUnique)
		{
			var fullLoadName = GenerateName(loadName);
			var alexaDeviceId = GenerateID(fullLoadName);
			var device = new AlexaDevice
			{
				Description = description,
				Id = alexaDeviceId,
				Manufacturer = manufacturer,
				Model = model,
				Name = fullLoadName,
				LoadName = loadName,
				Room = RoomName,
				SupportsLevels = supportsLevels,
				SupportsOnOff = supportsOnOff,
				SupportsTemperature = false,
				Version = "1.0.0.0",
				Index = index,
				DeviceType = DeviceTypes.Shade,
				IsOffline = isOffline
			};

			var oldEntries = new List<string>();
			try
			{
				_ShadeLoadsDictionaryLock.Enter();
				if (indexIsUnique)
				{
					oldEntries = _ShadeLoadsDictionary.Values.Where(x => x.Index == index).Select(x => x.Id).ToList();
					if (oldEntries.Count() > 0)
						foreach (var entry in oldEntries)
							_ShadeLoadsDictionary.Remove(entry);
				}
				_ShadeLoadsDictionary[alexaDeviceId] = device;
			}
			finally
			{ _ShadeLoadsDictionaryLock.Leave(); }
			try
			{
				_AllLoadsDictionaryLock.Enter();
				if (oldEntries.Count() > 0)
					foreach (var entry in oldEntries)
						_AllLoadsDictionary.Remove(entry);
				_AllLoadsDictionary[alexaDeviceId] = device;
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }
			if (oldEntries.Count() > 0)
				foreach (var entry in oldEntries)
					AlexaRoomManager.UnregisterLoad(entry);
			AlexaRoomManager.RegisterLoad(alexaDeviceId, this, device);
		}

		/// <summary>
		/// Tries to remove the AlexaDevice from the current room.
		/// </summary>
		/// <param name="loadName">The name of the load to remove</param>
		public void RemoveShadeLoad(string loadName)
		{
			var alexaDeviceId = GenerateID(GenerateName(loadName));
			if (string.IsNullOrEmpty(alexaDeviceId))
				return;
			try
			{
				_ShadeLoadsDictionaryLock.Enter();
				_ShadeLoadsDictionary.Remove(alexaDeviceId);
				
			}
			finally
			{ _ShadeLoadsDictionaryLock.Leave(); }
			try
			{
				_AllLoadsDictionaryLock.Enter();
				_AllLoadsDictionary.Remove(alexaDeviceId);
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }
			AlexaRoomManager.UnregisterLoad(alexaDeviceId);
		}

		/// <summary>
		/// Register a new AlexaDevice instance within our current room.
		/// </summary>
		/// <param name="index">Index value that corresponds to a signal on the SIMPL program.</param>
		/// <param name="loadName">The name of the load.</param>
		/// <param name="description">A description of what the load is.</param>
		/// <param name="manufacturer">The manufacturer of the load.</param>
		/// <param name="model">The load model/type.</param>
		/// <param name="supportsLevels">Does the load support level controlling?</param>
		/// <param name="supportsOnOff">Does the load support on/off?</param>
		/// <param name="indexIsUnique">True if the index is unique, false if not</param>
		public void AddGenericLoad(int index, string loadName, string description, string manufacturer, string model, bool supportsLevels, bool supportsOnOff, bool isOffline, bool indexIsUnique)
		{
			var fullLoadName = GenerateName(loadName);
			var alexaDeviceId = GenerateID(fullLoadName);
			var device = new AlexaDevice
			{
				Description = description,
				Id = alexaDeviceId,
				Manufacturer = manufacturer,
				Model = model,
				Name = fullLoadName,
				LoadName = loadName,
				Room = RoomName,
				SupportsLevels = supportsLevels,
				SupportsOnOff = supportsOnOff,
				SupportsTemperature = false,
				Version = "1.0.0.0",
				Index = index,
				DeviceType = DeviceTypes.Other,
				IsOffline = isOffline
			};

			var oldEntries = new List<string>();
			try
			{
				_GenericLoadsDictionaryLock.Enter();
				if (indexIsUnique)
				{
					oldEntries = _GenericLoadsDictionary.Values.Where(x => x.Index == index).Select(x => x.Id).ToList();
					if (oldEntries.Count() > 0)
						foreach (var entry in oldEntries)
							_GenericLoadsDictionary.Remove(entry);
				}
				_GenericLoadsDictionary[alexaDeviceId] = device;
			}
			finally
			{
				_GenericLoadsDictionaryLock.Leave();
			}

			try
			{
				_AllLoadsDictionaryLock.Enter();
				if (oldEntries.Count() > 0)
					foreach (var entry in oldEntries)
						_AllLoadsDictionary.Remove(entry);
				_AllLoadsDictionary[alexaDeviceId] = device;
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }
			if (oldEntries.Count() > 0)
				foreach (var entry in oldEntries)
					AlexaRoomManager.UnregisterLoad(entry);
			AlexaRoomManager.RegisterLoad(alexaDeviceId, this, device);
		}

		/// <summary>
		/// Tries to remove the AlexaDevice from the current room.
		/// </summary>
		/// <param name="loadName">The name of the load to remove</param>
		public void RemoveGenericLoad(string loadName)
		{
			var alexaDeviceId = GenerateID(GenerateName(loadName));
			if (string.IsNullOrEmpty(alexaDeviceId))
				return;
			try
			{
				_GenericLoadsDictionaryLock.Enter();
				_GenericLoadsDictionary.Remove(alexaDeviceId);
			}
			finally
			{
				_GenericLoadsDictionaryLock.Leave();
			}
			try
			{
				_AllLoadsDictionaryLock.Enter();
				_AllLoadsDictionary.Remove(alexaDeviceId);
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }
			AlexaRoomManager.UnregisterLoad(alexaDeviceId);
		}

		/// <summary>
		/// Register a new AlexaDevice instance within our current room.
		/// </summary>
		/// <param name="index">Index value that corresponds to a signal on the SIMPL program.</param>
		/// <param name="loadName">The name of the load.</param>
		/// <param name="description">A description of what the load is.</param>
		/// <param name="manufacturer">The manufacturer of the load.</param>
		/// <param name="model">The load model/type.</param>
		/// <param name="isOffline">Is this device offline?</param>
		/// <param name="currentHeatSetpoint">The starting heat setpoint value.</param>
		/// <param name="currentCoolSetpoint">The starting cool setpoint value.</param>
		/// <param name="currentAutoSetpoint">The starting auto setpoint value.</param>
		/// <param name="minHeatSetpoint">The minimum settable heat setpoint value.</param>
		/// <param name="maxHeatSetpoint">The maximum settable heat setpoint value.</param>
		/// <param name="minCoolSetpoint">The minimum settable cool setpoint value.</param>
		/// <param name="maxCoolSetpoint">The maximum settable cool setpoint value.</param>
		/// <param name="minAutoSetpoint">The minimum settable auto setpoint value.</param>
		/// <param name="maxAutoSetpoint">The maximum settable auto setpoint value.</param>
		/// <param name="currentMode">The starting mode when registering.</param>
		/// <param name="unit">The current temperature units.</param>
		/// <param name="autoSetpointIsSingleSetpoint">Whether the auto setpoint is a single setpoint.</param>
		/// <param name="indexIsUnique">True if the index is unique, false if not</param>
		public void AddThermostatLoad(int index, string loadName, string description, string manufacturer, string model, bool isOffline, double currentHeatSetpoint, double currentCoolSetpoint, double currentAutoSetpoint, double minHeatSetpoint,
			double maxHeatSetpoint, double minCoolSetpoint, double maxCoolSetpoint, double minAutoSetpoint, double maxAutoSetpoint,
			ThermostatMode currentMode, TemperatureUnits unit, bool autoSetpointIsSingleSetpoint, bool indexIsUnique)
		{
			var fullLoadName = GenerateName(loadName);
			var alexaDeviceId = GenerateID(fullLoadName);
			var device = new AlexaClimateDevice
						 {
							 Description = description,
							 Id = alexaDeviceId,
							 Manufacturer = manufacturer,
							 Model = model,
							 Name = fullLoadName,
							 LoadName = loadName,
							 Room = RoomName,
							 CurrentCoolSetpoint = currentCoolSetpoint,
							 CurrentHeatSetpoint = currentHeatSetpoint,
							 CurrentAutoSetpoint = currentAutoSetpoint,
							 MinCoolSetpoint = minCoolSetpoint,
							 MaxCoolSetpoint = maxCoolSetpoint,
							 MinHeatSetpoint = minHeatSetpoint,
							 MaxHeatSetpoint = maxHeatSetpoint,
							 MinAutoSetpoint = minAutoSetpoint,
							 MaxAutoSetpoint = maxAutoSetpoint,
							 Mode = currentMode,
							 AutoSetpointIsSingleSetpoint = autoSetpointIsSingleSetpoint,
							 Unit = unit,
							 SupportsLevels = false,
							 SupportsOnOff = false,
							 SupportsTemperature = true,
							 Version = "1.0.0.0",
							 Index = index,
							 DeviceType = DeviceTypes.Thermostat,
							 IsOffline = isOffline
						 };
			
			var oldEntries = new List<string>();
			try
			{
				_ThermostatLoadsDictionaryLock.Enter();
				if (indexIsUnique)
				{
					oldEntries = _ThermostatLoadsDictionary.Values.Where(x => x.Index == index).Select(x => x.Id).ToList();
					if (oldEntries.Count() > 0)
						foreach (var entry in oldEntries)
							_ThermostatLoadsDictionary.Remove(entry);
				}
				_ThermostatLoadsDictionary[alexaDeviceId] = device;
			}
			finally
			{ _ThermostatLoadsDictionaryLock.Leave(); }

			try
			{
				_AllLoadsDictionaryLock.Enter();
				if (oldEntries.Count() > 0)
					foreach (var entry in oldEntries)
						_AllLoadsDictionary.Remove(entry);
				_AllLoadsDictionary[alexaDeviceId] = device;
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }

			if (oldEntries.Count() > 0)
				foreach (var entry in oldEntries)
					AlexaRoomManager.UnregisterLoad(entry);
			AlexaRoomManager.RegisterLoad(alexaDeviceId, this, device);
		}

		/// <summary>
		/// Tries to remove the AlexaDevice from the current room.
		/// </summary>
		/// <param name="loadName">The name of the load to remove</param>
		public void RemoveThermostatLoad(string loadName)
		{
			var alexaDeviceId = GenerateID(GenerateName(loadName));
			if (string.IsNullOrEmpty(alexaDeviceId))
				return;
			try
			{
				_ThermostatLoadsDictionaryLock.Enter();
				_ThermostatLoadsDictionary.Remove(alexaDeviceId);
			}
			finally
			{ _ThermostatLoadsDictionaryLock.Leave(); }
			try
			{
				_AllLoadsDictionaryLock.Enter();
				_AllLoadsDictionary.Remove(alexaDeviceId);
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }
			AlexaRoomManager.UnregisterLoad(alexaDeviceId);
		}

		/// <summary>
		/// Updates an AlexaClimateDevice's mode.
		/// </summary>
		/// <param name="loadName">The LoadName of the AlexaClimateDevice.</param>
		/// <param name="currentMode">The ThermostatMode type that the thermostat is currently in.</param>
		public void UpdateThermostatLoadMode(string loadName, ThermostatMode currentMode)
		{
			// The update methods do nothing for a name that is not a registered thermostat.
			var alexaDeviceId = GenerateID(GenerateName(loadName));
			try
			{
				_ThermostatLoadsDictionaryLock.Enter();
				AlexaClimateDevice device;
				if (_ThermostatLoadsDictionary.TryGetValue(alexaDeviceId, out device))
				{
					device.Mode = currentMode;
				}
			}
			finally
			{
				_ThermostatLoadsDictionaryLock.Leave();
			}
		}

		/// <summary>
		/// Updates an AlexaClimateDevice's current setpoint.
		/// </summary>
		/// <param name="loadName">The LoadName of the AlexaClimateDevice.</param>
		/// <param name="type">The SetpointTypes type of the setpoint being changed.</param>
		/// <param name="setpoint">The double value that the setpoint is being changed to.</param>
		public void UpdateThermostatLoadSetpoint(string loadName, SetpointTypes type, double setpoint)
		{
			var alexaDeviceId = GenerateID(GenerateName(loadName));
			try
			{
				_ThermostatLoadsDictionaryLock.Enter();
				AlexaClimateDevice device;
				if (_ThermostatLoadsDictionary.TryGetValue(alexaDeviceId, out device))
				{
					// SetpointTypes.any changes nothing here.
					if (type == SetpointTypes.cool)
						device.CurrentCoolSetpoint = setpoint;
					else if (type == SetpointTypes.heat)
						device.CurrentHeatSetpoint = setpoint;
					else if (type == SetpointTypes.auto)
						device.CurrentAutoSetpoint = setpoint;
				}
			}
			finally
			{
				_ThermostatLoadsDictionaryLock.Leave();
			}
		}

		/// <summary>
		/// Updates the temperature unit for the setpoint for a specific thermostat.
		/// </summary>
		/// <param name="loadName">The LoadName of the AlexaClimateDevice.</param>
		/// <param name="unit">The TemperatureUnit type of the valid temperature units to be set.</param>
		public void UpdateThermostatLoadUnits(string loadName, TemperatureUnits unit)
		{
			var alexaDeviceId = GenerateID(GenerateName(loadName));
			try
			{
				_ThermostatLoadsDictionaryLock.Enter();
				AlexaClimateDevice device;
				if (_ThermostatLoadsDictionary.TryGetValue(alexaDeviceId, out device))
				{
					device.Unit = unit;
				}
			}
			finally
			{
				_ThermostatLoadsDictionaryLock.Leave();
			}
		}

		/// <summary>
		/// This method will set all the setpoint limits for this specific thermostat.
		/// </summary>
		/// <param name="loadName">The LoadName of the AlexaClimateDevice.</param>
		/// <param name="minHeatSetpoint">The minimum allowable heat setpoint.</param>
		/// <param name="maxHeatSetpoint">The maximum allowable heat setpoint.</param>
		/// <param name="minCoolSetpoint">The minimum allowable cool setpoint.</param>
		/// <param name="maxCoolSetpoint">The maximum allowable cool setpoint.</param>
		/// <param name="minAutoSetpoint">The minimum allowable auto setpoint.</param>
		/// <param name="maxAutoSetpoint">The maximum allowable auto setpoint.</param>
		public void UpdateThermostatLoadAllSetpointLimits(string loadName, double minHeatSetpoint, double maxHeatSetpoint, double minCoolSetpoint, double maxCoolSetpoint, double minAutoSetpoint, double maxAutoSetpoint)
		{
			var alexaDeviceId = GenerateID(GenerateName(loadName));
			try
			{
				_ThermostatLoadsDictionaryLock.Enter();
				AlexaClimateDevice device;
				if (_ThermostatLoadsDictionary.TryGetValue(alexaDeviceId, out device))
				{
					device.MinHeatSetpoint = minHeatSetpoint;
					device.MaxHeatSetpoint = maxHeatSetpoint;
					device.MinCoolSetpoint = minCoolSetpoint;
					device.MaxCoolSetpoint = maxCoolSetpoint;
					device.MinAutoSetpoint = minAutoSetpoint;
					device.MaxAutoSetpoint = maxAutoSetpoint;
				}
			}
			finally
			{
				_ThermostatLoadsDictionaryLock.Leave();
			}
		}

		/// <summary>
		/// This method will set the specific AlexaClimateDevice setpoint limit that you would like to set.
		/// </summary>
		/// <param name="loadName">The LoadName of the AlexaClimateDevice.</param>
		/// <param name="type">The setpoint limit that should be set for the provided temperature units.</param>
		/// <param name="setpoint">The setpoint temperature that the limit will be set to.</param>
		public void UpdateThermostatLoadSetpointLimit(string loadName, SetpointLimitTypes type, double setpoint)
		{
			var alexaDeviceId = GenerateID(GenerateName(loadName));
			try
			{
				_ThermostatLoadsDictionaryLock.Enter();
				AlexaClimateDevice device;
				if (_ThermostatLoadsDictionary.TryGetValue(alexaDeviceId, out device))
				{
					switch (type)
					{
						case SetpointLimitTypes.MinCool:
							device.MinCoolSetpoint = setpoint;
							break;
						case SetpointLimitTypes.MaxCool:
							device.MaxCoolSetpoint = setpoint;
							break;
						case SetpointLimitTypes.MinHeat:
							device.MinHeatSetpoint = setpoint;
							break;
						case SetpointLimitTypes.MaxHeat:
							device.MaxHeatSetpoint = setpoint;
							break;
						case SetpointLimitTypes.MinAuto:
							device.MinAutoSetpoint = setpoint;
							break;
						case SetpointLimitTypes.MaxAuto:
							device.MaxAutoSetpoint = setpoint;
							break;
					}
				}
			}
			finally
			{
				_ThermostatLoadsDictionaryLock.Leave();
			}
		}

		/// <summary>
		/// Sets weither or not the Auto Setpoint is a single value or a range.
		/// </summary>
		/// <param name="loadName">The LoadName of the AlexaClimateDevice.</param>
		/// <param name="autoSetpointIsSingleSetpoint">True if the auto setpoint is just a single value, false if the auto setpoint is a range.</param>
		public void UpdateThermostatLoadAutoSetpointIsSingleSetpoint(string loadName, bool autoSetpointIsSingleSetpoint)
		{
			var alexaDeviceId = GenerateID(GenerateName(loadName));
			try
			{
				_ThermostatLoadsDictionaryLock.Enter();
				AlexaClimateDevice device;
				if (_ThermostatLoadsDictionary.TryGetValue(alexaDeviceId, out device))
				{
					device.AutoSetpointIsSingleSetpoint = autoSetpointIsSingleSetpoint;
				}
			}
			finally
			{
				_ThermostatLoadsDictionaryLock.Leave();
			}
		}
		#endregion

		#region Add/Remove Scene Methods.
		/// <summary>
		/// Register a new Alexa Scene instance within our current room.
		/// </summary>
		/// <param name="index">Index value that corresponds to a signal on the SIMPL program.</param>
		/// <param name="sceneName">Name of the scene.</param>
		/// <param name="indexIsUnique">True if the index is unique, false if not</param>
		public void AddLightingScene(int index, string sceneName, bool indexIsUnique)
		{
			// Light scene names keep their case, while shade scene names are lowercased. The
			// matching Remove methods compare the same way.
			var sceneObj = new Scene 
						   { 
							   DeviceType = DeviceTypes.Light, 
							   Name = sceneName, 
							   Index = index 
						   };
			try
			{
				_SceneListLock.Enter();
				// Only scenes of the same device type are replaced, so a light scene and a shade
				// scene may share an index.
				if (indexIsUnique)
					_SceneList.RemoveAll(x => x.Index == index && x.DeviceType == DeviceTypes.Light);
				_SceneList.Add(sceneObj);
			}
			finally
			{ _SceneListLock.Leave(); }
		}

		/// <summary>
		/// Removes the given scene from our current scene list.
		/// </summary>
		/// <param name="sceneName">The name of the scene.</param>
		public void RemoveLightingScene(string sceneName)
		{
			try
			{
				_SceneListLock.Enter();
				// Exact, case-sensitive match on the stored name.
				_SceneList.RemoveAll(x => x.Name == sceneName && x.DeviceType == DeviceTypes.Light);
			}
			finally
			{ _SceneListLock.Leave(); }
		}

		/// <summary>
		/// Register a new Alexa Scene instance within our current room.
		/// </summary>
		/// <param name="index">Index value that corresponds to a signal on the SIMPL program.</param>
		/// <param name="sceneName">Name of the scene.</param>
		/// <param name="indexIsUnique">True if the index is unique, false if not</param>
		public void AddShadeScene(int index, string sceneName, bool indexIsUnique)
		{
			var sceneObj = new Scene 
						   { 
							   DeviceType = DeviceTypes.Shade, 
							   Name = sceneName.ToLower(), 
							   Index = index 
						   };
			try
			{
				_SceneListLock.Enter();
				if (indexIsUnique)
					_SceneList.RemoveAll(x => x.Index == index && x.DeviceType == DeviceTypes.Shade);
				_SceneList.Add(sceneObj);
			}
			finally
			{ _SceneListLock.Leave(); }
		}

		/// <summary>
		/// Removes the given scene from our current scene list.
		/// </summary>
		/// <param name="sceneName">The name of the scene.</param>
		public void RemoveShadeScene(string sceneName)
		{
			try
			{
				_SceneListLock.Enter();
				_SceneList.RemoveAll(x => x.Name == sceneName.ToLower() && x.DeviceType == DeviceTypes.Shade);
			}
			finally
			{ _SceneListLock.Leave(); }
		}
		#endregion

		#region Update Device Status Methods.
		/// <summary>
		/// Updates an AlexaDevice's offline status.
		/// </summary>
		/// <param name="loadName">The name of the load.</param>
		/// <param name="isOffline">True if offline, false if online.</param>
		/// <returns>True if load is found, false if load is not found.</returns>
		public bool UpdateOfflineStatus(string loadName, bool isOffline)
		{
			try
			{
				_AllLoadsDictionaryLock.Enter();
				AlexaDevice device;
				// Only _AllLoadsDictionary is touched. The per-type dictionary holds the same
				// object, so it sees the new status too.
				var alexaId = GenerateID(GenerateName(loadName));
				if (_AllLoadsDictionary.TryGetValue(alexaId, out device))
				{
					device.IsOffline = isOffline;
					return true;
				}
			}
			finally
			{
				_AllLoadsDictionaryLock.Leave();
			}
			return false;
		}
		#endregion

		#region Actions.
		/// <summary>
		/// Turn on an AlexaDevice.
		/// </summary>
		/// <param name="id">The id of the AlexaDevice in the current room to be turned on.</param>
		/// <param name="room">The room name of the owner of the AlexaDevice, null if unknown.</param>
		/// <returns>The Result of the action.</returns>
		public Result DeviceOn(string id, string room)
		{
			// "lights" and "shades" are mapped to this room's load of that name, so in room
			// "kitchen", "lights" becomes "kitchen_lights". That only finds something if a load
			// named "lights" or "shades" was added. Any other id is passed on and normalized
			// later.
			if (id == DefaultLoadNames.lights.ToString() || id == DefaultLoadNames.shades.ToString())
			{
				id = GenerateID(GenerateName(id));
			}

			return AdjustDeviceOnOff(id, room, OnOffStateTypes.On);
		}

		/// <summary>
		/// Turn off an AlexaDevice.
		/// </summary>
		/// <param name="id">The id of the AlexaDevice in the current room to be turned off.</param>
		/// <param name="room">The room name of the owner of the AlexaDevice, null if unknown.</param>
		/// <returns>The Result of the action.</returns>
		public Result DeviceOff(string id, string room)
		{
			if (id == DefaultLoadNames.lights.ToString() || id == DefaultLoadNames.shades.ToString())
			{
				id = GenerateID(GenerateName(id));
			}

			return AdjustDeviceOnOff(id, room, OnOffStateTypes.Off);
		}


		/// <summary>
		/// Sets an AlexaDevice to a percentage.
		/// </summary>
		/// <param name="id">The id of the AlexaDevice in the current room to be changed.</param>
		/// <param name="level">The percentage that you would like to set the AlexaDevice to.</param>
		/// <param name="room">The room name of the owner of the AlexaDevice, null if unknown.</param>
		/// <returns>The Result of the action.</returns>
		public Result SetDeviceLevel(string id, int level, string room)
		{
			// For Set this is the target percentage. For Increment and Decrement it is the step,
			// and the resulting level is not checked here.
			if (level < 0 || level > 100)
			{
				var rangeType = new RangeValueTypes();
				return CreateParameterOutOfRangeResult("level", rangeType.NumberType, 0, 100, ValueUnits.Percentage, null);
			}

			if (id == DefaultLoadNames.lights.ToString() || id == DefaultLoadNames.shades.ToString())
			{
				id = GenerateID(GenerateName(id));
			}

			return AdjustDeviceLoadLevel(id, level, room, LevelChangeTypes.Set);
		}


		/// <summary>
		/// Sets an AlexaDevice to a percentage above its current one.
		/// </summary>
		/// <param name="id">The id of the AlexaDevice in the current room to be changed.</param>
		/// <param name="level">The percentage that you would like to set the AlexaDevice to.</param>
		/// <param name="room">The room name of the owner of the AlexaDevice, null if unknown.</param>
		/// <returns>The Result of the action.</returns>
		public Result IncrementDeviceLevel(string id, int level, string room)
		{
			if (level < 0 || level > 100)
			{
				var rangeType = new RangeValueTypes();
				return CreateParameterOutOfRangeResult("level", rangeType.NumberType, 0, 100, ValueUnits.Percentage, null);
			}

			if (id == DefaultLoadNames.lights.ToString() || id == DefaultLoadNames.shades.ToString())
			{
				id = GenerateID(GenerateName(id));
			}

			return AdjustDeviceLoadLevel(id, level, room, LevelChangeTypes.Increment);
		}

		/// <summary>
		/// Sets an AlexaDevice to a percentage below its current one.
		/// </summary>
		/// <param name="id">The id of the AlexaDevice in the current room to be changed.</param>
		/// <param name="level">The percentage that you would like to set the AlexaDevice to.</param>
		/// <param name="room">The room name of the owner of the AlexaDevice, null if unknown.</param>
		/// <returns>The Result of the action.</returns>
		public Result DecrementDeviceLevel(string id, int level, string room)
		{
			if (level < 0 || level > 100)
			{
				var rangeType = new RangeValueTypes();
				return CreateParameterOutOfRangeResult("level", rangeType.NumberType, 0, 100, ValueUnits.Percentage, null);
			}

			if (id == DefaultLoadNames.lights.ToString() || id == DefaultLoadNames.shades.ToString())
			{
				id = GenerateID(GenerateName(id));
			}

			return AdjustDeviceLoadLevel(id, level, room, LevelChangeTypes.Decrement);
		}
		
		/// <summary>
		/// Sets the setpoint of an AlexaClimateDevice.  If this is on auto mode, the type must be explicitly set to auto otherwise
		/// it will default to heat/cool depending on the current mode.  If an outside person wishes to adjust the auto setpoint, 
		/// they will have to specifically send the type as auto to get the expected results.
		/// </summary>
		/// <param name="id">The id of the AlexaDevice in the current room to be adjusted.</param>
		/// <param name="setpoint">The temperature setpoint that the AlexaDevice should be set to in the given temperature unit.</param>
		/// <param name="type">The type of setpoint to set on the AlexaDevice.</param>
		/// <param name="room">The room name of the owner of the AlexaDevice, null if unkown.</param>
		/// <param name="unit">The temperature unit that the setpoint is being sent as.</param>
		/// <returns>The Result of the action.</returns>
		public Result SetDeviceSetpoint(string id, double setpoint, SetpointTypes type, string room, TemperatureUnits unit)
		{
			// Range checks happen later, in ValidateFinalSetpoint after unit conversion.
			return AdjustSetpoint(id, setpoint, type, room, unit, LevelChangeTypes.Set);
		}

		/// <summary>
		/// Sets the setpoint of an AlexaClimateDevice higher than it currently is.  If this is on auto mode, the type must be explicitly 
		/// set to auto otherwise it will default to heat/cool depending on the current mode.  If an outside person wishes to adjust the auto setpoint, 
		/// they will have to specifically send the type as auto to get the expected results.
		/// </summary>
		/// <param name="id">The id of the AlexaDevice in the current room to be adjusted.</param>
		/// <param name="setpoint">The temperature setpoint that the AlexaDevice should be set to in the given temperature unit.</param>
		/// <param name="type">The type of setpoint to set on the AlexaDevice.</param>
		/// <param name="room">The room name of the owner of the AlexaDevice, null if unkown.</param>
		/// <param name="unit">The temperature unit that the setpoint is being sent as.</param>
		/// <returns>The Result of the action.</returns>
		public Result IncrementDeviceSetpoint(string id, double setpoint, SetpointTypes type, string room, TemperatureUnits unit)
		{
			return AdjustSetpoint(id, setpoint, type, room, unit, LevelChangeTypes.Increment);
		}

		/// <summary>
		/// Sets an AlexaClimateDevice setpoint lower than it currently is.  If this is on auto mode, the type must be explicitly set 
		/// to auto otherwise it will default to heat/cool depending on the current mode.  If an outside person wishes to adjust the auto setpoint, 
		/// they will have to specifically send the type as auto to get the expected results.
		/// </summary>
		/// <param name="id">The id of the AlexaDevice in the current room to be adjusted.</param>
		/// <param name="setpoint">The temperature setpoint that the AlexaDevice should be set to in the given temperature unit.</param>
		/// <param name="type">The type of setpoint to set on the AlexaDevice.</param>
		/// <param name="room">The room name of the owner of the AlexaDevice, null if unkown.</param>
		/// <param name="unit">The temperature unit that the setpoint is being sent as.</param>
		/// <returns>The Result of the action.</returns>
		public Result DecrementDeviceSetpoint(string id, double setpoint, SetpointTypes type, string room, TemperatureUnits unit)
		{
			return AdjustSetpoint(id, setpoint, type, room, unit, LevelChangeTypes.Decrement);
		}


		/// <summary>
		/// Grabs all the available actions that can be performed on this room driver.
		/// </summary>
		/// <returns>The Result of the action.</returns>
		public Result GetCurrentlyAvailableActions()
		{
			var availableAction = new Dictionary<string, object>();
			// Returns the same array as GetSupportedActions. The shown code never narrows it.
			availableAction["AvailableActions"] = _SupportedActions;

			var result = new Result
						 {
							 Data = availableAction,
							 ResultCode = ResponseResultCode.Success
						 };

			return result;
		}

		/// <summary>
		/// Grabs all the available actions that can be performed on this room driver. 
		/// This should also contain all methods supported on the room driver.
		/// </summary>
		/// <returns>The Result of the action.</returns>
		public Result GetSupportedActions()
		{
			var supportedActions = new Dictionary<string, object>();
			supportedActions["SupportedActions"] = _SupportedActions;

			var result = new Result
						 {
							 Data = supportedActions,
							 ResultCode = ResponseResultCode.Success
						 };

			return result;
		}

		/// <summary>
		/// It grabs a list of string containing all the scene names for the given SceneType.
		/// </summary>
		/// <param name="room">The room name of the selected room getting the scene list, null if unknown.</param>
		/// <param name="type">The type of scene requested</param>
		/// <returns>The Result of the action.</returns>
		public Result GetSceneList(string room, SceneType type)
		{
			// Enum.IsDefined rejects integers cast to SceneType that name no member. The error
			// reports the enum's lowest and highest values.
			if (!Enum.IsDefined(typeof(SceneType), type))
			{
				var rangeType = new RangeValueTypes();
				var enumValues = GetEnumValues<SceneType>().Cast<int>();
				return CreateParameterOutOfRangeResult("type", rangeType.NumberType, enumValues.Min(), enumValues.Max(), ValueUnits.Absolute, null);
			}
			try
			{
				_SceneListLock.Enter();
				List<string> sceneNames;
				if (type == SceneType.lights)
				{
					sceneNames = _SceneList.Where(x => x.DeviceType == DeviceTypes.Light).Select(x => x.Name).ToList();
				}
				else if (type == SceneType.shades)
				{
					sceneNames = _SceneList.Where(x => x.DeviceType == DeviceTypes.Shade).Select(x => x.Name).ToList();
				}
				else
				{
					// Any defined type other than lights or shades lists both kinds.
					sceneNames = _SceneList.Select(x => x.Name).ToList();
				}

				var response = new Dictionary<string, object>();
				response["Scenes"] = sceneNames;

				var result = new Result
							 {
								 Data = response,
								 ResultCode = ResponseResultCode.Success
							 };
				return result;
			}
			finally
			{ _SceneListLock.Leave(); }
		}

		/// <summary>
		/// Activates a scene with the given name.
		/// </summary>
		/// <param name="name">The name of the Scene to recall.</param>
		/// <param name="type">The type of scene requested.</param>
		/// <param name="room">Not needed for AlexaRoom, but it is passed anyway in case we need it later.</param>
		/// <returns>The Result of the action.</returns>
		public Result RecallScene(string name, SceneType type, string room)
		{
			if (!Enum.IsDefined(typeof(SceneType), type))
			{
				var rangeType = new RangeValueTypes();
				var enumValues = GetEnumValues<SceneType>().Cast<int>();
				return CreateParameterOutOfRangeResult("type", rangeType.NumberType, enumValues.Min(), enumValues.Max(), ValueUnits.Absolute, null);
			}
			try
			{
				_SceneListLock.Enter();
				// Names match case-insensitively. The sort key is false for the requested type,
				// and false sorts first, so those scenes come first. OrderBy is stable, so with
				// SceneType.all the list order is kept. Only the first match is recalled: with
				// "evening" defined for both, type shades recalls the shade scene.
				var alexaScene = _SceneList.Where(x => x.Name.ToLower() == name.ToLower()).OrderBy(x => type != SceneType.all && x.DeviceType != (type == SceneType.lights ? DeviceTypes.Light : DeviceTypes.Shade));
				var sceneCount = alexaScene.Count();

				if (sceneCount > 0)
				{
					foreach (var scene in alexaScene)
					{
						switch (scene.DeviceType)
						{
							case DeviceTypes.Light:
								var lightEvent = _RecallLightingScene;
								if (lightEvent != null)
									lightEvent(scene.Index, scene.Name);
								// Success is returned whether or not a handler is attached.
								return CreateSuccessResult();
							case DeviceTypes.Shade:
								var shadeEvent = _RecallShadeScene;
								if (shadeEvent != null)
									shadeEvent(scene.Index, scene.Name);
								return CreateSuccessResult();
							default:
								return CreateFailResult();
						}
					}
					return CreateSuccessResult();
				}
				else
				{
					var rangeType = new RangeValueTypes();
					// The error lists every scene name in the room, of either type.
					return CreateParameterOutOfRangeResult("name", rangeType.StringType, 0, 0, 0, _SceneList.Select(x => x.Name).ToArray());
				}
			}
			finally
			{ _SceneListLock.Leave(); }
		}

		/// <summary>
		/// Sets the mode of the thermostat.
		/// </summary>
		/// <param name="id">The id of the thermostat.</param>
		/// <param name="mode">The new ThermostatMode type.</param>
		/// <param name="room">The name of the room.</param>
		/// <returns>The Result of the action.</returns>
		public Result SetThermostatMode(string id, ThermostatMode mode, string room)
		{
			if (!Enum.IsDefined(typeof(ThermostatMode), mode))
			{
				var rangeType = new RangeValueTypes();
				var enumValues = GetEnumValues<ThermostatMode>().Cast<int>();
				return CreateParameterOutOfRangeResult("mode", rangeType.NumberType, enumValues.Min(), enumValues.Max(), ValueUnits.Absolute, null);
			}

			// Only the default name "thermostat" is mapped to this room's load of that name.
			if (id == DefaultLoadNames.thermostat.ToString())
			{
				id = GenerateID(GenerateName(id));
			}

			return AdjustThermostatLoadMode(id, mode, room);
		}

		/// <summary>
		/// Sets the fan speed of the thermostat.
		/// </summary>
		/// <param name="id">The id of the thermostat.</param>
		/// <param name="speed">The new FanSpeed type.</param>
		/// <param name="room">The name of the room.</param>
		/// <returns>The Result of the action.</returns>
		public Result SetThermostatFanSpeed(string id, FanSpeed speed, string room)
		{
			if (!Enum.IsDefined(typeof(FanSpeed), speed))
			{
				var rangeType = new RangeValueTypes();
				var enumValues = GetEnumValues<FanSpeed>().Cast<int>();
				return CreateParameterOutOfRangeResult("speed", rangeType.NumberType, enumValues.Min(), enumValues.Max(), ValueUnits.Absolute, null);
			}

			if (id == DefaultLoadNames.thermostat.ToString())
			{
				id = GenerateID(GenerateName(id));
			}

			return AdjustThermostatLoadFanSpeed(id, speed, room);
		}

		/// <summary>
		/// Safety checks correct range values on macros and then triggers a RecallReservedMacro event with a given room name.
		/// </summary>
		/// <param name="macro">The macro event to trigger.</param>
		/// <param name="room">The room name of the selected room, null if unknown.</param>
		/// <returns>The Result of the action.</returns>
		public Result TriggerReservedMacro(ReservedMacros macro, string room)
		{
			if (!Enum.IsDefined(typeof(ReservedMacros), macro))
			{
				var rangeType = new RangeValueTypes();
				var enumValues = GetEnumValues<ReservedMacros>().Cast<int>();
				return CreateParameterOutOfRangeResult("macro", rangeType.NumberType, enumValues.Min(), enumValues.Max(), ValueUnits.Absolute, null);
			}

			// Fail when SIMPL has no handler attached.
			var macroEvent = _RecallReservedMacro;
			if (macroEvent != null)
			{
				macroEvent(macro, room);
				return CreateSuccessResult();
			}
			else
			{
				return CreateFailResult();
			}
		}
		#endregion

		#region Helper Methods.
		/// <summary>
		/// Adjusts the turning on/off state of an AlexaDevice given the actual id, and a state type (On, Off)
		/// </summary>
		/// <param name="id">The id of the AlexaDevice</param>
		/// <param name="room">The name of the room</param>
		/// <param name="state">The OnOffState type that should be sent to the ONOFF event.</param>
		/// <returns>The Result of the action.</returns>
		private Result AdjustDeviceOnOff(string id, string room, OnOffStateTypes state)
		{
			try
			{
				_AllLoadsDictionaryLock.Enter();
				// GenerateID only outputs [a-z0-9_], so applying it again leaves an ID unchanged
				// while still turning a display name such as "Kitchen Main Light" into
				// "kitchen_main_light".
				id = GenerateID(id);

				AlexaDevice alexaDevice;
				if (_AllLoadsDictionary.TryGetValue(id, out alexaDevice))
				{
					// The offline check comes before the type check, so an offline thermostat
					// gives Offline rather than ParameterOutOfRange.
					if (alexaDevice.IsOffline)
						return CreateDeviceOfflineResult();
					
					if (alexaDevice.DeviceType == DeviceTypes.Light)
					{
						LoadOnOffEventArgs lightEvent = _LightingLoadOnOff;
						if (lightEvent != null)
						{
							// Handlers run while _AllLoadsDictionaryLock is held, so another
							// thread needing that lock waits until they return.
							lightEvent(state, alexaDevice.Index, alexaDevice.LoadName, room);
							return CreateSuccessResult();
						}
						else
						{
							return CreateFailResult();
						}
					}
					else if (alexaDevice.DeviceType == DeviceTypes.Shade)
					{
						LoadOnOffEventArgs shadeEvent = _ShadeLoadOnOff;
						if (shadeEvent != null)
						{
							shadeEvent(state, alexaDevice.Index, alexaDevice.LoadName, room);
							return CreateSuccessResult();
						}
						else
						{
							return CreateFailResult();
						}
					}
					else if (alexaDevice.DeviceType == DeviceTypes.Other)
					{
						LoadOnOffEventArgs genericEvent = _GenericLoadOnOff;
						if (genericEvent != null)
						{
							genericEvent(state, alexaDevice.Index, alexaDevice.LoadName, room);
							return CreateSuccessResult();
						}
						else
						{
							return CreateFailResult();
						}
					}
					else
					{
						// Thermostats take no on/off. The error lists the LoadNames of light,
						// shade and generic loads.
						var supportedOnOffIds = _AllLoadsDictionary.Values.Where(x => x.DeviceType == DeviceTypes.Light || x.DeviceType == DeviceTypes.Shade || x.DeviceType == DeviceTypes.Other).Select(x => x.LoadName).ToArray();
						var rangeType = new RangeValueTypes();
						return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedOnOffIds);
					}
				}
				else
				{
					var supportedOnOffIds = _AllLoadsDictionary.Values.Where(x => x.DeviceType == DeviceTypes.Light || x.DeviceType == DeviceTypes.Shade || x.DeviceType == DeviceTypes.Other).Select(x => x.LoadName).ToArray();
					var rangeType = new RangeValueTypes();
					return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedOnOffIds);
				}
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }
		}

		/// <summary>
		/// Same dispatch as AdjustDeviceOnOff, but it raises the level-change events and passes
		/// changeType through unchanged.
		/// </summary>
		private Result AdjustDeviceLoadLevel(string id, int level, string room, LevelChangeTypes changeType)
		{
			try
			{
				_AllLoadsDictionaryLock.Enter();
				id = GenerateID(id);

				AlexaDevice alexaDevice;
				if (_AllLoadsDictionary.TryGetValue(id, out alexaDevice))
				{
					if (alexaDevice.IsOffline)
						return CreateDeviceOfflineResult();
					
					if (alexaDevice.DeviceType == DeviceTypes.Light)
					{
						LoadLevelChangeEventArgs lightEvent = _LightingLoadChangeLevel;
						if (lightEvent != null)
						{
							lightEvent(level, changeType, alexaDevice.Index, alexaDevice.LoadName, room);
							return CreateSuccessResult();
						}
						else
						{
							return CreateFailResult();
						}
					}
					else if (alexaDevice.DeviceType == DeviceTypes.Shade)
					{
						LoadLevelChangeEventArgs shadeEvent = _ShadeLoadChangeLevel;
						if (shadeEvent != null)
						{
							shadeEvent(level, changeType, alexaDevice.Index, alexaDevice.LoadName, room);
							return CreateSuccessResult();
						}
						else
						{
							return CreateFailResult();
						}
					}
					else if (alexaDevice.DeviceType == DeviceTypes.Other)
					{
						LoadLevelChangeEventArgs genericEvent = _GenericLoadChangeLevel;
						if (genericEvent != null)
						{
							genericEvent(level, changeType, alexaDevice.Index, alexaDevice.LoadName, room);
							return CreateSuccessResult();
						}
						else
						{
							return CreateFailResult();
						}
					}
					else
					{
						// This list gives room-prefixed Names and covers lights and shades only.
						var supportedLevelIds = _AllLoadsDictionary.Values.Where(x => x.DeviceType == DeviceTypes.Light || x.DeviceType == DeviceTypes.Shade).Select(x => x.Name).ToArray();
						var rangeType = new RangeValueTypes();
						return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedLevelIds);
					}
				}
				else
				{
					var supportedLevelIds = _AllLoadsDictionary.Values.Where(x => x.DeviceType == DeviceTypes.Light || x.DeviceType == DeviceTypes.Shade).Select(x => x.Name).ToArray();
					var rangeType = new RangeValueTypes();
					return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedLevelIds);
				}
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }
		}

		private Result AdjustSetpoint(string id, double setpoint, SetpointTypes type, string room, TemperatureUnits unit, LevelChangeTypes changeType)
		{
			// Checked in order: unit, type, changeType. The first invalid value is the one
			// reported.
			if (!Enum.IsDefined(typeof(TemperatureUnits), unit))
			{
				var rangeType = new RangeValueTypes();
				var enumValues = GetEnumValues<TemperatureUnits>().Cast<int>();
				return CreateParameterOutOfRangeResult("unit", rangeType.NumberType, enumValues.Min(), enumValues.Max(), ValueUnits.Absolute, null);
			}

			if (!Enum.IsDefined(typeof(SetpointTypes), type))
			{
				var rangeType = new RangeValueTypes();
				var enumValues = GetEnumValues<SetpointTypes>().Cast<int>();
				return CreateParameterOutOfRangeResult("type", rangeType.NumberType, enumValues.Min(), enumValues.Max(), ValueUnits.Absolute, null);
			}

			if (!Enum.IsDefined(typeof(LevelChangeTypes), changeType))
			{
				var rangeType = new RangeValueTypes();
				var enumValues = GetEnumValues<LevelChangeTypes>().Cast<int>();
				return CreateParameterOutOfRangeResult("changeType", rangeType.NumberType, enumValues.Min(), enumValues.Max(), ValueUnits.Absolute, null);
			}

			if (id == DefaultLoadNames.thermostat.ToString())
			{
				id = GenerateID(GenerateName(id));
			}

			return HandleAdjustThermostatLoadSetpointRequest(id, setpoint, type, room, changeType, unit);
		}

		/// <summary>
		/// Looks the id up in the thermostat dictionary and resolves a setpoint type of any from
		/// the current mode before adjusting.
		/// </summary>
		private Result HandleAdjustThermostatLoadSetpointRequest(string id, double setpoint, SetpointTypes type, string room, LevelChangeTypes changeType, TemperatureUnits unit)
		{
			try
			{
				_ThermostatLoadsDictionaryLock.Enter();
				// Searches only thermostats, so a light ID falls through to the not-found branch.
				id = GenerateID(id);

				AlexaClimateDevice device;
				if (_ThermostatLoadsDictionary.TryGetValue(id, out device))
				{
					if (device.IsOffline)
						return CreateDeviceOfflineResult();
					
					#region Auto Dual Setpoints Check.
					// For any: auto mode with separate heat and cool goes to the dual path, single
					// auto uses auto, and cool or heat use their own setpoint. Any other mode
					// returns Success with an off response and raises no event.
					if (type == SetpointTypes.any)
					{
						if (device.Mode == ThermostatMode.auto)
						{
							if (!device.AutoSetpointIsSingleSetpoint)
							{
								return AdjustThermostatLoadDualSetpoint(setpoint, room, changeType, unit, device);
							}
							else
							{
								type = SetpointTypes.auto;
							}
						}
						else if (device.Mode == ThermostatMode.cool)
						{
							type = SetpointTypes.cool;
						}
						else if (device.Mode == ThermostatMode.heat)
						{
							type = SetpointTypes.heat;
						}
						else
						{
							var result = new ThermostatResponse
										 {
											 CurrentDeviceMode = ThermostatMode.off,
											 CurrentDeviceUnit = device.Unit,
											 CurrentSetpoint = 0,
											 PreviousDeviceMode = ThermostatMode.off,
											 PreviousSetpoint = 0
										 };
							return new Result()
							       {
								       ResultCode = ResponseResultCode.Success,
								       Data = result
							       };
						}
					}
					#endregion

					return AdjustThermostatLoadSetpoint(setpoint, type, room, changeType, unit, device);
				}
				else
				{
					var supportedLevelIds = _ThermostatLoadsDictionary.Values.Select(x => x.Name).ToArray();
					var rangeType = new RangeValueTypes();
					return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedLevelIds);
				}
			}
			finally
			{
				_ThermostatLoadsDictionaryLock.Leave();
			}
		}

		/// <summary>
		/// Validates, then raises ThermostatLoadChangeSetpoint and wraps the handler's response as
		/// Success.
		/// </summary>
		private Result AdjustThermostatLoadSetpoint(double setpoint, SetpointTypes type, string room, LevelChangeTypes changeType, TemperatureUnits unit, AlexaClimateDevice device)
		{
			#region Setpoint Validation.
			Result result;
			// Set is checked as an absolute value. Increment and Decrement are checked on the
			// value they would produce.
			if (changeType == LevelChangeTypes.Set)
			{
				result = ValidateFinalSetpoint(setpoint, unit, type, device);
				// null means valid. A non-null Success here, the off-mode response, also returns
				// without raising the event.
				if (result != null)
				{
					return result;
				}
			}
			else
			{
				result = ValidateIncrementalSetpoint(setpoint, unit, type, changeType, device);
				if (result != null)
				{
					return result;
				}
			}
			#endregion

			if (device.DeviceType == DeviceTypes.Thermostat)
			{
				ThermostatLoadLevelChangeArgs setpointEvent = ThermostatLoadChangeSetpoint;
				if (setpointEvent != null)
				{
					// The handler gets the caller's original value and unit, not the converted one
					// used for validation.
					ThermostatResponse thermostatResponse = setpointEvent(setpoint, changeType, type, unit, device.Index, device.LoadName, room);
					result = new Result
					{
						Data = thermostatResponse,
						ResultCode = ResponseResultCode.Success
					};
					return result;
				}
				else
				{
					return CreateFailResult();
				}
			}
			else
			{
				var supportedLevelIds = _AllLoadsDictionary.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).Select(x => x.Name).ToArray();
				var rangeType = new RangeValueTypes();
				return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedLevelIds);
			}
		}

		/// <summary>
		/// Moves heat and cool together by raising the setpoint event once for cool and once for
		/// heat.
		/// </summary>
		private Result AdjustThermostatLoadDualSetpoint(double setpoint, string room, LevelChangeTypes changeType, TemperatureUnits unit, AlexaClimateDevice device)
		{
			if (device == null || device.DeviceType != DeviceTypes.Thermostat)
			{
				ErrorLog.Notice("Alexa Remote Service: AlexaRoom.AdjustThermostatLoadDualSetpoint encountered an invalid device.");
				var supportedLevelIds = _AllLoadsDictionary.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).Select(x => x.Name).ToArray();
				var rangeType = new RangeValueTypes();
				return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedLevelIds);
			}
			
			double coolSetpoint;
			double heatSetpoint;
			// Reported as the previous value. Cool 76 and heat 70 give 73.
			var oldSetpoint = (device.CurrentCoolSetpoint + device.CurrentHeatSetpoint) / 2;
			if (changeType == LevelChangeTypes.Set)
			{
				double differential;
				// An inverted pair, heat above cool, gets a fixed 2-degree gap. Set 72 with cool
				// 76 and heat 70 gives cool 75 and heat 69. When inverted, it gives cool 73 and
				// heat 71.
				if (device.CurrentHeatSetpoint > device.CurrentCoolSetpoint)
				{
					differential = 2;
				}
				else
				{
					differential = device.CurrentCoolSetpoint - device.CurrentHeatSetpoint;
				}
				coolSetpoint = setpoint + (differential / 2);
				heatSetpoint = setpoint - (differential / 2);
			}
			else
			{
				// Both move by the same step, so the gap between them is kept.
				coolSetpoint = setpoint;
				heatSetpoint = setpoint;
			}

			// Cool is sent before heat, and heat is still sent if cool fails. A cool change
			// already sent is not undone when heat fails.
			Result coolResult = AdjustThermostatLoadSetpoint(coolSetpoint, SetpointTypes.cool, room, changeType, unit, device);
			Result heatResult = AdjustThermostatLoadSetpoint(heatSetpoint, SetpointTypes.heat, room, changeType, unit, device);

			if (coolResult.ResultCode == ResponseResultCode.Success && heatResult.ResultCode == ResponseResultCode.Success)
			{
				// Both handler calls must put a non-null ThermostatResponse in Data.
				double coolValue = (coolResult.Data as ThermostatResponse).CurrentSetpoint;
				double heatValue = (heatResult.Data as ThermostatResponse).CurrentSetpoint;
				// Cool 75 and heat 69 report 72.
				double averageSetpoint = (coolValue + heatValue) / 2;

				var result = new ThermostatResponse
							 {
								 CurrentDeviceMode = device.Mode,
								 CurrentSetpoint = averageSetpoint,
								 CurrentDeviceUnit = device.Unit,
								 PreviousSetpoint = oldSetpoint,
								 PreviousDeviceMode = ThermostatMode.auto
							 };
				return new Result
				{
					ResultCode = ResponseResultCode.Success,
					Data = result
				};
			}
			else if (coolResult.ResultCode != ResponseResultCode.Success)
			{
				return coolResult;
			}
			else
			{
				return heatResult;
			}
		}

		/// <summary>
		/// Same lookup and dispatch as the on/off path, but only thermostats are accepted.
		/// </summary>
		private Result AdjustThermostatLoadMode(string id, ThermostatMode mode, string room)
		{
			try
			{
				_AllLoadsDictionaryLock.Enter();
				id = GenerateID(id);

				AlexaDevice alexaDevice;
				if (_AllLoadsDictionary.TryGetValue(id, out alexaDevice))
				{
					if (alexaDevice.IsOffline)
						return CreateDeviceOfflineResult();
					
					if (alexaDevice.DeviceType == DeviceTypes.Thermostat)
					{
						ThermostatLoadSetModeEventArgs modeEvent = _ThermostatLoadSetMode;
						if (modeEvent != null)
						{
							modeEvent(mode, alexaDevice.Index, alexaDevice.LoadName, room);
							return CreateSuccessResult();
						}
						else
						{
							return CreateFailResult();
						}
					}
					else
					{
						var supportedLevelIds = _AllLoadsDictionary.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).Select(x => x.Name).ToArray();
						var rangeType = new RangeValueTypes();
						return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedLevelIds);
					}
				}
				else
				{
					var supportedLevelIds = _AllLoadsDictionary.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).Select(x => x.Name).ToArray();
					var rangeType = new RangeValueTypes();
					return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedLevelIds);
				}
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }
		}

		private  Result AdjustThermostatLoadFanSpeed(string id, FanSpeed speed, string room)
		{
			try
			{
				_AllLoadsDictionaryLock.Enter();
				id = GenerateID(id);

				AlexaDevice alexaDevice;
				if (_AllLoadsDictionary.TryGetValue(id, out alexaDevice))
				{
					if (alexaDevice.IsOffline)
						return CreateDeviceOfflineResult();
					
					if (alexaDevice.DeviceType == DeviceTypes.Thermostat)
					{
						ThermostatLoadSetFanSpeedEventArgs fanSpeedEvent = _ThermostatLoadSetFanSpeed;
						if (fanSpeedEvent != null)
						{
							fanSpeedEvent(speed, alexaDevice.Index, alexaDevice.LoadName, room);
							return CreateSuccessResult();
						}
						else
						{
							return CreateFailResult();
						}
					}
					else
					{
						var supportedLevelIds = _AllLoadsDictionary.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).Select(x => x.Name).ToArray();
						var rangeType = new RangeValueTypes();
						return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedLevelIds);
					}
				}
				else
				{
					var supportedLevelIds = _AllLoadsDictionary.Values.Where(x => x.DeviceType == DeviceTypes.Thermostat).Select(x => x.Name).ToArray();
					var rangeType = new RangeValueTypes();
					return CreateParameterOutOfRangeResult("id", rangeType.StringType, 0, 0, 0, supportedLevelIds);
				}
			}
			finally
			{ _AllLoadsDictionaryLock.Leave(); }
		}

		private Result CreateSuccessResult()
		{
			return new Result
			{
				ResultCode = ResponseResultCode.Success,
				Data = null
			};
		}

		private Result CreateFailResult()
		{
			return new Result
			{
				ResultCode = ResponseResultCode.Fail,
				Data = null
			};
		}

		/// <summary>
		/// availableValues is null for numeric ranges. For string ranges, min and max are 0 and the
		/// list holds the accepted names.
		/// </summary>
		private Result CreateParameterOutOfRangeResult(string parameterName, string rangeType, double minValue, double maxValue, ValueUnits valueUnit, string[] availableValues)
		{
			var body = new Dictionary<string, object>();
			body["ParameterName"] = parameterName;
			body["RangeType"] = rangeType;
			body["MinValue"] = minValue;
			body["MaxValue"] = maxValue;
			body["ValueUnits"] = (int)valueUnit;
			body["AvailableValues"] = availableValues;
			return new Result
			{
				ResultCode = ResponseResultCode.ParameterOutOfRange,
				Data = body
			};
		}

		private Result CreateDeviceOfflineResult()
		{
			return new Result
			{
				ResultCode = ResponseResultCode.Offline,
				Data = null
			};
		}

		private Result ValidateFinalSetpoint(double setpoint, TemperatureUnits unit, SetpointTypes type, AlexaClimateDevice device)
		{
			if (device == null)
				return CreateFailResult();
			
			double minRange;
			double maxRange;
			// Returned only for type any when the mode is not heat, cool or auto.
			var offModeResult = new ThermostatResponse
								  {
									  CurrentDeviceMode = ThermostatMode.off,
									  CurrentDeviceUnit = device.Unit,
									  CurrentSetpoint = 0,
									  PreviousDeviceMode = ThermostatMode.off,
									  PreviousSetpoint = 0
								  };
			if (type == SetpointTypes.heat)
			{
				minRange = device.MinHeatSetpoint;
				maxRange = device.MaxHeatSetpoint;
			}
			else if (type == SetpointTypes.cool)
			{
				minRange = device.MinCoolSetpoint;
				maxRange = device.MaxCoolSetpoint;
			}
			else if (type == SetpointTypes.auto)
			{
				minRange = device.MinAutoSetpoint;
				maxRange = device.MaxAutoSetpoint;
			}
			else
			{
				if (device.Mode == ThermostatMode.auto)
				{
					minRange = device.MinAutoSetpoint;
					maxRange = device.MaxAutoSetpoint;
				}
				else if (device.Mode == ThermostatMode.cool)
				{
					minRange = device.MinCoolSetpoint;
					maxRange = device.MaxCoolSetpoint;
				}
				else if (device.Mode == ThermostatMode.heat)
				{
					minRange = device.MinHeatSetpoint;
					maxRange = device.MaxHeatSetpoint;
				}
				else
				{
					return new Result()
					{
						ResultCode = ResponseResultCode.Success,
						Data = offModeResult
					};
				}
			}
			// Limits are in the device's unit, so the value is converted first. 22.5 C becomes
			// 72.5, which rounds to even, giving 72 F. 72 F becomes 22.22 C.
			if (unit == TemperatureUnits.celsius && device.Unit == TemperatureUnits.fahrenheit)
			{
				setpoint = ConvertCtoF(setpoint);
			}
			else if (unit == TemperatureUnits.fahrenheit && device.Unit == TemperatureUnits.celsius)
			{
				setpoint = ConvertFtoC(setpoint);
			}
			// Both limits are inclusive.
			if (setpoint < minRange || setpoint > maxRange)
			{
				var rangeType = new RangeValueTypes();
				// The limits are reported in the device's unit, not the caller's.
				var valueUnit = device.Unit == TemperatureUnits.fahrenheit ? ValueUnits.Fahrenheit : ValueUnits.Celsius;
				return CreateParameterOutOfRangeResult("setpoint", rangeType.NumberType, minRange, maxRange, valueUnit, null);
			}
			return null;
		}

		private Result ValidateIncrementalSetpoint(double setpoint, TemperatureUnits unit, SetpointTypes type, LevelChangeTypes changeType, AlexaClimateDevice device)
		{
			double desiredLevel;
			// Stays 0 for type any in a mode other than heat, cool or auto. ValidateFinalSetpoint
			// then returns the off-mode response.
			double oldDeviceLevel = 0;

			if (type == SetpointTypes.any)
			{
				if (device.Mode == ThermostatMode.heat)
					oldDeviceLevel = device.CurrentHeatSetpoint;
				else if (device.Mode == ThermostatMode.cool)
					oldDeviceLevel = device.CurrentCoolSetpoint;
				else if (device.Mode == ThermostatMode.auto)
				{
					oldDeviceLevel = device.CurrentAutoSetpoint;
				}
			}
			else if (type == SetpointTypes.cool)
			{
				oldDeviceLevel = device.CurrentCoolSetpoint;
			}
			else if (type == SetpointTypes.heat)
			{
				oldDeviceLevel = device.CurrentHeatSetpoint;
			}
			else
			{
				oldDeviceLevel = device.CurrentAutoSetpoint;
			}

			// A step is a difference, so the 32-degree offset is left out. 2 C becomes 4 F, and 2
			// F becomes 1.11 C.
			if (unit == TemperatureUnits.celsius && device.Unit == TemperatureUnits.fahrenheit)
				setpoint = ConvertCtoFRelative(setpoint);
			else if (unit == TemperatureUnits.fahrenheit && device.Unit == TemperatureUnits.celsius)
				setpoint = ConvertFtoCRelative(setpoint);

			// A cool setpoint of 74 F decremented by 2 C gives 74 - 4 = 70, which is then checked
			// against the cool limits.
			desiredLevel = (changeType == LevelChangeTypes.Increment) ? oldDeviceLevel + setpoint : oldDeviceLevel - setpoint;

			// device.Unit is passed so the value is not converted a second time.
			return ValidateFinalSetpoint(desiredLevel, device.Unit, type, device);
		}

		private string GenerateID(string loadName)
		{
			if (string.IsNullOrEmpty(loadName))
				return "";

			// Lowercases and turns every char outside a-z, 0-9 and _ into "_". Names like "a b"
			// and "a-b" both become "a_b" and so share one key.
			return Regex.Replace(loadName.ToLower(), "[^a-z0-9_]", "_");
		}

		private string GenerateName(string loadName)
		{
			if (string.IsNullOrEmpty(loadName))
				return "";

			// Room "kitchen" and load "Main Light" give "kitchen Main Light", used as the device
			// Name.
			return RoomName + " " + loadName;
		}

		#endregion

		#region Utility Methods.
		/// <summary>
		/// This method is a utility class to get a list of values from a specific enum.
		/// </summary>
		/// <typeparam name="T">The type of enum.</typeparam>
		/// <returns>List of values from the enum.</returns>
		public static IEnumerable<T> GetEnumValues<T>()
		{
			// A non-enum type yields an empty sequence, so Min and Max in the callers would throw.
			// Every caller shown passes an enum.
			CType enumType = typeof(T);
			if (!enumType.IsEnum)
			{
				yield break;
			}
			FieldInfo[] fields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo fi = fields[i];
				yield return (T)fi.GetValue(null);
			}
		}

		/// <summary>
		/// Converts temperature values from fahrenheit to celcius.
		/// </summary>
		/// <param name="value"> Value to be converted </param>
		/// <returns> Value in celcius </returns>
		private double ConvertFtoC(double value)
		{
			// 0.5556 approximates 5/9, and the result is rounded to 2 places. 212 F gives 180 *
			// 0.5556 = 100.008, which is 100.01.
			var result = (value - 32) * 0.5556;
			return Math.Round(result, 2);
		}

		/// <summary>
		/// Converts relative temperature difference from fahrenheit to celcius.
		/// </summary>
		/// <param name="value"> Value to be converted </param>
		/// <returns> Value in celcius </returns>
		private double ConvertFtoCRelative(double value)
		{
			var result = (value) * 0.5556;
			return Math.Round(result, 2);
		}

		/// <summary>
		/// Converts temperature values from celcius to fahrenheit.
		/// </summary>
		/// <param name="value"> Value to be converted </param>
		/// <returns> Value in fahrenheit </returns>
		private int ConvertCtoF(double value)
		{
			var result = value * 1.8 + 32;
			// Rounds to a whole degree, with halves going to the even number. 21 C gives 69.8,
			// which is 70.
			return (int)Math.Round(result);
		}

		/// <summary>
		/// Converts relative temperature difference from celcius to fahrenheit.
		/// </summary>
		/// <param name="value"> Value to be converted </param>
		/// <returns> Value in fahrenheit </returns>
		private int ConvertCtoFRelative(double value)
		{
			// 1 C gives 1.8, which rounds to 2 F. Steps below 0.28 C round to 0.
			var result = value * 1.8;
			return (int)Math.Round(result);
		}
		#endregion
	}
}
