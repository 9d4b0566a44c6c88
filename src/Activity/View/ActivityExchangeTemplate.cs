/*
 * Fills one exchange row: the cost item on the left, the reward items in a grid, and a
 * remaining-count label. SetData computes remaining uses as getTime minus rewardGot and shows the
 * exchange button or the already-exchanged label to match. The cost view is created once per row
 * and only its data is replaced on later calls. ClickBuy sends the exchange request using the id
 * and index stored by SetData.
 */
using UnityEngine;
using GameBase;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.UI.Component;
using Zenlavio.Activity.Model;
using Zenlavio.Activity.Controller;
using Zenlavio.Util;
using Zenlavio.Protocol;
using GameBase.Language;

namespace Zenlavio.Activity.View
{
    /// <summary>
    /// 每日兑换物品item
    /// </summary>
    public class ActivityExchangeTemplate : MonoBehaviour
    {
        //购买文字显示
        public UILabel m_labelExchange;
        //奖励物品显示
        public UIGrid m_grid;
        public Transform m_spriteReward;
        //购买个数显示
        public UILabel m_labelBuyCount;
        public UILabel m_labelAlreadyExchange;
        //购买按钮
        public UIButton m_btnExchange;
        //活动id
        uint m_id;

        //序号，向服务器请求领取奖励需要
        uint m_index;

        public UILabel equal;//花费什么换取什么

        /// <summary>
        /// Created on the first SetData and reused afterwards, so refreshing the row does not add
        /// more cost views under m_spriteReward.
        /// </summary>
        GameResBigView view1;
        /// <summary>
        /// 更新UI信息
        /// </summary>
        public void SetData( ClientData clientData )
        {
            equal.text = Language.GetLanguageById( 137000140 );
            m_id = clientData.id;
            m_index = clientData.i;
            m_labelExchange.text = Language.GetLanguageById( 137000045 );
            m_labelAlreadyExchange.text = Language.GetLanguageById( 137000028 );
            // A getTime of 0 hides the count label and skips the limit below, so the button always
            // stays visible.
            m_labelBuyCount.gameObject.SetActive( clientData.getTime != 0 );
            // Remaining uses: with getTime 5 and rewardGot 2, count is 3 and the label reads
            // "3/5".
            uint count = clientData.getTime - clientData.rewardGot;
            m_labelBuyCount.text = "" + count + "/" + clientData.getTime;

            if ( clientData.getTime > 0 )
            {
                // The already-exchanged label and the button are mutually exclusive: count 0 shows
                // only the label, any other count shows only the button.
                m_labelAlreadyExchange.gameObject.SetActive( count == 0 );
                m_btnExchange.gameObject.SetActive( count != 0 );
            }
            else
            {
                m_labelAlreadyExchange.gameObject.SetActive( false );
                m_btnExchange.gameObject.SetActive( true );
            }



            // Old reward views are cleared first so a refresh does not stack new views on old
            // ones.
            TransformUtil.ClearChildren( m_grid.transform, true );
            for ( int i = 0, iMax = clientData.rewards.Count; i < iMax; i++ )
            {
                GameResData gameResData = new GameResData();

                gameResData.SetGameResData( clientData.rewards[i] );
                GameResBigView gameResBigView = GameResUtil.GetBaseResBigView( m_grid.transform, false );
                gameResBigView.isShowTip = true;
                gameResBigView.isEnabledCollider = true;
                gameResBigView.isShowCount = true;
                gameResBigView.Scale = 80;
                gameResBigView.GameResData = gameResData;

            }
            m_grid.Reposition();

            GameResData gameResData1 = new GameResData();
            // Uses the first entry of sources as the cost item, so SetData expects sources to have
            // at least one entry.
            gameResData1.SetGameResData(clientData.sources[0]);
            if (view1 == null)
            {
                view1 = GameResUtil.GetBaseResBigView(m_spriteReward, true);
                view1.isShowTip = true;
                view1.isEnabledCollider = true;
                view1.isShowCount = true;
                view1.Scale = 80;
            }

            view1.GameResData = gameResData1;
        }
        
        /// <summary>
        /// 点击购买按钮
        /// </summary>
        public void ClickBuy()
        {
            // No local limit check is made here; the row relies on SetData having hidden the
            // button once count reaches 0.
            ActivityController.instance.RequestActivityReward( m_id, m_index, string.Empty );
        }
    }
}
