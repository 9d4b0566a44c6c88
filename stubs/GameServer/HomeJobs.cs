// Home jobs of the stand-in server: rename, daily sign-in and online-time gifts (rewards read from the game's own tables).
using System;
using System.Collections.Generic;
using System.Text;
using GameBase.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.OnLinePrize.Model;
using Zenlavio.Protocol;
using Zenlavio.SignIn.Model;

namespace GameServer
{
	public partial class LobbyServer
	{
		// Online gifts count from the login: when it was and what was taken since.
		private readonly Dictionary<Connection, uint> _onlineSince = new Dictionary<Connection, uint>();
		private readonly Dictionary<Connection, List<uint>> _onlineGot = new Dictionary<Connection, List<uint>>();

		private void HomeJobs()
		{
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, HomeLogin);
			On<CLIENT2LOBBY_ChangeNameReq>(PacketDef.CLIENT2LOBBY_CHANGENAME_REQ, ChangeName);
			On<CLIENT2LOBBY_SignIn_Req>(PacketDef.CLIENT2LOBBY_SIGNIN_REQ, SignIn);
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
			Send(conn, PacketDef.LOBBY2CLIENT_SIGNIN_INFO_NTF, sign);
			lock (_onlineGot)
			{
				_onlineSince[conn] = Now();
				_onlineGot[conn] = new List<uint>();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF, new LOBBY2CLIENT_PrizeInfoNtf());
		}

		private static void ChangeName(Connection conn, CLIENT2LOBBY_ChangeNameReq req)
		{
			string name = Encoding.UTF8.GetString(req.newName ?? new byte[0]);
			LOBBY2CLIENT_ChangeNameRet ret = new LOBBY2CLIENT_ChangeNameRet();
			if (name.Length == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_NAME_LEN_ERROR;
			else if (PlayerState.NameTaken(name))
				ret.ret = (uint)emLobby2ClientErr.L2C_NAME_REPEATED;
			else
			{
				conn.player.name = name;
				ret.times = ++conn.player.renameTimes;
				conn.player.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHANGENAME_RET, ret);
		}

		private static ClientSource Source(GameResData res, uint times)
		{
			ClientSource src = new ClientSource();
			src.sourceType = (uint)res.eGameResType;
			src.sourceId = res.subId;
			src.sourceNum = res.count * times;
			return src;
		}

		// The next day of the month's table; its reward twice from the VIP level it names.
		private static void SignIn(Connection conn, CLIENT2LOBBY_SignIn_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_SignIn_Ret ret = new LOBBY2CLIENT_SignIn_Ret();
			ret.signType = req.signType;
			DateTime now = DateTime.Now;
			SignInData data = SignInData.GetSignInDataByDate(now.Year.ToString() + now.Month);
			if (req.signType != (uint)EsignInDoType.SignIn || s.signDate == Today())
				ret.ret = (uint)emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if (data == null || s.signDays.Count >= data.signInRewards.Length)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
			{
				SignInData.SignInReward reward = data.signInRewards[s.signDays.Count];
				bool vip = reward.vipLevel > 0 && s.vipLevel >= reward.vipLevel;
				ret.sources.Add(Source(reward.resource, vip ? 2u : 1u));
				s.signDays.Add((uint)(vip ? EsignInType.Vip : EsignInType.Normal));
				s.signDate = Today();
				s.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SIGNIN_RET, ret);
		}

		// One gift (para = its id) or all that the time online has reached (para 0).
		private void OnlineGift(Connection conn, CLIENT2LOBBYGetPrizeReq req)
		{
			uint online;
			List<uint> got;
			lock (_onlineGot)
			{
				online = Now() - _onlineSince[conn];
				got = _onlineGot[conn];
			}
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
			ntf.onlinetime = online;
			Send(conn, PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF, ntf);
			Send(conn, PacketDef.LOBBY2CLIENT_GET_PRIZE_RET, ret);
		}
	}
}
