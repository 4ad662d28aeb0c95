/*
 * Runs the connection manager module against the relay server held by the shared Processor
 * fixture, and checks the module's registration, session, heartbeat, logging and framing. Each
 * test boots a new module with _P.Boot or reuses a live one through _P.Session, then drives it
 * with SIMPL inputs or relay requests. It then checks the printed outputs, the relay transcript in
 * RelayLines, the console and error text, and the files under AppData. Readings start from a mark
 * taken beforehand, because all of these collections only grow. Registration files, the relay's
 * ProtocolVersion and the logging switch carry over from test to test, so tests that change the
 * version put it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Crestron.SimplSharp;
using MiriVia.Connection_Manager;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Every class in this xUnit collection receives the same Processor instance, and the
	/// collection's tests do not run in parallel, which the shared relay and files depend on.
	/// </summary>
	[Collection("processor")]
	public class ConnectionManagerTests
	{
		private readonly Processor _P;

		public ConnectionManagerTests(Processor processor) { _P = processor; }

		/// <summary>
		/// Processor.Session checks for Registration.dat, so deleting it makes the next Session or
		/// Boot start unregistered.
		/// </summary>
		private void ForgetRegistration()
		{
			File.Delete(_P.AppData("Registration.dat"));
			File.Delete(_P.AppData("Settings.dat"));
		}

		/// <summary>
		/// Logging writes to two alternating files, so a search has to cover both, and a file that
		/// has not been created counts as empty.
		/// </summary>
		private string Logs()
		{
			return string.Concat(new[] { "LogA.dat", "LogB.dat" }.Select(x => File.Exists(_P.AppData(x)) ? File.ReadAllText(_P.AppData(x)) : ""));
		}

		[Fact]
		public void Initialize_GivesInitializedAndThisMachinesMacAsTheRegistrationId()
		{
			// Takes the first adapter that is up and is not loopback. The MAC is written as
			// lowercase hex pairs joined by colons, so bytes 0A 1B become "0a:1b".
			var adapter = NetworkInterface.GetAllNetworkInterfaces().First(x => x.OperationalStatus == OperationalStatus.Up && x.NetworkInterfaceType != NetworkInterfaceType.Loopback);
			var mac = string.Join(":", adapter.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("x2")));

			// A standalone program is used so that _P.Cm, which Boot replaces, is left as it was.
			var program = new SimplProgram();
			program.Apply("cm INITIALIZE 1");

			Assert.Equal("1", program.Value("cm INITIALIZED"));
			Assert.Equal(mac, program.Value("cm REGISTRATIONID"));
		}

		[Fact]
		public void Initialize_WithARegistrationStoredBefore_StartsTheSessionAtOnce()
		{
			// Session stores a registration if none exists yet. The mark then limits the checks to
			// lines sent after the new boot.
			_P.Session();
			var mark = _P.RelayLines.Count;

			// Because Registration.dat exists, the expected transcript goes straight to
			// CreateSession with no Register line.
			var program = _P.Boot();

			Assert.True(program.WaitFor("cm SESSIONESTABLISHED = 1"));
			Assert.Equal("1", program.Value("cm REGISTERED"));
			Assert.Equal("1", program.Value("cm CONNECTED"));
			var sent = _P.RelayLines.Since(mark);
			Assert.DoesNotContain(sent, x => x.StartsWith("Register #"));
			Assert.Contains(sent, x => x.StartsWith("CreateSession #") && x.EndsWith("=> Success"));

			var errors = _P.ErrorLog.Count;
			mark = _P.RelayLines.Count;
			// With the relay reporting "1.0.beta", CreateSession is expected to fail, and no
			// StartSession is expected to follow. The finally block restores "1.0" because later
			// tests share the relay.
			_P.Relay.ProtocolVersion = "1.0.beta";
			try
			{
				_P.Boot();
				Assert.NotNull(_P.ErrorLog.WaitFor(errors, x => x.Contains("Create Session failed, Exception Occurred during processing")));
				// Lines.WaitFor returns null once the 1000 ms timeout passes with no matching
				// line, so this asserts that StartSession never came.
				Assert.Null(_P.RelayLines.WaitFor(mark, x => x.StartsWith("StartSession #"), 1000));
			}
			finally
			{
				_P.Relay.ProtocolVersion = "1.0";
			}
		}

		[Fact]
		public void Register_WithTheRelaysCode_StoresTheRegistrationAndStartsASignedSession()
		{
			// Starts unregistered so that the REGISTRATIONCODE input below takes the Register
			// path.
			ForgetRegistration();
			var program = _P.Boot();
			var mark = _P.RelayLines.Count;

			program.Apply("cm REGISTRATIONCODE " + Processor.Code);

			Assert.True(program.WaitFor("cm SESSIONESTABLISHED = 1"));
			Assert.Equal("1", program.Value("cm REGISTERED"));
			// The stored registration is just the code text.
			Assert.Equal(Processor.Code, File.ReadAllText(_P.AppData("Registration.dat")));
			Assert.True(File.Exists(_P.AppData("Settings.dat")));
			// SkipWhile drops everything before the Register line, so sent[0] is that line and
			// must have been answered Success.
			var sent = _P.RelayLines.Since(mark).SkipWhile(x => !x.StartsWith("Register #")).ToArray();
			Assert.EndsWith("=> Success", sent[0]);
			var start = sent.First(x => x.StartsWith("StartSession #") && x.EndsWith("=> Success"));

			// A transcript line reads "StartSession #<transaction> <json> => Success". Split('
			// ')[1] is "#<transaction>", and Substring(1) drops the '#'. The JSON runs from the
			// first '{' up to the last " => ".
			var transaction = start.Split(' ')[1].Substring(1);
			var body = JObject.Parse(start.Substring(start.IndexOf('{'), start.LastIndexOf(" => ") - start.IndexOf('{')));
			// The decoded public key holds a 256-byte modulus followed by the exponent bytes, as
			// the import below splits it.
			var key = Convert.FromBase64String((string)body["publicKey"]);
			// The signed text joins the processor's unique identifier, the transaction, sessionId,
			// name, the base64 publicKey string as sent, and authAlgorithm, in that order. A
			// change to any piece or to the order makes the SHA1 PKCS#1 check fail.
			var signed = CrestronEthernetHelper.GetEthernetParameter(CrestronEthernetHelper.ETHERNET_PARAMETER_TO_GET.UNIQUE_IDENTIFIER, 0)
				+ transaction + body["sessionId"] + body["name"] + body["publicKey"] + body["authAlgorithm"];
			using (var rsa = RSA.Create())
			{
				rsa.ImportParameters(new RSAParameters { Modulus = key.Take(256).ToArray(), Exponent = key.Skip(256).ToArray() });
				Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes(signed), Convert.FromBase64String((string)body["signature"]), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
			}
		}

		[Fact]
		public void Register_WithAWrongCodeOrVersionTheSameCodeAgainOrBeforeInitialize_RegistersNothing()
		{
			// Two modules are used: "registered" is already registered with the code, and "early"
			// never received INITIALIZE.
			var registered = _P.Session();
			var early = new SimplProgram();
			var mark = _P.RelayLines.Count;
			var errors = _P.ErrorLog.Count;

			early.Apply("cm REGISTRATIONCODE " + Processor.Code);
			registered.Apply("cm REGISTRATIONCODE " + Processor.Code);
			// Request waits for its answer, so the checks below run after a full relay round trip.
			_P.Request("GetRoomList", "{}");

			Assert.DoesNotContain(_P.RelayLines.Since(mark), x => x.StartsWith("Register #"));
			Assert.Contains(_P.ErrorLog.Since(errors), x => x.Contains("Registration request received before initialization completed"));
			Assert.Contains(_P.ErrorLog.Since(errors), x => x.Contains("User is already registered with code " + Processor.Code));

			// A fresh unregistered boot is needed so that the wrong code reaches the relay and
			// comes back InvalidCode.
			ForgetRegistration();
			var fresh = _P.Boot();
			fresh.Apply("cm REGISTRATIONCODE 13579");

			Assert.NotNull(_P.ErrorLog.WaitFor(errors, x => x.Contains("Registration failed, Registration Code was invalid")));
			Assert.Contains(_P.RelayLines.Since(mark), x => x.StartsWith("Register #") && x.EndsWith("=> InvalidCode"));
			Assert.NotEqual("1", fresh.Value("cm REGISTERED"));
			// A failed registration must leave no Registration.dat behind.
			Assert.False(File.Exists(_P.AppData("Registration.dat")));

			// The callback leaves the registration in progress until just after it logs the failure.
			try
			{
				// Each pause lets the previous attempt finish before the next code is pushed.
				Thread.Sleep(200);
				_P.Relay.ProtocolVersion = "2.0";
				fresh.Apply("cm REGISTRATIONCODE " + Processor.Code);
				Assert.NotNull(_P.ErrorLog.WaitFor(errors, x => x.Contains("Registration failed, Unsupported protocol version")));
				Thread.Sleep(200);
				_P.Relay.ProtocolVersion = "1.0.beta";
				fresh.Apply("cm REGISTRATIONCODE " + Processor.Code);
				Assert.NotNull(_P.ErrorLog.WaitFor(errors, x => x.Contains("Registration failed, Exception occurred during processing")));
				Thread.Sleep(200);
				// The test expects "0.9" to be accepted for registration, while "2.0" and
				// "1.0.beta" are rejected.
				_P.Relay.ProtocolVersion = "0.9";
				Assert.NotEqual("1", fresh.Value("cm REGISTERED"));
				fresh.Apply("cm REGISTRATIONCODE " + Processor.Code);
				Assert.True(fresh.WaitFor("cm SESSIONESTABLISHED = 1"));
			}
			finally
			{
				_P.Relay.ProtocolVersion = "1.0";
			}
		}

		[Fact]
		public void Heartbeat_AfterTheRelayDropsTheConnection_ReconnectsAndCreatesTheSessionAgain()
		{
			// Starts from a live session. The marks separate the lines and outputs that follow the
			// drop from the earlier ones.
			var program = _P.Session();
			var mark = _P.RelayLines.Count;
			var outputs = program.Outputs.Count;

			_P.Relay.Drop();

			// A mark is passed because the CONNECTED = 1 line printed earlier would otherwise
			// match the later wait at once.
			Assert.True(program.WaitFor("cm CONNECTED = 0", outputs));
			// The wait allows 35 s so that at least one heartbeat interval passes. The relay
			// answers BadSession for the session it dropped.
			var heartbeat = _P.RelayLines.WaitFor(mark, x => x.StartsWith("Heartbeat #"), 35000);
			Assert.NotNull(heartbeat);
			Assert.EndsWith("=> BadSession", heartbeat);
			Assert.True(program.WaitFor("cm CONNECTED = 1", outputs));
			// Modules loaded by earlier tests keep their own keys and heartbeats; this module's own comes within 30 s.
			Assert.NotNull(_P.RelayLines.WaitFor(mark, x => x.StartsWith("StartSession #") && x.EndsWith("=> Success"), 35000));
			// Polls Value, the latest printed value, for up to 10 s. WaitFor without a mark would
			// match the SESSIONESTABLISHED = 1 line printed before the drop.
			var end = DateTime.UtcNow.AddSeconds(10);
			while (program.Value("cm SESSIONESTABLISHED") != "1" && DateTime.UtcNow < end)
				Thread.Sleep(100);
			Assert.Equal("1", program.Value("cm SESSIONESTABLISHED"));
		}

		[Fact]
		public void Logging_WritesEachRequestAndItsResponseUntilDisabled()
		{
			var program = _P.Session();
			// Random ids keep this run's text apart from log content written by earlier tests into
			// the same files.
			var logged = Guid.NewGuid().ToString("N");
			var notLogged = Guid.NewGuid().ToString("N");

			// Applying 0 then 1 gives the rising edge that switches logging on. DISABLELOGGING
			// works the same way below.
			program.Apply("cm ENABLELOGGING 0", "cm ENABLELOGGING 1");
			_P.Request("GetDeviceList", "{\"room\":\"" + logged + "\"}");
			program.Apply("cm DISABLELOGGING 0", "cm DISABLELOGGING 1");
			_P.Request("GetDeviceList", "{\"room\":\"" + notLogged + "\"}");

			var log = Logs();
			Assert.Contains("Action: GetDeviceList, Parameters: room:" + logged, log);
			Assert.Contains("Sending response: {\"Type\":\"response\",\"Data\":{\"Action\":\"GetDeviceList\"", log);
			// The request sent after logging was disabled must appear in neither file.
			Assert.DoesNotContain(notLogged, log);
		}

		[Fact]
		public void Logging_PastOneHundredKilobytes_GoesOnInTheOtherFile()
		{
			var program = _P.Session();
			var id = Guid.NewGuid().ToString("N");
			// The directory may not exist yet when no earlier test has logged.
			Directory.CreateDirectory(Path.GetDirectoryName(_P.AppData("LogA.dat")));
			// Both files start just over the 100000-character limit (100001 characters each).
			File.WriteAllText(_P.AppData("LogA.dat"), new string('a', 100001));
			File.WriteAllText(_P.AppData("LogB.dat"), new string('b', 100001));

			program.Apply("cm ENABLELOGGING 0", "cm ENABLELOGGING 1");
			_P.Request("GetDeviceList", "{\"room\":\"" + id + "\"}");
			program.Apply("cm DISABLELOGGING 0", "cm DISABLELOGGING 1");

			var files = new[] { File.ReadAllText(_P.AppData("LogA.dat")), File.ReadAllText(_P.AppData("LogB.dat")) };
			// After one logged request, exactly one file must be small and hold the new id, and
			// exactly one must still be over the limit.
			Assert.Single(files, x => x.Length < 2000 && x.Contains(id));
			Assert.Single(files, x => x.Length > 100000);
		}

		[Fact]
		public void DeveloperSettings_ReadWhenTheSessionManagerIsCreated_TurnOnPrintsLoggingAndTheUrl()
		{
			// Logging is switched off first, so the id can only reach the log files through the
			// developer settings.
			_P.Session().Apply("cm DISABLELOGGING 0", "cm DISABLELOGGING 1");
			var id = Guid.NewGuid().ToString("N");
			var console = _P.Console.Count;
			// Dev.dat is read while the session manager is created during Boot. It is deleted in
			// finally so that later boots do not pick it up.
			File.WriteAllText(_P.AppData("Dev.dat"), "{\"ConnectionURL\":0,\"EnableConsolePrints\":true,\"EnableLogging\":true}");
			try
			{
				Assert.True(_P.Boot().WaitFor("cm SESSIONESTABLISHED = 1"));
			}
			finally
			{
				File.Delete(_P.AppData("Dev.dat"));
			}
			_P.Request("GetDeviceList", "{\"room\":\"" + id + "\"}");

			var printed = _P.Console.Since(console);
			Assert.Contains("Enabling Alexa Console print statements ...", printed);
			Assert.Contains("Enabling Alexa logging ...", printed);
			Assert.Contains("Enabling Alexa Developer URL ...", printed);
			// Console prints show both the received request and the sent response.
			Assert.Contains(printed, x => x.Contains("Received Request") && x.Contains(id));
			Assert.Contains(printed, x => x.Contains("Sending Message: {\"Type\":\"response\",\"Data\":{\"Action\":\"GetDeviceList\""));
			Assert.Contains(id, Logs());
		}

		[Fact]
		public void SessionManager_ForSimplSharpCallers_SendsConnectionCheckAndEndSessionAndRaisesItsEvents()
		{
			// Session ensures a stored registration and a live relay. A separate SessionManager is
			// then driven directly, and its events are recorded as text lines.
			_P.Session();
			var events = new Lines();
			var manager = new SessionManager();
			manager.RegisterStateChanged += x => events.WriteLine("Registered " + x);
			manager.SessionStateChanged += x => events.WriteLine("Session " + x);
			manager.IDChanged += x => events.WriteLine("ID " + x);
			manager.ConnectionStateChanged += x => events.WriteLine("Connected " + x);
			var mark = _P.RelayLines.Count;

			manager.Initialize();
			// Event lines are searched from 0, because the recorder holds only this manager's
			// events.
			Assert.NotNull(events.WaitFor(0, x => x == "Session True"));
			_P.Relay.Drop();
			Assert.NotNull(events.WaitFor(0, x => x == "Connected False"));
			// Both calls come after the drop, and the relay is expected to answer each of them
			// Success.
			manager.SendConnectionCheck();
			manager.SendEndSession();

			Assert.NotNull(_P.RelayLines.WaitFor(mark, x => x.StartsWith("ConnectionCheck #") && x.EndsWith("=> Success")));
			Assert.NotNull(_P.RelayLines.WaitFor(mark, x => x.StartsWith("EndSession #") && x.EndsWith("=> Success")));
			Assert.Contains("Registered True", events.Since(0));
			Assert.Contains("ID " + manager.ID, events.Since(0));
			Assert.Contains("Connected True", events.Since(0));
		}

		[Fact]
		public void Framing_ARequestOfMoreThan255Characters_IsReadBackAndAnswered()
		{
			// An id of 400 characters makes the message longer than 255 characters. The
			// ParameterOutOfRange answer for room "nowhere" shows that the whole request was read
			// and handled.
			var answer = _P.Request("DeviceOn", "{\"id\":\"" + new string('x', 400) + "\",\"room\":\"nowhere\"}");

			Assert.Equal("ParameterOutOfRange", answer.Code);
			Assert.Equal("room", (string)answer.Data["ParameterName"]);
		}
	}
}
