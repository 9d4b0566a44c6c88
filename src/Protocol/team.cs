/*
 * Defines protobuf-net messages for a team battle. ClientServerTeamPlayer wraps a
 * ClientBattlePlayer with position, leader, ready and robot flags and honor values. ServerTeamPos
 * pairs a position with a character id. ClientServerTeamFightTurn records two positions with their
 * hp and dead flags. ClientServerTeamBattleResult holds two player lists, an mvp id list, a turn
 * list and two team numbers. The result embeds players and turns as repeated sub-messages, so
 * reading one result builds the whole tree of objects.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using ProtoBuf.Meta;
using Zenlavio;
  
namespace Zenlavio.Protocol{ 
[global::ProtoBuf.ProtoContract(Name=@"ClientServerTeamPlayer")]
  [System.Serializable]
  public partial class ClientServerTeamPlayer : global::ProtoBuf.IExtensible
  {
    public ClientServerTeamPlayer() {}
    
    private ClientBattlePlayer _battle_player;
    /// <summary>
    /// Required and written as a length-delimited sub-message whose layout comes from the
    /// ClientBattlePlayer type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ClientBattlePlayer battle_player
    {
      get { return _battle_player; }
      set { _battle_player = value; }
    }
    private bool _isleader;
    /// <summary>
    /// isleader, isready and isrobot are optional bools that default to false. Only true values are
    /// written, so an absent field reads as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isleader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isleader
    {
      get { return _isleader; }
      set { _isleader = value; }
    }
    private uint _pos;
    /// <summary>
    /// Optional here with default 0, so position 0 is omitted. In ServerTeamPos, pos is required
    /// and 0 is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private bool _isready;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isready", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isready
    {
      get { return _isready; }
      set { _isready = value; }
    }
    private bool _isrobot;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"isrobot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isrobot
    {
      get { return _isrobot; }
      set { _isrobot = value; }
    }
    /// <summary>
    /// Starts null and is not written while null. After reading a message without field 6 it stays
    /// null, so callers must check before use.
    /// </summary>
    private ServerTeamBattle _battle_attr = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"battle_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ServerTeamBattle battle_attr
    {
      get { return _battle_attr; }
      set { _battle_attr = value; }
    }
    private uint _honor;
    /// <summary>
    /// honor and honor_rank are independent optional uints. Nothing here ties one to the other, and
    /// both are omitted when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint honor
    {
      get { return _honor; }
      set { _honor = value; }
    }
    private uint _honor_rank;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"honor_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint honor_rank
    {
      get { return _honor_rank; }
      set { _honor_rank = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"ServerTeamPos")]
  [System.Serializable]
  public partial class ServerTeamPos : global::ProtoBuf.IExtensible
  {
    public ServerTeamPos() {}
    
    private uint _pos;
    /// <summary>
    /// Required, so position 0 is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private ulong _charid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"ClientServerTeamFightTurn")]
  [System.Serializable]
  public partial class ClientServerTeamFightTurn : global::ProtoBuf.IExtensible
  {
    public ClientServerTeamFightTurn() {}
    
    /// <summary>
    /// Fields pair by suffix: pos1 goes with hp1 and dead1, and pos2 with hp2 and dead2. Nothing
    /// links a dead flag to its hp, so hp1 of 0 with dead1 false is accepted.
    /// </summary>
    private uint _pos1;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pos1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pos1
    {
      get { return _pos1; }
      set { _pos1 = value; }
    }
    private uint _pos2;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pos2
    {
      get { return _pos2; }
      set { _pos2 = value; }
    }
    private uint _hp1;
    /// <summary>
    /// hp values are uints, so they cannot carry a negative amount. A value of 0 is still written
    /// because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hp1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hp1
    {
      get { return _hp1; }
      set { _hp1 = value; }
    }
    private uint _hp2;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"hp2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hp2
    {
      get { return _hp2; }
      set { _hp2 = value; }
    }
    private bool _dead1;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dead1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool dead1
    {
      get { return _dead1; }
      set { _dead1 = value; }
    }
    private bool _dead2;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"dead2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool dead2
    {
      get { return _dead2; }
      set { _dead2 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"ClientServerTeamBattleResult")]
  [System.Serializable]
  public partial class ClientServerTeamBattleResult : global::ProtoBuf.IExtensible
  {
    public ClientServerTeamBattleResult() {}
    
    /// <summary>
    /// Read-only list filled in place. Each player is written as a separate field-1 sub-message,
    /// and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ClientServerTeamPlayer> _item1 = new global::System.Collections.Generic.List<ClientServerTeamPlayer>();
    [global::ProtoBuf.ProtoMember(1, Name=@"item1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientServerTeamPlayer> item1
    {
      get { return _item1; }
    }

    private readonly global::System.Collections.Generic.List<ClientServerTeamPlayer> _item2 = new global::System.Collections.Generic.List<ClientServerTeamPlayer>();
    [global::ProtoBuf.ProtoMember(2, Name=@"item2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientServerTeamPlayer> item2
    {
      get { return _item2; }
    }

    private uint _winteam;
    /// <summary>
    /// A plain uint. Nothing here checks that it names item1 or item2 or that it relates to myteam.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"winteam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint winteam
    {
      get { return _winteam; }
      set { _winteam = value; }
    }
    private readonly global::System.Collections.Generic.List<ulong> _mvp = new global::System.Collections.Generic.List<ulong>();
    /// <summary>
    /// Non-packed repeated ulongs. Each id is written as its own varint entry with key 0x20.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"mvp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> mvp
    {
      get { return _mvp; }
    }

    private readonly global::System.Collections.Generic.List<ClientServerTeamFightTurn> _turn = new global::System.Collections.Generic.List<ClientServerTeamFightTurn>();
    /// <summary>
    /// Turns are written and read back in list order, so the sequence of entries preserves their
    /// order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"turn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientServerTeamFightTurn> turn
    {
      get { return _turn; }
    }

    private uint _myteam;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"myteam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint myteam
    {
      get { return _myteam; }
      set { _myteam = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
