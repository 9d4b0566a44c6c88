/*
 * Fills one guild member row from a ClientGuildMember and decides what its single button does.
 * SetData stores the member and picks an operation code from whose row it is. ClickOperation later
 * acts on that code: it opens the member info view for another member, or asks the player to
 * confirm leaving. ClickOperation2 does the same but ignores clicks on the player's own row.
 * SetData must run before either click handler.
 */
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Guild.View
{
	public class GuildMemberTemplate : MonoBehaviour
	{
		public UISprite headSprite;
		public GameObject vipMark;

		public UILabel levelLabel;
		public UILabel positionLabel;
		public UILabel nameLabel;
		public UILabel powerLabel;
		public UILabel totalContributeLabel;
		public UILabel todayContributeLabel;
		public UILabel onlineStatLabel;
		public UILabel buttonLabel;

		private static Color COLOR_ONLINE = new Color(0.04f, 0.42f, 0.14f);
		private static Color COLOR_OFFLINE = new Color(0.78f, 0.00f, 0.00f);

		/// <summary>
		/// Read by ClickOperation and ClickOperation2; it is null until SetData runs.
		/// </summary>
		private ClientGuildMember _memberInfo;
		/// <summary>
		/// Operation code set by SetData: 1 for another member, 2 for the player, and 3 for the
		/// player with job 1 when the member list has one entry. It stays 0 when buttonLabel is
		/// null, and ClickOperation does nothing for 0.
		/// </summary>
		private uint _operationType;

		public void SetData(ClientGuildMember info)
		{
			_memberInfo = info;
			UIUtil.SetHeroPhoto(headSprite, info.photo);

			vipMark.SetActive(info.vip != 0);

			levelLabel.text = info.level.ToString();
			positionLabel.text = Language.GetLanguageById(14409100 + info.job);
			nameLabel.text = info.name;
			powerLabel.text = Language.GetLanguageById(14401107, info.effect);
			totalContributeLabel.text = Language.GetLanguageById(14401108, info.devote);
			todayContributeLabel.text = Language.GetLanguageById(14401109, info.dailyDevote);
			onlineStatLabel.text = Language.GetLanguageById(14409000 + info.online);
			if (info.online != 0)
			{
				onlineStatLabel.color = COLOR_ONLINE;
			}
			else
			{
				onlineStatLabel.color = COLOR_OFFLINE;
			}

			if (null != buttonLabel)
			{
				if (info.charid == GameProxy.instance.PlayerInfo.charId)
				{
					if (info.job == 1 && GuildProxy.instance.GuildMembersList.Count == 1)
					{
						_operationType = 3;
						buttonLabel.text = Language.GetLanguageById(14401106);
					}
					else
					{
						_operationType = 2;
						buttonLabel.text = Language.GetLanguageById(14401104);
					}
				}
				else
				{
					_operationType = 1;
					buttonLabel.text = Language.GetLanguageById(14401105);
				}
			}

			gameObject.name = info.charid.ToString();
		}

		public void ClickOperation()
		{
			switch (_operationType)
			{
			case 1:
				GuildMemberInfoView view = UIMgr.instance.Open<GuildMemberInfoView>("ui/guild/guild_member_info_view");
				view.SetData(_memberInfo);
				break;
			// Codes 2 and 3 both run ConfirmLeaveGuild when confirmed; they differ only in the
			// message shown.
			case 2:
				Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14409901), ConfirmLeaveGuild, CancelLeaveGuild);
				break;
			case 3:
				Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14409900), ConfirmLeaveGuild, CancelLeaveGuild);
				break;
			}
		}

		public void ClickOperation2()
		{
			// A click on the player's own row through this entry does nothing; any other row
			// behaves as ClickOperation.
			if (_memberInfo.charid == GameProxy.instance.PlayerInfo.charId)
			{
				return;
			}
			ClickOperation();
		}

		private void ConfirmLeaveGuild()
		{
			GuildController.instance.SendLeaveGuildRequest();
		}

		/// <summary>
		/// An empty callback, so cancelling the confirmation sends no request.
		/// </summary>
		private void CancelLeaveGuild()
		{
		}
	}
}
