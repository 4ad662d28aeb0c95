// The host example: reads the lines of the files named on its command line, then standard input, and exits at the
// end of input. Every output change is printed as "<instance> <SIGNAL>[<n>] = <value>".
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var host = new ModuleHost(Console.WriteLine, Console.Error.WriteLine);
			foreach (var file in args)
				foreach (var line in File.ReadAllLines(file))
					host.Apply(line);
			string input;
			while ((input = Console.ReadLine()) != null)
				host.Apply(input);
		}
	}
}
