using System;
using System.Text;

namespace MiriVia.MessageManagement
{
	/// <summary>
	/// Frames a string payload behind an 8-char header: "cZ", the version byte, a reserved flags
	/// byte, then the payload length as a big-endian 32-bit value.
	/// </summary>
	internal class Packetizer
	{
		private byte Version = 1;
		public Packetizer()
		{
		}

		/// <summary>
		/// The length is data.Length in chars, not encoded bytes. For a 300-char payload, bytes 4
		/// to 7 are 00 00 01 2C.
		/// </summary>
		internal string CreateMessage(string data)
		{
			byte[] MessageHead = new byte[8];
			MessageHead[0] = (byte)'c';
			MessageHead[1] = (byte)'Z';
			MessageHead[2] = Version;
			MessageHead[3] = 0x00;// flags - reserved and must always be zero

			// next 4 bytes are the length of the data section converted into a 4 byte array
			MessageHead[4] = (byte)(data.Length >> 24);
			MessageHead[5] = (byte)(data.Length >> 16);
			MessageHead[6] = (byte)(data.Length >> 8);
			MessageHead[7] = (byte)(data.Length);
			// Latin1 maps each byte 0-255 to exactly one char, so the header survives as 8 chars
			// and the same bytes come back when the receiver re-encodes with Latin1.
			string message = System.Text.Encoding.Latin1.GetString(MessageHead, 0, MessageHead.Length) + data;
			return message;
		}

		/// <summary>
		/// Returns "" for a missing marker, a short header, an unknown version, set flags, or a
		/// payload that has not fully arrived. Extra chars after the payload are ignored.
		/// </summary>
		internal string ExtractMessage(string data)
		{
			// look for start header
			if(!data.StartsWith("cZ"))
				return "";
			// 8 bytes is the size of the header
			if (data.Length < 8)
				return "";

			//Unpack 4 bytes of packet length, starting at byte 4
			byte[] header = System.Text.Encoding.Latin1.GetBytes(data.Substring(0,8));

			if(header[2] != Version)//only version1
				return "";
			if(header[3] != 0x00)//reserved flags should be cleared
				return "";

			long packetLength = ((long)header[4] << 24) | ((long)header[5] << 16) | ((long)header[6] << 8) | ((long)header[7]);

			// A partial frame yields "" rather than a truncated payload, so the caller can wait
			// for more data.
			if (data.Length < (packetLength + 8))
				return "";
			return data.Substring(8, (int)packetLength);
		}

		internal long GetLength(string data)
		{
			//Unpack 4 bytes of packet length, starting at byte 4
			byte[] length = System.Text.Encoding.Latin1.GetBytes(data.Substring(4, 4));

			// Needs at least 8 chars or Substring throws. The result includes the 8 header chars,
			// so it is the full frame length.
			long packetLength = (((long)length[0] << 24) | ((long)length[1] << 16) | ((long)length[2] << 8) | ((long)length[3])) + 8;
			return packetLength;
		}

		internal bool ValidateHeader(string data)
		{
			// look for start header
			if(!data.StartsWith("cZ"))
				return false;
			//8 bytes is the size of the header
			if (data.Length < 8)
				return false;

			// Only marker, version and flags are checked here, so 4 chars are enough.
			byte[] header = System.Text.Encoding.Latin1.GetBytes(data.Substring(0,4));

			if(header[2] != Version)//only version1
				return false;
			if(header[3] != 0x00)//reserved flags should be cleared
				return false;

			return true;
		}
	}
}
