using System;
using System.Buffers.Binary;
using System.IO;
using ProtoBuf;

namespace GameBase.Protocol
{
    /// <summary>
    /// The packet framing shared by ProtocolProxy and the stand-in server: a header of PROTOCOL_HEAD_LENGTH bytes,
    /// the packet's whole length (header included) in PACKGE_LEN bytes then the message id, both little-endian,
    /// then the body: IProtocol bytes for the login server, a protobuf-net serialization for the game server.
    /// </summary>
    public static class ProtocolPacket
    {
        public const int MAX_LENGTH = 16 * 1024 * 1024;

        public static byte[] Pack(uint id, byte[] body)
        {
            int head = ProtocolConf.PROTOCOL_HEAD_LENGTH;
            byte[] packet = new byte[head + body.Length];
            BinaryPrimitives.WriteInt32LittleEndian(packet, packet.Length);
            BinaryPrimitives.WriteUInt32LittleEndian(packet.AsSpan(ProtocolConf.PACKGE_LEN), id);
            Buffer.BlockCopy(body, 0, packet, head, body.Length);
            return packet;
        }

        /// <summary>
        /// Blocks until a whole packet is read; false when the stream ends.
        /// </summary>
        public static bool Read(Stream stream, out uint id, out byte[] body)
        {
            id = 0;
            body = null;
            byte[] header = new byte[ProtocolConf.PROTOCOL_HEAD_LENGTH];
            if (!ReadFully(stream, header))
                return false;
            int length = BinaryPrimitives.ReadInt32LittleEndian(header);
            if (length < header.Length || length > MAX_LENGTH)
                throw new InvalidDataException("bad packet length " + length);
            id = BinaryPrimitives.ReadUInt32LittleEndian(header.AsSpan(ProtocolConf.PACKGE_LEN));
            body = new byte[length - header.Length];
            return ReadFully(stream, body);
        }

        public static byte[] Serialize(object message)
        {
            MemoryStream stream = new MemoryStream();
            Serializer.NonGeneric.Serialize(stream, message);
            return stream.ToArray();
        }

        public static object Deserialize(Type type, byte[] body)
        {
            return Serializer.NonGeneric.Deserialize(type, new MemoryStream(body));
        }

        public static IProtocol FromBytes(Type type, byte[] body)
        {
            IProtocol message = (IProtocol)Activator.CreateInstance(type);
            message.FromBytes(new MBinaryReader(body));
            return message;
        }

        private static bool ReadFully(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }
    }
}
