/*
 * A protobuf-net notification carrying search-tomb state: a required ret value, optional uint
 * counters id, step, rate, done_event and event, and the flags iswin and isgo. It also holds two
 * optional nested ClientBattlePlayer records, opponent and self, and a repeated sources list.
 * Every member except ret is optional and left off the wire when equal to its default, so readers
 * see 0, false, null or an empty list for anything the sender did not set. Tags are local to this
 * message, so self here uses tag 10 while the same-named member in the attack reply uses tag 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Zenlavio.Protocol{ 
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_GetSearchTombInfo_Ntf")]
  public class LOBBY2CLIENT_GetSearchTombInfo_Ntf : global::ProtoBuf.IExtensible
  {
    public LOBBY2CLIENT_GetSearchTombInfo_Ntf() {}
    
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETSEARCHTOMBINFO_NTF;
    [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_GETSEARCHTOMBINFO_NTF)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    /// <summary>
    /// ret is the only required member and is written even when 0.
    /// </summary>
    private uint _ret;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// id, step, rate, done_event and event all default to 0 and vanish from the output at that
    /// value.
    /// </summary>
    private uint _id = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private uint _step = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint step
    {
      get { return _step; }
      set { _step = value; }
    }
    private uint _rate = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rate
    {
      get { return _rate; }
      set { _rate = value; }
    }
    private uint _done_event = default(uint);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="done_event", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint done_event
    {
      get { return _done_event; }
      set { _done_event = value; }
    }
    /// <summary>
    /// The @ prefix lets the C# keyword serve as a property name; the wire name stays "event" and
    /// the tag stays 7.
    /// </summary>
    private uint _event = default(uint);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="event", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint @event
    {
      get { return _event; }
      set { _event = value; }
    }
    /// <summary>
    /// iswin and isgo are written only when true.
    /// </summary>
    private bool _iswin = default(bool);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="iswin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool iswin
    {
      get { return _iswin; }
      set { _iswin = value; }
    }
    /// <summary>
    /// opponent is null unless set, and a null nested message is not written, so tag 9 is absent in
    /// that case.
    /// </summary>
    private ClientBattlePlayer _opponent = default(ClientBattlePlayer);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="opponent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(ClientBattlePlayer))]
    public ClientBattlePlayer opponent
    {
      get { return _opponent; }
      set { _opponent = value; }
    }
    /// <summary>
    /// self is a separate instance from opponent; both are written length-delimited under their own
    /// tags.
    /// </summary>
    private ClientBattlePlayer _self = default(ClientBattlePlayer);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="self", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(ClientBattlePlayer))]
    public ClientBattlePlayer self
    {
      get { return _self; }
      set { _self = value; }
    }
    /// <summary>
    /// Decoded ClientSource entries are appended to this list in wire order; an empty list produces
    /// no tag 11 at all.
    /// </summary>
    private readonly List<ClientSource> _sources = new List<ClientSource>();
    [global::ProtoBuf.ProtoMember(11, Name=@"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<ClientSource> sources
    {
      get { return _sources; }
    }
    private bool _isgo = default(bool);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="isgo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isgo
    {
      get { return _isgo; }
      set { _isgo = value; }
    }
    /// <summary>
    /// Holds any fields with tags outside 1 to 12 that arrive on this message.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
