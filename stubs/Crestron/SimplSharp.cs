// Stand-in for the Crestron runtime: Crestron.SimplSharp, the processor's SIMPL# base library.
// Only the members this project calls; the work is handed on to .NET.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;

namespace Crestron.SimplSharp
{
	/// <summary>A lock that one thread may enter again; Leave does nothing when the lock is not held.</summary>
	public class CCriticalSection
	{
		private readonly object _Lock = new object();

		public void Enter() { Monitor.Enter(_Lock); }

		public bool TryEnter() { return Monitor.TryEnter(_Lock); }

		public void Leave()
		{
			if (Monitor.IsEntered(_Lock))
				Monitor.Exit(_Lock);
		}
	}

	public delegate void CTimerCallbackFunction(object userSpecific);

	/// <summary>A one-shot timer: a due time of -1 leaves it stopped.</summary>
	public class CTimer : IDisposable
	{
		private readonly Timer _Timer;

		public CTimer(CTimerCallbackFunction callbackFunction, long dueTime) : this(callbackFunction, null, dueTime) { }

		public CTimer(CTimerCallbackFunction callbackFunction, object userObject, long dueTime)
		{
			_Timer = new Timer(state =>
			{
				try { callbackFunction(state); }
				catch (Exception e) { ErrorLog.Exception("CTimer callback threw", e); }
			}, userObject, Timeout.Infinite, Timeout.Infinite);
			Reset(dueTime);
		}

		public void Reset(long dueTime) { _Timer.Change(dueTime < 0 ? Timeout.Infinite : dueTime, Timeout.Infinite); }

		public void Stop() { _Timer.Change(Timeout.Infinite, Timeout.Infinite); }

		public void Dispose() { _Timer.Dispose(); }
	}

	/// <summary>The processor's error log, written to standard error.</summary>
	public static class ErrorLog
	{
		public static void Notice(string message, params object[] args) { Write("Notice", message, args); }

		public static void Error(string message, params object[] args) { Write("Error", message, args); }

		public static void Exception(string message, Exception ex) { Write("Error", message + " " + ex, null); }

		private static void Write(string level, string message, object[] args)
		{
			Console.Error.WriteLine(level + ": " + Format(message, args));
		}

		internal static string Format(string message, object[] args)
		{
			return args == null || args.Length == 0 ? message : string.Format(message, args);
		}
	}

	/// <summary>The processor's console, written to standard output.</summary>
	public static class CrestronConsole
	{
		public static void PrintLine(string message, params object[] args) { Console.Out.WriteLine(ErrorLog.Format(message, args)); }
	}

	public delegate string ResolveHostNameFunction(string hostName);

	public static class InitialParametersClass
	{
		public static string FirmwareVersion = "2.8000.00000";

		public static ResolveHostNameFunction ResolveHostName;
	}

	public static class CrestronEthernetHelper
	{
		public enum ETHERNET_PARAMETER_TO_GET
		{
			GET_MAC_ADDRESS,
			UNIQUE_IDENTIFIER
		}

		/// <summary>The MAC of this machine's first interface that is up and not loopback, or a stable id of this machine.</summary>
		public static string GetEthernetParameter(ETHERNET_PARAMETER_TO_GET parameter, short ethernetAdapter)
		{
			if (parameter == ETHERNET_PARAMETER_TO_GET.UNIQUE_IDENTIFIER)
				return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Dns.GetHostName();

			var adapter = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(x =>
				x.OperationalStatus == OperationalStatus.Up && x.NetworkInterfaceType != NetworkInterfaceType.Loopback);
			if (adapter == null)
				return "";
			return string.Join(":", adapter.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("x2")));
		}
	}

	public class SimplSharpString
	{
		private readonly string _Value;

		public SimplSharpString(string value) { _Value = value ?? ""; }

		public static implicit operator SimplSharpString(string value) { return new SimplSharpString(value); }

		public override string ToString() { return _Value; }
	}

	public class CEvent
	{
		private readonly EventWaitHandle _Event = new EventWaitHandle(false, EventResetMode.AutoReset);

		public void Close() { _Event.Close(); }

		public bool Reset() { return _Event.Reset(); }

		public bool Set() { return _Event.Set(); }

		public bool Wait(int timeOutInMs) { return _Event.WaitOne(timeOutInMs); }
	}

	public class CMutex
	{
		private readonly Mutex _Mutex = new Mutex();

		public void Close() { _Mutex.Close(); }

		public void ReleaseMutex() { _Mutex.ReleaseMutex(); }

		public bool WaitForMutex() { return _Mutex.WaitOne(); }
	}
}
