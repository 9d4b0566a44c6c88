/*
 * Shows the first-recharge activity page and its single claim button. SetData fills the texts,
 * shows up to four items from the first reward entry, and stores the claim state, the activity
 * value and the id. The button label and ClickGoToPay both branch on the same stored values. A
 * value above 0 leads to claiming when rewardGot is 0, or to a notice when it is 1. Otherwise the
 * player is sent to the recharge shop.
 */
using GameBase;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Hero;
using System.Collections.Generic;
using Zenlavio.RechargeShop.View;
using Zenlavio.UI.Component;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.Protocol;

namespace Zenlavio.Activity.View
{
    /// <summary>
    /// 新手首充奖励活动view
    /// </summary>
    public class ActivityFirstPayView : ActivityBaseView
    {
        public const string m_strPrefabPath = "ui/activity/first_pay_view";
        readonly string TEXTURE_BG = "huodongbeijing";

        //活动描述显示
        public UILabel m_labeldesc;
        public UILabel m_labelJust;
        //领取按钮显示
        public UILabel m_labelPayBtn;
        
        /// <summary>
        /// Decorations matched by index to the shown reward items, so this list needs at least as
        /// many entries as items shown, up to four.
        /// </summary>
        public List<GameObject> m_spriteReward;

        uint m_rewardGot;
        uint m_value;
        uint m_id;
        public UITexture m_rightTexture;
        //标题
        public UILabel lbTitle;

        public UIGrid grid;
        /// <summary>
        /// 更新UI信息
        /// </summary>
        /// <param name="data"></param>
        public override void SetData( ClientActivity data )
        {
            lbTitle.text = Language.GetLanguageFromI18N(data.name_l);
            
            //加载角色美女
            m_rightTexture.material = HeroUtil.LoadHeroBodyMat( "body_zhengji" );
            
            m_labeldesc.text = Language.GetLanguageById( 137000110 );//首次充值即获得
            m_labelJust.text = Language.GetLanguageById( 137000111 );//宝石赠送闪耀返尽！

            base.SetData( data );

            // All decorations are hidden first; the loop below re-shows only those matching an
            // item actually displayed.
            for (int i = 0, iMax = m_spriteReward.Count; i < iMax; i++)
            {
                m_spriteReward[i].gameObject.SetActive( false );
            }

            int count = data.rewards.Count;
            TransformUtil.ClearChildren(grid.transform, true);
            if (count > 0)
            {
                // Shows at most four sources from the first reward entry; any beyond four are not
                // displayed.
                for (int i = 0, iMax = data.rewards[0].source.Count; i < iMax && i < 4; i++)
                {
                    GameResData gameResData = new GameResData();
                    gameResData.SetGameResData( data.rewards[0].source[i] );
                    GameResBigView gameResBigView = GameResUtil.GetBaseResBigView(grid.transform, false);
                    gameResBigView.isShowTip = true;
                    gameResBigView.isEnabledCollider = true;
                    gameResBigView.isShowCount = true;
                    gameResBigView.isShowName = true;
                    gameResBigView.Scale = 130;
                    gameResBigView.GameResData = gameResData;

                    m_spriteReward[i].gameObject.SetActive( true );
                }
            }
            else
            {
                MDebug.LogError( "no reward" );
            }
			grid.Reposition();

			//领取状态， 0未领取 1 已领取
            uint rewardGot = data.rewardGot.Count <= 0 ? 0 : data.rewardGot[0];
            m_rewardGot = rewardGot;
            //活动条件
            m_value = data.value;
			m_id = data.id;
            // A value above 0 means the recharge condition is met; rewardGot then picks between
            // the claim label and the claimed label.
            if ( data.value > 0 )
            {
                if ( rewardGot == 0 )
                {
                    m_labelPayBtn.text = Language.GetLanguageById( 137000005 );//领取奖励
                }
                else if ( rewardGot == 1 )
                {
                    m_labelPayBtn.text = Language.GetLanguageById( 137000028 );//已领取
                }
                else
                {
                    // rewardGot values other than 0 or 1 are logged and the button label is left
                    // unchanged.
                    MDebug.LogError( "reward got out of index" );
                }
            }
            else
            {
                m_labelPayBtn.text = Language.GetLanguageById( 137000035 );//去充值
            }
        }

        public void ClickGoToPay()
        {
            // Uses the state stored by the last SetData, so it needs SetData to have run first.
            if ( m_value > 0 )  //可以领取
            {
                if ( m_rewardGot == 0 )
                {
					// Index 0 is sent because this activity has a single reward entry.
					ActivityController.instance.RequestActivityReward(m_id, 0, string.Empty);
                }
                else if ( m_rewardGot == 1 )   //已领取
                {
                    Alert.FlyWordErr( Language.GetLanguageById( 137000028 ) );
                }
                else
                {
                    MDebug.LogError( "reward got out of index" );
                }
            }
            else    //充值
            {
                // The recharge shop opens only when that function is open; otherwise the click
                // does nothing.
                if ( GameProxy.instance.FunctionIsOpen( FunctionType.Recharge ) )
                {
                    UIMgr.instance.Open<RechargeShopView>( RechargeShopView.PrefabPath );
                }
            }
        }
    }
}
