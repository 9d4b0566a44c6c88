/*
 * Defines the reply to an instance challenge. LOBBY2CLIENT_ChallengeInstanceRet holds a result
 * code, the instance id, a list of InstanceReward entries and an optional ClientBattlePlayer, and
 * protobuf-net writes each reward as a nested message. InstanceReward groups two experience values
 * with four repeated lists. Both classes keep undeclared fields through their extension object, so
 * those fields survive a read and a rewrite.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"InstanceReward")]
  public class InstanceReward : IExtensible {
    /// <summary>
    /// The lists are readonly and created here, so the getters never return null; protobuf-net
    /// fills them by adding to the existing instance on read, and an empty list writes nothing.
    /// </summary>
    private readonly List<ItemInfo> _opt_items = new List<ItemInfo>();
    private readonly List<uint> _heros = new List<uint>();
    private readonly List<CoinInfo> _coin = new List<CoinInfo>();
    private readonly List<uint> _equip = new List<uint>();
    private uint _rewardExp;
    private uint _heroExp;

    private IExtension extensionObject;

    /// <summary>
    /// Optional with a zero default: a zero value is not written and reads back as zero.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"rewardExp", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(uint))]
    public uint rewardExp
    {
        get { return _rewardExp;}
        set { _rewardExp = value; }
    }

    [ProtoMember(2, IsRequired = false, Name=@"heroExp", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(uint))]
    public uint heroExp
    {
        get { return _heroExp;}
        set { _heroExp = value; }
    }

    [ProtoMember(3, Name=@"opt_items", DataFormat = DataFormat.Default)]
    public List<ItemInfo> opt_items
    {
        get { return _opt_items; }
    }

    /// <summary>
    /// Repeated uint fields with no IsPacked setting go out unpacked, one tag and varint per
    /// element.
    /// </summary>
    [ProtoMember(4, Name=@"heros", DataFormat = DataFormat.TwosComplement)]
    public List<uint> heros
    {
        get { return _heros; }
    }

    [ProtoMember(5, Name=@"coin", DataFormat = DataFormat.Default)]
    public List<CoinInfo> coin
    {
        get { return _coin; }
    }

    [ProtoMember(6, Name=@"equip", DataFormat = DataFormat.TwosComplement)]
    public List<uint> equip
    {
        get { return _equip; }
    }

    /// <summary>
    /// Hands protobuf-net the store for fields the contract does not declare; it is created on
    /// demand only when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }

  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_ChallengeInstanceRet")]
  public class LOBBY2CLIENT_ChallengeInstanceRet : IExtensible {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHALLENGE_INSTANCE_RET;
    private uint _ret;
    private uint _instanceId;
    /// <summary>
    /// Each InstanceReward here is serialized as a length-delimited nested message under field 4.
    /// </summary>
    private readonly List<InstanceReward> _rewardList = new List<InstanceReward>();
    private ClientBattlePlayer _battle_player;

    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_CHALLENGE_INSTANCE_RET)]
    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
        get { return _cmdId;}
        set { _cmdId = value; }
    }

    [ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
    public uint ret
    {
        get { return _ret;}
        set { _ret = value; }
    }

    [ProtoMember(3, IsRequired = true, Name=@"instanceId", DataFormat = DataFormat.TwosComplement)]
    public uint instanceId
    {
        get { return _instanceId;}
        set { _instanceId = value; }
    }

    [ProtoMember(4, Name=@"rewardList", DataFormat = DataFormat.Default)]
    public List<InstanceReward> rewardList
    {
        get { return _rewardList; }
    }

    /// <summary>
    /// Null by default, so no field 5 is written when no battle player is set and a reader leaves
    /// it null.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name=@"battle_player", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(null)]
    public ClientBattlePlayer battle_player
    {
        get { return _battle_player;}
        set { _battle_player = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
