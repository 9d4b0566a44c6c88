/*
 * Shows guild members' territory stats in a scrolling grid. Opening the view sets the title and
 * counter, then asks the controller for an overview. The list is built only when
 * refreshMemberTerritoryOverviewHandler fires, by reading GuildProxy.OtherMemberTerritoryStats.
 * Each row is a clone of the template, and ClickEnterTerritory sends a request for the member of
 * the row it is given. Leaving the guild closes the view.
 */
using System.Collections.Generic;

using GameBase.Language;

using Zenlavio.Game.Model;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;

using UnityEngine;

namespace Zenlavio.Guild.View
{
	public class GuildMemberTerritoryListView : Game.BaseView
	{
		public const string PrefabPath = "ui/guild/guild_member_territory_list_view";

		public UILabel titleLabel;
		public UILabel remainTimesLabel;

		public UIScrollView svMembers;
		public UIGrid gdMembers;

		public GameObject template;

		private List<GuildMemberTerritoryTemplate> _lstMembers;

		protected override void InitFixedObjects()
		{
			GameData gameData = GameData.GetGameData();
			titleLabel.text = Language.GetLanguageById(14420004);
			// The counter shows guildDailySuppressTimes minus the value GetRemainSuppressTimes
			// returns; for example, 5 and 2 give 3.
			remainTimesLabel.text = Language.GetLanguageById(14420005,
				gameData.guildDailySuppressTimes - GuildProxy.instance.GetRemainSuppressTimes());

			// The reply arrives through refreshMemberTerritoryOverviewHandler, which is registered
			// in RegisterDelegates and rebuilds the list.
			GuildController.instance.TryGuildMemberTerritoryStatOverview();
		}

		protected override void RegisterDelegates()
		{
			GuildController.instance.leftGuildHandler += LeftGuildProcess;
			GuildController.instance.refreshMemberTerritoryOverviewHandler += RefreshMemberList;
		}

		protected override void UnregisterDelegates()
		{
			GuildController.instance.leftGuildHandler -= LeftGuildProcess;
			GuildController.instance.refreshMemberTerritoryOverviewHandler -= RefreshMemberList;
		}

		public override void RealClose()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		public void ClickEnterTerritory(GuildMemberTerritoryTemplate temp)
		{
			GuildController.instance.SendRetrieveGuildMemberTerritoryRequest(temp.MemberID);
		}

		private void LeftGuildProcess()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		/// <summary>
		/// Rebuilds every row on each refresh. It drops the old templates and child objects, then
		/// clones one row per stat in the proxy's order.
		/// </summary>
		private void RefreshMemberList()
		{
			if (null == _lstMembers)
			{
				_lstMembers = new List<GuildMemberTerritoryTemplate>();
			}
			else
			{
				_lstMembers.Clear();
			}

			TransformUtil.ClearChildren(gdMembers.transform, true);
			gdMembers.Reposition();
			svMembers.ResetPosition();

			List<GuildMemberTerritoryInfo> memberStats = GuildProxy.instance.OtherMemberTerritoryStats;
			GameObject go;
			GuildMemberTerritoryTemplate temp;
			for (int i = 0, imax = memberStats.Count; i < imax; ++i)
			{
				go = Instantiate(template) as GameObject;
				go.transform.SetParent(gdMembers.transform, false);
				temp = go.GetComponent<GuildMemberTerritoryTemplate>();
				temp.SetData(memberStats[i]);
				_lstMembers.Add(temp);
				go.SetActive(true);
			}
			// The grid and scroll view are laid out again once all new rows exist, after being
			// reset for the emptied grid above.
			gdMembers.Reposition();
			svMembers.ResetPosition();
		}
	}
}
