// Stand-in for the Crestron runtime: Crestron.SimplSharp.CrestronWebSocketClient, over System.Net.WebSockets.ClientWebSocket.
// With REMOTE_SERVICE_RELAY set (ws://127.0.0.1:PORT) it connects there, keeping the path and query of URL.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace Crestron.SimplSharp.CrestronWebSocketClient
{
	public class WebSocketClient : IDisposable
	{
		public enum WEBSOCKET_RESULT_CODES
		{
			WEBSOCKET_CLIENT_SUCCESS = 0,
			WEBSOCKET_CLIENT_ERROR = 1,
			WEBSOCKET_CLIENT_ALREADY_CONNECTED = 2,
			WEBSOCKET_CLIENT_SOCKET_CONNECTION_FAILED = 3,
			WEBSOCKET_CLIENT_PENDING = 4
		}

		/// <summary>
		/// Only text, binary and close are declared, numbered as RFC 6455 opcodes; ClientWebSocket
		/// answers pings and joins continuation frames itself, so those frames never reach a caller
		/// here.
		/// </summary>
		public enum WEBSOCKET_PACKET_TYPES
		{
			LWS_WS_OPCODE_07__TEXT_FRAME = 1,
			LWS_WS_OPCODE_07__BINARY_FRAME = 2,
			LWS_WS_OPCODE_07__CLOSE = 8
		}

		public delegate int WebSocketClientAsyncReceiveCallback(byte[] data, uint datalen, WEBSOCKET_PACKET_TYPES opcode, WEBSOCKET_RESULT_CODES error);
		public delegate int WebSocketClientAsyncSendCallback(WEBSOCKET_RESULT_CODES error);
		public delegate int WebSocketClientAsyncConnectCallback(WEBSOCKET_RESULT_CODES error);
		public delegate int WebSocketClientAsyncDisconnectCallback(WEBSOCKET_RESULT_CODES error, object userObject);

		private const int _TimeoutMs = 10000;
		private ClientWebSocket _Socket;
		private readonly object _SendLock = new object();
		private int _ReceivePending;
		private bool _Disposed;

		public string URL { get; set; }
		public string Host { get; set; }
		public int Port { get; set; }
		public bool SSL { get; set; }
		public WebSocketClientAsyncReceiveCallback ReceiveCallBack { get; set; }
		public WebSocketClientAsyncSendCallback SendCallBack { get; set; }
		/// <summary>
		/// ConnectionCallBack and SendCallBack are stored but never called in this stub, which has
		/// no ConnectAsync or SendAsync; Crestron's client offers both and reports their results
		/// through these callbacks.
		/// </summary>
		public WebSocketClientAsyncConnectCallback ConnectionCallBack { get; set; }
		public WebSocketClientAsyncDisconnectCallback DisconnectCallBack { get; set; }

		public bool Connected
		{
			get
			{
				var socket = _Socket;
				return socket != null && socket.State == WebSocketState.Open;
			}
		}

		private Uri Target()
		{
			var url = new Uri(URL);
			var relay = Environment.GetEnvironmentVariable("REMOTE_SERVICE_RELAY");
			if (!string.IsNullOrEmpty(relay))
				return new UriBuilder(relay) { Path = url.AbsolutePath, Query = url.Query.TrimStart('?') }.Uri;
			return new UriBuilder(url) { Scheme = SSL ? "wss" : "ws", Host = Host, Port = Port }.Uri;
		}

		public WEBSOCKET_RESULT_CODES Connect()
		{
			if (Connected)
				return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_ALREADY_CONNECTED;
			var socket = new ClientWebSocket();
			try
			{
				using (var cancel = new CancellationTokenSource(_TimeoutMs))
					socket.ConnectAsync(Target(), cancel.Token).GetAwaiter().GetResult();
			}
			catch (Exception)
			{
				socket.Dispose();
				return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SOCKET_CONNECTION_FAILED;
			}
			var old = _Socket;
			_Socket = socket;
			_ReceivePending = 0;
			if (old != null)
				old.Dispose();
			return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS;
		}

		public WEBSOCKET_RESULT_CODES Send(byte[] data, uint length, WEBSOCKET_PACKET_TYPES packetType)
		{
			var socket = _Socket;
			if (socket == null || socket.State != WebSocketState.Open)
				return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_ERROR;
			var type = packetType == WEBSOCKET_PACKET_TYPES.LWS_WS_OPCODE_07__TEXT_FRAME ? WebSocketMessageType.Text : WebSocketMessageType.Binary;
			try
			{
				lock (_SendLock)
				{
					using (var cancel = new CancellationTokenSource(_TimeoutMs))
						socket.SendAsync(new ArraySegment<byte>(data, 0, (int)length), type, true, cancel.Token).GetAwaiter().GetResult();
				}
				return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS;
			}
			catch (Exception)
			{
				return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_ERROR;
			}
		}

		/// <summary>Receives one whole message in the background and hands it to ReceiveCallBack; one receive at a time.</summary>
		public WEBSOCKET_RESULT_CODES ReceiveAsync()
		{
			var socket = _Socket;
			if (socket == null || socket.State != WebSocketState.Open)
				return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_ERROR;
			if (Interlocked.Exchange(ref _ReceivePending, 1) == 1)
				return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_PENDING;
			Task.Run(() =>
			{
				byte[] data;
				WEBSOCKET_PACKET_TYPES opcode;
				var result = Read(socket, out data, out opcode);
				if (socket != _Socket || _Disposed)
					return;
				Interlocked.Exchange(ref _ReceivePending, 0);
				try
				{
					if (result == WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS)
					{
						if (ReceiveCallBack != null)
							ReceiveCallBack(data, (uint)data.Length, opcode, result);
					}
					else if (DisconnectCallBack != null)
						DisconnectCallBack(result, null);
				}
				catch (Exception e)
				{
					ErrorLog.Exception("WebSocketClient callback threw", e);
				}
			});
			return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS;
		}

		public WEBSOCKET_RESULT_CODES Receive(out byte[] data, out WEBSOCKET_PACKET_TYPES opcode)
		{
			var socket = _Socket;
			if (socket == null)
			{
				data = new byte[0];
				opcode = WEBSOCKET_PACKET_TYPES.LWS_WS_OPCODE_07__CLOSE;
				return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_ERROR;
			}
			return Read(socket, out data, out opcode);
		}

		private static WEBSOCKET_RESULT_CODES Read(ClientWebSocket socket, out byte[] data, out WEBSOCKET_PACKET_TYPES opcode)
		{
			var buffer = new byte[8192];
			var message = new MemoryStream();
			opcode = WEBSOCKET_PACKET_TYPES.LWS_WS_OPCODE_07__CLOSE;
			try
			{
				WebSocketReceiveResult part;
				do
				{
					part = socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).GetAwaiter().GetResult();
					message.Write(buffer, 0, part.Count);
				} while (!part.EndOfMessage);
				if (part.MessageType == WebSocketMessageType.Text)
					opcode = WEBSOCKET_PACKET_TYPES.LWS_WS_OPCODE_07__TEXT_FRAME;
				else if (part.MessageType == WebSocketMessageType.Binary)
					opcode = WEBSOCKET_PACKET_TYPES.LWS_WS_OPCODE_07__BINARY_FRAME;
				data = message.ToArray();
				return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS;
			}
			catch (Exception)
			{
				data = new byte[0];
				return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_ERROR;
			}
		}

		private static void Close(ClientWebSocket socket)
		{
			try
			{
				using (var cancel = new CancellationTokenSource(2000))
					socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", cancel.Token).GetAwaiter().GetResult();
			}
			catch (Exception)
			{
				socket.Abort();
			}
		}

		public WEBSOCKET_RESULT_CODES Disconnect()
		{
			var socket = _Socket;
			if (socket != null)
				Close(socket);
			return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS;
		}

		/// <summary>Closes the connection in the background, then calls DisconnectCallBack.</summary>
		public WEBSOCKET_RESULT_CODES DisconnectAsync(object userObject)
		{
			var socket = _Socket;
			Task.Run(() =>
			{
				if (socket != null)
					Close(socket);
				if (DisconnectCallBack != null && !_Disposed)
					DisconnectCallBack(WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS, userObject);
			});
			return WEBSOCKET_RESULT_CODES.WEBSOCKET_CLIENT_SUCCESS;
		}

		public void Dispose()
		{
			_Disposed = true;
			var socket = _Socket;
			_Socket = null;
			if (socket != null)
			{
				socket.Abort();
				socket.Dispose();
			}
		}
	}
}
