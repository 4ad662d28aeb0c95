// Stand-in for the Crestron runtime: Crestron.SimplSharp.CrestronIO, the processor's file system.
// Processor paths such as \NVRAM\User\... live under the folder named by CRESTRON_FS_ROOT.
using System;
using System.IO;
using System.Text;

namespace Crestron.SimplSharp.CrestronIO
{
	/// <summary>
	/// Only Create and Append exist here, numbered as in System.IO.FileMode because the FileStream
	/// constructor casts them across; Crestron's FileMode also offers Open and the other .NET
	/// modes.
	/// </summary>
	public enum FileMode
	{
		Create = 2,
		Append = 6
	}

	public enum FileAccess
	{
		Write = 2
	}

	internal static class ProcessorPath
	{
		internal static string Map(string path)
		{
			var root = Environment.GetEnvironmentVariable("CRESTRON_FS_ROOT");
			if (string.IsNullOrEmpty(root))
				root = "CrestronFS";
			return Path.Combine(root, path.Replace('\\', '/').TrimStart('/'));
		}
	}

	public static class File
	{
		public static bool Exists(string fileName) { return System.IO.File.Exists(ProcessorPath.Map(fileName)); }

		public static string ReadToEnd(string fileName, Encoding encoding) { return System.IO.File.ReadAllText(ProcessorPath.Map(fileName), encoding); }

		public static void Delete(string fileName) { System.IO.File.Delete(ProcessorPath.Map(fileName)); }
	}

	public class FileStream
	{
		private readonly System.IO.FileStream _Stream;

		public FileStream(string fileName, FileMode mode, FileAccess access)
		{
			var path = ProcessorPath.Map(fileName);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			_Stream = new System.IO.FileStream(path, (System.IO.FileMode)mode, (System.IO.FileAccess)access);
		}

		public int Write(string data, Encoding encoding)
		{
			var bytes = encoding.GetBytes(data);
			_Stream.Write(bytes, 0, bytes.Length);
			return bytes.Length;
		}

		public void Close() { _Stream.Close(); }
	}

	public class FileInfo
	{
		private readonly System.IO.FileInfo _Info;

		public FileInfo(string fileName) { _Info = new System.IO.FileInfo(ProcessorPath.Map(fileName)); }

		public long Length { get { return _Info.Length; } }
	}
}
