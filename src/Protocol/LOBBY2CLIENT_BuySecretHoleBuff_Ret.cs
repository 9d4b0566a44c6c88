/*
 * A protobuf-net reply for a buff purchase, carrying a required ret value, the repeated buff list
 * and an optional stars count.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Zenlavio.Protocol{ 
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_BuySecretHoleBuff_Ret")]
  public class LOBBY2CLIENT_BuySecretHoleBuff_Ret : global::ProtoBuf.IExtensible
  {
    public LOBBY2CLIENT_BuySecretHoleBuff_Ret() {}
    
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_BUYSECRETHOLEBUFF_RET;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_BUYSECRETHOLEBUFF_RET)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _ret;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// buff has no setter; deserialisation appends into this list, so reusing an instance for a
    /// second read would add to the entries already there.
    /// </summary>
    private readonly List<uint> _buff = new List<uint>();
    [global::ProtoBuf.ProtoMember(3, Name=@"buff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> buff
    {
      get { return _buff; }
    }
    /// <summary>
    /// stars defaults to 0 and is omitted when 0, so a zero count and a missing field look the same
    /// to the reader.
    /// </summary>
    private uint _stars = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stars
    {
      get { return _stars; }
      set { _stars = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
