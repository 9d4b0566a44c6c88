/*
 * Toggles a tip for a hero's soul item each time the attached button is pressed. SetInfo stores
 * the item data for the hero's soul ID, and Start binds the button to OpenCloseTip. m_TipsView is
 * the one piece of state: non-null means a tip is open. OnDestroy unhooks the button and closes
 * any open tip.
 */
using UnityEngine;
using Zenlavio.Hero.Model;
using Zenlavio.Tips.View;
using Zenlavio.Item.Model;
using GameBase.Language;
using Zenlavio.ResSystemTips;
using Zenlavio.Game;
using Zenlavio.UI;

namespace Zenlavio.Hero.View
{
    public class HeroSoulTipView : MonoBehaviour
    {
        public UIButton m_btn;
        public Transform m_tranTipsPos;

        private TipsView m_TipsView;

        public ItemData m_ItemData;

        public void SetInfo(HeroInfo hero)
        {
            m_ItemData = ItemData.GetItemData(hero.data.heroSoulID);
        }

        void Start()
        {
            if (null != m_btn)
            {
                EventDelegate e = new EventDelegate();
                e.target = this;
                // The handler is found through this name string, so it has to match the
                // OpenCloseTip method.
                e.methodName = "OpenCloseTip";

                // Clearing first leaves this toggle as the only press handler on the button.
                m_btn.onPress.Clear();
                m_btn.onPress.Add(e);
            }

            m_TipsView = null;
        }

        void OnDestroy()
        {
            if(null != m_btn)
            {
                m_btn.onPress.Clear();
            }

            if( null != m_TipsView)
            {
                m_TipsView.CloseTips();
                m_TipsView = null;
            }
        }

        private void OpenCloseTip()
        {
            if (null == m_TipsView)
            {
                m_TipsView = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                // SetInfo must have run before the first press, or the tip gets no item data.
                m_TipsView.SetTips(m_ItemData, m_tranTipsPos);
            }
            else
            {
                m_TipsView.CloseTips();
                m_TipsView = null;
            }
        }
    }
}
