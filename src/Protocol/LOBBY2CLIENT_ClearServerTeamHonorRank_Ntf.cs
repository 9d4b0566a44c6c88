/*
 * A notification with no payload beyond its command id.
 */
using System;
using ProtoBuf;
namespace Zenlavio.Protocol{ 
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_ClearServerTeamHonorRank_Ntf")]
  public class LOBBY2CLIENT_ClearServerTeamHonorRank_Ntf : global::ProtoBuf.IExtensible
  {
    public LOBBY2CLIENT_ClearServerTeamHonorRank_Ntf() {}
    
    /// <summary>
    /// With cmdId left at its default and no extension data, serialising this message produces an
    /// empty body of zero bytes.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CLEARSERVERTEAMHONORRANK_NTF;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_CLEARSERVERTEAMHONORRANK_NTF)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    /// <summary>
    /// Unknown incoming fields are kept here rather than dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
