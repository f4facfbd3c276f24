// Stand-in for the CRM host's cache shared by its programs (Act.Shared.Utilities.DevCache): objects by key in files under the temp folder; an entry lasts until the cache that wrote it is closed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace Act.Shared.Utilities
{
    public class DevCache : IDisposable
    {
        private readonly List<string> written = new List<string>();

        private static string FileOf(string key)
        {
            using (var sha = SHA1.Create())
                return Path.Combine(Path.GetTempPath(), "ActDevCache", BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(key))).Replace("-", ""));
        }

        public void WriteObject(string key, object value)
        {
            string file = FileOf(key);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (FileStream stream = File.Create(file)) new BinaryFormatter().Serialize(stream, value);
            written.Add(file);
        }

        /// <summary>The object written under the key, or null.</summary>
        public object ReadObject(string key)
        {
            string file = FileOf(key);
            if (!File.Exists(file)) return null;
            using (FileStream stream = File.OpenRead(file)) return new BinaryFormatter().Deserialize(stream);
        }

        /// <summary>Removes the entries this cache wrote.</summary>
        public void Close()
        {
            foreach (string file in written) File.Delete(file);
            written.Clear();
        }

        public void Dispose() => Close();
    }
}
