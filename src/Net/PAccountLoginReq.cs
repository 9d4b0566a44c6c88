/*
 * The outgoing account-login request: it holds account, password and platform id and serializes
 * them with MBinaryWriter under ACCOUNT_LOGIN_REQ. It is send-only, so deserializing and extension
 * objects throw NotSupportedException.
 */
using ProtoBuf;

namespace Zenlavio.Net
{
	public class PAccountLoginReq : IExtensible, GameBase.Protocol.IProtocol
	{
        private string _account;
        private string _pwd;
        private ushort _platformId;

        public PAccountLoginReq(string account, string pwd, ushort platformId)
        {
            _account = account;
            _pwd = pwd;
            _platformId = platformId;
        }
        
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
            throw new System.NotSupportedException();
		}

        /// <summary>
        /// The fields are written in the order account, password, platform id; the receiving side
        /// must read them in that order.
        /// </summary>
        public byte[] ToBytes()
        {
            GameBase.Protocol.MBinaryWriter mbw = new GameBase.Protocol.MBinaryWriter();

            mbw.Write(_account);
            mbw.Write(_pwd);
            mbw.Write(_platformId);

            byte[] bytes = mbw.ToArray();
            mbw.Close();
            mbw = null;
            return bytes;
        }

        public void FromBytes(GameBase.Protocol.MBinaryReader mbr)
        {
            throw new System.NotSupportedException();
        }

        public GameBase.Protocol.EProtocolId GetProtocolId()
        {
            return GameBase.Protocol.EProtocolId.ACCOUNT_LOGIN_REQ;
        }
    }
}
