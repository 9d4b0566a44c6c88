/*
 * Carries a weekly box id and three daily box ids to the client as a notification packet. Each id
 * is a required uint written even when zero, after the optional cmdId tag.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_SupremeHotBoxNtf")]
  public class LOBBY2CLIENT_SupremeHotBoxNtf : IExtensible
  {
    /// <summary>
    /// Matches the DefaultValue attribute, so the cmdId a receiver decodes is the same whether or
    /// not it was written.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SUPREMEHOTBOX_NTF;
    private uint _weekBoxId;
    /// <summary>
    /// The three daily slots are separate fields 3 to 5 rather than a list. Their count is fixed at
    /// three, and adding a slot needs a new field number.
    /// </summary>
    private uint _dayBox_1;
    private uint _dayBox_2;
    private uint _dayBox_3;
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_SUPREMEHOTBOX_NTF), ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
      get
      {
        return this._cmdId;
      }
      set
      {
        this._cmdId = value;
      }
    }

    [ProtoMember(2, IsRequired=true, Name="weekBoxId", DataFormat=DataFormat.TwosComplement)]
    public uint weekBoxId
    {
      get
      {
        return this._weekBoxId;
      }
      set
      {
        this._weekBoxId = value;
      }
    }

    [ProtoMember(3, IsRequired=true, Name="dayBox_1", DataFormat=DataFormat.TwosComplement)]
    public uint dayBox_1
    {
      get
      {
        return this._dayBox_1;
      }
      set
      {
        this._dayBox_1 = value;
      }
    }

    [ProtoMember(4, IsRequired=true, Name="dayBox_2", DataFormat=DataFormat.TwosComplement)]
    public uint dayBox_2
    {
      get
      {
        return this._dayBox_2;
      }
      set
      {
        this._dayBox_2 = value;
      }
    }

    [ProtoMember(5, IsRequired=true, Name="dayBox_3", DataFormat=DataFormat.TwosComplement)]
    public uint dayBox_3
    {
      get
      {
        return this._dayBox_3;
      }
      set
      {
        this._dayBox_3 = value;
      }
    }

    /// <summary>
    /// Unrecognised fields from the wire are parked in extensionObject, so a re-encode keeps them.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
