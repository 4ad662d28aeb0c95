using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Host;
using Newtonsoft.Json.Linq;
using Relay;
using Xunit;

namespace Tests
{
	/// <summary>Collects the lines written to it, from any thread, and waits for them.</summary>
	public class Lines : TextWriter
	{
		private readonly List<string> _Lines = new List<string>();
		private readonly StringBuilder _Partial = new StringBuilder();

		public override Encoding Encoding { get { return Encoding.UTF8; } }

		/// <summary>
		/// Write(string) and WriteLine() reach this method one character at a time. A line ends at
		/// '\n', and a trailing '\r' is dropped, so "\r\n" and "\n" give the same text.
		/// </summary>
		public override void Write(char value)
		{
			lock (_Lines)
			{
				if (value == '\n')
					Add(_Partial.ToString().TrimEnd('\r'));
				else
					_Partial.Append(value);
			}
		}

		public override void WriteLine(string value)
		{
			lock (_Lines)
				Add(_Partial + value);
		}

		private void Add(string line)
		{
			_Partial.Clear();
			_Lines.Add(line);
			// Wakes every waiting WaitFor. Each one scans again for its own match.
			Monitor.PulseAll(_Lines);
		}

		public int Count { get { lock (_Lines) return _Lines.Count; } }

		public string[] Since(int mark) { lock (_Lines) return _Lines.Skip(mark).ToArray(); }

		/// <summary>The first line from mark on that matches, waiting for it up to timeoutMs; null if none came.</summary>
		public string WaitFor(int mark, Func<string, bool> match, int timeoutMs = 10000)
		{
			var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
			lock (_Lines)
			{
				while (true)
				{
					// Scans from mark again on every wake. Lines before mark never match, and mark
					// 0 matches any line.
					var line = _Lines.Skip(mark).FirstOrDefault(match);
					var left = end - DateTime.UtcNow;
					if (line != null || left <= TimeSpan.Zero)
						return line;
					// Wait releases the lock while blocked, so writers on other threads can add
					// lines.
					Monitor.Wait(_Lines, left);
				}
			}
		}
	}

	/// <summary>A SIMPL program loaded by the host example, with the output changes it printed.</summary>
	public class SimplProgram
	{
		public readonly Lines Outputs = new Lines();
		public readonly Lines Skipped = new Lines();
		private readonly ModuleHost _Host;

		public SimplProgram() { _Host = new ModuleHost(Outputs.WriteLine, Skipped.WriteLine); }

		public void Apply(params string[] lines)
		{
			foreach (var line in lines)
				_Host.Apply(line);
		}

		/// <summary>The last value printed for an output such as "cm CONNECTED", or null.</summary>
		public string Value(string output)
		{
			// Outputs keep every change, so the last line is the current value. "cm CONNECTED = 1"
			// gives "1", with Substring skipping the " = ".
			var line = Outputs.Since(0).LastOrDefault(x => x.StartsWith(output + " = "));
			return line == null ? null : line.Substring(output.Length + 3);
		}

		public bool WaitFor(string outputLine, int mark = 0, int timeoutMs = 10000)
		{
			return Outputs.WaitFor(mark, x => x == outputLine, timeoutMs) != null;
		}
	}

	public class Answer
	{
		public string Code;
		public JToken Data;
	}

	/// <summary>One processor (its file system and the library's static parts) and one relay, shared by all tests.</summary>
	public class Processor : IDisposable
	{
		public const string Code = "24680";
		/// <summary>
		/// A fresh directory for each run, so files from an earlier run are never read.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "remote-service-tests-" + Guid.NewGuid().ToString("N"));
		public readonly Lines RelayLines = new Lines();
		public readonly Lines Console = new Lines();
		public readonly Lines ErrorLog = new Lines();
		public readonly RelayServer Relay;
		private SimplProgram _Rooms;

		/// <summary>The SIMPL program whose connection manager module was loaded last.</summary>
		public SimplProgram Cm;

		public Processor()
		{
			Environment.SetEnvironmentVariable("CRESTRON_FS_ROOT", Root);
			Relay = new RelayServer(0, Code, RelayLines);
			Relay.Start();
			// The relay listens on port 0, so the system picks the port. It is only known after
			// Start, which is why the variable is set here.
			Environment.SetEnvironmentVariable("REMOTE_SERVICE_RELAY", "ws://127.0.0.1:" + Relay.Port);
			// Redirects the process-wide console, so Console and ErrorLog collect the output of
			// every test in the collection.
			System.Console.SetOut(Console);
			System.Console.SetError(ErrorLog);
		}

		public string AppData(string file) { return Path.Combine(Root, "NVRAM", "User", "AlexaAppData", file); }

		/// <summary>Loads a new SIMPL program with the connection manager module and pushes INITIALIZE.</summary>
		public SimplProgram Boot()
		{
			Cm = new SimplProgram();
			Cm.Apply("cm INITIALIZE 1");
			return Cm;
		}

		/// <summary>A connection manager module in a started session, registering the processor when it is not.</summary>
		public SimplProgram Session()
		{
			// The program loaded last is reused only while its last printed state is an
			// established session and the connection manager is connected. Otherwise a new program
			// is booted.
			if (Cm != null && Cm.Value("cm SESSIONESTABLISHED") == "1" && MiriVia.Connection_Manager.ConnectionManager.Connected)
				return Cm;
			// Checked before Boot, so a program with a stored registration is not sent a code
			// again.
			var registered = File.Exists(AppData("Registration.dat"));
			Boot();
			if (!registered)
				Cm.Apply("cm REGISTRATIONCODE " + Code);
			Assert.True(Cm.WaitFor("cm SESSIONESTABLISHED = 1"), "no session");
			return Cm;
		}

		/// <summary>The SIMPL program with the sample room "kitchen" and a second room "den", initialized.</summary>
		public SimplProgram Rooms
		{
			get
			{
				// Built once and kept for all tests that share this Processor.
				if (_Rooms != null)
					return _Rooms;
				var directory = AppContext.BaseDirectory;
				while (!File.Exists(Path.Combine(directory, "example", "kitchen.txt")))
					directory = Path.GetDirectoryName(directory);
				_Rooms = new SimplProgram();
				_Rooms.Apply(File.ReadAllLines(Path.Combine(directory, "example", "kitchen.txt")));
				_Rooms.Apply("kitchen SHADESCENENAME[1] Privacy", "kitchen INITIALIZE 1");
				_Rooms.Apply("den ROOMNAME Den", "den LIGHTDEVICENAME[1] Lamp", "den LIGHTDEVICESUPPORTSONOFF[1] 1", "den INITIALIZE 1");
				return _Rooms;
			}
		}

		/// <summary>Sends a request from the relay and waits for the processor's answer.</summary>
		public Answer Request(string action, string parameters)
		{
			Session();
			var transaction = Relay.Send(action, JObject.Parse(parameters));
			var prefix = action + " #" + transaction + " -> ";
			// Transaction numbers rise with each request, so the prefix matches only this
			// request's answer. Send returns 0 with no processor connected, and then the wait ends
			// with no line.
			var line = RelayLines.WaitFor(0, x => x.StartsWith(prefix));
			Assert.True(line != null, "no answer to " + action);
			var rest = line.Substring(prefix.Length);
			var space = rest.IndexOf(' ');
			// The answer line reads "Action #N -> Code {json}": the code runs up to the first
			// space and the JSON follows.
			return new Answer { Code = rest.Substring(0, space), Data = JToken.Parse(rest.Substring(space + 1)) };
		}

		public void Dispose()
		{
			// A file still held open makes Delete throw IOException. That is ignored so that
			// disposal does not fail.
			try { Directory.Delete(Root, true); }
			catch (IOException) { }
		}
	}

	[CollectionDefinition("processor")]
	public class ProcessorCollection : ICollectionFixture<Processor>
	{
	}
}
