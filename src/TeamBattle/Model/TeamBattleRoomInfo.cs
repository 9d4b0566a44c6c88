/*
 * Turns one ClientRaidTeamArmy from the server into a flat room record for the team battle
 * screens. The constructor copies the scalar fields, walks the player list once to fill the effect
 * and member lists and to find the leader's name, and marks whether the local player has a pending
 * application.
 */
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;

namespace Zenlavio.TeamBattle.Model
{
	public class TeamBattleRoomInfo
	{
		public TeamBattleRoomInfo(ClientRaidTeamArmy clientRaidTeamArmy)
		{
			this.index = clientRaidTeamArmy.index;
			this.playerCount = (uint)clientRaidTeamArmy.player.Count;
			this.leaderId = clientRaidTeamArmy.leaderId;
			this.bossHp = clientRaidTeamArmy.maxhealth;
			this.needTime = clientRaidTeamArmy.needTime;
			this.count = clientRaidTeamArmy.count;
			this.monsterId = clientRaidTeamArmy.monsterIndex;
			this.status = clientRaidTeamArmy.status;
			this.effctList = new List<uint>();
			this.friendList = new List<ClientRaidTeamInfo>();
			this.AddEffectListAndFriendList(clientRaidTeamArmy);
			this.appleType = ApplyType.Null;
			this.SetAppleType(clientRaidTeamArmy);
		}

		private void AddEffectListAndFriendList(ClientRaidTeamArmy clientRaidTeamArmy)
		{
			int i = 0;
			int count = clientRaidTeamArmy.player.Count;
			while (i < count)
			{
				// leaderName stays null when the leader is not in the player list.
				if (this.leaderId == clientRaidTeamArmy.player[i].charId)
				{
					this.leaderName = clientRaidTeamArmy.player[i].charName;
				}
				// effctList and friendList are filled in the same order, so each index refers to
				// the same player.
				this.effctList.Add(clientRaidTeamArmy.player[i].effect);
				this.friendList.Add(clientRaidTeamArmy.player[i]);
				i++;
			}
		}

		/// <summary>
		/// appleType stays Null unless the local player's charId is among the applicants, in which
		/// case it becomes Waiting.
		/// </summary>
		private void SetAppleType(ClientRaidTeamArmy clientRaidTeamArmy)
		{
			ulong charId = GameProxy.instance.PlayerInfo.charId;
			int i = 0;
			int count = clientRaidTeamArmy.applyPlayer.Count;
			while (i < count)
			{
				if (clientRaidTeamArmy.applyPlayer[i].charId == charId)
				{
					this.appleType = ApplyType.Waiting;
					break;
				}
				i++;
			}
		}

		public uint index;

		public uint playerCount;

		public List<uint> effctList;

		public List<ClientRaidTeamInfo> friendList;

		public ulong leaderId;

		public uint bossHp;

		public uint needTime;

		public uint monsterId;

		public uint count;

		public byte[] leaderName;

		public RaidTeamStatus status;

		public ApplyType appleType;
	}
}
