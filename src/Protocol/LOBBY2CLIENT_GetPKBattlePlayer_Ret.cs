/*
 * A protobuf-net reply that pairs a status code with up to two ClientBattlePlayer sub-messages,
 * battle_player and enemy_player. Either one may be absent.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_GetPKBattlePlayer_Ret")]
  public class LOBBY2CLIENT_GetPKBattlePlayer_Ret : global::ProtoBuf.IExtensible
  {
		private uint _ret;

		/// <summary>
		/// Null means field 3 is not written. When decoding, it stays null if the tag is absent, so
		/// readers must check for null before use.
		/// </summary>
		private ClientBattlePlayer _battle_player = null;

		private ClientBattlePlayer _enemy_player = null;

    private global::ProtoBuf.IExtension extensionObject;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETPKBATTLEPLAYER_RET;

		public LOBBY2CLIENT_GetPKBattlePlayer_Ret() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_GETPKBATTLEPLAYER_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		/// <summary>
		/// Always encoded as a varint in field 2, even when zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"battle_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public ClientBattlePlayer battle_player
		{
			get { return _battle_player; }
			set { _battle_player = value; }
    }
		
		/// <summary>
		/// Same null handling as battle_player but on tag 4. The two players are told apart only by
		/// tag number, so swapping tags 3 and 4 would swap which player each side reads.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"enemy_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ClientBattlePlayer enemy_player
		{
			get { return _enemy_player; }
			set { _enemy_player = value; }
		}
  }
}
