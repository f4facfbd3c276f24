// Stand-in for WSE 2's DIME attachment: a typed stream sent after the SOAP envelope, in records of ChunkSize bytes.
using System;
using System.IO;

namespace Microsoft.Web.Services2.Dime
{
    public class DimeAttachment
    {
        public DimeAttachment(string type, TypeFormat typeFormat, Stream stream)
        {
            Id = "uuid:" + Guid.NewGuid();
            Type = type;
            TypeFormat = typeFormat;
            Stream = stream;
        }

        public DimeAttachment(string type, TypeFormat typeFormat, string path)
            : this(type, typeFormat, new MemoryStream(File.ReadAllBytes(path)))
        {
        }

        public string Id { get; set; }
        public string Type { get; set; }
        public TypeFormat TypeFormat { get; set; }
        public Stream Stream { get; set; }

        /// <summary>The most data one record carries; a received attachment has the size of its first record.</summary>
        public int ChunkSize { get; set; } = 8192;
    }
}
