// Stand-in for the PowerPoint interop: a slide of a presentation.
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// A slide read from the package. The stand-in has no renderer: Export writes a plain white
    /// image (a PNG) of the size asked for, so an import goes on with one image per slide.
    /// </summary>
    public class Slide : _Slide
    {
        internal Slide(int slideNumber, XElement shapeTree)
        {
            SlideNumber = slideNumber;
            Shapes = new Shapes(shapeTree);
        }

        public int SlideNumber { get; }

        public Shapes Shapes { get; }

        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            // Rows of 8-bit grey pixels, each led by its filter byte (0, none); 255 is white.
            var pixels = new byte[(ScaleWidth + 1) * ScaleHeight];
            for (int row = 0; row < ScaleHeight; row++)
            {
                Array.Fill(pixels, (byte)255, row * (ScaleWidth + 1) + 1, ScaleWidth);
            }

            var compressed = new MemoryStream();
            using (var zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                zlib.Write(pixels, 0, pixels.Length);
            }

            var header = new byte[13];
            WriteBigEndian(header, 0, (uint)ScaleWidth);
            WriteBigEndian(header, 4, (uint)ScaleHeight);
            header[8] = 8;

            using (var file = File.Create(FileName))
            {
                file.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });
                WriteChunk(file, "IHDR", header);
                WriteChunk(file, "IDAT", compressed.ToArray());
                WriteChunk(file, "IEND", Array.Empty<byte>());
            }
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 12];
            WriteBigEndian(chunk, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            data.CopyTo(chunk, 8);
            WriteBigEndian(chunk, chunk.Length - 4, Crc32(chunk, 4, data.Length + 4));
            stream.Write(chunk);
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        /// <summary>
        /// The chunk checksum PNG names (CRC-32, polynomial 0xEDB88320), over the type and data.
        /// </summary>
        private static uint Crc32(byte[] buffer, int offset, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
