// Prize part of the stand-in server: the main screen's next-function rewards and the task view's daily score chests
// (both claimed through CLIENT2LOBBY_GET_PRIZE_REQ; the other prize kinds go on to the handler registered before).
using System;
using System.Collections.Generic;
using GameBase.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Task.Model;

namespace GameServer
{
	public partial class LobbyServer
	{
		private void PrizeJobs()
		{
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, PrizeLogin);
			Action<Connection, byte[]> other = handlers[(uint)PacketDef.CLIENT2LOBBY_GET_PRIZE_REQ];
			On<CLIENT2LOBBYGetPrizeReq>(PacketDef.CLIENT2LOBBY_GET_PRIZE_REQ, (conn, req) =>
			{
				if (req.choose == ePrizeGet.ePrizeGet_FunctionReward) FunctionReward(conn, req);
				else if (req.choose == ePrizeGet.ePrizeGet_TaskScore) TaskScoreChest(conn, req);
				else other(conn, ProtocolPacket.Serialize(req));
			});
		}

		private static PrizeInfo Prize(ePrizeGet type, uint value)
		{
			PrizeInfo info = new PrizeInfo();
			info.type = (int)type;
			info.got = 1;
			info.value = (int)value;
			return info;
		}

		// What was claimed: the function rewards, and today's score chests.
		private static void PrizeLogin(Connection conn)
		{
			PlayerState s = conn.player;
			if (s == null || !s.HasCharacter)
				return;
			LOBBY2CLIENT_PrizeInfoNtf ntf = new LOBBY2CLIENT_PrizeInfoNtf();
			foreach (uint id in s.functionRewards)
				ntf.item.Add(Prize(ePrizeGet.ePrizeGet_FunctionReward, id));
			if (s.scoreChestDate == Today())
				foreach (uint score in s.scoreChests)
					ntf.item.Add(Prize(ePrizeGet.ePrizeGet_TaskScore, score));
			ntf.onlinetime = OnlineTime(conn);
			Send(conn, PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF, ntf);
		}

		private static ClientSource Source(GameResData res)
		{
			return Source((uint)res.eGameResType, res.subId, res.count);
		}

		// Sends the claim's notice and reply; a claim that was refused carries only its error.
		private static void PrizeReply(Connection conn, CLIENT2LOBBYGetPrizeReq req, emLobby2ClientErr err, GameResData[] rewards, PrizeInfo got)
		{
			LOBBY2CLIENTGetPrizeRet ret = new LOBBY2CLIENTGetPrizeRet();
			ret.choose = req.choose;
			ret.para = req.para;
			ret.ret = (uint)err;
			if (err == emLobby2ClientErr.L2C_SUCCESS)
			{
				foreach (GameResData res in rewards)
					ret.sources.Add(Source(res));
				Credit(conn, ret.sources);
				LOBBY2CLIENT_PrizeInfoNtf ntf = new LOBBY2CLIENT_PrizeInfoNtf();
				ntf.item.Add(got);
				ntf.onlinetime = OnlineTime(conn);
				Send(conn, PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF, ntf);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GET_PRIZE_RET, ret);
		}

		// A function's reward (config/function Reward), once the player's level reaches the function's.
		private static void FunctionReward(Connection conn, CLIENT2LOBBYGetPrizeReq req)
		{
			PlayerState s = conn.player;
			FunctionData data = FunctionData.GetFunctionData(req.para);
			emLobby2ClientErr err = emLobby2ClientErr.L2C_SUCCESS;
			if (data == null || !data.isDisplayGuideInMainUI || data.rewardsInMainUI == null)
				err = emLobby2ClientErr.L2C_DB_DATA;
			else if (s.functionRewards.Contains(req.para))
				err = emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if (s.level < data.playerLevel)
				err = emLobby2ClientErr.L2C_LEVEL_NOT_ENOUGH;
			else
				s.functionRewards.Add(req.para);
			PrizeReply(conn, req, err, data == null ? null : data.rewardsInMainUI, Prize(req.choose, req.para));
		}

		// A daily score chest (config/taskscore, para its score), once today's task score reaches it.
		private static void TaskScoreChest(Connection conn, CLIENT2LOBBYGetPrizeReq req)
		{
			PlayerState s = conn.player;
			TaskScoreData data = null;
			foreach (TaskScoreData d in TaskScoreData.GetTaskDataDic().Values)
				if (d.score == req.para)
					data = d;
			if (s.scoreChestDate != Today())
			{
				s.scoreChestDate = Today();
				s.scoreChests.Clear();
			}
			uint score;
			s.coins.TryGetValue(CoinType.CoinType_TaskScore, out score);
			emLobby2ClientErr err = emLobby2ClientErr.L2C_SUCCESS;
			if (data == null)
				err = emLobby2ClientErr.L2C_DB_DATA;
			else if (s.scoreChests.Contains(req.para))
				err = emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if (score < data.score)
				err = emLobby2ClientErr.L2C_DB_EXECERR;
			else
				s.scoreChests.Add(req.para);
			PrizeReply(conn, req, err, data == null ? null : data.rewardList, Prize(req.choose, req.para));
		}
	}
}
