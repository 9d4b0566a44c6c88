/*
 * Dialog that lists two free-war items with the counts the player owns, where a click on either
 * icon sends a use request. Start plays the open animation and then fills the view, creating each
 * icon once and wiring it to its handler. A handler closes the view only when the controller
 * reports that the request was sent. Closing plays an animation and names CallClose, which removes
 * the view through UIMgr.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.Treasure.Controller;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Treasure.View
{
    public class UseFreeWarView : MonoBehaviour
    {
        /// <summary>
        /// CallClose closes the view by this same path.
        /// </summary>
        public const string PrefabPath = "ui/treasure/use_free_war_view";

        private GameResBigView m_freeEightHoursIcon;
        private GameResBigView m_freeTwoHoursIcon;

        public UILabel m_lbTitle;
        public UILabel m_lbTopTips;
        public UILabel m_bottomTips;

        public GameObject core;

        public UILabel m_lbEightHours;
        public UILabel m_lbOneHours;

        public Transform root1;
        public Transform root2;

        // Use this for initialization
        void Start()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            InitUI();
        }

        void InitUI()
        {
            ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(125000200);
            GameResData data = new GameResData();
            data.subId = 125000200;
            // A missing ItemInfo means the player holds none, so the icon shows a count of 0.
            data.count = (uint)(itemInfo == null ? 0 : itemInfo.m_uiCount);
            data.eGameResType = EGameResType.ITEM;

            if (m_freeEightHoursIcon == null)
            {
                // Created only once, and a click on this icon goes to ClickUseEightHoursHandler.
                m_freeEightHoursIcon = GameResUtil.GetBaseResBigView(root1);
                m_freeEightHoursIcon.isShowCount = true;
                m_freeEightHoursIcon.isEnabledCollider = true;
                m_freeEightHoursIcon.onClickAction = ClickUseEightHoursHandler;
            }
            m_freeEightHoursIcon.GameResData = data;


            itemInfo = ItemProxy.instance.GetItemInfo(125000190);
            data = new GameResData();
            data.subId = 125000190;
            data.count = (uint)(itemInfo == null ? 0 : itemInfo.m_uiCount);
            data.eGameResType = EGameResType.ITEM;

            if (m_freeTwoHoursIcon == null)
            {
                m_freeTwoHoursIcon = GameResUtil.GetBaseResBigView(root2);
                m_freeTwoHoursIcon.isShowCount = true;
                m_freeTwoHoursIcon.isEnabledCollider = true;
                m_freeTwoHoursIcon.onClickAction = ClickUseOneHoursHanlder;
            }
            m_freeTwoHoursIcon.GameResData = data;

            m_lbTitle.text = Language.GetLanguageById(14600301);
            m_lbTopTips.text = Language.GetLanguageById(14600302);
            m_bottomTips.text = Language.GetLanguageById(14600303);
            m_lbEightHours.text = Language.GetLanguageById(14600304);
            m_lbOneHours.text = Language.GetLanguageById(14600305);
        }

        //cloase 按钮事件
        public void ClickCloseHandler()
        {
            // CallClose is passed by name together with this gameObject, so renaming that method
            // means changing this string too.
            UIUtil.PlayCloseViewAni(core, gameObject, "CallClose", UIUtil.EViewAniType.NormalView);
        }

        public void CallClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        //使用8小时
        public void ClickUseEightHoursHandler()
        {
            // Requests the advanced free-war use. If the controller returns false, nothing was
            // sent and the view stays open.
            bool hasSend = TreasureController.instance.RequestUseItemSpecial(eFreeWar.advanced);
            if (hasSend)
            {
                ClickCloseHandler();
            }
        }

        //使用2小时
        public void ClickUseOneHoursHanlder()
        {
            // Same flow as above with the normal type, wired to the second icon.
            bool hasSend = TreasureController.instance.RequestUseItemSpecial(eFreeWar.normal);
            if (hasSend)
            {
                ClickCloseHandler();
            }
        }
    }
}
