/*
 * Sends device, scene, thermostat and macro requests from the relay and checks the outputs they
 * cause in the shared Rooms program, together with each answer's code and data. Rooms, the kitchen
 * room from the example file plus a den with one lamp, is built once by the Processor fixture and
 * shared by every test. Inputs changed here therefore persist, and the tests that switch an
 * offline or availability flag switch it back in finally. Every request goes through _P.Request,
 * which first makes sure a connection manager session exists and then waits for the relay's
 * answer. The outputs a request caused are those printed between a mark taken before it and the
 * return of Request.
 */
using System.Collections.Generic;
using System.Linq;
using MiriVia.Room;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
	/// <summary>
	/// This collection shares the Processor fixture with the connection manager tests, so both use
	/// one relay and one session.
	/// </summary>
	[Collection("processor")]
	public class RoomTests
	{
		private readonly Processor _P;
		private readonly SimplProgram _Rooms;

		public RoomTests(Processor processor)
		{
			_P = processor;
			// Reading Rooms builds and initializes the room program on first use. Later tests
			// reuse the same instance.
			_Rooms = processor.Rooms;
		}

		/// <summary>
		/// Returns the outputs a request caused and also asserts its answer code, which defaults to
		/// Success.
		/// </summary>
		private string[] Outputs(string action, string parameters, string code = "Success")
		{
			Answer answer;
			var outputs = Outputs(action, parameters, out answer);
			Assert.Equal(code, answer.Code);
			return outputs;
		}

		private string[] Outputs(string action, string parameters, out Answer answer)
		{
			var mark = _Rooms.Outputs.Count;
			answer = _P.Request(action, parameters);
			return _Rooms.Outputs.Since(mark);
		}

		/// <summary>
		/// A pulsed output must print exactly "= 1" and then "= 0", with no other output in
		/// between.
		/// </summary>
		private void Pulses(string action, string parameters, string output)
		{
			Assert.Equal(new[] { output + " = 1", output + " = 0" }, Outputs(action, parameters));
		}

		/// <summary>
		/// Applying 0 then 1 gives the input a rising edge.
		/// </summary>
		private void Push(string input) { _Rooms.Apply(input + " 0", input + " 1"); }

		/// <summary>
		/// Builds setpoint parameters for the kitchen thermostat. The setpoint is written with one
		/// decimal, so 70 becomes "70.0". Unit defaults to 1; the tests use unit 0 for Celsius.
		/// </summary>
		private static string Setpoint(string type, double setpoint, int unit = 1)
		{
			return "{\"id\":\"kitchen_hvac\",\"setpoint\":" + setpoint.ToString("0.0") + ",\"type\":" + type + ",\"room\":\"kitchen\",\"unit\":" + unit + "}";
		}

		[Fact]
		public void Initialize_RegistersTheRoomItsDevicesAndItsScenes()
		{
			// Reading the shared Rooms property has already pushed INITIALIZE, so INITIALIZED is
			// expected to be 1.
			Assert.Equal("1", _Rooms.Value("kitchen INITIALIZED"));

			var devices = _P.Request("GetDeviceList", "{\"room\":\"kitchen\"}").Data["DeviceList"];
			// Scene type 2 asks for light and shade scenes together.
			var scenes = _P.Request("GetSceneList", "{\"room\":\"kitchen\",\"type\":2}").Data["Scenes"];

			Assert.Equal(new[] { "kitchen_ceiling", "kitchen_fan", "kitchen_hvac", "kitchen_lights", "kitchen_pendant", "kitchen_shades", "kitchen_thermostat", "kitchen_window" },
				devices.Select(x => (string)x["Id"]).OrderBy(x => x));
			var ceiling = devices.Single(x => (string)x["Id"] == "kitchen_ceiling");
			// The device name includes the room name in front of the configured device name.
			Assert.Equal("kitchen Ceiling", (string)ceiling["Name"]);
			Assert.Equal("Ceiling downlights", (string)ceiling["Description"]);
			Assert.True((bool)ceiling["SupportsLevels"]);
			Assert.True((bool)devices.Single(x => (string)x["Id"] == "kitchen_hvac")["SupportsTemperature"]);
			// Scene names are listed in lower case, so the shade scene "Privacy" is listed as
			// "privacy".
			Assert.Equal(new[] { "dinner", "privacy" }, scenes.Select(x => (string)x).OrderBy(x => x));
		}

		[Fact]
		public void Discovery_ListsTheRoomsTheirDevicesAndTheActions()
		{
			var rooms = _P.Request("GetRoomList", "{}").Data["RoomList"].Select(x => (string)x);
			// An empty room lists devices from every room, den and kitchen alike.
			var devices = _P.Request("GetDeviceList", "{\"room\":\"\"}").Data["DeviceList"].Select(x => (string)x["Id"]);
			var available = _P.Request("GetCurrentlyAvailableActions", "{}").Data["AvailableActions"].Select(x => (string)x);
			var supported = _P.Request("GetSupportedActions", "{\"transactionID\":7}").Data["SupportedActions"].Select(x => (string)x);

			Assert.Equal(new[] { "den", "kitchen" }, rooms.OrderBy(x => x));
			Assert.Contains("den_lamp", devices);
			Assert.Contains("kitchen_fan", devices);
			Assert.Equal(17, supported.Count());
			// Every one of the 17 supported actions is expected to be available at the moment.
			Assert.Equal(supported.OrderBy(x => x), available.OrderBy(x => x));
			Assert.Contains("TriggerReservedMacro", supported);
			Assert.Contains("GetRoomList", supported);
		}

		[Fact]
		public void OnOff_PulsesTheOutputOfEachDeviceType()
		{
			// The light index maps to the output index: the ceiling is light 1 and the pendant is
			// light 2.
			Pulses("DeviceOn", "{\"id\":\"kitchen_ceiling\",\"room\":\"kitchen\"}", "kitchen LIGHTINGDEVICEON[1]");
			Pulses("DeviceOff", "{\"id\":\"kitchen_pendant\",\"room\":\"kitchen\"}", "kitchen LIGHTINGDEVICEOFF[2]");
			Pulses("DeviceOn", "{\"id\":\"kitchen_window\",\"room\":\"kitchen\"}", "kitchen SHADEDEVICEOPEN[1]");
			Pulses("DeviceOff", "{\"id\":\"kitchen_window\",\"room\":\"kitchen\"}", "kitchen SHADEDEVICECLOSE[1]");
			Pulses("DeviceOn", "{\"id\":\"kitchen_fan\",\"room\":\"kitchen\"}", "kitchen GENERICDEVICEON[1]");
			Pulses("DeviceOff", "{\"id\":\"kitchen_fan\",\"room\":\"kitchen\"}", "kitchen GENERICDEVICEOFF[1]");
			// The ids "lights" and "shades" address the whole room's lights or shades, which pulse
			// the ROOM outputs.
			Pulses("DeviceOn", "{\"id\":\"lights\",\"room\":\"kitchen\"}", "kitchen ROOMLIGHTON");
			Pulses("DeviceOff", "{\"id\":\"lights\",\"room\":\"kitchen\"}", "kitchen ROOMLIGHTOFF");
			Pulses("DeviceOn", "{\"id\":\"shades\",\"room\":\"kitchen\"}", "kitchen ROOMSHADEOPEN");
			Pulses("DeviceOff", "{\"id\":\"shades\",\"room\":\"kitchen\"}", "kitchen ROOMSHADECLOSE");
			Pulses("DeviceOn", "{\"id\":\"den_lamp\",\"room\":\"den\"}", "den LIGHTINGDEVICEON[1]");
			// With an empty room, den_lamp is still found by its id.
			Pulses("DeviceOn", "{\"id\":\"den_lamp\",\"room\":\"\"}", "den LIGHTINGDEVICEON[1]");
		}

		[Fact]
		public void OfflineDevices_AnswerOfflineAndSetNothing()
		{
			// The flags go on the pendant (light 2) and the thermostat. The finally block clears
			// them, since Rooms is shared.
			_Rooms.Apply("kitchen LIGHTISOFFLINE[2] 1", "kitchen THERMOSTATISOFFLINE 1");
			try
			{
				// An offline device answers Offline and prints no output.
				Assert.Empty(Outputs("DeviceOn", "{\"id\":\"kitchen_pendant\",\"room\":\"kitchen\"}", "Offline"));
				Assert.Empty(Outputs("SetThermostatMode", "{\"id\":\"kitchen_hvac\",\"mode\":1,\"room\":\"kitchen\"}", "Offline"));
			}
			finally
			{
				_Rooms.Apply("kitchen LIGHTISOFFLINE[2] 0", "kitchen THERMOSTATISOFFLINE 0");
			}
			// Once the flag is cleared, the same request pulses the output again.
			Pulses("DeviceOn", "{\"id\":\"kitchen_pendant\",\"room\":\"kitchen\"}", "kitchen LIGHTINGDEVICEON[2]");
		}

		[Fact]
		public void Levels_AreSetIncrementedAndDecrementedForEachDeviceType()
		{
			// Levels are given in percent and the outputs expect 0 to 65535. For example, 50
			// expects 32767 (half of 65535, rounded down), 25 expects 16383, and 10 expects 6553.
			Assert.Equal(new[] { "kitchen LIGHTINGDEVICELEVEL[2] = 32767" }, Outputs("SetDeviceLevel", "{\"id\":\"kitchen_pendant\",\"level\":50,\"room\":\"kitchen\"}"));
			Assert.Equal(new[] { "kitchen SHADEDEVICEPOSITION[1] = 65535" }, Outputs("SetDeviceLevel", "{\"id\":\"kitchen_window\",\"level\":100,\"room\":\"kitchen\"}"));
			Assert.Equal(new[] { "kitchen GENERICDEVICESETLEVEL[1] = 16383" }, Outputs("SetDeviceLevel", "{\"id\":\"kitchen_fan\",\"level\":25,\"room\":\"kitchen\"}"));
			Assert.Equal(new[] { "kitchen ROOMLIGHTLEVEL = 6553" }, Outputs("SetDeviceLevel", "{\"id\":\"lights\",\"level\":10,\"room\":\"kitchen\"}"));
			Assert.Equal(new[] { "kitchen ROOMSHADEPOSITION = 0" }, Outputs("SetDeviceLevel", "{\"id\":\"shades\",\"level\":0,\"room\":\"kitchen\"}"));

			// These inputs set the current levels that the steps below start from.
			_Rooms.Apply("kitchen LIGHTLEVEL[1] 32767", "kitchen SHADEPOSITION[1] 6553", "kitchen GENERICDEVICELEVEL[1] 65000", "kitchen ROOMLIGHTSETLEVEL 13107");
			// 32767 plus 10 percent (6553) gives 39320.
			Assert.Equal(new[] { "kitchen LIGHTINGDEVICELEVEL[1] = 39320" }, Outputs("IncrementDeviceLevel", "{\"id\":\"kitchen_ceiling\",\"level\":10,\"room\":\"kitchen\"}"));
			// 6553 minus 20 percent (13107) would go below zero, so 0 is expected.
			Assert.Equal(new[] { "kitchen SHADEDEVICEPOSITION[1] = 0" }, Outputs("DecrementDeviceLevel", "{\"id\":\"kitchen_window\",\"level\":20,\"room\":\"kitchen\"}"));
			// 65000 plus 6553 is 71553, which is capped at 65535.
			Assert.Equal(new[] { "kitchen GENERICDEVICESETLEVEL[1] = 65535" }, Outputs("IncrementDeviceLevel", "{\"id\":\"kitchen_fan\",\"level\":10,\"room\":\"kitchen\"}"));
			// 13107 minus 6553 gives 6554.
			Assert.Equal(new[] { "kitchen ROOMLIGHTLEVEL = 6554" }, Outputs("DecrementDeviceLevel", "{\"id\":\"lights\",\"level\":10,\"room\":\"kitchen\"}"));

			// A level of 101 is rejected, and the answer names the parameter and its maximum of
			// 100.
			var outOfRange = _P.Request("SetDeviceLevel", "{\"id\":\"kitchen_ceiling\",\"level\":101,\"room\":\"kitchen\"}");
			Assert.Equal("ParameterOutOfRange", outOfRange.Code);
			Assert.Equal("level", (string)outOfRange.Data["ParameterName"]);
			Assert.Equal(100, (int)outOfRange.Data["MaxValue"]);
		}

		[Fact]
		public void SetDeviceSetpoint_InHeatMode_SetsTheHeatSetpointAndAnswersTheThermostatResponse()
		{
			// Setpoint inputs are in tenths of a degree, so 680 means 68.0.
			Push("kitchen INHEATMODE");
			_Rooms.Apply("kitchen CURRENTHEATSETPOINT 680");
			Answer answer;

			var outputs = Outputs("SetDeviceSetpoint", Setpoint("0", 70), out answer);

			Assert.Equal("Success", answer.Code);
			Assert.Equal(new[] { "kitchen SETHEATSETPOINT = 700" }, outputs);
			// The answer gives the previous and new setpoints in degrees, with mode 2 for heat and
			// unit 1 as in the request.
			Assert.Equal(68.0, (double)answer.Data["PreviousSetpoint"]);
			Assert.Equal(70.0, (double)answer.Data["CurrentSetpoint"]);
			Assert.Equal(2, (int)answer.Data["CurrentDeviceMode"]);
			Assert.Equal(1, (int)answer.Data["CurrentDeviceUnit"]);

			// The step starts from the current input (68.5) plus 1, which gives 695.
			_Rooms.Apply("kitchen CURRENTHEATSETPOINT 685");
			Assert.Equal(new[] { "kitchen SETHEATSETPOINT = 695" }, Outputs("IncrementDeviceSetpoint", Setpoint("2", 1), out answer));
			Assert.Equal(68.5, (double)answer.Data["PreviousSetpoint"]);
		}

		[Fact]
		public void Setpoints_FollowTheTypeOrTheModeAndTheAutoSetpoints()
		{
			// Heat mode is pushed first, with heat 68.0, cool 76.0 and auto mode set to two
			// setpoints.
			Push("kitchen INHEATMODE");
			_Rooms.Apply("kitchen CURRENTHEATSETPOINT 680", "kitchen CURRENTCOOLSETPOINT 760", "kitchen AUTOMODEISSINGLESETPOINT 0");
			// Type 1 sets the cool setpoint even in heat mode, so 75 gives 750.
			Assert.Equal(new[] { "kitchen SETCOOLSETPOINT = 750" }, Outputs("SetDeviceSetpoint", Setpoint("1", 75)));

			Push("kitchen INAUTOMODE");
			Answer dual;
			// In two-setpoint auto mode, type 0 with 72 writes both current setpoints back
			// unchanged (760 and 680), while the answer reports 72.
			Assert.Equal(new[] { "kitchen SETCOOLSETPOINT = 760", "kitchen SETHEATSETPOINT = 680" }, Outputs("SetDeviceSetpoint", Setpoint("0", 72), out dual));
			Assert.Equal(72.0, (double)dual.Data["CurrentSetpoint"]);
			_Rooms.Apply("kitchen AUTOMODEISSINGLESETPOINT 1");
			// With a single auto setpoint, the value goes to SETAUTOSETPOINT instead.
			Assert.Equal(new[] { "kitchen SETAUTOSETPOINT = 730" }, Outputs("SetDeviceSetpoint", Setpoint("0", 73)));
			_Rooms.Apply("kitchen AUTOMODEISSINGLESETPOINT 0");

			Push("kitchen INOFFMODE");
			Answer off;
			// In off mode nothing is set, and the answer is Success with CurrentSetpoint 0.
			Assert.Empty(Outputs("SetDeviceSetpoint", Setpoint("0", 70), out off));
			Assert.Equal("Success", off.Code);
			Assert.Equal(0.0, (double)off.Data["CurrentSetpoint"]);
			// Leaves the shared thermostat in heat mode, as the other setpoint tests expect.
			Push("kitchen INHEATMODE");
		}

		[Fact]
		public void Setpoints_ConvertCelsiusAndStayWithinTheLimits()
		{
			Push("kitchen INHEATMODE");
			_Rooms.Apply("kitchen CURRENTHEATSETPOINT 680");

			// 21 °C is expected as 700.
			Assert.Equal(new[] { "kitchen SETHEATSETPOINT = 700" }, Outputs("SetDeviceSetpoint", Setpoint("2", 21, 0)));
			// Increment starts from the 680 input, not from the output just sent: 68 plus 2 gives
			// 700.
			Assert.Equal(new[] { "kitchen SETHEATSETPOINT = 700" }, Outputs("IncrementDeviceSetpoint", Setpoint("2", 2)));
			// A Celsius step converts without the 32 offset: 5 °C is 9 °F, and 68 minus 9 gives
			// 590.
			Assert.Equal(new[] { "kitchen SETHEATSETPOINT = 590" }, Outputs("DecrementDeviceSetpoint", Setpoint("0", 5, 0)));

			// Rejected setpoints must produce no output at all.
			var mark = _Rooms.Outputs.Count;
			var tooWarm = _P.Request("SetDeviceSetpoint", Setpoint("2", 81));
			// 81 is above the maximum of 80, and 68 minus 19 gives 49, below the minimum of 50.
			var tooCold = _P.Request("DecrementDeviceSetpoint", Setpoint("2", 19));
			Assert.Empty(_Rooms.Outputs.Since(mark));
			foreach (var answer in new[] { tooWarm, tooCold })
			{
				Assert.Equal("ParameterOutOfRange", answer.Code);
				Assert.Equal("setpoint", (string)answer.Data["ParameterName"]);
				Assert.Equal(50.0, (double)answer.Data["MinValue"]);
				Assert.Equal(80.0, (double)answer.Data["MaxValue"]);
				Assert.Equal(4, (int)answer.Data["ValueUnits"]);
			}
		}

		[Fact]
		public void SetThermostatMode_PulsesTheModesOutput()
		{
			// Modes 0 to 3 map to off, cool, heat and auto. The id "thermostat" addresses the
			// room's thermostat in the same way as "kitchen_hvac".
			Pulses("SetThermostatMode", "{\"id\":\"kitchen_hvac\",\"mode\":0,\"room\":\"kitchen\"}", "kitchen SETTHERMOSTATMODEOFF");
			Pulses("SetThermostatMode", "{\"id\":\"kitchen_hvac\",\"mode\":1,\"room\":\"kitchen\"}", "kitchen SETTHERMOSTATMODECOOL");
			Pulses("SetThermostatMode", "{\"id\":\"kitchen_hvac\",\"mode\":2,\"room\":\"kitchen\"}", "kitchen SETTHERMOSTATMODEHEAT");
			Pulses("SetThermostatMode", "{\"id\":\"thermostat\",\"mode\":3,\"room\":\"kitchen\"}", "kitchen SETTHERMOSTATMODEAUTO");

			// A mode outside 0 to 3 is rejected and the answer names "mode".
			var undefined = _P.Request("SetThermostatMode", "{\"id\":\"kitchen_hvac\",\"mode\":9,\"room\":\"kitchen\"}");
			Assert.Equal("ParameterOutOfRange", undefined.Code);
			Assert.Equal("mode", (string)undefined.Data["ParameterName"]);

			// When heat is not available, a heat request still answers Success but pulses nothing.
			// The flag is restored in finally.
			_Rooms.Apply("kitchen HEATMODEAVAILABLE 0");
			try
			{
				Assert.Empty(Outputs("SetThermostatMode", "{\"id\":\"kitchen_hvac\",\"mode\":2,\"room\":\"kitchen\"}"));
			}
			finally
			{
				_Rooms.Apply("kitchen HEATMODEAVAILABLE 1");
			}
		}

		[Fact]
		public void SetThermostatFanSpeed_PulsesTheSpeedsOutput()
		{
			// Speed n pulses outputs[n], so the array order follows speeds 0 to 5.
			var outputs = new[] { "SETFANSPEEDAUTO", "SETFANSPEEDON", "SETFANSPEEDLOW", "SETFANSPEEDMEDIUM", "SETFANSPEEDHIGH", "SETFANSPEEDOFF" };
			for (var speed = 0; speed < outputs.Length; speed++)
				Pulses("SetThermostatFanSpeed", "{\"id\":\"kitchen_hvac\",\"speed\":" + speed + ",\"room\":\"kitchen\"}", "kitchen " + outputs[speed]);
		}

		[Fact]
		public void Scenes_AreListedByTypeRecalledByNameAndRemoved()
		{
			// Type 0 lists light scenes and type 1 lists shade scenes.
			Assert.Equal(new JArray("dinner"), _P.Request("GetSceneList", "{\"room\":\"kitchen\",\"type\":0}").Data["Scenes"]);
			Assert.Equal(new JArray("privacy"), _P.Request("GetSceneList", "{\"room\":\"kitchen\",\"type\":1}").Data["Scenes"]);
			Pulses("RecallScene", "{\"name\":\"dinner\",\"type\":0,\"room\":\"kitchen\"}", "kitchen RECALLLIGHTSCENE[1]");
			// Recall ignores case, so "Privacy" matches the scene listed as "privacy".
			Pulses("RecallScene", "{\"name\":\"Privacy\",\"type\":1,\"room\":\"kitchen\"}", "kitchen RECALLSHADESCENE[1]");

			// An unknown name is rejected and the answer lists the available scene names for type
			// 2.
			var unknown = _P.Request("RecallScene", "{\"name\":\"party\",\"type\":2,\"room\":\"kitchen\"}");
			Assert.Equal("ParameterOutOfRange", unknown.Code);
			Assert.Equal("name", (string)unknown.Data["ParameterName"]);
			Assert.Equal(new[] { "dinner", "privacy" }, unknown.Data["AvailableValues"].Select(x => (string)x).OrderBy(x => x));

			// The den gets the same name, "Movie", as light scene 2 and shade scene 1. The type
			// decides which one is recalled.
			_Rooms.Apply("den LIGHTSCENENAME[1] Reading", "den LIGHTSCENENAME[2] Movie", "den SHADESCENENAME[1] Movie");
			Pulses("RecallScene", "{\"name\":\"movie\",\"type\":0,\"room\":\"den\"}", "den RECALLLIGHTSCENE[2]");
			Pulses("RecallScene", "{\"name\":\"movie\",\"type\":1,\"room\":\"den\"}", "den RECALLSHADESCENE[1]");

			// Builds a standalone room without the SIMPL program, to show that removing the only
			// shade scene empties its list.
			var room = new AlexaRoom();
			room.AddShadeScene(1, "Privacy", true);
			room.RemoveShadeScene("Privacy");
			Assert.Empty((List<string>)((Dictionary<string, object>)room.GetSceneList(null, SceneType.shades).Data)["Scenes"]);
		}

		[Fact]
		public void TriggerReservedMacro_PulsesTheMacrosOutput()
		{
			// Macro n pulses outputs[n], so the array order follows macros 0 to 3.
			var outputs = new[] { "RECALLTOOCOLD", "RECALLTOOWARM", "RECALLTOODARK", "RECALLTOOBRIGHT" };
			for (var macro = 0; macro < outputs.Length; macro++)
				Pulses("TriggerReservedMacro", "{\"macro\":" + macro + ",\"room\":\"kitchen\"}", "kitchen " + outputs[macro]);
		}

		[Fact]
		public void WrongRequests_AreAnsweredWithTheirCodeAndTheValidValues()
		{
			// Each request breaks one rule: an unknown action, a missing id, a level given as
			// text, a null id, an unknown room, or an unknown id.
			var unknownAction = _P.Request("Dance", "{\"room\":\"kitchen\"}");
			var missing = _P.Request("DeviceOn", "{\"room\":\"kitchen\"}");
			var mistyped = _P.Request("SetDeviceLevel", "{\"id\":\"kitchen_ceiling\",\"level\":\"high\",\"room\":\"kitchen\"}");
			var empty = _P.Request("DeviceOn", "{\"id\":null,\"room\":\"kitchen\"}");
			var unknownRoom = _P.Request("DeviceOn", "{\"id\":\"kitchen_ceiling\",\"room\":\"attic\"}");
			var unknownId = _P.Request("DeviceOn", "{\"id\":\"kitchen_oven\",\"room\":\"kitchen\"}");

			Assert.Equal("NotSupported", unknownAction.Code);
			// The answer to an unknown action lists the supported actions.
			Assert.Contains("DeviceOn", unknownAction.Data.Select(x => (string)x));
			Assert.Equal("InvalidParameter", missing.Code);
			// An InvalidParameter answer lists all of the action's parameter names, not just the
			// one at fault.
			Assert.Equal(new JArray("id", "room"), missing.Data);
			Assert.Equal("InvalidParameter", mistyped.Code);
			Assert.Equal(new JArray("id", "level", "room"), mistyped.Data);
			Assert.Equal("InvalidParameter", empty.Code);
			// A null id gets the same answer as a missing id.
			Assert.Equal(new JArray("id", "room"), empty.Data);
			Assert.Equal("ParameterOutOfRange", unknownRoom.Code);
			Assert.Equal("room", (string)unknownRoom.Data["ParameterName"]);
			// An unknown room is answered with the room names as available values.
			Assert.Equal(new[] { "den", "kitchen" }, unknownRoom.Data["AvailableValues"].Select(x => (string)x).OrderBy(x => x));
			Assert.Equal("ParameterOutOfRange", unknownId.Code);
			Assert.Equal("id", (string)unknownId.Data["ParameterName"]);
			// For an unknown id, the available values are device names such as "Ceiling", not ids.
			Assert.Contains("Ceiling", unknownId.Data["AvailableValues"].Select(x => (string)x));
		}
	}
}
