/*
 * Shows a browsable catalogue of equipment as a grid of buttons filtered by quality tabs. Awake
 * labels the tabs and collects every open jewel and horse item plus the open members of every
 * suit, then Init sorts that list, clones one button per item from a template and marks the items
 * the player already has. Tab handlers call SwitchTo to show only buttons of one quality, clicking
 * a button opens EquipNewIllustrationView for it, and while the view exists it listens for added
 * items and updates matching buttons through SetCont.
 */
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew.View;
using Zenlavio.Game;
using Zenlavio.Mgr;
using Zenlavio.UI.Component;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Protocol.ItemInfo;
using Zenlavio.Protocol;
using Zenlavio.EquipNew;

namespace Zenlavio.Recycle.View
{
    public class RecruitPreviewEquipNewView : MonoBehaviour
    {

        public const string PrefabPath = "ui/recycle/recruit_preview_equip_new_view";

        [SerializeField]
        public GameObject core;

        //装备的显示
        private List<EquipNewData> _equipNewDataList;
        /// <summary>
        /// Buttons cloned by Init in sorted order; SwitchTo and Proc_AddItem iterate this list
        /// rather than the grid.
        /// </summary>
        private List<EquipNewButtonView> _equipNewButtonViewList = new List<EquipNewButtonView>();

        //按钮
        public List<UIToggle> toggleList;
        public UILabel labelAll;
        public UILabel labelOrange;
        public UILabel labelPurple;
        public UILabel labelBlue;
        public UILabel labelGreen;
        public UILabel lableRed;

        //英雄按钮区
        public UIScrollView scrollviewHeroButtons;
        public UIGrid gridHeroButtons;
        /// <summary>
        /// Template button: cloned once per item, then hidden.
        /// </summary>
        public EquipNewButtonView equipNewButtonView;

        /// <summary>
        /// False until the first SwitchTo; that first call plays no click sound, later ones do.
        /// </summary>
        private bool _hasChosenDefaultTab = false;

        void Awake()
        {
            //标题
            labelAll.text = EquipNewUtil.GetEquipNewQuality(EQuality.Null);
            labelOrange.text = EquipNewUtil.GetEquipNewQuality(EQuality.Orange);
            labelBlue.text = EquipNewUtil.GetEquipNewQuality(EQuality.Blue);
            labelGreen.text = EquipNewUtil.GetEquipNewQuality(EQuality.Green);
            labelPurple.text = EquipNewUtil.GetEquipNewQuality(EQuality.Purple);
            lableRed.text = EquipNewUtil.GetEquipNewQuality(EQuality.Golden);

            _equipNewDataList = new List<EquipNewData>();
            foreach (var equipNewData in EquipNewData.GetEquipNewDataDic())
            {
                //没有开放的装备，不显示
                if (equipNewData.Value.isOpen == 0) continue;
                // Only jewels and horses come from the full item table; other parts enter the list
                // only through the suit pass.
                if (equipNewData.Value.partType == EEquipNewType.Jewel || equipNewData.Value.partType == EEquipNewType.Horse)
                {
                    _equipNewDataList.Add(equipNewData.Value);
                }
            }

            var suitArr = new List<EquipNewSuitData>(EquipNewSuitData.GetEquipNewSuitDataDic().Values);
            // Suits are walked from last to first in the dictionary's value order; the final order
            // comes from the sort in Init.
            for (var i = suitArr.Count - 1; i >= 0; i--)
            {
                foreach (var equipID in suitArr[i].suitArr)
                {
                    var equipNewData = EquipNewData.GetEquipNewData(equipID);

                    if (equipNewData.isOpen == 0) continue;

                    _equipNewDataList.Add(equipNewData);
                }
            }

            // Init runs in Awake, so the buttons exist before Start plays the open animation.
            Init();
        }

        void Start()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            // The item listener is attached here and detached in OnDestroy, so it lives only as
            // long as this view.
            RegisterResChange();
        }

        void OnDestroy()
        {
            UnRegisterResChange();
        }

        private void RegisterResChange()
        {
            ItemProxy.instance.Event_AddItemHandler += Proc_AddItem;

        }

        private void UnRegisterResChange()
        {
            ItemProxy.instance.Event_AddItemHandler -= Proc_AddItem;
        }

        private void Proc_AddItem(List<ItemInfo> listItemInfo)
        {
            // For each added item, every button whose equipmentId equals the item's templateid is
            // refreshed through SetCont with its own data; two added items mean every button is
            // checked twice.
            for (int i = 0, max =listItemInfo.Count; i < max; i++) {
                for (int j = 0, jMax = _equipNewButtonViewList.Count; j < jMax; j++)
                {
                    var equipNewButtonView = _equipNewButtonViewList[j];
                    if (listItemInfo[i].templateid == equipNewButtonView.EquipNewData.equipmentId)
                    {
                        equipNewButtonView.SetCont(equipNewButtonView.EquipNewData);
                    }
                }
            }
        }

        //初始化
        public void Init()
        {
            // Sorting with EquipNewUtil.CompareEquipNewData fixes the button order, since clones
            // are added to the grid in list order.
            _equipNewDataList.Sort(EquipNewUtil.CompareEquipNewData);
            var isAlreadyHave = false;
            // Ownership is checked against the newEquipID list held by EquipNewProxy, once per
            // item.
            var equipListNewIdList = EquipNewProxy.instance.EquipsNewIdList;

            for (int i = 0, iMax = _equipNewDataList.Count; i < iMax; i++)
            {
                isAlreadyHave = equipListNewIdList.Contains(_equipNewDataList[i].newEquipID);

                CloneEquipButton(_equipNewDataList[i], isAlreadyHave);
            }

            // The template is hidden only after all clones exist, so every copy is taken while it
            // is still active.
            equipNewButtonView.gameObject.SetActive(false);
        }

        //切换
        private void SwitchTo(EQuality quality)
        {
            if (!_hasChosenDefaultTab)
            {
                _hasChosenDefaultTab = true;
            }
            else
            {
                SoundMgr.PlayUI(gameObject);
            }

            var count = _equipNewButtonViewList.Count;
            EquipNewButtonView equipNewButtonView = null;
            for (int i = 0; i < count; i++)
            {
                equipNewButtonView = _equipNewButtonViewList[i];
                // EQuality.Null acts as the All filter; any other value shows only buttons of
                // exactly that quality and hides the rest.
                if (equipNewButtonView.EquipNewData.quality == quality || quality == EQuality.Null)
                {
                    equipNewButtonView.gameObject.SetActive(true);
                }
                else
                {
                    equipNewButtonView.gameObject.SetActive(false);
                }
            }

            // Grid and scroll view are laid out again so the visible buttons close the gaps left
            // by hidden ones and the scroll position is reset.
            gridHeroButtons.Reposition();
            scrollviewHeroButtons.ResetPosition();

        }

        /// <summary>
        /// 克隆按钮
        /// </summary>
        /// <param name="equipNewData"></param>
        /// <param name="isAlreadyHave"></param>
        private void CloneEquipButton(EquipNewData equipNewData, bool isAlreadyHave)
        {
            // Each clone goes under the grid object and is filled with its item and owned flag
            // before being stored.
            var clone = NGUITools.AddChild(gridHeroButtons.gameObject, equipNewButtonView.gameObject);
            var script = clone.GetComponent<EquipNewButtonView>();
            script.SetInfo(equipNewData, isAlreadyHave);
            _equipNewButtonViewList.Add(script);
        }

        private void RealClose()
        {
            UIMgr.instance.Close(RecruitPreviewEquipNewView.PrefabPath);
        }

        //////////////////////////////////////   按钮  start  ///////////////////////////////////
        /// <summary>
        /// 关闭
        /// </summary>
        public void ClickClose()
        {
            // RealClose is called by its name after the animation, so that method name must not
            // change.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        /// <summary>
        /// 全部
        /// </summary>
        /// <param name="clickToggle"></param>
        public void ClickToggleAllHandler(UIToggle clickToggle)
        {
            // Each tab handler ignores the toggle being switched off, so one tab change filters
            // only once.
            if (!clickToggle.value)
            {
                return;
            }
            SwitchTo(EQuality.Null);
        }

        /// <summary>
        /// 橙色
        /// </summary>
        /// <param name="clickToggle"></param>
        public void ClickToggleOrangeHandler(UIToggle clickToggle)
        {
            if (!clickToggle.value)
            {
                return;
            }
            SwitchTo(EQuality.Orange);
        }

        /// <summary>
        /// 紫色
        /// </summary>
        /// <param name="clickToggle"></param>
        public void ClickTogglePurpleHandler(UIToggle clickToggle)
        {
            if (!clickToggle.value)
            {
                return;
            }
            SwitchTo(EQuality.Purple);
        }

        /// <summary>
        /// 蓝色
        /// </summary>
        /// <param name="clickToggle"></param>
        public void ClickToggleBlueHandler(UIToggle clickToggle)
        {
            if (!clickToggle.value)
            {
                return;
            }
            SwitchTo(EQuality.Blue);
        }
       
        /// <summary>
        /// 绿色
        /// </summary>
        /// <param name="clickToggle"></param>
        public void ClickToggleGreenHandler(UIToggle clickToggle)
        {
            if (!clickToggle.value)
            {
                return;
            }
            SwitchTo(EQuality.Green);
        }

        /// <summary>
        /// 红色
        /// </summary>
        /// <param name="clickToggle"></param>
        public void ClickToggleRedHandler(UIToggle clickToggle)
        {
            if (!clickToggle.value)
            {
                return;
            }
            SwitchTo(EQuality.Golden);
        }

        /// <summary>
        /// 弹出对话框
        /// </summary>
        /// <param name="equipNewView"></param>
        public void ClickEquipNewHandler(EquipNewButtonView equipNewView)
        {
            // The popup gets its data through the EqiupNewData setter, which builds all of its
            // panels at once.
            var equipPreviewShow = UIMgr.instance.Open<EquipNewIllustrationView>(EquipNewIllustrationView.PrefabPath);
            equipPreviewShow.EqiupNewData = equipNewView.EquipNewData;
        }
        //////////////////////////////////////   按钮  end  ///////////////////////////////////
    }
}
