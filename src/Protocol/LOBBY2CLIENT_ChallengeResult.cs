/*
 * Carries the outcome of an instance challenge to the client as one protobuf-net message. Only ret
 * and instanceId are required; the evaluation, boss and festivity sub-messages, three counters and
 * the win flag are optional and left out while they hold their defaults. The command id is
 * likewise skipped while it equals its initial constant.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_ChallengeResult")]
  public class LOBBY2CLIENT_ChallengeResult : IExtensible {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHALLENGE_RESULT;
    private uint _ret;
    private uint _instanceId;
    /// <summary>
    /// The three message-typed fields start null and carry DefaultValue(null), so each is written
    /// only when assigned.
    /// </summary>
    private ClientInstanceEvaluation _evaluation;
    private RebelArmyBoss _boss;
    private uint _heromap_share_count;
    private uint _elitemap_count;
    private uint _failTimes;
    private ClientFestivityInfo _heromap_enter_count;
    private bool _iswin;

    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_CHALLENGE_RESULT)]
    public PacketDef cmdId
    {
        get { return _cmdId;}
        set { _cmdId = value; }
    }

    /// <summary>
    /// Required, so a zero result code is still written rather than skipped.
    /// </summary>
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

    [ProtoMember(4, IsRequired = false, Name=@"evaluation", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(null)]
    public ClientInstanceEvaluation evaluation
    {
        get { return _evaluation;}
        set { _evaluation = value; }
    }

    [ProtoMember(5, IsRequired = false, Name=@"boss", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(null)]
    public RebelArmyBoss boss
    {
        get { return _boss;}
        set { _boss = value; }
    }

    /// <summary>
    /// Counters with a zero default: a value of 0 is omitted, and a reader that sees no field 6, 7
    /// or 8 keeps 0, so absence and zero cannot be told apart.
    /// </summary>
    [ProtoMember(6, IsRequired = false, Name=@"heromap_share_count", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(uint))]
    public uint heromap_share_count
    {
        get { return _heromap_share_count;}
        set { _heromap_share_count = value; }
    }

    [ProtoMember(7, IsRequired = false, Name=@"elitemap_count", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(uint))]
    public uint elitemap_count
    {
        get { return _elitemap_count;}
        set { _elitemap_count = value; }
    }

    [ProtoMember(8, IsRequired = false, Name=@"failTimes", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(uint))]
    public uint failTimes
    {
        get { return _failTimes;}
        set { _failTimes = value; }
    }

    [ProtoMember(9, IsRequired = false, Name=@"heromap_enter_count", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(null)]
    public ClientFestivityInfo heromap_enter_count
    {
        get { return _heromap_enter_count;}
        set { _heromap_enter_count = value; }
    }

    /// <summary>
    /// A false iswin is not written, so a reader cannot tell an explicit false from a missing
    /// field; both give false.
    /// </summary>
    [ProtoMember(10, IsRequired = false, Name=@"iswin", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(false)]
    public bool iswin
    {
        get { return _iswin;}
        set { _iswin = value; }
    }

    /// <summary>
    /// Lets protobuf-net keep fields it does not recognise, stored lazily in extensionObject.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
