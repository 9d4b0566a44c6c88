/*
 * The incoming login reply under LOGIN_RET: FromBytes reads one result byte, exposed read-only as
 * LoginResult. It is receive-only, so serializing and extension objects throw
 * NotSupportedException.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Net
{
	public class PLoginRet : IExtensible, GameBase.Protocol.IProtocol
	{
        private byte _loginResult;

        public byte LoginResult
        {
            get
            {
                return _loginResult;
            }
        }



        public byte[] ToBytes()
        {
            throw new NotSupportedException();
        }

        public void FromBytes(GameBase.Protocol.MBinaryReader mbr)
        {
            _loginResult = mbr.ReadByte();
        }

        public GameBase.Protocol.EProtocolId GetProtocolId()
        {
            return GameBase.Protocol.EProtocolId.LOGIN_RET;
        }


        public IExtension GetExtensionObject(bool createIfMissing)
        {
            throw new NotSupportedException();
        }
    }
}
