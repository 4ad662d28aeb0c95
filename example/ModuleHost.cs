// The SIMPL program's part: loads the connection manager module (instance "cm") and a room module for every other
// instance name, runs the load sequence of shared/PROJECT.md for each, and sets their inputs and parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Crestron.Logos.SplusObjects;
using CrestronModule_REMOTE_SERVICE_CONNECTION_MANAGER_V1_0_1;
using CrestronModule_REMOTE_SERVICE_ROOM_V1_2_1;

namespace Host
{
	public class ModuleHost
	{
		private class Instance
		{
			internal SplusObject Module;
			internal bool Started;
			internal readonly Dictionary<Signal, string> OutputNames = new Dictionary<Signal, string>();
		}

		private const BindingFlags _Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>
		/// Group 1 is the instance name, group 2 the signal name, group 3 an optional bracketed
		/// index and group 4 the value after a single whitespace. For example, "cm ROOM_ID[2] 5"
		/// gives cm, ROOM_ID, 2 and 5.
		/// </summary>
		private static readonly Regex _Line = new Regex(@"^(\S+)\s+([A-Z0-9_]+)(?:\[(\d+)\])?(?:\s(.*))?$");
		private readonly Dictionary<string, Instance> _Instances = new Dictionary<string, Instance>();
		private readonly Action<string> _Print;
		private readonly Action<string> _Report;

		/// <param name="print">Gets each output change, as "instance SIGNAL[n] = value".</param>
		/// <param name="report">Gets each line that was skipped, with the reason.</param>
		public ModuleHost(Action<string> print, Action<string> report)
		{
			_Print = print;
			_Report = report;
		}

		/// <summary>Applies one line: "instance SIGNAL value" or "instance SIGNAL[n] value".</summary>
		public void Apply(string line)
		{
			// Blank lines and lines that begin with '#' are ignored.
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return;
			var match = _Line.Match(line);
			if (!match.Success)
			{
				_Report(line + ": not a line of the form <instance> <SIGNAL>[<n>] <value>");
				return;
			}
			// The module is created on the first mention of its name, even if the rest of the line
			// is then rejected.
			var instance = Get(match.Groups[1].Value);
			var field = instance.Module.GetType().GetField(match.Groups[2].Value, _Fields);
			object signal = field == null ? null : field.GetValue(instance.Module);
			// Member gives null for an index of 0 or past Count, so an index out of range is
			// reported as "no such signal".
			if (signal != null && match.Groups[3].Success)
				signal = Member(signal, uint.Parse(match.Groups[3].Value));
			if (!(signal is Signal))
			{
				_Report(line + ": " + instance.Module.InstanceName + " has no such signal");
				return;
			}
			var value = match.Groups[4].Value;
			ushort number;
			// A digital input reuses this parse, so "1" becomes 1.
			var isNumber = ushort.TryParse(value, out number);
			// Parameter lines never call Start, so they take effect before FunctionMain only if
			// they come ahead of the instance's first input line.
			if (signal is StringParameter)
				((StringParameter)signal).Value = value;
			else if (signal is UShortParameter && isNumber)
				((UShortParameter)signal).Value = number;
			else if (signal is DigitalInput && (value == "0" || value == "1"))
				Start(instance, () => ((DigitalInput)signal).Value = number);
			else if (signal is AnalogInput && isNumber)
				Start(instance, () => ((AnalogInput)signal).UshortValue = number);
			else if (signal is StringInput)
				Start(instance, () => ((StringInput)signal).Value = value);
			else
				_Report(line + ": bad value, or not an input or parameter");
		}

		/// <summary>
		/// The instance "cm" gets the connection manager class and every other name gets the room
		/// class. Output names are gathered once here, after LogosSplusInitialize has run.
		/// </summary>
		private Instance Get(string name)
		{
			Instance instance;
			if (_Instances.TryGetValue(name, out instance))
				return instance;
			instance = new Instance();
			if (name == "cm")
				instance.Module = new CrestronModuleClass_REMOTE_SERVICE_CONNECTION_MANAGER_V1_0_1(name, name, CrestronStringEncoding.eEncodingASCII);
			else
				instance.Module = new CrestronModuleClass_REMOTE_SERVICE_ROOM_V1_2_1(name, name, CrestronStringEncoding.eEncodingASCII);
			instance.Module.LogosSplusInitialize();
			foreach (var field in instance.Module.GetType().GetFields(_Fields))
			{
				var value = field.GetValue(instance.Module);
				if (value is DigitalOutput || value is AnalogOutput || value is StringOutput)
					instance.OutputNames[(Signal)value] = field.Name;
				else if (value != null && field.FieldType.IsGenericType && field.FieldType.GetGenericArguments()[0].Name.EndsWith("Output"))
					for (uint i = 1; Member(value, i) != null; i++)
						instance.OutputNames[(Signal)Member(value, i)] = field.Name + "[" + i + "]";
			}
			// The handler finds the signal's name through OutputNames, giving a line such as
			// "room1 STATUS = value".
			instance.Module.OutputChanged += (output, value) => _Print(name + " " + instance.OutputNames[output] + " = " + value);
			_Instances[name] = instance;
			return instance;
		}

		/// <summary>
		/// This reads the Count and Item properties through reflection, with 1-based indices. With
		/// Count 3, index 3 returns Item[3] and index 4 returns null. An object with no Count also
		/// gives null.
		/// </summary>
		private static object Member(object array, uint index)
		{
			var count = array.GetType().GetProperty("Count");
			if (count == null || index < 1 || index > (int)count.GetValue(array))
				return null;
			return array.GetType().GetProperty("Item").GetValue(array, new object[] { index });
		}

		/// <summary>The parameters are set: creates the SIMPL# object and binds the delegates before the first input.</summary>
		private static void Start(Instance instance, Action setInput)
		{
			// Started makes the SIMPL# initialization and FunctionMain run once per instance, in
			// that order, before the first input is set.
			if (!instance.Started)
			{
				instance.Started = true;
				instance.Module.LogosSimplSharpInitialize();
				instance.Module.FunctionMain(null);
			}
			setInput();
		}
	}
}
