// Stand-in for the Crestron runtime: Crestron.SimplSharp.Cryptography, handing on to System.Security.Cryptography.

namespace Crestron.SimplSharp.Cryptography
{
	public struct RSAParameters
	{
		public byte[] Modulus;
		public byte[] Exponent;
	}

	public class CspParameters
	{
	}

	public static class CryptoConfig
	{
		public static string MapNameToOID(string name) { return System.Security.Cryptography.CryptoConfig.MapNameToOID(name); }
	}

	public class RSACryptoServiceProvider
	{
		private readonly System.Security.Cryptography.RSACryptoServiceProvider _Rsa;

		public RSACryptoServiceProvider(int dwKeySize) { _Rsa = new System.Security.Cryptography.RSACryptoServiceProvider(dwKeySize); }

		public bool PersistKeyInCsp
		{
			get { return _Rsa.PersistKeyInCsp; }
			set { _Rsa.PersistKeyInCsp = value; }
		}

		public RSAParameters ExportParameters(bool includePrivateParameters)
		{
			var parameters = _Rsa.ExportParameters(includePrivateParameters);
			// Only the modulus and exponent are copied, so private parts are lost even when
			// includePrivateParameters is true. The .NET export carries them in that case.
			return new RSAParameters { Modulus = parameters.Modulus, Exponent = parameters.Exponent };
		}

		public byte[] ExportCspBlob(bool includePrivateParameters) { return _Rsa.ExportCspBlob(includePrivateParameters); }

		public void ImportCspBlob(byte[] keyBlob) { _Rsa.ImportCspBlob(keyBlob); }

		public byte[] SignData(byte[] buffer, object halg) { return _Rsa.SignData(buffer, halg); }

		public bool VerifyData(byte[] buffer, object halg, byte[] signature) { return _Rsa.VerifyData(buffer, halg, signature); }
	}
}
