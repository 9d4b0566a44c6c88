/*
 * Holds the lobby's announcement notice as a protobuf-net message that the serializer reads and
 * fills by tag number. Only type is required. val and the two byte arrays are left off the wire
 * while they hold 0 or null.
 */
using System;
using ProtoBuf; 
using System.ComponentModel;

namespace Zenlavio.Protocol
{
	[Serializable, ProtoContract(Name="LOBBY2CLIENT_Announcement_Ntf")]
    public class LOBBY2CLIENT_Announcement_Ntf : IExtensible
    {
	    private EAnnouncementType _type;
	    private uint _val;
	    /// <summary>
	    /// Both text-like fields are raw bytes, so the text encoding is up to whoever fills or
	    /// reads them.
	    /// </summary>
	    private byte[] _charName;
	    private byte[] _strAnnouncement;
		IExtension extensionObject;
	
		/// <summary>
		/// DefaultValue equals this initializer, so an unchanged id is skipped on send, and a
		/// decoded message gets it back from the initializer.
		/// </summary>
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ANNOUNCEMENT_NTF;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_ANNOUNCEMENT_NTF)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="type", DataFormat = DataFormat.TwosComplement)]
		public EAnnouncementType type
		{
			get { return _type; }
			set { _type = value; }
		}
			  
		[ProtoMember(3, IsRequired = false, Name="val", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(uint))]
		public uint val
		{
			get { return _val; }
			set { _val = value; }
		}

		[ProtoMember(4, IsRequired = false, Name="charName", DataFormat = DataFormat.Default)]
		[DefaultValue(default(byte[]))]
		public byte[] charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		
		[ProtoMember(5, IsRequired = false, Name="strAnnouncement", DataFormat = DataFormat.Default)]
		[DefaultValue(default(byte[]))]
		public byte[] strAnnouncement
		{
			get { return _strAnnouncement; }
			set { _strAnnouncement = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
