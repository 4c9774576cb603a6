using System.IO;
using System.IO.Compression;

namespace TorleRo
{
    /// <summary>
    /// zlib streams (RFC 1950): a 2-byte header, raw deflate data and an Adler-32 checksum.
    /// </summary>
    public static class ZlibHelp
    {
        public static byte[] Compress(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ms.WriteByte(0x78);
                ms.WriteByte(0x9C);
                using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Compress, true))
                {
                    ds.Write(data, 0, data.Length);
                }
                uint a = 1, b = 0;
                foreach (byte x in data)
                {
                    a = (a + x) % 65521;
                    b = (b + a) % 65521;
                }
                uint adler = (b << 16) | a;
                ms.Write(new byte[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Skips the 2-byte header and inflates the rest; the checksum is not checked.
        /// </summary>
        public static byte[] UnCompress(byte[] data)
        {
            using (MemoryStream input = new MemoryStream(data, 2, data.Length - 2))
            using (DeflateStream ds = new DeflateStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                ds.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
