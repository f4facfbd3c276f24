/*
 * Writes one object of type T to an XML file and reads it back. Errors while writing propagate,
 * but reading returns default(T) whenever it fails.
 */
using System.IO;
using System.Xml.Serialization;

namespace Act.Outlook.API
{
    public static class XmlSerializerUtil
    {
        public static void Serialize<T>(string filename, T obj)
        {
            var xs = new XmlSerializer(typeof(T));
            // File.Create replaces any existing file, so an exception thrown during Serialize
            // leaves a truncated file behind.
            using (var fs = File.Create(filename))
            {
                xs.Serialize(fs, obj);
            }

        }

        public static T Deserialize<T>(string filename)
        {
            // Returns null for reference types; a missing file and an unreadable one give the same
            // result.
            if (!File.Exists(filename))
            {
                return default(T);
            }

            try
            {
                var xs = new XmlSerializer(typeof(T));
                using (var fs = new FileStream(filename, FileMode.Open))
                {
                    return (T)xs.Deserialize(fs);
                }
            }
            catch
            {
                return default(T);
            }

        }
    }
}
