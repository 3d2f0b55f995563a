// Stand-in for the public Westwind.Utilities JSON settings provider (see AppConfiguration.cs):
// not the library's code. It stores the object's public properties in one JSON file; the
// properties named in PropertiesToEncrypt (comma-separated) are stored AES-256-encrypted with a
// key derived (SHA-256) from EncryptionKey, as base64 of IV + cipher text.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Westwind.Utilities.Configuration
{
    public class JsonFileConfigurationProvider<T> : IConfigurationProvider where T : AppConfiguration, new()
    {
        /// <summary>Not used by a file provider (one object per file); kept for the interface.</summary>
        public string ConfigurationSection { get; set; }

        /// <summary>Full path of the JSON file.</summary>
        public string JsonConfigurationFile { get; set; }

        /// <summary>Text the encryption key is derived from.</summary>
        public string EncryptionKey { get; set; }

        /// <summary>Comma-separated names of the string properties stored encrypted.</summary>
        public string PropertiesToEncrypt { get; set; }

        public string ErrorMessage { get; private set; }

        public JsonFileConfigurationProvider() { }

        private static JsonSerializerSettings SerializerSettings()
        {
            JsonSerializerSettings s = new JsonSerializerSettings();
            s.ObjectCreationHandling = ObjectCreationHandling.Replace;
            s.Formatting = Formatting.Indented;
            s.Converters.Add(new StringEnumConverter());
            return s;
        }

        /// <summary>
        /// Reads the file into the object. A missing file is created from the object's current
        /// (default) values. A file that is not valid JSON for the object throws.
        /// </summary>
        public bool Read(AppConfiguration config)
        {
            ErrorMessage = null;
            if (string.IsNullOrEmpty(JsonConfigurationFile))
                throw new InvalidOperationException("JsonConfigurationFile is not set.");
            if (!File.Exists(JsonConfigurationFile))
                return Write(config);

            string json = File.ReadAllText(JsonConfigurationFile, Encoding.UTF8);
            JObject jo = JObject.Parse(json);
            foreach (string name in EncryptedNames())
            {
                JToken tok = jo[name];
                if (tok != null && tok.Type == JTokenType.String)
                    jo[name] = Decrypt((string)tok);
            }
            using (JsonReader reader = jo.CreateReader())
            {
                JsonSerializer.Create(SerializerSettings()).Populate(reader, config);
            }
            return true;
        }

        /// <summary>Writes the object's public properties to the file (folder made when missing).</summary>
        public bool Write(AppConfiguration config)
        {
            ErrorMessage = null;
            try
            {
                JObject jo = JObject.FromObject(config, JsonSerializer.Create(SerializerSettings()));
                foreach (string name in EncryptedNames())
                {
                    JToken tok = jo[name];
                    if (tok != null && tok.Type == JTokenType.String)
                        jo[name] = Encrypt((string)tok);
                }
                string folder = Path.GetDirectoryName(Path.GetFullPath(JsonConfigurationFile));
                if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
                // Written to a temporary file first, so a failed write leaves the old file whole.
                string temp = JsonConfigurationFile + ".tmp";
                File.WriteAllText(temp, jo.ToString(Formatting.Indented), new UTF8Encoding(false));
                if (File.Exists(JsonConfigurationFile)) File.Delete(JsonConfigurationFile);
                File.Move(temp, JsonConfigurationFile);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        private string[] EncryptedNames()
        {
            if (string.IsNullOrWhiteSpace(PropertiesToEncrypt) || string.IsNullOrEmpty(EncryptionKey))
                return new string[0];
            string[] names = PropertiesToEncrypt.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < names.Length; i++) names[i] = names[i].Trim();
            return names;
        }

        private byte[] Key()
        {
            using (SHA256 sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(EncryptionKey));
        }

        private string Encrypt(string plain)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key();
                aes.GenerateIV();
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    byte[] data = Encoding.UTF8.GetBytes(plain);
                    byte[] cipher = enc.TransformFinalBlock(data, 0, data.Length);
                    byte[] all = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(all);
                }
            }
        }

        /// <summary>Decrypts a stored value; text that is not such a value (e.g. typed in plain by hand) is kept as it is.</summary>
        private string Decrypt(string stored)
        {
            try
            {
                byte[] all = Convert.FromBase64String(stored);
                if (all.Length < 32 || all.Length % 16 != 0) return stored;
                using (Aes aes = Aes.Create())
                {
                    aes.Key = Key();
                    byte[] iv = new byte[16];
                    Buffer.BlockCopy(all, 0, iv, 0, 16);
                    aes.IV = iv;
                    using (ICryptoTransform dec = aes.CreateDecryptor())
                    {
                        byte[] plain = dec.TransformFinalBlock(all, 16, all.Length - 16);
                        return Encoding.UTF8.GetString(plain);
                    }
                }
            }
            catch (FormatException) { return stored; }
            catch (CryptographicException) { return stored; }
        }
    }
}
