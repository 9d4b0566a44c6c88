/*
 * Protobuf-net message a client sends to create a guild: a required name string at tag 2, a
 * required photo number at tag 3 and an optional manifesto at tag 4.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_CreateGuild_Req")]
	public class CLIENT2LOBBY_CreateGuild_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value and equal to its DefaultValue, so it is only
		/// written once changed.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_CREATEGUILD_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_CREATEGUILD_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private string _name;
		/// <summary>
		/// Encoded as a length-prefixed UTF-8 string; starts as null since no initializer is given.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		
		private uint _photo;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint photo
		{
			get { return _photo; }
			set { _photo = value; }
		}
		
		/// <summary>
		/// Starts empty rather than null; an empty manifesto equals the DefaultValue and is
		/// omitted, and a missing tag 4 leaves it empty on read.
		/// </summary>
		private string _manifesto = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"manifesto", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string manifesto
		{
			get { return _manifesto; }
			set { _manifesto = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
