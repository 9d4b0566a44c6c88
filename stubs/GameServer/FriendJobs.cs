// Friend jobs of the stand-in server (registered from SocialJobs): the lists, requests and their answers, the blacklist,
// the energy friends give each other, a player's profile and the PK duel's two line-ups. Both sides of a friendship live in the players' saved states.
using System.Collections.Generic;
using System.Text;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		// The energy one gift brings, and the gifts a player may collect a day (config/global DayFriendRecvEnergyLimit).
		private const uint FriendEnergy = 2;
		private const uint FriendEnergyLimit = 20;

		private void FriendJobs()
		{
			On<CLIENT2LOBBY_GetFriendInfo_Req>(PacketDef.CLIENT2LOBBY_GET_FRIENDINFO_REQ, FriendList);
			On<CLIENT2LOBBYRecommandFriendListReq>(PacketDef.CLIENT2LOBBY_RECOMMAND_FRIENDLIST_REQ, Recommend);
			On<CLIENT2LOBBY_AddFriend_Req>(PacketDef.CLIENT2LOBBY_ADD_FRIEND_REQ, AddFriend);
			On<CLIENT2LOBBY_OPApplyList_Req>(PacketDef.CLIENT2LOBBY_OP_APPLYLIST_REQ, AnswerFriend);
			On<CLIENT2LOBBY_DelFriend_Req>(PacketDef.CLIENT2LOBBY_DEL_FRIEND_REQ, DelFriend);
			On<CLIENT2LOBBY_AddBlackList_Req>(PacketDef.CLIENT2LOBBY_ADD_BLACKLIST_REQ, BlackList);
			On<CLIENT2LOBBY_SendRcvEnergyOnce_Req>(PacketDef.CLIENT2LOBBY_ENERGYONCE_REQ, EnergyOnce);
			On<CLIENT2LOBBY_SendRcvEnergyAll_Req>(PacketDef.CLIENT2LOBBY_ENERGYALL_REQ, EnergyAll);
			On<CLIENT2LOBBY_GetTargetFriendInfo_Req>(PacketDef.CLIENT2LOBBY_GET_TARGET_FRIENDINFO_REQ, Relationship);
			On<CLIENT2LOBBYGetTargetUserinfoReq>(PacketDef.CLIENT2LOBBY_GET_TARGET_USERINFO_REQ, TargetUserInfo);
			On<CLIENT2LOBBY_GetPKBattlePlayer_Req>(PacketDef.CLIENT2LOBBY_GETPKBATTLEPLAYER_REQ, PKPlayers);
		}

		private PlayerState Player(ulong charId)
		{
			return AllPlayers().Find(p => p.charId == charId);
		}

		// As `me` sees `p`: whether `me` gave it energy today, and the gift `p` gave `me` (0 none, 1 waiting, 2 collected); `p`'s guild;
		// 0 while a link of `p`'s is open (online, ChatJobs' Online), else when its last ended.
		private ClientFriendInfo FriendInfo(PlayerState p, PlayerState me = null)
		{
			ClientFriendInfo f = new ClientFriendInfo();
			f.charId = p.charId;
			f.charName = Encoding.UTF8.GetBytes(p.name);
			f.photo = p.photo;
			f.charLevel = p.level;
			f.vipLevel = p.vipLevel;
			f.effect = p.power;
			f.guildName = Encoding.UTF8.GetBytes(GuildName(p));
			f.loginTime = Connected(p.charId) ? 0 : p.logoutTime;
			if (me != null)
			{
				f.bSend = me.energyGiven.Contains(p.charId);
				f.receive = me.energyWaiting.Contains(p.charId) ? 1u : me.energyTaken.Contains(p.charId) ? 2u : 0u;
			}
			return f;
		}

		// The list sent at login carries the suggestions too, so the add tab shows them before any request.
		private void FriendList(Connection conn, CLIENT2LOBBY_GetFriendInfo_Req req)
		{
			if (conn.player == null || !conn.player.HasCharacter)
				return;
			LOBBY2CLIENT_FriendList_Ret ret = new LOBBY2CLIENT_FriendList_Ret();
			PlayerState me = conn.player;
			foreach (PlayerState p in AllPlayers())
			{
				if (me.friends.Contains(p.charId))
					ret.friendList.Add(FriendInfo(p, me));
				if (me.blackList.Contains(p.charId))
					ret.blackList.Add(FriendInfo(p));
				if (me.friendApplies.Contains(p.charId))
					ret.applyList.Add(FriendInfo(p));
			}
			ret.recommandList.AddRange(Suggestions(me));
			ret.rcvTimes = (uint)me.energyTaken.Count;
			Send(conn, PacketDef.LOBBY2CLIENT_FRIENDLIST_RET, ret);
		}

		// Every other character on the server that is not a friend yet nor blocked is suggested.
		private List<ClientFriendInfo> Suggestions(PlayerState me)
		{
			return AllPlayers().FindAll(p => p.charId != me.charId && !me.friends.Contains(p.charId) && !me.blackList.Contains(p.charId)).ConvertAll(p => FriendInfo(p));
		}

		private void Recommend(Connection conn, CLIENT2LOBBYRecommandFriendListReq req)
		{
			LOBBY2CLIENTRecommandFriendListRet ret = new LOBBY2CLIENTRecommandFriendListRet();
			ret.opt = req.opt;
			if (conn.player != null)
				ret.recommandList.AddRange(Suggestions(conn.player));
			Send(conn, PacketDef.LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET, ret);
		}

		// The request waits in the other player's state until it is answered; a player who blocked the asker hears nothing of it.
		private void AddFriend(Connection conn, CLIENT2LOBBY_AddFriend_Req req)
		{
			LOBBY2CLIENT_AddFriend_Ret ret = new LOBBY2CLIENT_AddFriend_Ret();
			ret.charId = req.charId;
			PlayerState target = Player(req.charId);
			if (conn.player == null || target == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_NOT_EXISTS;
			else if (target.charId == conn.player.charId)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_MYSELF;
			else if (conn.player.friends.Contains(target.charId))
				ret.ret = (uint)emLobby2ClientErr.L2C_ALREADY_FRIEND;
			else if (conn.player.blackList.Contains(target.charId))
				ret.ret = (uint)emLobby2ClientErr.L2C_BLACK_LIST;
			else if (!target.friendApplies.Contains(conn.player.charId) && !target.blackList.Contains(conn.player.charId))
			{
				target.friendApplies.Add(conn.player.charId);
				target.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ADD_FRIEND_RET, ret);
		}

		// Accepting makes both players friends; either answer takes the request away.
		private void AnswerFriend(Connection conn, CLIENT2LOBBY_OPApplyList_Req req)
		{
			LOBBY2CLIENT_ApplyList_Ret ret = new LOBBY2CLIENT_ApplyList_Ret();
			ret.charId = req.charId;
			ret.bAgree = req.bAgree;
			PlayerState me = conn.player;
			PlayerState asker = Player(req.charId);
			if (me == null || asker == null || !me.friendApplies.Contains(asker.charId))
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_IS_NOT_APPLY;
			else
			{
				me.friendApplies.Remove(asker.charId);
				if (req.bAgree)
				{
					if (!me.friends.Contains(asker.charId)) me.friends.Add(asker.charId);
					if (!asker.friends.Contains(me.charId)) asker.friends.Add(me.charId);
					asker.friendApplies.Remove(me.charId);
					asker.Save();
				}
				me.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_OP_APPLYLIST_RET, ret);
		}

		// The friendship ends on both sides; a blocked player is no friend already (the client asks after each block).
		private void DelFriend(Connection conn, CLIENT2LOBBY_DelFriend_Req req)
		{
			LOBBY2CLIENT_DelFriend_Ret ret = new LOBBY2CLIENT_DelFriend_Ret();
			ret.charId = req.charId;
			PlayerState me = conn.player;
			PlayerState other = Player(req.charId);
			if (me == null || other == null || !me.friends.Contains(other.charId) && !me.blackList.Contains(other.charId))
				ret.ret = (uint)emLobby2ClientErr.L2C_NO_FRIEND;
			else
			{
				me.friends.Remove(other.charId);
				other.friends.Remove(me.charId);
				me.Save();
				other.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_DEL_FRIEND_RET, ret);
		}

		// Type 1 blocks the player (and drops its request), type 2 unblocks it; the client ends a blocked friendship itself.
		private void BlackList(Connection conn, CLIENT2LOBBY_AddBlackList_Req req)
		{
			LOBBY2CLIENT_AddBlackList_Ret ret = new LOBBY2CLIENT_AddBlackList_Ret();
			ret.opType = req.opType;
			ret.charid = req.charId;
			PlayerState me = conn.player;
			PlayerState other = Player(req.charId);
			if (me == null || other == null || other.charId == me.charId || (req.opType != 1 && req.opType != 2))
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
			else if (req.opType == 2 && !me.blackList.Contains(other.charId))
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_NOT_EXISTS;
			else
			{
				if (req.opType == 1)
				{
					if (!me.blackList.Contains(other.charId)) me.blackList.Add(other.charId);
					me.friendApplies.Remove(other.charId);
					ret.charInfo = FriendInfo(other);
				}
				else
					me.blackList.Remove(other.charId);
				me.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ADD_BLACKLIST_RET, ret);
		}

		// Gives a friend energy once a day (type 1), or collects the gift a friend gave (type 2) up to the daily limit.
		private uint GiveOrTake(PlayerState me, PlayerState friend, uint opType)
		{
			if (opType == 1)
			{
				if (me.energyGiven.Contains(friend.charId))
					return (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
				me.energyGiven.Add(friend.charId);
				if (!friend.energyWaiting.Contains(me.charId) && !friend.energyTaken.Contains(me.charId))
				{
					friend.energyWaiting.Add(me.charId);
					friend.Save();
				}
				return 0;
			}
			if (!me.energyWaiting.Contains(friend.charId))
				return (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
			if (me.energyTaken.Count >= FriendEnergyLimit)
				return (uint)emLobby2ClientErr.L2C_ALREADY_ENERGY_LIMIT;
			me.energyWaiting.Remove(friend.charId);
			me.energyTaken.Add(friend.charId);
			uint have;
			me.coins.TryGetValue(CoinType.CoinType_Energy, out have);
			me.coins[CoinType.CoinType_Energy] = have + FriendEnergy;
			return 0;
		}

		private void EnergyOnce(Connection conn, CLIENT2LOBBY_SendRcvEnergyOnce_Req req)
		{
			LOBBY2CLIENT_SendRcvEnergyOnce_Ret ret = new LOBBY2CLIENT_SendRcvEnergyOnce_Ret();
			ret.charId = req.charId;
			ret.opType = req.opType;
			PlayerState me = conn.player;
			PlayerState friend = Player(req.charId);
			if (me == null || friend == null || !me.friends.Contains(friend.charId))
				ret.ret = (uint)emLobby2ClientErr.L2C_NO_FRIEND;
			else if (req.opType != 1 && req.opType != 2)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
			else
				ret.ret = GiveOrTake(me, friend, req.opType);
			if (ret.ret == 0)
			{
				me.Save();
				ret.getEnergy = FriendEnergy;
				if (req.opType == 2) SendCoins(conn, CoinType.CoinType_Energy);
			}
			ret.rcvTimes = me == null ? 0 : (uint)me.energyTaken.Count;
			Send(conn, PacketDef.LOBBY2CLIENT_ENERGYONCE_RET, ret);
		}

		// Gives every friend not given yet, and collects every waiting gift while the limit allows.
		private void EnergyAll(Connection conn, CLIENT2LOBBY_SendRcvEnergyAll_Req req)
		{
			LOBBY2CLIENT_SendRcvEnergyAll_Ret ret = new LOBBY2CLIENT_SendRcvEnergyAll_Ret();
			PlayerState me = conn.player;
			if (me == null || me.friends.Count == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_NO_FRIEND;
			else
			{
				foreach (PlayerState friend in AllPlayers())
				{
					if (!me.friends.Contains(friend.charId))
						continue;
					GiveOrTake(me, friend, 1);
					if (GiveOrTake(me, friend, 2) == 0)
						ret.getEnergy += FriendEnergy;
				}
				me.Save();
				SendCoins(conn, CoinType.CoinType_Energy);
				ret.rcvTimes = (uint)me.energyTaken.Count;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ENERGYALL_RET, ret);
		}

		private void Relationship(Connection conn, CLIENT2LOBBY_GetTargetFriendInfo_Req req)
		{
			LOBBY2CLIENT_GetTargetFriendInfo_Ret ret = new LOBBY2CLIENT_GetTargetFriendInfo_Ret();
			PlayerState me = conn.player;
			if (me == null || Player(req.targetcharId) == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_NOT_EXISTS;
			else
			{
				ret.bfriend = me.friends.Contains(req.targetcharId);
				ret.black = me.blackList.Contains(req.targetcharId);
				ret.apply = me.friendApplies.Contains(req.targetcharId);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GET_TARGET_FRIENDINFO_RET, ret);
		}

		// A player's profile with its line-up.
		private void TargetUserInfo(Connection conn, CLIENT2LOBBYGetTargetUserinfoReq req)
		{
			LOBBY2CLIENTGetTargetUserInfoRet ret = new LOBBY2CLIENTGetTargetUserInfoRet();
			PlayerState me = conn.player;
			PlayerState p = Player(req.dstCharId);
			if (me == null || p == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_NOT_EXISTS;
			else
			{
				ClientFriendInfo f = FriendInfo(p, me);
				ret.myCharId = me.charId;
				ret.dstcharid = p.charId;
				ret.charName = f.charName;
				ret.photo = p.photo;
				ret.charLevel = p.level;
				ret.vipLevel = p.vipLevel;
				ret.effect = p.power;
				ret.guildName = f.guildName;
				ret.bfriend = me.friends.Contains(p.charId);
				ret.black = me.blackList.Contains(p.charId);
				ret.apply = me.friendApplies.Contains(p.charId);
				ret.bSend = f.bSend;
				ret.receive = f.receive;
				foreach (HeroState h in p.heroes)
					if (p.formation.Contains(h.templateId))
						ret.formationHero.Add(HeroInfo(h));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GET_TARGET_USERINFO_RET, ret);
		}

		// The duel's two sides: the player and the other character, each with its formation.
		private void PKPlayers(Connection conn, CLIENT2LOBBY_GetPKBattlePlayer_Req req)
		{
			LOBBY2CLIENT_GetPKBattlePlayer_Ret ret = new LOBBY2CLIENT_GetPKBattlePlayer_Ret();
			PlayerState enemy = Player(req.charid);
			if (conn.player == null || enemy == null || enemy.charId == conn.player.charId)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_NOT_EXISTS;
			else
			{
				ret.battle_player = ArenaPlayer(conn.player);
				ret.enemy_player = ArenaPlayer(enemy);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETPKBATTLEPLAYER_RET, ret);
		}
	}
}
