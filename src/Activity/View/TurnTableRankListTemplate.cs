/*
 * Fills one turntable ranking row from a PlayerTurntableData: server, photo, name and spin count.
 */
using UnityEngine;
using Zenlavio.Protocol;
using Zenlavio.Util;
using GameBase.Language;
using System.Collections.Generic;

namespace Zenlavio.Activity.View
{
	public class TurnTableRankListTemplate : MonoBehaviour
	{
		
		public UISprite m_vipSprite;
		public UISprite m_photoSprite;
		public UISprite m_rankSprite;
		public UILabel m_rankLabel;
		public UILabel m_lvLabel;
		public UILabel m_nameLabel;
		public UILabel serverName;
		public UILabel turnTableTimes;
		public List<Transform> effectList;
		public void SetData(int rankIndex, PlayerTurntableData ptData)
		{
			m_vipSprite.gameObject.SetActive(false);

			for(int i=0,imax=effectList.Count;i<imax;i++)
			{
				effectList[i].gameObject.SetActive(false);
			}
			
			// Ranks 0-2 show a medal sprite and their matching entry in effectList, so it needs at
			// least three entries. Other ranks show the number rankIndex+1 in text instead.
			if(rankIndex >= 0 && rankIndex < 3)
			{
				m_rankLabel.text = string.Empty;
				m_rankSprite.spriteName = "paihangbang_no" + (rankIndex + 1) + "_icon";
				effectList[rankIndex].gameObject.SetActive(true);
			}
			else
			{
				m_rankSprite.gameObject.SetActive(false);
				m_rankLabel.text = Language.GetLanguageById(14200050, (rankIndex + 1));
			}

			serverName.text = Language.GetLanguageById(137000232, ptData.server_id, ptData.server_name);
			UIUtil.SetHeroPhoto(m_photoSprite, ptData.photo);
			m_nameLabel.text = ptData.name;

			turnTableTimes.text = Language.GetLanguageById(137000233, ptData.turnnum);
		}
		
	}
}
