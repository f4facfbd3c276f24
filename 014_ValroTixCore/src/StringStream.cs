using System.IO;
using System.Text;

namespace ValroTix.Core
{
    /// <summary>
    /// Stream over an in-memory buffer whose whole written content can be read back as UTF-8 text
    /// through ToString.
    /// </summary>
    public class StringStream : Stream
    {
        private readonly MemoryStream _stream;

        public StringStream(string s)
        {
            // The text is stored as UTF-8 bytes and the stream starts at position 0, ready to be
            // read.
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            _stream = new MemoryStream(bytes, 0, bytes.Length, true, true);
        }

        public StringStream()
        {
            _stream = new MemoryStream();
        }

        public StringStream(int size)
        {
            _stream = new MemoryStream(size);
        }

        public override void Flush()
        {
            _stream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _stream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _stream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _stream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _stream.Write(buffer, offset, count);
        }

        public override bool CanRead => _stream.CanRead;

        public override bool CanSeek => _stream.CanSeek;

        public override bool CanWrite => _stream.CanWrite;

        public override long Length => _stream.Length; 

        public override long Position {
            get => _stream.Position; 
            set => _stream.Position = value; 
        }
        
        public override string ToString()
        {
            // Decodes only the first Length bytes, because GetBuffer returns the whole backing
            // array, which can be larger. The result does not depend on Position. The string
            // constructor's buffer is publicly visible, so GetBuffer also works on a stream built
            // that way.
            string jsonString = Encoding.UTF8.GetString(_stream.GetBuffer(), 0, (int)_stream.Length);
            return jsonString;
        }

        public override int ReadByte()
        {
            return _stream.ReadByte();
        }
        public override void WriteByte(byte value)
        {
            _stream.WriteByte(value);
        }
    }
}
