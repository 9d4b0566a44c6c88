/*
 * A popup where the player picks one reward option and then asks the activity controller to grant
 * it. SetData stores the activity id, entry index and diamond cost, shows one of two confirm
 * buttons, rebuilds the grid of reward icons and switches on one toggle per reward source.
 * ClickToggle records which toggle is on as a 1-based choice, and ClickBuy sends that choice as a
 * string. When a diamond cost is shown, ClickBuy first checks the balance and asks for
 * confirmation.
 */
using System;
using System.Collections.Generic;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Activity.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
using Component = UnityEngine.Component;

namespace Zenlavio.Activity.View
{
    public class ActivitySaleChooseSubView: MonoBehaviour
    {
        public const string m_strPrefabPath = "ui/activity/choose_reward_view";
        private uint m_id;
        private uint m_index;
        private uint m_chooseIndex;
        private bool m_showDiamond;
        public List<UIToggle> m_listToggle;
        public UILabel m_labelDiamond;
        public UISprite m_spriteDiamond;
        public UILabel m_labelTitle;
        public UILabel m_labelDesc;

        public UILabel m_labelConfimNotDiamond;
        public UILabel m_labelConfim;
        public UIButton m_btnConfimNotDiamond;
        public UIButton m_btnConfim;
        private uint m_cost;
        public UIGrid grid;

        void Start()
        {
            m_labelTitle.text = Language.GetLanguageById(137000057);
            m_labelDesc.text = Language.GetLanguageById(137000058);

            m_labelConfim.text = Language.GetLanguageById(137000134);
            m_labelConfimNotDiamond.text = Language.GetLanguageById(137000134);

            // Gives every toggle the same group value, so that NGUI lets only one toggle in the
            // list be on at a time.
            int toggleGroup = UIMgr.ToggleGroupIndex;
            for (int i = 0, iMax = m_listToggle.Count; i < iMax; i++)
            {
                m_listToggle[i].group = toggleGroup;
            }
        }

        public void SetData(uint id, uint index, uint diamond, List<ClientSource> sources, bool showDiamond = true)
        {
            m_id = id;
            m_index = index;
            // Defaults to the first option, so buying without touching a toggle still sends choice
            // 1.
            m_chooseIndex = 1;
            m_labelDiamond.text = diamond.ToString();
            // Exactly one of the two confirm buttons is visible; ClickBuy branches on the same
            // flag stored just below.
            m_btnConfimNotDiamond.gameObject.SetActive(!showDiamond);
            m_btnConfim.gameObject.SetActive(showDiamond);
            m_cost = diamond;
            m_showDiamond = showDiamond;
            // Hides every toggle first and then shows one per source in the loop below. With 2
            // sources, toggles 0 and 1 are shown and the rest stay hidden. The sources must not
            // outnumber m_listToggle, because each source index is used on the toggle list.
            for (int i = 0, iMax = m_listToggle.Count; i < iMax; i++)
            {
                m_listToggle[i].gameObject.SetActive(false);
            }
            // Removes the icons from the previous SetData call before new ones are added under the
            // grid.
            TransformUtil.ClearChildren(grid.transform, true);
            for (int i = 0, iMax = sources.Count; i < iMax; i++)
            {
                GameResData gameResData = new GameResData();
                gameResData.SetGameResData(sources[i]);

                GameResBigView resView = GameResUtil.GetBaseResBigView(grid.transform);
                resView.isShowTip = true;
                resView.isEnabledCollider = true;
                resView.isShowName = true;
                resView.Scale = 80;
                resView.GameResData = gameResData;
                resView.isShowCount = true;
                m_listToggle[i].gameObject.SetActive(true);
            }
            // Lays out the freshly added icon views.
            grid.Reposition();

        }

        public void ClickBuy()
        {
            // When a diamond cost is shown, checks the balance before any confirm dialog, so a
            // player short of diamonds never reaches the request.
            if (m_showDiamond && !GameUtil.BaseResIsEnough(EBaseResType.Diamond, m_cost))
            {
                //钻石不足
                Alert.FlyWordErr(Language.GetLanguageById(136000008));
                return;
            }
            // On the diamond path, the popup only closes and the request is only sent inside the
            // confirm callback. Cancelling leaves the popup open.
            if (m_showDiamond)
            {
                Action okHandle = () =>
                {
                    UIMgr.instance.Close(m_strPrefabPath);
                    // The choice goes out as a decimal string, for example "2" for the second
                    // toggle.
                    ActivityController.instance.RequestActivityReward(m_id, m_index, m_chooseIndex.ToString());
                };
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(135000025), okHandle);
            }
            else
            {
                // No balance check or dialog here; the popup closes and the request is sent at
                // once.
                UIMgr.instance.Close(m_strPrefabPath);
                ActivityController.instance.RequestActivityReward(m_id, m_index, m_chooseIndex.ToString());
            } 
           
        }

        /// <summary>
        /// Handles toggle change events. Events where the toggle turned off are ignored, so only
        /// the toggle being switched on sets the choice. Toggle 0 maps to choice 1, toggle 2 to
        /// choice 3. A toggle that is not in the list gives -1, which casts and wraps around to 0.
        /// </summary>
        public void ClickToggle(UIToggle uiToggle)
        {
            if (!uiToggle.value)
            {
                return;
            }
            int index = m_listToggle.IndexOf(uiToggle);
            m_chooseIndex = (uint)index + 1;
        }

        public void ClickClose()
        {
            UIMgr.instance.Close(m_strPrefabPath);
        }
    }
}
