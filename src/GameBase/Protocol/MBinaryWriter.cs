using System.IO;
using System.Text;

namespace GameBase.Protocol
{
    /// <summary>
    /// Writes a login-server body: BinaryWriter's little-endian values, plus StringC, a NUL-terminated UTF-8 string.
    /// </summary>
    public class MBinaryWriter : BinaryWriter
    {
        public MBinaryWriter() : base(new MemoryStream(), Encoding.UTF8)
        {
        }

        public void WriteStringC(string value)
        {
            if (!string.IsNullOrEmpty(value))
                Write(Encoding.UTF8.GetBytes(value));
            Write((byte)0);
        }

        public byte[] ToArray()
        {
            Flush();
            return ((MemoryStream)BaseStream).ToArray();
        }
    }
}
