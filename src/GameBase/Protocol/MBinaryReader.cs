/*
 * BinaryReader over an in-memory byte array with UTF-8 text, adding a reader for zero-terminated
 * strings.
 */
using System.IO;
using System.Text;

namespace GameBase.Protocol
{
    /// <summary>
    /// Reads a login-server body written by MBinaryWriter.
    /// </summary>
    public class MBinaryReader : BinaryReader
    {
        public MBinaryReader(byte[] data) : base(new MemoryStream(data), Encoding.UTF8)
        {
        }

        public string ReadStringC()
        {
            MemoryStream bytes = new MemoryStream();
            byte b;
            // Reads up to a zero byte, which is consumed but not returned; with no zero before the
            // end, ReadByte throws EndOfStreamException.
            while ((b = ReadByte()) != 0)
                bytes.WriteByte(b);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
