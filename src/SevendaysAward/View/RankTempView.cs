/*
 * Fills one row of the seven-day rank list from a rank record and the day's rank settings. The
 * settings type chooses what shows: type 4 shows a guild icon, type 7 hides the level label and
 * may show VIP digits, and type 3 shows the star.
 */
using UnityEngine;
using Zenlavio.SevendaysAward.Model;
using Zenlavio.SevendaysAward.View;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Game.Model;

namespace Zenlavio.SevendaysAward.View
{

	public class RankTempView : MonoBehaviour
	{	
		/// <summary>
		/// 等级排行
		/// </summary>
		public UISprite  m_spRank;
		/// <summary>
		/// 头像
		/// </summary>
		public UISprite  m_spHead;
		/// <summary>
		/// 名称
		/// </summary>
		public UILabel  m_lbName;
		/// <summary>
		/// 等级
		/// </summary>
		public UILabel  m_lbLevel;
		/// <summary>
		/// 工会图标
		/// </summary>
		public UISprite  m_spGuildIcon;
		/// <summary>
		/// vip
		/// </summary>
		public UISprite  m_spStar;
		//vip图标 
		public UISprite m_spVip;
		/// <summary>
		/// vip十位数
		/// </summary>
		public UISprite m_vipLevelUnit;
		/// <summary>
		/// vip 个位数
		/// </summary>
		public UISprite m_vipLevelDecade;

		/// <summary>
		/// The record's value feeds both the description text and the VIP level.
		/// </summary>
		public void SetData(SevenDayRankElement sevenDayRank,uint curDay,SevenDaysRankData curSevenDayData)
		{
			// 展示数据
			m_lbLevel.text = Language.GetLanguageById(curSevenDayData.desId, sevenDayRank.value);
			// 名称
			m_lbName.text = sevenDayRank.name;
			// 排行icon
			m_spRank.spriteName = string.Format("paihangbang_no{0}_icon", sevenDayRank.rank);
			
			// 工会头像
			bool isGuildIcon = curSevenDayData.type == 4;
			// 头像
			m_spHead.gameObject.SetActive(!isGuildIcon);
			// For guild rows, photo is used as the sprite name in the "guild_icon" atlas; other
			// rows treat it as a hero photo id.
			m_spGuildIcon.gameObject.SetActive(isGuildIcon);

			// 是否显示等级
			bool isShowLevel = curSevenDayData.type != 7;
			m_lbLevel.gameObject.SetActive(isShowLevel);

			// 计算vip等级
			uint vipLevel = sevenDayRank.value;
			bool isZero = vipLevel == 0;
			// The VIP icon shows only for type 7 rows with a non-zero value, and only when
			// GameProxy allows VIP display.
			m_spVip.gameObject.SetActive(!isShowLevel && !isZero && GameProxy.instance.ShowVip());
			// 设置Vip
			SetVIPLevelSprite(vipLevel,m_vipLevelDecade,m_vipLevelUnit);

			// 设置工会头像
			m_spGuildIcon.atlas = UIMgr.instance.GetAtlas("guild_icon");
			if(isGuildIcon)
			{
				m_spGuildIcon.spriteName = sevenDayRank.photo.ToString();
			}
			else
			{
				UIUtil.SetHeroPhoto (m_spHead, sevenDayRank.photo);
			}

			// 显示星星
			m_spStar.gameObject.SetActive(curSevenDayData.type == 3);
		}

		private void SetVIPLevelSprite(uint level, UISprite decadeSprite, UISprite unitSprite)
		{
			// Example: level 5 shows only the decade sprite with icon 5, while level 12 shows icon
			// 1 and icon 2.
			if(level < 10)
			{
				unitSprite.gameObject.SetActive(false);
				decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(level);
			}
			else if(level >= 10)
			{
				decadeSprite.gameObject.SetActive(true);
				unitSprite.gameObject.SetActive(true);
				decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(1);
				// Only the last digit goes to the unit sprite; the decade sprite is always set to
				// icon 1.
				unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level%10);	
			}

		}
	}
}
