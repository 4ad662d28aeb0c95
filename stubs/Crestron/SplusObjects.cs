// Stand-in for the Crestron runtime: Crestron.Logos.SplusObjects and Crestron.Logos.SplusLibrary, the SIMPL+ runtime
// that a SIMPL program's modules are compiled against. The host (the SIMPL program) sets inputs and parameters,
// which runs the handlers registered on them, and is told through OutputChanged when an output changes.
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
	public enum CrestronStringEncoding
	{
		eEncodingASCII = 1
	}

	public delegate object InputChangeHandler(object eventInfo);

	public class InputChangeHandlerWrapper
	{
		private readonly InputChangeHandler _Handler;

		public InputChangeHandlerWrapper(InputChangeHandler handler, bool isArrayHandler) { _Handler = handler; }

		internal void Invoke(SignalEventArgs args) { _Handler(args); }
	}

	public class HandlerList
	{
		private readonly List<InputChangeHandlerWrapper> _Handlers = new List<InputChangeHandlerWrapper>();

		public void Add(InputChangeHandlerWrapper handler) { _Handlers.Add(handler); }

		/// <summary>
		/// Handlers run one after another on the thread that set the value, and all of them have
		/// finished by the time the setter returns; the SIMPL+ runtime instead runs each event
		/// handler on its own thread.
		/// </summary>
		internal void Run(Signal signal)
		{
			foreach (var handler in _Handlers.ToArray())
				handler.Invoke(new SignalEventArgs(signal));
		}
	}

	public class SignalEventArgs : EventArgs
	{
		internal SignalEventArgs(Signal signal) { Signal = signal; }

		public Signal Signal { get; private set; }
	}

	/// <summary>A signal or parameter of a module; members of an array know their 1-based index.</summary>
	public abstract class Signal
	{
		protected Signal(uint number, uint arrayBase, bool isArrayMember, SplusObject owner)
		{
			ArrayIndex = isArrayMember ? (int)(number - arrayBase + 1) : 0;
			Owner = owner;
		}

		public int ArrayIndex { get; private set; }

		protected SplusObject Owner { get; private set; }
	}

	public class DigitalInput : Signal
	{
		private ushort _Value;

		public DigitalInput(uint number, SplusObject owner) : base(number, 0, false, owner) { }

		public DigitalInput(uint number, uint arrayBase, SplusObject owner) : base(number, arrayBase, true, owner) { }

		public HandlerList OnDigitalPush = new HandlerList();
		public HandlerList OnDigitalRelease = new HandlerList();
		public HandlerList OnDigitalChange = new HandlerList();

		/// <summary>Setting it runs push on 0 to 1, release on 1 to 0, then change.</summary>
		public ushort Value
		{
			get { return _Value; }
			set
			{
				var state = (ushort)(value != 0 ? 1 : 0);
				if (state == _Value)
					return;
				_Value = state;
				(state == 1 ? OnDigitalPush : OnDigitalRelease).Run(this);
				OnDigitalChange.Run(this);
			}
		}
	}

	public class AnalogInput : Signal
	{
		private ushort _Value;

		public AnalogInput(uint number, SplusObject owner) : base(number, 0, false, owner) { }

		public AnalogInput(uint number, uint arrayBase, SplusObject owner) : base(number, arrayBase, true, owner) { }

		public HandlerList OnAnalogChange = new HandlerList();

		public ushort UshortValue
		{
			get { return _Value; }
			set
			{
				_Value = value;
				OnAnalogChange.Run(this);
			}
		}
	}

	public class StringInput : Signal
	{
		private readonly int _MaxLength;
		private string _Value = "";

		public StringInput(uint number, int maxLength, SplusObject owner) : base(number, 0, false, owner) { _MaxLength = maxLength; }

		public StringInput(uint number, uint arrayBase, int maxLength, SplusObject owner) : base(number, arrayBase, true, owner) { _MaxLength = maxLength; }

		public HandlerList OnSerialChange = new HandlerList();

		public string Value
		{
			get { return _Value; }
			set
			{
				_Value = value.Length > _MaxLength ? value.Substring(0, _MaxLength) : value;
				OnSerialChange.Run(this);
			}
		}

		public override string ToString() { return _Value; }
	}

	public class DigitalOutput : Signal
	{
		private ushort _Value;

		public DigitalOutput(uint number, SplusObject owner) : base(number, 0, false, owner) { }

		public ushort Value
		{
			get { return _Value; }
			set
			{
				if (value == _Value)
					return;
				_Value = value;
				Owner.ReportOutput(this, value.ToString());
			}
		}
	}

	public class AnalogOutput : Signal
	{
		private ushort _Value;

		public AnalogOutput(uint number, SplusObject owner) : base(number, 0, false, owner) { }

		public ushort Value
		{
			get { return _Value; }
			set
			{
				_Value = value;
				Owner.ReportOutput(this, value.ToString());
			}
		}
	}

	public class StringOutput : Signal
	{
		public StringOutput(uint number, SplusObject owner) : base(number, 0, false, owner) { }

		public void UpdateValue(string value) { Owner.ReportOutput(this, value); }
	}

	public class StringParameter : Signal
	{
		public StringParameter(uint number, SplusObject owner) : base(number, 0, false, owner) { Value = ""; }

		public StringParameter(uint number, uint arrayBase, SplusObject owner) : base(number, arrayBase, true, owner) { Value = ""; }

		public string Value { get; set; }

		public override string ToString() { return Value; }
	}

	public class UShortParameter : Signal
	{
		public UShortParameter(uint number, SplusObject owner) : base(number, 0, false, owner) { }

		public UShortParameter(uint number, uint arrayBase, SplusObject owner) : base(number, arrayBase, true, owner) { }

		public ushort Value { get; set; }
	}

	/// <summary>An array of signals, indexed from 1.</summary>
	public class InOutArray<T>
	{
		private readonly T[] _Items;

		public InOutArray(int size, SplusObject owner) { _Items = new T[size]; }

		public int Count { get { return _Items.Length; } }

		public T this[uint index]
		{
			get { return _Items[index - 1]; }
			set { _Items[index - 1] = value; }
		}
	}

	public class CrestronString
	{
		private readonly string _Value;

		private CrestronString(string value) { _Value = value ?? ""; }

		public static explicit operator CrestronString(StringParameter parameter) { return new CrestronString(parameter.ToString()); }

		public static explicit operator CrestronString(StringInput input) { return new CrestronString(input.ToString()); }

		public static bool operator ==(CrestronString left, string right) { return left._Value == right; }

		public static bool operator !=(CrestronString left, string right) { return left._Value != right; }

		public override bool Equals(object obj) { return obj is CrestronString && ((CrestronString)obj)._Value == _Value; }

		public override int GetHashCode() { return _Value.GetHashCode(); }

		public override string ToString() { return _Value; }
	}

	public class SplusExecutionContext
	{
		public int SourceCodeLine;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class SplusStructAttribute : Attribute
	{
		public SplusStructAttribute(int size, bool isNvram, bool isPacked) { }
	}

	public class SplusStructureBase
	{
		public SplusStructureBase(SplusObject caller) { }

		/// <summary>Nothing to populate: the modules here declare no NVRAM variables.</summary>
		public void PopulateCustomAttributeList(bool isNvram) { }
	}

	public class SocketInfo
	{
		public SocketInfo(int numberOfSockets, SplusObject caller) { }

		public string ResolveHostName(string hostName)
		{
			var addresses = System.Net.Dns.GetHostAddresses(hostName);
			return addresses.Length > 0 ? addresses[0].ToString() : "";
		}
	}

	/// <summary>The base of a compiled SIMPL+ module, as the SIMPL program loads it.</summary>
	public abstract class SplusObject
	{
		protected SplusObject(string instanceName, string referenceID, CrestronStringEncoding encodingType)
		{
			InstanceName = instanceName;
		}

		public string InstanceName { get; private set; }

		/// <summary>Tells the host each output change: the output and its new value as text.</summary>
		public event Action<Signal, string> OutputChanged;

		internal void ReportOutput(Signal output, string value)
		{
			var handler = OutputChanged;
			if (handler != null)
				handler(output, value);
		}

		protected Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
		protected Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
		protected Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
		protected Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
		protected Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
		protected Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
		protected Dictionary<uint, Signal> m_ParameterList = new Dictionary<uint, Signal>();
		protected SplusStructureBase NVRAM;

		public virtual void LogosSplusInitialize() { }

		public virtual void LogosSimplSharpInitialize() { }

		public virtual object FunctionMain(object __obj__) { return __obj__; }

		protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args) { return new SplusExecutionContext(); }

		protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode() { return new SplusExecutionContext(); }

		protected SplusExecutionContext SplusFunctionMainStartCode() { return new SplusExecutionContext(); }

		protected void ObjectCatchHandler(Exception e) { ErrorLog.Exception("S+ module " + InstanceName + " caught an exception", e); }

		protected void ObjectFinallyHandler(object eventInfo) { }

		protected void ObjectFinallyHandler() { }
	}
}

namespace Crestron.Logos.SplusLibrary
{
	using Crestron.Logos.SplusObjects;

	/// <summary>
	/// Only three SIMPL+ library functions are provided here, while the real Functions class holds
	/// the whole SIMPL+ function library.
	/// </summary>
	public static class Functions
	{
		public static bool TestForTrue(int value) { return value != 0; }

		public static int BoolToInt(bool value) { return value ? 1 : 0; }

		/// <summary>The 1-based index, within its array, of the input that changed.</summary>
		public static int GetLastModifiedArrayIndex(SignalEventArgs args) { return args.Signal.ArrayIndex; }
	}
}
