// Power jobs of the stand-in server: the team power (LOBBY2CLIENT_TEAMEFFECT_NTF) that the main screen shows and the power rankings list.
using System;
using System.Collections.Generic;
using Zenlavio.Battle;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		private void PowerJobs()
		{
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, SendPower);
			After(PacketDef.CLIENT2LOBBY_CREATE_CHAR_REQ, SendPower);
		}

		// A hero's power by the game's own formula (BattleUtil.BCalFightingCapacity) over the hero's base stats of its config/hero row.
		// The client's full stats (BattleUtil.GetHeroPropertyData) read its own singletons (HeroProxy, GameProxy, GuildProxy,
		// OfficialRankProxy, GodWeaponProxy), which the server has not: level, stars, break, equipment, skills, fates and the
		// other bonuses are left out.
		private static uint HeroPower(uint templateId)
		{
			HeroInfo hi = new HeroInfo(templateId);
			return hi.data == null ? 0 : (uint)BattleUtil.BCalFightingCapacity(hi, hi.data.propertyData);
		}

		// The power of the main line-up (the five-hero power) and of all the heroes, kept with the character; the first is sent.
		private static void SendPower(Connection conn)
		{
			PlayerState s = conn.player;
			if (s == null || !s.HasCharacter)
				return;
			s.power = 0;
			s.allPower = 0;
			foreach (HeroState h in s.heroes)
			{
				uint power = HeroPower(h.templateId);
				s.allPower += power;
				if (s.formation.Contains(h.templateId))
					s.power += power;
			}
			s.Save();
			LOBBY2CLIENT_TeamEffect_Ntf ntf = new LOBBY2CLIENT_TeamEffect_Ntf();
			ntf.effect = s.power;
			Send(conn, PacketDef.LOBBY2CLIENT_TEAMEFFECT_NTF, ntf);
		}
	}
}
