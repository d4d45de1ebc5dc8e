/*
 * Keeps per-user TOTP secrets as SecureStrings in memory and persists them as an indented JSON
 * object mapping user id to plain secret string. Load must run first, since it sets the file path
 * the other methods use. Before acting, the add, remove and get calls compare the file's last
 * write time with the last load time and reload when the file is newer. Each change that alters
 * the set saves the whole dictionary back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using Newtonsoft.Json;
using Eldetec.MultiFactorAuthentication.Totp.Interfaces;

namespace Sollavo.Mfa
{
    public class TotpReppository : ITotpRepository
    {
        /// <summary>
        /// Maps user id to secret; a null value marks a user added without a secret yet.
        /// </summary>
        private readonly Dictionary<string, SecureString> _totpSecrets = new Dictionary<string, SecureString>();
        /// <summary>
        /// Set to local time at the end of each Load, even when no file exists, and compared
        /// against the file's local last write time.
        /// </summary>
        private DateTime _secretsLastLoaded;
        private DateTime _secretsFileLastEdited;
        private string _secretsFilePath;

        public bool AddUser(string userId)
        {
            // Save rewrites the file, which pushes its write time past the last load time, so the
            // call after any save reloads from disk.
            _secretsFileLastEdited = File.GetLastWriteTime(_secretsFilePath);
            if(_secretsFileLastEdited> _secretsLastLoaded)
            {
                Load(_secretsFilePath);
            }
            if (!_totpSecrets.ContainsKey(userId))
            {
                // Save drops null values, so this user exists only in memory until a secret is
                // set.
                _totpSecrets.Add(userId, null);
                Save(_secretsFilePath);
            }
            return true;
        }

        public bool RemoveUser(string userId)
        {
            _secretsFileLastEdited = File.GetLastWriteTime(_secretsFilePath);
            if(_secretsFileLastEdited> _secretsLastLoaded)
            {
                Load(_secretsFilePath);
            }
            if (_totpSecrets.ContainsKey(userId))
            {
                _totpSecrets.Remove(userId);
                Save(_secretsFilePath);
            }
            return true;
        }

        public SecureString GetTotpSecret(string userId)
        {
            _secretsFileLastEdited = File.GetLastWriteTime(_secretsFilePath);
            if(_secretsFileLastEdited> _secretsLastLoaded)
            {
                Load(_secretsFilePath);
            }
            if (!_totpSecrets.ContainsKey(userId))
            {
                // Null comes back both for unknown users and for users added without a secret.
                return null;
            }
            return _totpSecrets[userId];
        }

        public void SetTotpSecret(string userId, SecureString base32Secret)
        {
            // Adds or replaces the entry without the staleness check the other accessors make,
            // then writes the whole in-memory set.
            _totpSecrets[userId] = base32Secret;
            Save(_secretsFilePath);
        }

        public void Load(string path)
        {
            _secretsFilePath = path;
            if (File.Exists(path))
            {
                // The dictionary is cleared only when the file exists; with no file, the current
                // entries stay as they are.
                _totpSecrets.Clear();
                var json = File.ReadAllText(path);
                var secrets = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                foreach (KeyValuePair<string, string> entry in secrets)
                {
                    _totpSecrets.Add(entry.Key, ConvertToSecureString(entry.Value));
                }
            }
            _secretsLastLoaded = DateTime.Now;
        }

        public void Save(string path)
        {
            var tempTotp = new Dictionary<string, string>();
            foreach (KeyValuePair<string, SecureString> pair in _totpSecrets)
            {
                // Users without a secret are left out of the written JSON.
                if (tempTotp.ContainsKey(pair.Key) || pair.Value == null)
                {
                    continue;
                }
                tempTotp.Add(pair.Key, ConvertToString(pair.Value));
            }
            var json = JsonConvert.SerializeObject(tempTotp, Formatting.Indented);
            File.WriteAllText(path, json);
        }

        public string ConvertToString(SecureString secstrPassword)
        {
            var valuePtr = IntPtr.Zero;
            try
            {
                // Copies the secret into unmanaged memory; the finally block zeroes and frees that
                // copy once the managed string has been built.
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(secstrPassword);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }

        public SecureString ConvertToSecureString(string strPassword)
        { 
            var ss = new SecureString();
            // An empty string yields an empty SecureString.
            if (strPassword.Length > 0)
            {
                foreach (var c in strPassword.ToCharArray()) ss.AppendChar(c);
            }
            return ss;
        }

    }
}
