/*
 * Shows the daily VIP-level activity page: VIP digits, progress toward the next level, and tier
 * rows cloned from an ActivityEverDayLevelTemplate. SetData reads VIP level and experience, draws
 * the header, passes the activity to the base view, then keeps only tiers at or above the current
 * level up to GetMaxShowCount. Claimable, unclaimed tiers are placed first. Each kept tier becomes
 * a template clone under the grid, filled with its own SetData.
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
    public class ActivityEverDayLevelView : ActivityBaseView
    {
        public const string m_strPrefabPath = "ui/activity/ever_day_level_view";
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
        public ActivityEverDayLevelTemplate m_template;
        public UIGrid m_grid;
        public UIScrollView m_scrollView;

        public UITexture texture_bg;
        public UITexture texture_activity;
        /// <summary>
        /// vip等级
        /// </summary>
        uint _vipLevel;
        /// <summary>
        /// Caps the stored level at 15 and redraws the digit sprites from that capped value; e.g.
        /// 17 is stored and drawn as 15.
        /// </summary>
        public uint vipLevel
        {
            set
            {
                this._vipLevel = value;
                if (this._vipLevel < 0)
                {
                    this._vipLevel = 0;
                }
                if (this._vipLevel > 15)
                {
                    this._vipLevel = 15;
                }

                SetVIPLevelSprite(_vipLevel, currVipLevelDecade, currVipLevelUnit);
            }
        }

        /// <summary>
        /// 更新UI信息
        /// </summary>
        /// <param name="data"></param>
        public override void SetData(ClientActivity data)
        {
            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            texture_activity.mainTexture = ResMgr.instance.Load<Texture>("texture/huodong_bg_baowu");
           
            //加载角色美女
            m_heroTexture.material = HeroUtil.LoadHeroBodyMat( "body_diaochan" );

            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
            //获取玩家当前vip等级
            uint vipLevel = playerInfo.GetBaseRes( EBaseResType.VipLevel );
            // Assigning the property already draws the digits from the capped value. The direct
            // SetVIPLevelSprite call below then redraws them from the uncapped local, so the
            // second drawing is what stays.
            this.vipLevel = vipLevel;
            uint needVipLevel = vipLevel;//到达某个level的值

            SetVIPLevelSprite(vipLevel, currVipLevelDecade, currVipLevelUnit);
            base.SetData( data );

            uint dvalue = 0;

            // At VIP 15 the bar is full and the right title shows a difference of 0.
            if ( vipLevel == 15 )
            {
                m_sliderVipExp.value = 1;
            }
            else
            {
                needVipLevel += 1;
                // Looks up the data for the level one above the current one; its buyVal is the
                // experience target.
                VipData maxVipData = VipData.GetVipData( needVipLevel );

                //获取当前vip经验值
                uint currentVipExp = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipExp);
                //计算相差的vip经验值
                dvalue = maxVipData.buyVal - currentVipExp;
                //计算当前vip经验值的进度
                float vipExp = (float)currentVipExp * 1.0f / (float)maxVipData.buyVal;
                // Caps the fill at 1 when experience is past the target.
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
            // Example: values [2,5,8] at VIP 5 give a count of 3. Index 0 is skipped because 5 >
            // 2, so tiers 5 and 8 are listed.
            for (int i = 0, count = GetMaxShowCount(data, vipLevel); i < count && i < data.values.Count; i++)
            {
                if ( vipLevel > data.values[i] )
                {
                    continue;
                }
                // An index beyond rewardGot is treated as unclaimed.
                uint got = i >= data.rewardGot.Count ? 0 : data.rewardGot[i];//表表示该项已经被领取
                uint val = i >= data.values.Count ? 0 : data.values[i];

                ClientData clientData = new ClientData(data, i);

                //1：满足领奖条件且未领取
                //2：满足了领奖条件，但是已经领取
                //3：不满足领取条件
                if (data.value >= val && got == 0)
                {
                    // Front insertion puts claimable, unclaimed tiers first, in reverse order
                    // among themselves; all others follow in order.
                    clientDatas.Insert(0, clientData);
                }
                else
                {
                    clientDatas.Add(clientData);
                }
            }

            // The template is active only while it is being cloned and is hidden after the loop.
            m_template.gameObject.SetActive(true);
            for (int i = 0, iMax = clientDatas.Count; i < iMax; i++)
            {
                ClientData clientData = clientDatas[i];
                GameObject obj = Object.Instantiate( m_template.gameObject ) as GameObject;
                obj.SetActive( true );
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // With false, the zero position and unit scale set above are kept as local values
                // under the grid.
                obj.transform.SetParent( m_grid.transform, false );
                ActivityEverDayLevelTemplate ctemp = obj.GetComponent<ActivityEverDayLevelTemplate>();
                ctemp.SetData( clientData );
            }
            m_template.gameObject.SetActive(false);
            m_grid.Reposition();
            // Runs after layout so the scroll view starts at the first row.
            m_scrollView.ResetPosition();
        }

		/// <summary>
		/// Counts leading values that are at or below level and adds one, so the first higher tier
		/// is also included. Example: values [2,5,8] at level 1 returns 1, so only tier 2 is shown.
		/// </summary>
		public int GetMaxShowCount(ClientActivity data, uint level)
		{
			int i = 0;
			while (data.values.Count > i && data.values[i] <= level) {
				i++;
			}
            return i + 1;
		}

        /// <summary>
        /// From 10 up the tens sprite is fixed to the icon for 1 and the unit shows level % 10, so
        /// 14 shows 1 and 4. Below 10 the tens sprite is hidden.
        /// </summary>
        private void SetVIPLevelSprite(uint level, UISprite decadeSprite, UISprite unitSprite)
        {
            if (level < 10)
            {
                decadeSprite.gameObject.SetActive(false);
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level);
            }
            else if (level >= 10)
            {
                decadeSprite.gameObject.SetActive(true);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(1);//第十位
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level % 10);//第个位
            }
        }

    }
}
