// Stand-in for the voice relay cloud (a server that commands the processor): a websocket server on 127.0.0.1
// that speaks the wire format of shared/PROJECT.md and answers the processor's session requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MiriVia.MessageManagement;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Relay
{
	public class RelayServer
	{
		private class Connection
		{
			internal WebSocket Socket;
			internal readonly object SendLock = new object();
			internal readonly HashSet<string> CreatedSessions = new HashSet<string>();
			internal string StartedSession;
		}

		private readonly TcpListener _Listener;
		private readonly string _RegistrationCode;
		private readonly TextWriter _Output;
		private readonly Dictionary<string, string> _RegisteredKeys = new Dictionary<string, string>();
		private Connection _Current;
		private long _TransactionNumber;

		/// <summary>The protocol version the relay answers a registration and a new session with.</summary>
		public string ProtocolVersion = "1.0";

		public RelayServer(int port, string registrationCode, TextWriter output)
		{
			_Listener = new TcpListener(IPAddress.Loopback, port);
			_RegistrationCode = registrationCode;
			_Output = output;
		}

		public int Port { get { return ((IPEndPoint)_Listener.LocalEndpoint).Port; } }

		public void Start()
		{
			_Listener.Start();
			Task.Run(AcceptLoop);
		}

		private async Task AcceptLoop()
		{
			while (true)
			{
				var client = await _Listener.AcceptTcpClientAsync();
				_ = Task.Run(() => Serve(client));
			}
		}

		private async Task Serve(TcpClient client)
		{
			var stream = client.GetStream();
			var header = new StringBuilder();
			while (!header.ToString().EndsWith("\r\n\r\n"))
			{
				var b = stream.ReadByte();
				if (b < 0)
					return;
				header.Append((char)b);
			}
			var lines = header.ToString().Split("\r\n");
			string key = null;
			foreach (var line in lines)
				if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))
					key = line.Substring(18).Trim();
			var accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
			var reply = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
			await stream.WriteAsync(reply, 0, reply.Length);

			var connection = new Connection { Socket = WebSocket.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30)) };
			_Current = connection;
			_Output.WriteLine("connected " + lines[0].Split(' ')[1]);
			var buffer = new byte[65536];
			try
			{
				while (connection.Socket.State == WebSocketState.Open)
				{
					var message = new MemoryStream();
					WebSocketReceiveResult part;
					do
					{
						part = await connection.Socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
						message.Write(buffer, 0, part.Count);
					} while (!part.EndOfMessage);
					if (part.MessageType == WebSocketMessageType.Close)
					{
						await connection.Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
						break;
					}
					Handle(connection, Encoding.Latin1.GetString(message.ToArray()));
				}
			}
			catch (Exception)
			{
			}
			_Output.WriteLine("disconnected");
			client.Dispose();
		}

		private void Handle(Connection connection, string packet)
		{
			if (packet.Length < 8 || !packet.StartsWith("cZ"))
			{
				_Output.WriteLine("bad packet: " + packet);
				return;
			}
			var length = (packet[4] << 24) | (packet[5] << 16) | (packet[6] << 8) | packet[7];
			var message = JObject.Parse(packet.Substring(8, length));
			var data = (JObject)message["Data"];
			var action = (string)data["Action"];
			var transaction = (long)message["TransactionId"];
			if ((string)message["Type"] == "response")
			{
				var result = data["Result"];
				_Output.WriteLine("{0} #{1} -> {2} {3}", action, transaction, (ResponseResultCode)(int)result["ResultCode"], result["Data"].ToString(Formatting.None));
			}
			else
			{
				object answer = null;
				var code = Answer(connection, (string)message["SenderId"], action, data["Params"] as JObject, out answer);
				_Output.WriteLine("{0} #{1} {2} => {3}", action, transaction, data["Params"].ToString(Formatting.None), code);
				SendMessage(connection, new { Type = "response", Data = new { Action = action, Result = new { ResultCode = code, Data = answer } }, TransactionId = transaction, SenderId = "relay" });
			}
		}

		/// <summary>The relay's answer to a session request of the processor.</summary>
		private ResponseResultCode Answer(Connection connection, string senderId, string action, JObject parameters, out object data)
		{
			data = null;
			lock (_RegisteredKeys)
			{
				string publicKey;
				switch (action)
				{
					case "ConnectionCheck":
						return ResponseResultCode.Success;
					case "Register":
						if ((string)parameters["regCode"] != _RegistrationCode)
							return ResponseResultCode.InvalidCode;
						_RegisteredKeys[senderId] = (string)parameters["publicKey"];
						data = new { ProtocolVersion = ProtocolVersion };
						return ResponseResultCode.Success;
					case "CreateSession":
						if (!_RegisteredKeys.ContainsKey(senderId))
							return ResponseResultCode.NotRegistered;
						var sessionId = Guid.NewGuid().ToString("N");
						connection.CreatedSessions.Add(sessionId);
						data = new { ProtocolVersion = ProtocolVersion, SessionId = sessionId };
						return ResponseResultCode.Success;
					case "StartSession":
						if (!connection.CreatedSessions.Contains((string)parameters["sessionId"])
							|| !_RegisteredKeys.TryGetValue(senderId, out publicKey) || (string)parameters["publicKey"] != publicKey)
							return ResponseResultCode.BadSession;
						connection.StartedSession = (string)parameters["sessionId"];
						return ResponseResultCode.Success;
					case "Heartbeat":
						return connection.StartedSession != null ? ResponseResultCode.Success : ResponseResultCode.BadSession;
					case "EndSession":
						connection.StartedSession = null;
						return ResponseResultCode.Success;
					default:
						return ResponseResultCode.NotSupported;
				}
			}
		}

		private void SendMessage(Connection connection, object message)
		{
			var json = JsonConvert.SerializeObject(message);
			var header = new[] { 'c', 'Z', (char)1, (char)0, (char)(json.Length >> 24 & 0xFF), (char)(json.Length >> 16 & 0xFF), (char)(json.Length >> 8 & 0xFF), (char)(json.Length & 0xFF) };
			var bytes = Encoding.Latin1.GetBytes(new string(header) + json);
			lock (connection.SendLock)
				connection.Socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Binary, true, CancellationToken.None).GetAwaiter().GetResult();
		}

		/// <summary>Sends a request to the processor; returns its transaction number, or 0 with no processor connected.</summary>
		public long Send(string action, JObject parameters)
		{
			var connection = _Current;
			if (connection == null || connection.Socket.State != WebSocketState.Open)
			{
				_Output.WriteLine("no processor connected");
				return 0;
			}
			var transaction = Interlocked.Increment(ref _TransactionNumber);
			SendMessage(connection, new { Type = "request", Data = new { Action = action, Params = parameters }, TransactionId = transaction, SenderId = "relay" });
			return transaction;
		}

		/// <summary>Closes the processor's connection from the server's side.</summary>
		public void Drop()
		{
			var connection = _Current;
			if (connection == null)
				return;
			using (var cancel = new CancellationTokenSource(5000))
			{
				try { connection.Socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "drop", cancel.Token).GetAwaiter().GetResult(); }
				catch (Exception) { connection.Socket.Abort(); }
			}
		}
	}
}
