/*
 * Carries two unsigned numbers, ratio and copper, as a protobuf-net message under tags 1 and 2.
 * Both are marked required, so each is written even when it is 0.
 */
namespace Zenlavio.Protocol
{
    #region Header

    using ProtoBuf;
    using System;

    #endregion

    [global::System.Serializable, ProtoContract(Name = @"GainTreasuresInfo")]
    public class GainTreasuresInfo : IExtensible
    {
        private uint _ratio;

        [ProtoMember(1, IsRequired = true, Name = @"ratio", DataFormat = DataFormat.TwosComplement)]
        public uint ratio
        {
            get { return _ratio; }
            set { _ratio = value; }
        }
        private uint _copper;

        [ProtoMember(2, IsRequired = true, Name = @"copper", DataFormat = DataFormat.TwosComplement)]
        public uint copper
        {
            get { return _copper; }
            set { _copper = value; }
        }

        /// <summary>
        /// Holds any incoming fields with tags other than 1 and 2, so they are written back out if
        /// this object is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
