// Home jobs of the stand-in server: the player's name, rename and avatar, daily sign-in (its catch-ups and VIP doubles) and online-time gifts (rewards read from the game's own tables).
using System;
using System.Collections.Generic;
using System.Text;
using GameBase.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.OnLinePrize.Model;
using Zenlavio.Protocol;
using Zenlavio.Refresh.Model;
using Zenlavio.SignIn.Model;

namespace GameServer
{
	public partial class LobbyServer
	{
		// Online gifts count the day's time online: the seconds before this link's login (kept with the character, with the gifts taken)
		// and those since it.
		private static readonly Dictionary<Connection, uint> _onlineSince = new Dictionary<Connection, uint>();

		private void HomeJobs()
		{
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, HomeLogin);
			After(PacketDef.CLIENT2LOBBY_CREATE_CHAR_REQ, conn => { if (conn.player != null && conn.player.HasCharacter) SendMainHero(conn); });
			On<CLIENT2LOBBY_ChangePhotoReq>(PacketDef.CLIENT2LOBBY_CHANGEPHOTO_REQ, ChangePhoto);
			On<CLIENT2LOBBY_ChangeNameReq>(PacketDef.CLIENT2LOBBY_CHANGENAME_REQ, ChangeName);
			On<CLIENT2LOBBY_SignIn_Req>(PacketDef.CLIENT2LOBBY_SIGNIN_REQ, SignIn);
			On<CLIENT2LOBBY_GetVipSignInReward_Req>(PacketDef.CLIENT2LOBBY_GET_VIPSIGNIN_REWARD_REQ, VipSignIn);
			Prize(ePrizeGet.ePrizeGet_OnlineGift, OnlineGift);
			On<CLIENT2LOBBYGetPrizeReq>(PacketDef.CLIENT2LOBBY_GET_PRIZE_REQ, (conn, req) =>
			{
				Action<Connection, CLIENT2LOBBYGetPrizeReq> prize;
				if (_prizes.TryGetValue(req.choose, out prize)) prize(conn, req);
			});
		}

		private static string Today()
		{
			return DateTime.Now.ToString("yyyyMMdd");
		}

		// The month's sign-in list and the online time so far.
		private void HomeLogin(Connection conn)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_SignInInfo_Ntf sign = new LOBBY2CLIENT_SignInInfo_Ntf();
			if (s.signDate.Length < 6 || s.signDate.Substring(0, 6) != Today().Substring(0, 6))
				s.signDays.Clear();
			sign.signList.AddRange(s.signDays);
			sign.bSignToday = s.signDate == Today();
			sign.oweSignNum = SignOwed(s);
			Send(conn, PacketDef.LOBBY2CLIENT_SIGNIN_INFO_NTF, sign);
			if (s.onlineDate != Today())
			{
				s.onlineDate = Today();
				s.onlineSeconds = 0;
				s.onlineGot.Clear();
			}
			lock (_onlineSince)
				_onlineSince[conn] = Now();
			conn.left = OnlineLeft;
			LOBBY2CLIENT_PrizeInfoNtf prizes = new LOBBY2CLIENT_PrizeInfoNtf();
			prizes.onlinetime = s.onlineSeconds;
			foreach (uint id in s.onlineGot)
				prizes.item.Add(new PrizeInfo { type = (int)ePrizeGet.ePrizeGet_OnlineGift, got = 1, value = (int)id });
			Send(conn, PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF, prizes);
			if (!s.HasCharacter)
				return;
			SendRefreshTimes(conn, ERefershType.ChangeName, s.renameTimes);
			SendRefreshTimes(conn, ERefershType.ChangePhoto, s.photoTimes);
		}

		// The seconds online today, which every prize notice carries (the client counts on from them).
		private static uint OnlineTime(Connection conn)
		{
			uint since;
			lock (_onlineSince)
				return conn.player.onlineSeconds + (_onlineSince.TryGetValue(conn, out since) ? Now() - since : 0);
		}

		// As the link ends, its time online is kept, and when it ended.
		private static void OnlineLeft(Connection conn)
		{
			conn.player.onlineSeconds = OnlineTime(conn);
			conn.player.logoutTime = Now();
			lock (_onlineSince)
				_onlineSince.Remove(conn);
			conn.player.Save();
		}

		private static void SendRefreshTimes(Connection conn, ERefershType type, uint times)
		{
			LOBBY2CLIENT_RefershTimes_Ntf ntf = new LOBBY2CLIENT_RefershTimes_Ntf();
			ntf.type = (uint)type;
			ntf.value = times;
			Send(conn, PacketDef.LOBBY2CLIENT_REFERSHTIMES_NTF, ntf);
		}

		// The player's name is the main hero's (the hero of the chosen gender): it goes with that hero.
		private ClientHeroInfo MainHeroNamed(PlayerState s, HeroState h)
		{
			ClientHeroInfo hero = HeroInfo(h);
			if (s.gender > 0 && h.templateId == _start.heroIds[(int)s.gender - 1])
				hero.heroName = Encoding.UTF8.GetBytes(s.name);
			return hero;
		}

		private void SendMainHero(Connection conn)
		{
			PlayerState s = conn.player;
			HeroState main = s.heroes.Find(h => h.templateId == _start.heroIds[(int)s.gender - 1]);
			if (main == null)
				return;
			LOBBY2CLIENT_HeroInfoUpdate update = new LOBBY2CLIENT_HeroInfoUpdate();
			update.heroInfo.Add(MainHeroNamed(s, main));
			Send(conn, PacketDef.LOBBY2CLIENT_HEROINFO_UPDATE, update);
		}

		// A rename costs the diamonds of config/refresh row 10 at the number of renames made so far.
		private void ChangeName(Connection conn, CLIENT2LOBBY_ChangeNameReq req)
		{
			PlayerState s = conn.player;
			string name = Encoding.UTF8.GetString(req.newName ?? new byte[0]);
			LOBBY2CLIENT_ChangeNameRet ret = new LOBBY2CLIENT_ChangeNameRet();
			uint cost = RefreshData.GetRefreshData((uint)ERefershType.ChangeName).GetrefreshValueArrByIndex(s.renameTimes), diamonds;
			s.coins.TryGetValue(CoinType.CoinType_Diamonds, out diamonds);
			if (name.Length == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_NAME_LEN_ERROR;
			else if (PlayerState.NameTaken(name))
				ret.ret = (uint)emLobby2ClientErr.L2C_NAME_REPEATED;
			else if (diamonds < cost)
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				s.name = name;
				s.coins[CoinType.CoinType_Diamonds] = diamonds - cost;
				ret.times = ++s.renameTimes;
				s.Save();
				if (cost > 0)
					SendCoins(conn, CoinType.CoinType_Diamonds);
				SendMainHero(conn);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHANGENAME_RET, ret);
		}

		// The avatar is one of the player's heroes.
		private static void ChangePhoto(Connection conn, CLIENT2LOBBY_ChangePhotoReq req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ChangePhotoRet ret = new LOBBY2CLIENT_ChangePhotoRet();
			if (!s.heroes.Exists(h => h.templateId == req.newPhoto))
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else
			{
				s.photo = ret.newPhoto = req.newPhoto;
				ret.times = ++s.photoTimes;
				s.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHANGEPHOTO_RET, ret);
		}

		private static ClientSource Source(GameResData res, uint times)
		{
			ClientSource src = new ClientSource();
			src.sourceType = (uint)res.eGameResType;
			src.sourceId = res.subId;
			src.sourceNum = res.count * times;
			return src;
		}

		// The days of the month before today not signed for: the catch-ups left (today's own sign-in is not one).
		private static uint SignOwed(PlayerState s)
		{
			int owed = DateTime.Now.Day - s.signDays.Count - (s.signDate == Today() ? 0 : 1);
			return owed > 0 ? (uint)owed : 0;
		}

		// The next day of the month's table, today's once and then a missed day's (a catch-up) while any is owed; its reward
		// twice from the VIP level it names.
		private static void SignIn(Connection conn, CLIENT2LOBBY_SignIn_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_SignIn_Ret ret = new LOBBY2CLIENT_SignIn_Ret();
			ret.signType = req.signType;
			DateTime now = DateTime.Now;
			SignInData data = SignInData.GetSignInDataByDate(now.Year.ToString() + now.Month);
			bool catchUp = req.signType == (uint)EsignInDoType.Supplement;
			if (!catchUp && (req.signType != (uint)EsignInDoType.SignIn || s.signDate == Today()))
				ret.ret = (uint)emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if (catchUp && (s.signDate != Today() || SignOwed(s) == 0))
				ret.ret = (uint)emLobby2ClientErr.L2C_QUEST_NOT_FINISH;
			else if (data == null || s.signDays.Count >= data.signInRewards.Length)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
			{
				SignInData.SignInReward reward = data.signInRewards[s.signDays.Count];
				bool vip = reward.vipLevel > 0 && s.vipLevel >= reward.vipLevel;
				ret.sources.Add(Source(reward.resource, vip ? 2u : 1u));
				s.signDays.Add((uint)(vip ? EsignInType.Vip : EsignInType.Normal));
				s.signDate = Today();
				Credit(conn, ret.sources);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SIGNIN_RET, ret);
		}

		// A day signed before the player reached the VIP level it names (signDay, from 1): its reward once more, the VIP double.
		private static void VipSignIn(Connection conn, CLIENT2LOBBY_GetVipSignInReward_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_GetVipSignInReward_Ret ret = new LOBBY2CLIENT_GetVipSignInReward_Ret();
			ret.signDay = req.signDay;
			DateTime now = DateTime.Now;
			SignInData data = SignInData.GetSignInDataByDate(now.Year.ToString() + now.Month);
			int day = (int)req.signDay - 1;
			if (data == null || day < 0 || day >= s.signDays.Count || data.signInRewards[day].vipLevel == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (s.signDays[day] != (uint)EsignInType.Normal)
				ret.ret = (uint)emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if (s.vipLevel < data.signInRewards[day].vipLevel)
				ret.ret = (uint)emLobby2ClientErr.L2C_VIP_NOT_ENOUGH;
			else
			{
				s.signDays[day] = (uint)EsignInType.Vip;
				Credit(conn, new[] { Source(data.signInRewards[day].resource, 1) });
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET, ret);
		}

		// One gift (para = its id) or all that the time online has reached (para 0).
		private void OnlineGift(Connection conn, CLIENT2LOBBYGetPrizeReq req)
		{
			uint online = OnlineTime(conn);
			List<uint> got = conn.player.onlineGot;
			LOBBY2CLIENTGetPrizeRet ret = new LOBBY2CLIENTGetPrizeRet();
			ret.choose = req.choose;
			ret.para = req.para;
			LOBBY2CLIENT_PrizeInfoNtf ntf = new LOBBY2CLIENT_PrizeInfoNtf();
			foreach (OnlineRewardData data in OnlineRewardData.GetOnlineRewardDataDic().Values)
			{
				if ((req.para != 0 && data.id != req.para) || data.onlineTime > online || got.Contains(data.id))
					continue;
				got.Add(data.id);
				foreach (GameResData res in data.prizeArray)
					ret.sources.Add(Source(res, 1));
				PrizeInfo info = new PrizeInfo();
				info.type = (int)ePrizeGet.ePrizeGet_OnlineGift;
				info.got = 1;
				info.value = (int)data.id;
				ntf.item.Add(info);
			}
			if (ntf.item.Count == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_ONLINETIME_NOT_ARRIVE;
			else
				Credit(conn, ret.sources);
			ntf.onlinetime = online;
			Send(conn, PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF, ntf);
			Send(conn, PacketDef.LOBBY2CLIENT_GET_PRIZE_RET, ret);
		}
	}
}
