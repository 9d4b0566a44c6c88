/*
 * Message contracts for protobuf-net, each class mapping one wire message, with every property
 * tagged by a field number that has to match the peer's schema. Four messages carry a cmdId preset
 * to their own PacketDef value plus a required ret field, and SweepSecretHoleInfo is a nested
 * entry carried in the sweep reply's item list. Repeated fields are exposed as read-only lists
 * that the serializer fills by adding to them. Each class keeps an extension object so fields with
 * tags it does not declare are held rather than dropped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio
{
  namespace Protocol
  {

    [global::System.Serializable, global::ProtoBuf.ProtoContract (Name = @"LOBBY2CLIENT_ChooseSecretHole_Ret")]
    public partial class LOBBY2CLIENT_ChooseSecretHole_Ret : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The parameterless constructor lets protobuf-net create the instance before it sets the
      /// fields it reads.
      /// </summary>
      public LOBBY2CLIENT_ChooseSecretHole_Ret () {}
      
      /// <summary>
      /// The field initializer and the DefaultValue hold the same PacketDef value, so protobuf-net
      /// leaves cmdId out while it is unchanged, and a decoded message without tag 1 still reports
      /// this command.
      /// </summary>
      private global::Zenlavio.Protocol.PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHOOSESECRETHOLE_RET;
      [global::ProtoBuf.ProtoMember (1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue (PacketDef.LOBBY2CLIENT_CHOOSESECRETHOLE_RET)]
      public PacketDef cmdId 
      {
        get { return _cmdId; }
        set { _cmdId = value; }
      }
      
      /// <summary>
      /// Marked IsRequired, so ret is written even when it is 0, unlike the optional uint fields
      /// below, whose DefaultValue of 0 lets the serializer skip them.
      /// </summary>
      private uint _ret;
      [global::ProtoBuf.ProtoMember (2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      
      /// <summary>
      /// Optional with default 0: a value of 0 is not sent, so a receiver cannot tell an explicit 0
      /// from an absent field.
      /// </summary>
      private uint _enterorquit;
      [global::ProtoBuf.ProtoMember (3, IsRequired = false, Name = @"enterorquit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint enterorquit
      {
        get { return _enterorquit; }
        set { _enterorquit = value; }
      }
      
      private uint _currid;
      [global::ProtoBuf.ProtoMember (4, IsRequired = false, Name = @"currid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint currid
      {
        get { return _currid; }
        set { _currid = value; }
      }
      
      /// <summary>
      /// Repeated field with no setter; the list is created once here and the serializer appends
      /// decoded entries to it, so callers add to it or clear it rather than replacing it. An empty
      /// list writes nothing for tag 5.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.RobotEffect> _robot = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.RobotEffect>();
      [global::ProtoBuf.ProtoMember (5, Name = @"robot", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<global::Zenlavio.Protocol.RobotEffect> robot
      {
        get { return _robot; }
      }
      
      private uint _max_id;
      [global::ProtoBuf.ProtoMember (6, IsRequired = false, Name = @"max_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint max_id
      {
        get { return _max_id; }
        set { _max_id = value; }
      }
      /// <summary>
      /// Backing store handed out through GetExtensionObject; it stays null until a call passes
      /// createIfMissing as true, and then holds data for tags this class does not declare.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract (Name = @"SweepSecretHoleInfo")]
    public partial class SweepSecretHoleInfo : global::ProtoBuf.IExtensible
    {
      public SweepSecretHoleInfo () {}
      
      /// <summary>
      /// floor is the only required field of this entry, so it is always written, while source_crit
      /// is left out when it is 0.
      /// </summary>
      private uint _floor;
      [global::ProtoBuf.ProtoMember (1, IsRequired = true, Name = @"floor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint floor
      {
        get { return _floor; }
        set { _floor = value; }
      }
      
      /// <summary>
      /// Entries of the repeated sources field under tag 2, filled by appending during decode.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource> _sources = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource>();
      [global::ProtoBuf.ProtoMember (2, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource> sources
      {
        get { return _sources; }
      }
      
      private uint _source_crit;
      [global::ProtoBuf.ProtoMember (3, IsRequired = false, Name = @"source_crit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint source_crit
      {
        get { return _source_crit; }
        set { _source_crit = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract (Name = @"LOBBY2CLIENT_SweepSecretHole_Ret")]
    public partial class LOBBY2CLIENT_SweepSecretHole_Ret : global::ProtoBuf.IExtensible
    {
      public LOBBY2CLIENT_SweepSecretHole_Ret () {}
      
      /// <summary>
      /// Preset to this reply's own PacketDef value in the same way as the other replies; its
      /// payload fields start at tag 3.
      /// </summary>
      private global::Zenlavio.Protocol.PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SWEEPSECRETHOLE_RET;
      [global::ProtoBuf.ProtoMember (1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue (PacketDef.LOBBY2CLIENT_SWEEPSECRETHOLE_RET)]
      public PacketDef cmdId 
      {
        get { return _cmdId; }
        set { _cmdId = value; }
      }
      
      private uint _ret;
      [global::ProtoBuf.ProtoMember (2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      
      private uint _id;
      [global::ProtoBuf.ProtoMember (3, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint id
      {
        get { return _id; }
        set { _id = value; }
      }
      
      private uint _floor;
      [global::ProtoBuf.ProtoMember (4, IsRequired = false, Name = @"floor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint floor
      {
        get { return _floor; }
        set { _floor = value; }
      }
      
      private uint _stars;
      [global::ProtoBuf.ProtoMember (5, IsRequired = false, Name = @"stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint stars
      {
        get { return _stars; }
        set { _stars = value; }
      }
      
      /// <summary>
      /// Each element is a whole SweepSecretHoleInfo message written under tag 6, one
      /// length-prefixed entry per list item, in list order.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.SweepSecretHoleInfo> _item = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.SweepSecretHoleInfo>();
      [global::ProtoBuf.ProtoMember (6, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<global::Zenlavio.Protocol.SweepSecretHoleInfo> item
      {
        get { return _item; }
      }
      
      /// <summary>
      /// Sub-message with a null default: nothing is written for tag 7 until a ClientGoodsInfo is
      /// assigned, and after decoding goods stays null if the peer sent none, so readers check it
      /// before use.
      /// </summary>
      private global::Zenlavio.Protocol.ClientGoodsInfo _goods = null;
      [global::ProtoBuf.ProtoMember (7, IsRequired = false, Name = @"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(global::Zenlavio.Protocol.ClientGoodsInfo))]
      public global::Zenlavio.Protocol.ClientGoodsInfo goods
      {
        get { return _goods; }
        set { _goods = value; }
      }
      
      /// <summary>
      /// Repeated uint values encoded as varints under tag 8; without IsPacked each value goes out
      /// with its own tag.
      /// </summary>
      private readonly global::System.Collections.Generic.List<uint> _buff = new global::System.Collections.Generic.List<uint>();
      [global::ProtoBuf.ProtoMember (8, Name = @"buff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<uint> buff
      {
        get { return _buff; }
      }
      
      /// <summary>
      /// Tags have to stay unique within the message, so a new field needs a number other than 1 to
      /// 9.
      /// </summary>
      private uint _floor_stars;
      [global::ProtoBuf.ProtoMember (9, IsRequired = false, Name = @"floor_stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(uint))]
      public uint floor_stars
      {
        get { return _floor_stars; }
        set { _floor_stars = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract (Name = @"LOBBY2CLIENT_BuySecretHoleGoods_Ret")]
    public partial class LOBBY2CLIENT_BuySecretHoleGoods_Ret : global::ProtoBuf.IExtensible
    {
      public LOBBY2CLIENT_BuySecretHoleGoods_Ret () {}
      
      private global::Zenlavio.Protocol.PacketDef _cmdId = PacketDef.LOBBY2CLIENT_BUYSECRETHOLEGOODS_RET;
      [global::ProtoBuf.ProtoMember (1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue (PacketDef.LOBBY2CLIENT_BUYSECRETHOLEGOODS_RET)]
      public PacketDef cmdId 
      {
        get { return _cmdId; }
        set { _cmdId = value; }
      }
      
      private uint _ret;
      [global::ProtoBuf.ProtoMember (2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      
      /// <summary>
      /// Besides cmdId and ret, this reply declares only the ClientSource list under tag 3.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource> _sources = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource>();
      [global::ProtoBuf.ProtoMember (3, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource> sources
      {
        get { return _sources; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract (Name = @"LOBBY2CLIENTBUYSevenOneInFour")]
    public partial class LOBBY2CLIENTBUYSevenOneInFour : global::ProtoBuf.IExtensible
    {
      public LOBBY2CLIENTBUYSevenOneInFour () {}
      
      private global::Zenlavio.Protocol.PacketDef _cmdId = PacketDef.LOBBY2CLIENT_BUYSEVENONEINFOUR;
      [global::ProtoBuf.ProtoMember (1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue (PacketDef.LOBBY2CLIENT_BUYSEVENONEINFOUR)]
      public PacketDef cmdId 
      {
        get { return _cmdId; }
        set { _cmdId = value; }
      }
      
      private uint _ret;
      [global::ProtoBuf.ProtoMember (2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint ret
      {
        get { return _ret; }
        set { _ret = value; }
      }
      
      private uint _index;
      /// <summary>
      /// Unlike the optional fields of the other replies, index, choice and buyNum are all required
      /// here, so each is written even when it is 0.
      /// </summary>
      [global::ProtoBuf.ProtoMember (3, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint index
      {
        get { return _index; }
        set { _index = value; }
      }
      
      private uint _choice;
      [global::ProtoBuf.ProtoMember (4, IsRequired = true, Name = @"choice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint choice
      {
        get { return _choice; }
        set { _choice = value; }
      }
      
      private uint _buyNum;
      [global::ProtoBuf.ProtoMember (5, IsRequired = true, Name = @"buyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint buyNum
      {
        get { return _buyNum; }
        set { _buyNum = value; }
      }
      
      /// <summary>
      /// Repeated sources under tag 6, after the required scalar fields at tags 2 to 5.
      /// </summary>
      private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource> _sources = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource>();
      [global::ProtoBuf.ProtoMember (6, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource> sources
      {
        get { return _sources; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  }
}
