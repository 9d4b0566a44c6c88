namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"ClientChatInfo")]
  public partial class ClientChatInfo : IExtensible {
    public ClientChatInfo() {}

    private uint _chatType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chatType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint chatType {
      get { return _chatType; }
      set { _chatType = value; }
    }
    private ulong _srcCharId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"srcCharId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong srcCharId {
      get { return _srcCharId; }
      set { _srcCharId = value; }
    }
    private byte[] _srcName;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"srcName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] srcName {
      get { return _srcName; }
      set { _srcName = value; }
    }
    private uint _srcPhoto;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"srcPhoto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint srcPhoto {
      get { return _srcPhoto; }
      set { _srcPhoto = value; }
    }
    private uint _srcLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"srcLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint srcLevel {
      get { return _srcLevel; }
      set { _srcLevel = value; }
    }
    private uint _vipLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vipLevel {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    private byte[] _srcGuild = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"srcGuild", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(byte[]))]
    public byte[] srcGuild {
      get { return _srcGuild; }
      set { _srcGuild = value; }
    }
    private byte[] _sendTime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"sendTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] sendTime {
      get { return _sendTime; }
      set { _sendTime = value; }
    }
    private byte[] _chatTxt;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"chatTxt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] chatTxt {
      get { return _chatTxt; }
      set { _chatTxt = value; }
    }
    private uint _quality = default(uint);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint quality {
      get { return _quality; }
      set { _quality = value; }
    }
    private uint _effect = default(uint);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint effect {
      get { return _effect; }
      set { _effect = value; }
    }
    private uint _kind = default(uint);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"kind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint kind {
      get { return _kind; }
      set { _kind = value; }
    }
    private uint _issystem = default(uint);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"issystem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint issystem {
      get { return _issystem; }
      set { _issystem = value; }
    }
    private byte[] _dstName = null;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"dstName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(byte[]))]
    public byte[] dstName {
      get { return _dstName; }
      set { _dstName = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
