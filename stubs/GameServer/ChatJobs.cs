// Chat and notice jobs of the stand-in server (registered from SocialJobs): a message goes to the players of its channel who are
// online, and waits in the server's chat record for those who come later; the server's notices, one of which carries a red packet
// whose claims are kept in state/shared/ (what every player of the server shares).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		// The diamonds a world message costs once the free ones are used (config/global ChatCost), and the messages of a channel that the record keeps.
		private const uint ChatCost = 10;
		private const int ChatRecordCount = 10;
		// The red packet: its notice id, the diamonds in each share, and its shares.
		private const uint RedPacketId = 2;
		private const uint RedPacketDiamonds = 50;
		private const int RedPacketShares = 1;

		private class ChatEntry
		{
			public ClientChatInfo info;
			// Who may read it; null: everyone.
			public List<ulong> readers;
		}

		private readonly List<Connection> _online = new List<Connection>();
		private readonly List<ChatEntry> _chats = new List<ChatEntry>();

		private void ChatJobs()
		{
			On<CLIENT2LOBBY_ChatInfo>(PacketDef.CLIENT2LOBBY_CHAT_INFO_NTF, Chat);
			On<CLIENT2LOBBY_GetChatRecord_Req>(PacketDef.CLIENT2LOBBY_GETCHATRECORD_REQ, ChatRecord);
			On<CLIENT2LOBBY_GetNoticeItem_Req>(PacketDef.CLIENT2LOBBY_GETNOTICEITEM_REQ, NoticeItem);
			// The red packet's line in the world channel, which claims it from the chat; its photo a new character's first hero.
			ClientChatInfo red = new ClientChatInfo { chatType = 1, issystem = 1, srcName = new byte[0], sendTime = new byte[0], srcPhoto = _start.heroIds[0],
				chatTxt = Encoding.UTF8.GetBytes("<type:Reward|" + RedPacketId + ">") };
			_chats.Add(new ChatEntry { info = red });
		}

		private void Online(Connection conn)
		{
			lock (_online)
			{
				_online.RemoveAll(c => c.closed || c == conn);
				if (conn.player != null && conn.player.HasCharacter)
					_online.Add(conn);
			}
		}

		// The players online who may read a message: everyone, or those named.
		private List<Connection> Readers(List<ulong> readers)
		{
			lock (_online)
				return _online.FindAll(c => !c.closed && (readers == null || readers.Contains(c.player.charId)));
		}

		// Whether the player has a link open.
		private bool Connected(ulong charId)
		{
			return Readers(new List<ulong> { charId }).Count > 0;
		}

		private void Chat(Connection conn, CLIENT2LOBBY_ChatInfo req)
		{
			PlayerState s = conn.player;
			if (s == null || !s.HasCharacter)
				return;
			LOBBY2CLIENT_ChatInfo ret = new LOBBY2CLIENT_ChatInfo();
			List<ulong> readers = null;
			PlayerState to = null;
			if (req.chattype == 1)
			{
				uint have;
				s.coins.TryGetValue(CoinType.CoinType_Diamonds, out have);
				if (s.worldChatTimes > 0)
					s.worldChatTimes--;
				else if (have < ChatCost)
					ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
				else
				{
					s.coins[CoinType.CoinType_Diamonds] = have - ChatCost;
					SendCoins(conn, CoinType.CoinType_Diamonds);
				}
			}
			else if (req.chattype == 2)
			{
				string name = req.name ?? "";
				to = AllPlayers().Find(p => req.dstCharId != 0 ? p.charId == req.dstCharId : p.name == name);
				if (to == null || to.charId == s.charId)
					ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_NOT_EXISTS;
				else
					readers = to.blackList.Contains(s.charId) ? new List<ulong> { s.charId } : new List<ulong> { s.charId, to.charId };
			}
			else if (req.chattype == 3)
			{
				GuildState g = GuildOf(s);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
				else
					lock (_guilds)
						readers = g.members.ConvertAll(m => m.charId);
			}
			else if (req.chattype == 4)
			{
				// The team channel: the team battle's room, named by its leader (TeamBattleView.ClickSendHandler).
				RaidRoom room;
				lock (_raidRooms)
					if (_raidRooms.TryGetValue(req.dstCharId, out room) && room.members.Contains(conn))
						readers = room.members.ConvertAll(m => m.player.charId);
				if (readers == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
			}
			else
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
			if (ret.ret != 0)
			{
				Send(conn, PacketDef.LOBBY2CLIENT_CHAT_INFO_NTF, ret);
				return;
			}
			s.Save();
			ClientChatInfo c = new ClientChatInfo();
			c.chatType = req.chattype;
			c.srcCharId = s.charId;
			c.srcName = Encoding.UTF8.GetBytes(s.name);
			c.srcPhoto = s.photo;
			c.srcLevel = s.level;
			c.vipLevel = s.vipLevel;
			c.srcGuild = new byte[0];
			c.sendTime = Encoding.UTF8.GetBytes(DateTime.Now.ToString("HH:mm"));
			c.chatTxt = req.chatTxt;
			c.kind = req.kind;
			c.issystem = req.issystem ? 1u : 0u;
			if (to != null)
				c.dstName = Encoding.UTF8.GetBytes(to.name);
			lock (_chats)
				_chats.Add(new ChatEntry { info = c, readers = readers });
			ret.chatInfo = c;
			foreach (Connection reader in Readers(readers))
				Send(reader, PacketDef.LOBBY2CLIENT_CHAT_INFO_NTF, ret);
		}

		// The last messages of each channel that the player may read, and the free world messages used.
		private void ChatRecord(Connection conn, CLIENT2LOBBY_GetChatRecord_Req req)
		{
			LOBBY2CLIENT_ChatRecord ret = new LOBBY2CLIENT_ChatRecord();
			PlayerState s = conn.player;
			if (s != null)
			{
				ret.worldChatTimes = _start.worldChatTimes > s.worldChatTimes ? _start.worldChatTimes - s.worldChatTimes : 0;
				List<ClientChatInfo> list = new List<ClientChatInfo>();
				lock (_chats)
					for (int i = _chats.Count - 1; i >= 0; i--)
					{
						ChatEntry e = _chats[i];
						if ((e.readers == null || e.readers.Contains(s.charId)) && list.FindAll(x => x.chatType == e.info.chatType).Count < ChatRecordCount)
							list.Insert(0, e.info);
					}
				ret.chatList.AddRange(list);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHAT_RECORD_NTF, ret);
		}

		// The server's announcement and its red packet, shown in the marquee once the player is in.
		private static void Notice(Connection conn)
		{
			ClientNoticeInfo n = new ClientNoticeInfo();
			n.id = 1;
			n.type = eNoticeType.eNoticeType_Custom;
			n.str.Add("Welcome to the server! Mind the daily events.");
			ClientNoticeInfo red = new ClientNoticeInfo();
			red.id = RedPacketId;
			red.type = eNoticeType.eNoticeType_Custom;
			red.str.Add("A red packet for the server's opening: the first to claim it wins " + RedPacketDiamonds + " diamonds!");
			red.hasitem = true;
			LOBBY2CLIENT_Notice_Ntf ntf = new LOBBY2CLIENT_Notice_Ntf();
			ntf.item.Add(n);
			ntf.item.Add(red);
			Send(conn, PacketDef.LOBBY2CLIENT_NOTICE_NTF, ntf);
		}

		private static readonly string SharedDir = Path.Combine(AppContext.BaseDirectory, "state", "shared");

		// A file of state/shared, which the server keeps for all its players (empty while there is none).
		private static T Shared<T>(string name) where T : new()
		{
			string file = Path.Combine(SharedDir, name);
			return File.Exists(file) ? JsonSerializer.Deserialize<T>(File.ReadAllText(file)) : new T();
		}

		private static void SaveShared<T>(string name, T value)
		{
			Directory.CreateDirectory(SharedDir);
			File.WriteAllText(Path.Combine(SharedDir, name), JsonSerializer.Serialize(value));
		}

		private static readonly object RedPacketLock = new object();

		private static void NoticeItem(Connection conn, CLIENT2LOBBY_GetNoticeItem_Req req)
		{
			LOBBY2CLIENT_GetNoticeItem_Ret ret = new LOBBY2CLIENT_GetNoticeItem_Ret();
			PlayerState s = conn.player;
			lock (RedPacketLock)
			{
				// who claimed each red packet, by notice id
				Dictionary<uint, List<ulong>> claims = Shared<Dictionary<uint, List<ulong>>>("redpackets.json");
				List<ulong> claimed;
				if (!claims.TryGetValue(req.id, out claimed))
					claims[req.id] = claimed = new List<ulong>();
				if (s == null || req.id != RedPacketId)
					ret.ret = (uint)emLobby2ClientErr.L2C_NOTICE_NO_ITEM;
				else if (claimed.Contains(s.charId))
					ret.ret = (uint)emLobby2ClientErr.L2C_NOTICE_ITEM_GOT;
				else if (claimed.Count >= RedPacketShares)
					ret.ret = (uint)emLobby2ClientErr.L2C_NOTICE_ITEM_OVER;
				else
				{
					claimed.Add(s.charId);
					SaveShared("redpackets.json", claims);
					uint have;
					s.coins.TryGetValue(CoinType.CoinType_Diamonds, out have);
					s.coins[CoinType.CoinType_Diamonds] = have + RedPacketDiamonds;
					s.Save();
					SendCoins(conn, CoinType.CoinType_Diamonds);
					ret.sources.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_Diamonds, sourceNum = RedPacketDiamonds });
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETNOTICEITEM_RET, ret);
		}
	}
}
