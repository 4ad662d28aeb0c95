/*
 * Holds this process's RSA key pair and signs and verifies data with it. It keeps the full key,
 * private part included, as Base64 in a file in NVRAM, so the same key survives restarts. The
 * constructor loads that file, and GenerateKeys replaces the key, rewrites the file and publishes
 * the new public key through PublicKeyChanged. The public key travels as Base64 of the modulus
 * bytes followed by the exponent bytes, which ConvertPublicKey splits back by assuming a 256-byte
 * modulus. Key access and file access take _RsaLock and then _SettingsLock, always in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.SimplSharp;
using Crestron.SimplSharp.Cryptography;
using Crestron.SimplSharp.CrestronIO;

namespace MiriVia.Connection_Manager
{
    public class ConnectionSecurity
    {
        private string             _SettingsFileLocation = @"\NVRAM\User\AlexaAppData\Settings.dat";

        #region KeyPair
        private RSACryptoServiceProvider _Rsa;
        /// <summary>
        /// Public-only parameters exported from _Rsa; GetPublicKey reads these, so they must be
        /// refreshed whenever _Rsa is replaced or imported.
        /// </summary>
        private RSAParameters            _RsaParams;
        private CCriticalSection         _RsaLock          = new CCriticalSection();
        #endregion
        #region Settings
        private CspParameters    _CspParams   = new CspParameters();
        private CCriticalSection _SettingsLock = new CCriticalSection();
        #endregion
         #region PublicKeyChanged
        /// <summary>
        /// Raised with the new Base64 public key after a key is generated or loaded; handlers run
        /// on the caller's thread once the locks are released.
        /// </summary>
        private event Action<string>    _PublicKeyChanged;
        private CCriticalSection        _PublicKeyChangedLock = new CCriticalSection();
        internal event Action<string> PublicKeyChanged
        {
            add
            {
                try
                {
                    _PublicKeyChangedLock.Enter();
                    _PublicKeyChanged += value;
                }
                finally
                {
                    _PublicKeyChangedLock.Leave();
                }
            }
            remove
            {
                try
                {
                    _PublicKeyChangedLock.Enter();
                    _PublicKeyChanged -= value;
                }
                finally
                {
                    _PublicKeyChangedLock.Leave();
                }
            }
        } 
        #endregion

        public ConnectionSecurity()
        {
            LoadSettings();
        }

        /// <summary>
        /// Returns an empty string until a key exists. For a 2048-bit key the modulus is 256 bytes,
        /// so a 3-byte exponent gives 259 bytes before Base64 encoding.
        /// </summary>
        internal string GetPublicKey()
        {
            string publicKey = "";

            if (_RsaParams.Modulus != null && _RsaParams.Exponent != null)
            {
                List<byte> key = new List<byte>();
                key.AddRange(_RsaParams.Modulus.ToList());
                key.AddRange(_RsaParams.Exponent.ToList());
                publicKey = Convert.ToBase64String(key.ToArray());
            }
            return publicKey;
        }

        /// <summary>
        /// Inverse of GetPublicKey: the first 256 bytes become the modulus and the rest the
        /// exponent. An empty string, or a key of 256 bytes or fewer, returns parameters with null
        /// fields; invalid Base64 throws FormatException.
        /// </summary>
        internal RSAParameters ConvertPublicKey(string publicKey)
        {
            var rsa = new RSAParameters();
            if (!string.IsNullOrEmpty(publicKey))
            {
                byte[] key = Convert.FromBase64String(publicKey);
                if (key.Length > 256)
                {
                    rsa.Modulus = key.Take(256).ToArray();
                    rsa.Exponent = key.Skip(256).Take(key.Length - 256).ToArray();
                }
            }
            return rsa;
        }

        internal void GenerateKeys()
        {            
            try
            {
                _RsaLock.Enter();
                // Creates a fresh 2048-bit key on each call; with PersistKeyInCsp off, the key
                // lives only in memory and in the settings file written below.
                _Rsa              = new RSACryptoServiceProvider(2048);
                _Rsa.PersistKeyInCsp = false;
                // Export without the private part, for publishing.
                _RsaParams = _Rsa.ExportParameters(false);
            }
            finally
            {
                _RsaLock.Leave();
            }
            // Saving and announcing happen after _RsaLock is released, because SaveSettings takes
            // that lock itself.
            SaveSettings();
            if (_PublicKeyChanged != null) _PublicKeyChanged(GetPublicKey());

        }

        /// <summary>
        /// Signs with SHA-1 using the private key, so _Rsa must have been loaded or generated
        /// first.
        /// </summary>
        internal string CreateSignature(byte[] data)
        {
            byte[] signature = _Rsa.SignData(data, CryptoConfig.MapNameToOID("SHA1"));
            return Convert.ToBase64String(signature);
        }

        internal bool VerifySignature(byte[] data, byte[] signature)
        {
            // Verifies against this instance's own key, not a key rebuilt by ConvertPublicKey.
            return _Rsa.VerifyData(data, CryptoConfig.MapNameToOID("SHA1"), signature);
        }

        #region HELPER METHODS
        private void SaveSettings()
        {
            try
            {
                _RsaLock.Enter();
                _SettingsLock.Enter();
                // With no key there is nothing to save; the finally below still releases both
                // locks.
                if (_Rsa == null) return;
                // Passing true exports the private key too, so a later LoadSettings can sign
                // again.
                var Key = _Rsa.ExportCspBlob(true);
                // FileMode.Create overwrites any earlier key file.
                var settingsFile = new FileStream(_SettingsFileLocation, FileMode.Create, FileAccess.Write);
                try
                {
                    settingsFile.Write(Convert.ToBase64String(Key),System.Text.Encoding.Default);
                }
                finally
                {
                    settingsFile.Close();
                }
            }
            finally
            {
                _SettingsLock.Leave();
                _RsaLock.Leave();
            }
        }

        private bool LoadSettings()
        {
            
            bool loaded = false;
            try
            {
                _RsaLock.Enter();
                _SettingsLock.Enter();
                // A missing or empty file leaves _Rsa as it was and returns false.
                if (File.Exists(_SettingsFileLocation))
                {
                    var settingString = File.ReadToEnd(_SettingsFileLocation, System.Text.Encoding.Default);
                    var settingBytes = Convert.FromBase64String(settingString);
                    if (settingBytes.Length > 0)
                    {
                        if (_Rsa == null) _Rsa = new RSACryptoServiceProvider(2048);
                        // ImportCspBlob replaces whatever key the provider generated when it was
                        // constructed.
                        _Rsa.ImportCspBlob(settingBytes);
                        _RsaParams = _Rsa.ExportParameters(false);
                        loaded = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unreadable Base64 or a bad blob is logged rather than thrown, so construction
                // still succeeds with no key loaded.
                ErrorLog.Notice("MiriVia: ConnectionSecurity.LoadSettings: Exception ocurred during file read. Exception:{0}", ex.ToString());
            }
            finally
            {
                _SettingsLock.Leave();
                _RsaLock.Leave();
                // The event is raised only after both locks are released.
                if (loaded)
                {
                    if (_PublicKeyChanged != null) _PublicKeyChanged(GetPublicKey());
                }
                
            }
            return loaded;

        }
        #endregion
    }
}
