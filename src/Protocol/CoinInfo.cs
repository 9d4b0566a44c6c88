/*
 * Protobuf-net message holding a coin type and an amount on tags 1 and 2. Both are required, so
 * protobuf-net writes each as a varint even when it is zero.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"CoinInfo")]
    [global::System.Serializable]
    public class CoinInfo : global::ProtoBuf.IExtensible
    {
        private uint _coinType = default(uint);
        private uint _coinNum = default(uint);
        private IExtension extensionObject;
        
        public CoinInfo()
        {
        }
        
        /// <summary>
        /// Lazily creates, when createIfMissing is true, the store protobuf-net uses for fields
        /// with unknown tags, so those fields survive a read-then-write round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"coinType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint coinType
        {
            get { return _coinType; }
            set { _coinType = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"coinNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint coinNum
        {
            get { return _coinNum; }
            set { _coinNum = value; }
        }
    }
}
