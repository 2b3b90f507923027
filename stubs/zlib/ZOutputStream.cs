// Stand-in for zlib's ZOutputStream (inflating mode): collects the zlib data written to it and, on finish(), writes the inflated bytes to the wrapped stream (System.IO.Compression does the work).
using System;
using System.IO;
using System.IO.Compression;

namespace zlib
{
    public class ZOutputStream : Stream
    {
        private readonly Stream output;
        private readonly MemoryStream input = new MemoryStream();

        public ZOutputStream(Stream output) { this.output = output; }

        public override void Write(byte[] buffer, int offset, int count) => input.Write(buffer, offset, count);

        public void finish()
        {
            input.Position = 0;
            using (var z = new ZLibStream(input, CompressionMode.Decompress, true)) z.CopyTo(output);
            output.Flush();
        }

        public override void Flush() { }
        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => input.Length;
        public override long Position { get => input.Position; set => throw new NotSupportedException(); }
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
