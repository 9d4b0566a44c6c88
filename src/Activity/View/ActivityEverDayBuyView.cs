/*
 * Shows the daily-purchase activity page: VIP level digits, progress toward the next VIP level,
 * and a list of tier rows cloned from an ActivityEverDayBuyTemplate. SetData loads textures, reads
 * VIP level and experience from the player, then hands the activity to the base view. It then
 * keeps only tiers at or above the current VIP level, up to a count from GetMaxShowCount, and puts
 * claimable, unclaimed tiers first. Each kept tier becomes a clone of the template, parented under
 * the grid and filled with its own SetData.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.Vip.Model;

namespace Zenlavio.Activity.View
{
    /// <summary>
    /// 每日充值活动view
    /// </summary>
    public class ActivityEverDayBuyView : ActivityBaseView
    {
        public const string m_strPrefabPath = "ui/activity/ever_day_buy_view";

        readonly string TEXTURE_BG = "huodongbeijing";


        //右侧看美女
        public UITexture m_heroTexture;

        //左侧字段显示
        public UILabel m_labelTitleLeft;
        //右侧字段显示
        public UILabel m_labelTitleRight;

        //vip信息显示slider
        public UISlider m_sliderVipExp;
        //vip等级图标显示
        public UISprite currVipLevelUnit;//个位
        public UISprite currVipLevelDecade;//十位

        //item prefab
        public ActivityEverDayBuyTemplate m_template;
        public UIGrid m_grid;
        public UIScrollView m_scrollView;

        public UITexture texture_bg;
        public UITexture texture_activity;

        /// <summary>
        /// vip等级
        /// </summary>
        uint _vipLevel;
        /// <summary>
        /// Stores the value capped at 15, so 18 is stored as 15. Only the setter exists; SetData
        /// uses its own local copy for everything it draws.
        /// </summary>
        public uint vipLevel
        {
            set
            {
                this._vipLevel = value;
                if ( this._vipLevel < 0 )
                {
                    this._vipLevel = 0;
                }
                if ( this._vipLevel > 15 )
                {
                    this._vipLevel = 15;
                }
            }
        }


        /// <summary>
        /// 更新UI信息
        /// </summary>
        /// <param name="data"></param>
        public override void SetData( ClientActivity data )
        {
            

            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            texture_activity.mainTexture = ResMgr.instance.Load<Texture>("texture/huodong_bg_baowu");
           
            //加载角色美女
            m_heroTexture.material = HeroUtil.LoadHeroBodyMat( "body_sunshangxiang" );

            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
            //获取玩家当前vip等级
            uint vipLevel = playerInfo.GetBaseRes(EBaseResType.VipLevel);
            this.vipLevel = vipLevel;
            // Starts at the current level; it is raised by one below so the next level's VipData
            // can be looked up.
            uint needVipLevel = vipLevel;//到达某个level的值
            
            // Draws from the local level as read from the player, not the capped field.
            SetVIPLevelSprite( vipLevel, currVipLevelDecade, currVipLevelUnit );
            base.SetData( data );


            uint dvalue = 0;

            // At VIP 15 the bar is shown full and dvalue stays 0, so the next-level lookup is
            // skipped.
            if ( vipLevel == 15 )
            {
                m_sliderVipExp.value = 1;
            }
            else
            {
                needVipLevel += 1;
                VipData maxVipData = VipData.GetVipData( needVipLevel );

                //获取当前vip经验值
                uint currentVipExp = playerInfo.GetBaseRes( EBaseResType.VipExp );
                //计算相差的vip经验值
                dvalue = maxVipData.buyVal - currentVipExp;
                //计算当前vip经验值的进度
                float vipExp = (float)currentVipExp * 1.0f / (float)maxVipData.buyVal;
                // Caps the fill at 1 when experience already exceeds the next level's buyVal.
                if ( vipExp > 1 )
                {
                    vipExp = 1;
                }
                m_sliderVipExp.value = vipExp;
            }

            m_labelTitleLeft.text = Language.GetLanguageById( 137000121 );//充值活动独特赠送
            m_labelTitleRight.text = Language.GetLanguageById( 137000122, dvalue );//距离下个vip等级差值

            //移除所有的item
            TransformUtil.ClearChildren( m_grid.transform, true );

            List<ClientData> clientDatas = new List<ClientData>();
			// Example: values [3,6,9] at VIP 6 give a count of 3. Index 0 is skipped because 6 >
			// 3, so tiers 6 and 9 are listed. At VIP 10 every index is skipped and the list is
			// empty.
			for (int i = 0, count = GetMaxShowCount(data,vipLevel); i < count && i < data.values.Count; i++) {
				if (vipLevel > data.values[i]) {
					continue;
				}
				// An index past the end of rewardGot counts as not yet claimed.
				uint got = i >= data.rewardGot.Count? 0 : data.rewardGot[i];//表表示该项已经被领取
				uint val = i >= data.values.Count? 0 : data.values[i];

				ClientData clientData = new ClientData(data, i);

				//1：满足领奖条件且未领取
				//2：满足了领奖条件，但是已经领取
				//3：不满足领取条件
				if (data.value >= val && got == 0) {
					// Inserting each claimable, unclaimed tier at the front puts those rows first,
					// in reverse order among themselves. All other tiers are appended in their
					// original order.
					clientDatas.Insert (0, clientData);
				} else {
					clientDatas.Add (clientData);
				}
			}

            // The template is made active while it is cloned and hidden again afterwards, so only
            // the clones stay visible in the grid.
            m_template.gameObject.SetActive(true);
            for (int i = 0, iMax = clientDatas.Count; i < iMax; i++)
            {
                ClientData clientData = clientDatas[i];
                GameObject obj = Object.Instantiate( m_template.gameObject ) as GameObject;
                obj.SetActive( true );
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // Passing false keeps the local zero position and unit scale set just before under
                // the new parent.
                obj.transform.SetParent( m_grid.transform, false );
                ActivityEverDayBuyTemplate ctemp = obj.GetComponent<ActivityEverDayBuyTemplate>();
                ctemp.SetData( clientData );
            }
            m_template.gameObject.SetActive(false);
            m_grid.Reposition();
            // Runs after the grid is laid out, so scrolling starts from the first row.
            m_scrollView.ResetPosition();
        }

		/// <summary>
		/// Counts the leading values that are at or below level, plus one, so the first tier above
		/// the level is included. Example: values [3,6,9] at level 2 returns 1; at level 9 it
		/// returns 4, and the caller's loop still stops at values.Count.
		/// </summary>
		public int GetMaxShowCount(ClientActivity data, uint level)
		{
			int i = 0;
			while (data.values.Count > i && data.values[i] <= level) {
				i++;
			}
			return i+1;
		}

        /// <summary>
        /// Below 10 the tens sprite is hidden and the unit sprite shows the level. From 10 up the
        /// tens sprite is fixed to the icon for 1 and the unit sprite shows level % 10, so 13 shows
        /// 1 and 3.
        /// </summary>
        private void SetVIPLevelSprite( uint level, UISprite decadeSprite, UISprite unitSprite )
        {
            if ( level < 10 )
            {
                decadeSprite.gameObject.SetActive( false );
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon( level );
            }
            else if ( level >= 10 )
            {
                decadeSprite.gameObject.SetActive( true );
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon( 1 );
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon( level % 10 );
            }
        }

    }
}
