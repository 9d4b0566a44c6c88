/*
 * Shows the growth-fund page. It totals diamonds already claimed and still claimable, shows the
 * purchase price from game data, and lists fund tiers as clones of an ActivityFundTemplate. Start
 * hides the template and sets the fixed texts. SetData reads the player's level, sums the totals,
 * orders the tiers and builds the rows. ClickBuy checks the diamond balance, then asks for
 * confirmation before sending the purchase request.
 */
using System.Collections.Generic;
using GameBase;
using GameBase.Language;
using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Activity.View
{
    /// <summary>
    /// 成长基金控制view
    /// </summary>
    public class ActivityFundView : ActivityBaseView
    {
        public const string m_strPrefabPath = "ui/activity/fund_view";

        //领取过的钻石数
        public UILabel m_labelGetTip;
        public UILabel m_labelGetValue;
        //接下来领取的钻石数
        public UILabel m_labelGetNextTip;
        public UILabel m_labelGetNextValue;
        //写死的字段，购买时候需要花费多少个宝石
        public UILabel m_labelBuyValue;
        public UILabel m_labelBuyTip;
        public GameObject m_Template;
        public Transform m_transform;

        public UIGrid m_grid;



        public UILabel m_lbDetail;
        public UILabel m_lbGetTitle;
        public UILabel m_lbNextGetTitle;

        void Start()
        {
            // The template object stays hidden; only its clones made in SetData are shown.
            m_Template.gameObject.SetActive( false );
            m_labelBuyTip.text = Language.GetLanguageById( 137000055 );

            m_lbDetail.text = Language.GetLanguageById( 137000001 );
            m_lbGetTitle.text = Language.GetLanguageById( 137000002 );
            m_lbNextGetTitle.text = Language.GetLanguageById( 137000003 );

        }
        /// <summary>
        /// 更新UI信息
        /// </summary>
        /// <param name="data"></param>
        public override void SetData(ClientActivity data)
        {
            base.SetData(data);

            // Old rows are cleared before rebuilding so repeated SetData calls do not stack rows.
            TransformUtil.ClearChildren(m_transform, true);
            uint currentVal, nextVal;
            currentVal = nextVal = 0;

            PlayerInfo info = GameProxy.instance.PlayerInfo;
            //当前玩家等级
            uint level = info.GetBaseRes(EBaseResType.Level);

            int rewardGotCount = data.rewardGot.Count;
            // Indexes rewards and source[0] with each index of values, so every reward entry needs
            // at least one source.
            for (int i = 0, iMax = data.values.Count; i < iMax; i++)
            {
                if (i < rewardGotCount)
                {
                    // Claimed entries add to currentVal and unclaimed ones to nextVal, whether or
                    // not the level is reached. Other states are only logged.
                    if (data.rewardGot[i] == 1)
                    {
                        currentVal += data.rewards[i].source[0].sourceNum;
                    }
                    else if (data.rewardGot[i] == 0)
                    {
                        nextVal += data.rewards[i].source[0].sourceNum;
                    }
                    else
                    {
                        MDebug.Log("got state is out of range,state=" + data.rewardGot[i]);
                    }
                }
                else if (data.value >= 1 && level >= data.values[i])
                {
                    nextVal += data.rewards[i].source[0].sourceNum;
                }
            }
            m_labelGetValue.text = currentVal.ToString();
            m_labelGetNextValue.text = nextVal.ToString();

            //需要花费多少钻石购买，服务端下发
            m_labelBuyValue.text = GameData.GetGameData().rebateDiamonds.ToString();

            //为了调整活动的领取状态，将可以领取的奖励插入到最下面
            List<ClientData> clientDatas1 = new List<ClientData>();
            List<ClientData> clientDatas2 = new List<ClientData>();
            for (int i = 0, iMax = data.values.Count; i < iMax; i++)
            {
                // A missing rewardGot entry is treated as unclaimed.
                uint got = i >= data.rewardGot.Count ? 0 : data.rewardGot[i];//表表示该项是否已经被领取
                uint val = i >= data.values.Count ? 0 : data.values[i];

                ClientData clientData = new ClientData(data, i);
                // Resulting order: claimable rows first, reversed among themselves; then
                // unreachable rows in order; then claimed rows last, after the AddRange below.
                if (data.value >= 1 && level >= val && got == 0)//1：满足领奖条件且未领取
                {
                    clientDatas1.Insert(0, clientData);
                }
                else if (got == 1)//2：满足领奖条件且已经领取
                {
                    clientDatas2.Add(clientData);
                }
                else//3：不满领取条件
                {
                    clientDatas1.Add(clientData);
                }
            }
            clientDatas1.AddRange(clientDatas2);

            for (int i = 0, iMax = clientDatas1.Count; i < iMax; i++)
            {
                ClientData clientData = clientDatas1[i];
                GameObject obj = Object.Instantiate(m_Template.gameObject) as GameObject;
                obj.SetActive(true);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // Passing false keeps the zero position and unit scale set above as local values.
                obj.transform.SetParent(m_transform, false);
                ActivityFundTemplate ctemp = obj.GetComponent<ActivityFundTemplate>();
                ctemp.SetData(clientData);
            }

            m_grid.Reposition();
            // Resets the first UIScrollView found on the grid or its parents, so the list starts
            // at the top.
            m_grid.GetComponentInParent<UIScrollView>().ResetPosition();

        }

        public void ClickBuy()
        {
            // When diamonds are short, an error is shown and no confirmation dialog opens.
            if (!GameUtil.BaseResIsEnough(EBaseResType.Diamond, GameData.GetGameData().rebateDiamonds))
            {
                Alert.FlyWordErr( Language.GetLanguageById( 136000008 ) );
                return;
            }
            // The purchase request is sent only from this callback, so nothing happens unless the
            // player confirms.
            System.Action cb = delegate()
            {
                ActivityController.instance.RequestBuyRebate();
            };
            Alert.ConfirmWithClose( string.Empty, Language.GetLanguageById( 135000025 ), cb );
        }
    }
}
