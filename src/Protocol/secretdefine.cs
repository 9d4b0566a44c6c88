/*
 * Defines two protobuf-net records. SecretHole holds an id, a repeated list of star values and an
 * optional totalstar. DBSecretHole embeds a list of SecretHole together with floor, boxtimes, a
 * buff list, goodsid, stars and an optional floor_stars. No field is computed from another; the
 * serializer only maps each property to its field number.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using ProtoBuf.Meta;
using Zenlavio;
  
namespace Zenlavio.Protocol{ 
[global::ProtoBuf.ProtoContract(Name=@"SecretHole")]
  [System.Serializable]
  public partial class SecretHole : global::ProtoBuf.IExtensible
  {
    public SecretHole() {}
    
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// A non-packed repeated field with no setter. For example, [3, 1, 2] is written as three
    /// entries, each with key 0x10, and is read back in the same order. Reading into an existing
    /// instance appends to the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _star = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(2, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> star
    {
      get { return _star; }
    }

    private uint _totalstar;
    /// <summary>
    /// Stored on its own; nothing here sums star into it, so the two can disagree. Because of the
    /// default, a 0 is omitted on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"totalstar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint totalstar
    {
      get { return _totalstar; }
      set { _totalstar = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"DBSecretHole")]
  [System.Serializable]
  public partial class DBSecretHole : global::ProtoBuf.IExtensible
  {
    public DBSecretHole() {}
    
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private uint _floor;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"floor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint floor
    {
      get { return _floor; }
      set { _floor = value; }
    }
    private uint _boxtimes;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"boxtimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boxtimes
    {
      get { return _boxtimes; }
      set { _boxtimes = value; }
    }
    private readonly global::System.Collections.Generic.List<uint> _buff = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Same pattern as star: a read-only list filled in place, with one varint entry per element.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"buff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> buff
    {
      get { return _buff; }
    }

    private readonly global::System.Collections.Generic.List<SecretHole> _hole = new global::System.Collections.Generic.List<SecretHole>();
    /// <summary>
    /// Each SecretHole is written as a separate length-delimited entry with key 0x2A, containing
    /// its own fields 1 to 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"hole", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SecretHole> hole
    {
      get { return _hole; }
    }

    private uint _goodsid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"goodsid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goodsid
    {
      get { return _goodsid; }
      set { _goodsid = value; }
    }
    private uint _stars;
    /// <summary>
    /// stars is required, so 0 is still written. floor_stars (field 8) is optional with default 0,
    /// so its 0 is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint stars
    {
      get { return _stars; }
      set { _stars = value; }
    }
    private uint _floor_stars;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"floor_stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint floor_stars
    {
      get { return _floor_stars; }
      set { _floor_stars = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
} 
