// Stand-in for the voice relay cloud: usage  Relay <port> <registration code>
// Each line of standard input, "<Action> <JSON params>", goes to the processor as a request; "drop" closes its connection.
using System;
using Newtonsoft.Json.Linq;

namespace Relay
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: Relay <port> <registration code>");
				return 2;
			}
			var server = new RelayServer(int.Parse(args[0]), args[1], Console.Out);
			server.Start();
			Console.WriteLine("relay listening on ws://127.0.0.1:{0}", server.Port);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0)
					continue;
				if (line == "drop")
				{
					server.Drop();
					continue;
				}
				var space = line.IndexOf(' ');
				try
				{
					var parameters = space < 0 ? new JObject() : JObject.Parse(line.Substring(space + 1));
					server.Send(space < 0 ? line : line.Substring(0, space), parameters);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("bad line: " + e.Message);
				}
			}
			return 0;
		}
	}
}
