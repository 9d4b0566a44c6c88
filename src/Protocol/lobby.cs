/*
 * Defines the protobuf-net message classes for a login and lobby exchange. A directory login
 * request carries a user name and password. Its reply carries an account id, a token and a list of
 * LobbyInfo entries. Further classes cover requests to a lobby: character login, token login,
 * device authentication, chat, tick and a command string. Each class only holds data. protobuf-net
 * reads and writes it by the numbers in its ProtoMember attributes, so those numbers define the
 * wire format, not the property names or their order. Every request class presets cmdId to its own
 * PacketDef value.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using ProtoBuf.Meta;
using Zenlavio;
  
namespace Zenlavio.Protocol{ 
[global::ProtoBuf.ProtoContract(Name=@"LobbyInfo")]
  [System.Serializable]
  public partial class LobbyInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net calls this parameterless constructor when reading a LobbyInfo, so every field
    /// starts at zero or null before wire values are applied.
    /// </summary>
    public LobbyInfo() {}
    
    private uint _lobbyId;
    /// <summary>
    /// IsRequired = true makes protobuf-net write this field even when it is 0. TwosComplement on a
    /// uint is a plain varint: an id of 300 takes the one-byte key 0x08 plus two value bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lobbyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lobbyId
    {
      get { return _lobbyId; }
      set { _lobbyId = value; }
    }
    private byte[] _lobbyIp;
    /// <summary>
    /// Written as a length-delimited field: a 4-byte array goes out as key 0x12, length 4, then the
    /// bytes unchanged. Nothing here checks the array's length or contents.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lobbyIp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] lobbyIp
    {
      get { return _lobbyIp; }
      set { _lobbyIp = value; }
    }
    private uint _lobbyPort;
    /// <summary>
    /// Declared as a uint, so values above 65535 pass through unchecked. For example, 8080 encodes
    /// as the two varint bytes 0x90 0x3F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"lobbyPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint lobbyPort
    {
      get { return _lobbyPort; }
      set { _lobbyPort = value; }
    }
    private byte[] _lobbyName;
    /// <summary>
    /// Kept as raw bytes rather than a string, so no text encoding or decoding happens in this
    /// class. The caller decides how to turn the bytes into text.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lobbyName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] lobbyName
    {
      get { return _lobbyName; }
      set { _lobbyName = value; }
    }
    private uint _maxPlayer;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"maxPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint maxPlayer
    {
      get { return _maxPlayer; }
      set { _maxPlayer = value; }
    }
    private uint _curPlayer;
    /// <summary>
    /// Nothing relates this to maxPlayer. A curPlayer of 12 with a maxPlayer of 10 serializes and
    /// deserializes unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"curPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint curPlayer
    {
      get { return _curPlayer; }
      set { _curPlayer = value; }
    }
    private uint _state;
    /// <summary>
    /// Typed as a plain uint, not as the nested lobbyState enum. A value of 0 or 7 decodes without
    /// error, and code comparing it with the enum must cast.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Holder for fields whose numbers this class does not declare. It stays null until
    /// protobuf-net needs it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// No field in this class has this enum as its type. Its members run from 1 to 3 with no zero,
    /// so a state left at the uint default of 0 matches none of them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"lobbyState")]
    public enum lobbyState
    {
            [global::ProtoBuf.ProtoEnum(Name=@"state_free", Value=1)]
      state_free = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"state_busy", Value=2)]
      state_busy = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"state_full", Value=3)]
      state_full = 3
    }
  
   /// <summary>
   /// Explicit IExtensible member that protobuf-net calls to keep unknown fields met while reading
   /// and to replay them when writing. Extensible.GetExtensionObject creates the holder only when
   /// createIfMissing is true.
   /// </summary>
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"CLIENT2Lobby_GmCmd")]
  [System.Serializable]
  public partial class CLIENT2Lobby_GmCmd : global::ProtoBuf.IExtensible
  {
    public CLIENT2Lobby_GmCmd() {}
    
    /// <summary>
    /// Preset to this message's packet code. The field is optional and the DefaultValue below
    /// equals the initializer. protobuf-net therefore omits cmdId from the wire while it is
    /// unchanged, and a reader gets the value back from this initializer, not from the bytes.
    /// </summary>
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GM_CMD;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GM_CMD)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private byte[] _cmdStr;
    /// <summary>
    /// Required, so it is written even when the array is empty (key, then length 0). The bytes are
    /// not parsed or validated here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cmdStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] cmdStr
    {
      get { return _cmdStr; }
      set { _cmdStr = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"CLIENT2Lobby_Tick")]
  [System.Serializable]
  public partial class CLIENT2Lobby_Tick : global::ProtoBuf.IExtensible
  {
    public CLIENT2Lobby_Tick() {}
    
    /// <summary>
    /// cmdId is the only declared field. With its default in place and no extension data, an
    /// instance serializes to an empty payload.
    /// </summary>
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_TICK;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_TICK)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ChatInfo")]
  [System.Serializable]
  public partial class CLIENT2LOBBY_ChatInfo : global::ProtoBuf.IExtensible
  {
    public CLIENT2LOBBY_ChatInfo() {}
    
    /// <summary>
    /// Follows the same cmdId pattern as the other request classes: it is omitted on the wire while
    /// equal to its default.
    /// </summary>
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_CHAT_INFO_NTF;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_CHAT_INFO_NTF)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _chattype;
    /// <summary>
    /// A plain uint rather than the nested eChatType. Values outside 1 to 4 are accepted as they
    /// are.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chattype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint chattype
    {
      get { return _chattype; }
      set { _chattype = value; }
    }
    private ulong _dstCharId;
    /// <summary>
    /// A ulong varint takes 7 bits per byte. A value of 2^40 has 41 significant bits and so
    /// occupies 6 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dstCharId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong dstCharId
    {
      get { return _dstCharId; }
      set { _dstCharId = value; }
    }
    private byte[] _chatTxt;
    /// <summary>
    /// chatTxt stays raw bytes, while name (field 7) is a string that protobuf-net writes as UTF-8.
    /// The two text fields therefore go through different handling.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"chatTxt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] chatTxt
    {
      get { return _chatTxt; }
      set { _chatTxt = value; }
    }
    private uint _kind;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"kind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint kind
    {
      get { return _kind; }
      set { _kind = value; }
    }
    private bool _issystem;
    /// <summary>
    /// Optional with a false default, so only true is written. A reader of a message without field
    /// 6 sees false, the same as if false had been sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"issystem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool issystem
    {
      get { return _issystem; }
      set { _issystem = value; }
    }
    /// <summary>
    /// Starts as "" and matches the DefaultValue. An empty name is left off the wire and comes back
    /// as "" from the initializer.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// No field is typed with this enum. Its members run from 1 to 4 with no zero.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"eChatType")]
    public enum eChatType
    {
            [global::ProtoBuf.ProtoEnum(Name=@"TYPE_WORLD", Value=1)]
      TYPE_WORLD = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"TYPE_PRIVATE", Value=2)]
      TYPE_PRIVATE = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"TYPE_GUILD", Value=3)]
      TYPE_GUILD = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"TYPE_RAID", Value=4)]
      TYPE_RAID = 4
    }
  
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"CLIENT2DIR_LoginReq")]
  [System.Serializable]
  public partial class CLIENT2DIR_LoginReq : global::ProtoBuf.IExtensible
  {
    public CLIENT2DIR_LoginReq() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2DIR_LOGIN_REQ;
    /// <summary>
    /// Same cmdId pattern as above: omitted on the wire while it holds this class's packet code.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2DIR_LOGIN_REQ)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private byte[] _userName;
    /// <summary>
    /// userName and password are both required byte arrays. Each is written even when empty, and
    /// neither is encoded or checked here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    private byte[] _password;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] password
    {
      get { return _password; }
      set { _password = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"DIR2CLIENT_LoginRet")]
  [System.Serializable]
  public partial class DIR2CLIENT_LoginRet : global::ProtoBuf.IExtensible
  {
    public DIR2CLIENT_LoginRet() {}
    
    private PacketDef _cmdId = PacketDef.DIR2CLIENT_LOGIN_RET;
    /// <summary>
    /// Same cmdId pattern: the default packet code is omitted on the wire and restored by the
    /// initializer on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.DIR2CLIENT_LOGIN_RET)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _accountId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"accountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint accountId
    {
      get { return _accountId; }
      set { _accountId = value; }
    }
    private byte[] _token;
    /// <summary>
    /// An opaque byte array. It has the same shape as CLIENT2LOBBY_LoginToken.token, though that
    /// class stores it at field 2 instead of 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] token
    {
      get { return _token; }
      set { _token = value; }
    }
    /// <summary>
    /// Read-only with no setter, so protobuf-net fills this same list in place. Each LobbyInfo is
    /// written as its own field-4 entry with key 0x22, and an empty list writes nothing. Reading
    /// into an instance that already holds entries appends to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LobbyInfo> _lobbyList = new global::System.Collections.Generic.List<LobbyInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"lobbyList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LobbyInfo> lobbyList
    {
      get { return _lobbyList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_LoginReq")]
  [System.Serializable]
  public partial class CLIENT2LOBBY_LoginReq : global::ProtoBuf.IExtensible
  {
    public CLIENT2LOBBY_LoginReq() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_LOGIN_REQ;
    /// <summary>
    /// Same cmdId pattern: omitted on the wire while equal to its default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_LOGIN_REQ)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private ulong _charId;
    /// <summary>
    /// Required, so a charId of 0 is still written. Varint size grows with the value, up to 10
    /// bytes for a ulong.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charId
    {
      get { return _charId; }
      set { _charId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_LoginToken")]
  [System.Serializable]
  public partial class CLIENT2LOBBY_LoginToken : global::ProtoBuf.IExtensible
  {
    public CLIENT2LOBBY_LoginToken() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_LOGIN_TOKEN_REQ;
    /// <summary>
    /// Same cmdId pattern: omitted on the wire while equal to its default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_LOGIN_TOKEN_REQ)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private byte[] _token;
    /// <summary>
    /// Required opaque bytes, written even when empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] token
    {
      get { return _token; }
      set { _token = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_AuthReq")]
  [System.Serializable]
  public partial class CLIENT2LOBBY_AuthReq : global::ProtoBuf.IExtensible
  {
    public CLIENT2LOBBY_AuthReq() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ;
    /// <summary>
    /// Preset to the PacketDef member named CLIENT2LOBBY_AUTH_TOEKN_REQ. Like the other cmdId
    /// fields, it is omitted on the wire while unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private ulong _charId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charId
    {
      get { return _charId; }
      set { _charId = value; }
    }
    private byte[] _deviceName;
    /// <summary>
    /// deviceName, deviceType and deviceUid are all required raw byte arrays, and none is checked
    /// here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"deviceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] deviceName
    {
      get { return _deviceName; }
      set { _deviceName = value; }
    }
    private byte[] _deviceType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"deviceType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] deviceType
    {
      get { return _deviceType; }
      set { _deviceType = value; }
    }
    private byte[] _deviceUid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"deviceUid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] deviceUid
    {
      get { return _deviceUid; }
      set { _deviceUid = value; }
    }
    private uint _platform = default(uint);
    /// <summary>
    /// Optional with a default of 0, so 0 is never written. A reader cannot tell a sent 0 from an
    /// absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint platform
    {
      get { return _platform; }
      set { _platform = value; }
    }
    private uint _language = default(uint);
    /// <summary>
    /// Same rule as platform: 0 is omitted on the wire and read back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint language
    {
      get { return _language; }
      set { _language = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
   global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
} 
