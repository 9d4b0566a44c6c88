/*
 * One row of the member territory list. It shows a member's photo, level, name and territory
 * counts, and shows the visit button only when the riot count is not zero. MemberID reads the
 * stored info, so it is valid only after SetData.
 */
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

using GameBase.Language;

namespace Zenlavio.Guild.View
{
	public class GuildMemberTerritoryTemplate : MonoBehaviour
	{
		public UISprite headSprite;
		public UILabel levelLabel;
		public UILabel nameLabel;
		public UILabel territoryStatusLabel;
		public GameObject btnVisit;

		public ulong MemberID
		{
			get
			{
				return _info.charid;
			}
		}

		private GuildMemberTerritoryInfo _info;

		private void OnDestroy()
		{
			_info = null;
		}

		public void SetData(GuildMemberTerritoryInfo info)
		{
			_info = info;
			UIUtil.SetHeroPhoto(headSprite, info.photo);
			levelLabel.text = info.level.ToString();
			nameLabel.text = info.name;
			territoryStatusLabel.text = Language.GetLanguageById(14420006,
				info.territoryCount, info.territoryRiotCount);
			btnVisit.SetActive(info.territoryRiotCount != 0);
		}
	}
}
