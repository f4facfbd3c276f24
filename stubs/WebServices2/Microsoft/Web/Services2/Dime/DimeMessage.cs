// Stand-in for WSE 2's DIME encoding: a SOAP envelope record followed by attachment records (chunked with the CF flag),
// each record a 12-byte header (version 1, MB/ME/CF flags, TYPE_T, options, id, type and data lengths) and its padded parts.
using System;
using System.IO;
using System.Text;

namespace Microsoft.Web.Services2.Dime
{
    internal static class DimeMessage
    {
        internal const string ContentType = "application/dime";
        private const string EnvelopeType = "http://schemas.xmlsoap.org/soap/envelope/";
        private const byte Version = 1;

        internal static void Write(Stream output, byte[] envelope, DimeAttachmentCollection attachments)
        {
            WriteRecord(output, true, attachments.Count == 0, false, TypeFormat.AbsoluteUri, "uuid:" + Guid.NewGuid(), EnvelopeType, envelope, envelope.Length);
            for (int a = 0; a < attachments.Count; a++)
            {
                DimeAttachment attachment = attachments[a];
                var data = new MemoryStream();
                attachment.Stream.CopyTo(data);
                byte[] bytes = data.ToArray();
                int size = Math.Max(1, attachment.ChunkSize);
                int offset = 0;
                do
                {
                    int length = Math.Min(size, bytes.Length - offset);
                    bool more = offset + length < bytes.Length;
                    bool first = offset == 0;
                    byte[] part = new byte[length];
                    Array.Copy(bytes, offset, part, 0, length);
                    WriteRecord(output, false, a == attachments.Count - 1 && !more, more,
                        first ? attachment.TypeFormat : TypeFormat.Unchanged, first ? attachment.Id : "", first ? attachment.Type : "", part, length);
                    offset += length;
                } while (offset < bytes.Length);
            }
        }

        /// <summary>Reads a DIME message: returns the first record's data (the envelope) and adds the attachments.</summary>
        internal static byte[] Read(Stream input, DimeAttachmentCollection attachments)
        {
            byte[] envelope = null;
            DimeAttachment current = null;
            MemoryStream currentData = null;
            bool last = false;
            while (!last)
            {
                byte[] header = ReadExactly(input, 12);
                if (header == null) break;
                if (header[0] >> 3 != Version) throw new InvalidDataException("Not a DIME version 1 record.");
                bool chunked = (header[0] & 1) != 0;
                last = (header[0] & 2) != 0;
                var format = (TypeFormat)(header[1] >> 4);
                int optionsLength = header[2] << 8 | header[3];
                int idLength = header[4] << 8 | header[5];
                int typeLength = header[6] << 8 | header[7];
                int dataLength = header[8] << 24 | header[9] << 16 | header[10] << 8 | header[11];
                ReadExactly(input, Padded(optionsLength));
                string id = Encoding.ASCII.GetString(ReadExactly(input, Padded(idLength)), 0, idLength);
                string type = Encoding.ASCII.GetString(ReadExactly(input, Padded(typeLength)), 0, typeLength);
                byte[] data = ReadExactly(input, Padded(dataLength));
                if (envelope == null)
                {
                    envelope = new byte[dataLength];
                    Array.Copy(data, envelope, dataLength);
                    continue;
                }
                if (current == null)
                {
                    currentData = new MemoryStream();
                    current = new DimeAttachment(type, format, currentData) { Id = id, ChunkSize = dataLength };
                }
                currentData.Write(data, 0, dataLength);
                if (!chunked)
                {
                    currentData.Position = 0;
                    attachments.Add(current);
                    current = null;
                }
            }
            return envelope ?? new byte[0];
        }

        private static void WriteRecord(Stream output, bool begin, bool end, bool chunked, TypeFormat format, string id, string type, byte[] data, int length)
        {
            byte[] idBytes = Encoding.ASCII.GetBytes(id);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            byte[] header =
            {
                (byte)(Version << 3 | (begin ? 4 : 0) | (end ? 2 : 0) | (chunked ? 1 : 0)),
                (byte)((int)format << 4),
                0, 0,
                (byte)(idBytes.Length >> 8), (byte)idBytes.Length,
                (byte)(typeBytes.Length >> 8), (byte)typeBytes.Length,
                (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length
            };
            output.Write(header, 0, header.Length);
            WritePadded(output, idBytes, idBytes.Length);
            WritePadded(output, typeBytes, typeBytes.Length);
            WritePadded(output, data, length);
        }

        private static void WritePadded(Stream output, byte[] data, int length)
        {
            output.Write(data, 0, length);
            output.Write(new byte[Padded(length) - length], 0, Padded(length) - length);
        }

        private static int Padded(int length) => (length + 3) & ~3;

        private static byte[] ReadExactly(Stream input, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = input.Read(buffer, read, count - read);
                if (n == 0) return read == 0 && count > 0 ? null : buffer;
                read += n;
            }
            return buffer;
        }
    }
}
