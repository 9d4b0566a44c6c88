/*
 * A protobuf-net notification that carries a repeated list of ClientContinueCharge entries in
 * field 2, plus six required unsigned fields in tags 3 to 8.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENTContinueChargeNtf")]
  public class LOBBY2CLIENTContinueChargeNtf : global::ProtoBuf.IExtensible
  {
		private uint _startTime;

		private uint _endTime;

		private uint _index;

		private uint _getTime;

		private uint _value;

		private uint _complete;

    private global::ProtoBuf.IExtension extensionObject;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_NTF;

		public LOBBY2CLIENTContinueChargeNtf() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_NTF)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		/// <summary>
		/// Get-only and created up front, so conf is never null. Decoding appends each field-2
		/// entry to it, and merging into an existing object adds to whatever entries it already
		/// holds.
		/// </summary>
		private readonly List<ClientContinueCharge> _conf = new List<ClientContinueCharge>();
		[global::ProtoBuf.ProtoMember(2, Name = @"conf", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<ClientContinueCharge> conf
		{
			get { return _conf; }
    }
		
		/// <summary>
		/// Each of these uint fields is required, so all six are written on every encode, zero or
		/// not. A value of uint.MaxValue takes five varint bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint startTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint index
		{
			get { return _index; }
			set { _index = value; }
		}
		
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"getTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint getTime
		{
			get { return _getTime; }
			set { _getTime = value; }
		}
		
		/// <summary>
		/// Inside the setter, value is the C# contextual keyword for the incoming argument, not
		/// this property. The assignment therefore stores the argument rather than reading the
		/// property.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint value
		{
			get { return _value; }
			set { _value = value; }
		}
		
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"complete", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint complete
		{
			get { return _complete; }
			set { _complete = value; }
		}
  }
}
