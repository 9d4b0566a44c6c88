/*
 * Shows one card entry for each element of the game data's card list and sends a click on a card
 * either to a reward claim or to a recharge purchase. Awake fills the two header labels, asks
 * ActivityProxy to prepare card data and subscribes DailyRefreshCardStatus to the proxy's refresh
 * delegate, which OnDestroy removes again. SetData rebuilds the grid from scratch and gives each
 * card its 1-based position as its id. ClickReceiveBtn maps a clicked card back to that id through
 * its list position. A daily refresh calls SetData(null), which keeps the activity id from the
 * last non-null call.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio;
using Zenlavio.UI;
using Zenlavio.Protocol;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.Activity.Controller;
using Zenlavio.Platform.Sdk;
using Zenlavio.Activity.Model;

namespace Zenlavio.Activity.View
{
    public class ActivityMonthlyCardView : ActivityBaseView
    {		
        public UILabel m_lbTime;
        public UILabel m_lbTitle;
        public UIGrid gdCards;
        public GameObject cardTemplate;

        private GameData _data;
        /// <summary>
        /// Card components in grid order; the entry at index i belongs to card id i+1, which
        /// ClickReceiveBtn relies on.
        /// </summary>
        private List<ActivityCardTemplate> _cards = new List<ActivityCardTemplate>();

        /// <summary>
        /// Only assigned when SetData gets a non-null activity, so a refresh through SetData(null)
        /// still claims against the previous id.
        /// </summary>
        private uint m_id;
		
        private void Awake()
        {
            m_lbTime.text = Language.GetLanguageById(137000118);
            m_lbTitle.text = Language.GetLanguageById(137000119);
            ActivityProxy.instance.InitCardDatas();
            RegisterDelegates();
        }

        private void OnDestroy()
        {
            UnregisterDelegates();
        }
		
        private void RegisterDelegates()
        {
            ActivityProxy.instance.refreshCardStatusDelegate += DailyRefreshCardStatus;
        }

        private void UnregisterDelegates()
        {
            ActivityProxy.instance.refreshCardStatusDelegate -= DailyRefreshCardStatus;
        }
		
        public override void SetData(ClientActivity ca)
        {
            _data = GameData.GetGameData();
            // Runs before the null check, so on a daily refresh the proxy receives null here.
            ActivityProxy.instance.UpdateCardStatus(ca);
            if (ca != null)
            {
                m_id = ca.id;
            }
            // Old card objects are destroyed and the list emptied so that repeated calls do not
            // stack duplicate cards.
            TransformUtil.ClearChildren(gdCards.transform, true);
            _cards.Clear();
            var cnt = _data.cardDatas.Length;
            for (var i = 0; i < cnt; ++i)
            {
                var go = Instantiate(cardTemplate) as GameObject;
                go.transform.SetParent(gdCards.transform, false);
                var template = go.GetComponent<ActivityCardTemplate>();
                // Ids are 1-based: the first element of cardDatas becomes card 1.
                template.SetData((uint)(i + 1), _data.cardDatas[i]);
                go.SetActive(true);
                _cards.Add(template);
            }
            gdCards.Reposition();
        }

        public void ClickReceiveBtn(ActivityCardTemplate template)
        {
            // A card that is not in the list gives IndexOf -1 and therefore id 0.
            var id = (uint)(_cards.IndexOf(template) + 1);
            var cardInfo = ActivityProxy.instance.GetCardStatus(id);
            // A bought card may claim its reward once per day; an unbought card (or one without
            // status) starts a purchase instead.
            if(cardInfo != null && cardInfo.HasBoughtCard)
            {
                if (cardInfo.AlreadyReceivedToday) return;
                ActivityController.instance.RequestActivityReward(m_id, id, string.Empty);
            }
            else
            {
                // When GameProxy.ShowPay returns false, an error message is shown and no purchase
                // starts.
                if (!GameProxy.instance.ShowPay())
                {
                    Alert.FlyWordErr(Language.GetLanguageById(10610026));
                    return;
                }
                SdkBase.instance.Recharge(ActivityProxy.instance.GetCardGoodsInfo(id).shopId);
            }
        }
		
        private void DailyRefreshCardStatus()
        {
            SetData(null);
        }
    }
}
