/*
 * A protobuf-net reply for an attack request, pairing a required ret value with two optional
 * nested ClientBattlePlayer records, self under tag 3 and enemy under tag 4.
 */
using System;
using ProtoBuf;
namespace Zenlavio.Protocol{ 
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_AttackSecretHole_Ret")]
  public class LOBBY2CLIENT_AttackSecretHole_Ret : global::ProtoBuf.IExtensible
  {
    public LOBBY2CLIENT_AttackSecretHole_Ret() {}
    
    /// <summary>
    /// The attribute order has no effect; as in the other messages, cmdId equals its DefaultValue
    /// and is omitted from the output unless reassigned.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ATTACKSECRETHOLE_RET;
    [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_ATTACKSECRETHOLE_RET)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _ret;
    /// <summary>
    /// ret is always serialised, including the value 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Both player records default to null and are written only when assigned, so a reply carrying
    /// only ret leaves them null on the receiving side.
    /// </summary>
    private ClientBattlePlayer _self = default(ClientBattlePlayer);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="self", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(ClientBattlePlayer))]
    public ClientBattlePlayer self
    {
      get { return _self; }
      set { _self = value; }
    }
    private ClientBattlePlayer _enemy = default(ClientBattlePlayer);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="enemy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(ClientBattlePlayer))]
    public ClientBattlePlayer enemy
    {
      get { return _enemy; }
      set { _enemy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
