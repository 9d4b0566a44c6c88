/*
 * Protobuf-net message a client sends to change guild text, with two optional strings: manifesto
 * at tag 2 and notice at tag 3.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ModifyGuildText_Req")]
	public class CLIENT2LOBBY_ModifyGuildText_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value; equal to its DefaultValue, so it is skipped on
		/// write until changed.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_MODIFYGUILDTEXT_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_MODIFYGUILDTEXT_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		/// <summary>
		/// Both strings start empty and default to empty, so an empty value is not written and a
		/// missing tag reads back as empty, not null; a receiver cannot tell an empty text from one
		/// left out.
		/// </summary>
		private string _manifesto = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"manifesto", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string manifesto
		{
			get { return _manifesto; }
			set { _manifesto = value; }
		}
		
		private string _notice = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"notice", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string notice
		{
			get { return _notice; }
			set { _notice = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
