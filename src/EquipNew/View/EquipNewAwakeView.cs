/*
 * Shows what the next awake level of one piece of equipment gives and costs, and sends the request
 * to reach it. Assigning Equip runs SetInfo, which fills the icon, the name and the property rows
 * of the current and next star levels and caches the next row; SetNeedRes then draws the cost from
 * that cached row. Awake subscribes to a star-change event and to item add and remove events, and
 * OnDestroy unsubscribes. A star change for this piece rebuilds everything and replays the effect,
 * while item changes only redraw the cost. AwakeHandler checks items and the base currency before
 * calling the controller.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Equip.View;
using Zenlavio.EquipNew.Controller;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Util;
using ItemInfo = Zenlavio.Protocol.ItemInfo;

namespace Zenlavio.EquipNew.View
{
    /// <summary>
    /// Awaken tab (index 3 of EquipNewStrengthenRefineView): shows the current and next awake (star)
    /// level of the equipment, the cost of the next level, and sends the awaken request.
    /// </summary>
    public class EquipNewAwakeView : AbstractEquipNewView
    {
        public List<NeedResView> resList = new List<NeedResView>();
        public UILabel currEquipName;
        public UILabel currAwakeLevelTitle;
        public UILabel currAwakeProperty1;
        public UILabel currAwakeProperty2;
        public UILabel nextAwakeLevelTitle;
        public UILabel nextAwakeProperty1;
        public UILabel nextAwakeProperty2;
        public UISprite awakeCostResIcon;
        public UILabel awakeCostResCount;
        public UILabel lbAwake;
        public Transform btnAwake;
        public UIGrid grid;
        public UISprite arrow;
        public UILabel labelMax;
        public GameObject awakeEffect;

        /// <summary>
        /// The cost label's colour from the prefab, restored when the player has enough.
        /// </summary>
        private Color32 resLabelColor;
        /// <summary>
        /// Star row for AwakeLevel + 1, null at the top level; it gates the cost display, the
        /// arrow, the button and AwakeHandler.
        /// </summary>
        private EquipNewStarData next;
        /// <summary>
        /// Filled in Awake with the two property labels of each side; SetPropertyLabels writes at
        /// most that many properties.
        /// </summary>
        private List<UILabel> currLabelList = new List<UILabel>();
        private List<UILabel> nextLabelList = new List<UILabel>();

        public override EquipNewInfo Equip
        {
            set
            {
                _equip = value;
                // A null assignment only clears the field and leaves the widgets as they were.
                if (value != null)
                {
                    SetInfo();
                }
            }
        }

        public override void OpenUI(EquipNewInfo equip, HeroInfo _hero)
        {
            // Equip runs SetInfo before base.OpenUI stores the hero, so during SetInfo hero still
            // holds its previous value.
            this.Equip = equip;
            base.OpenUI(equip, _hero);
        }

        public override void SetNeedRes()
        {
            // All item slots are hidden first so slots left from a longer cost list do not stay
            // visible.
            for (int i = 0, max = resList.Count; i < max; i++)
            {
                resList[i].gameObject.SetActive(false);
            }
            awakeCostResIcon.gameObject.SetActive(next != null);
            if (next == null)
            {
                awakeCostResCount.text = string.Empty;
                return;
            }
            // Entry 0 of the cost is the base currency; entries from 1 are items shown in resList.
            GameResData[] cost = next._starCostArr;
            int count = cost == null ? 0 : cost.Length;
            // Slot i - 1 shows cost entry i and extra entries are dropped: with five entries and
            // three slots, entries 1 to 3 fill slots 0 to 2.
            for (int i = 1; i < count && i - 1 < resList.Count; i++)
            {
                resList[i - 1].gameObject.SetActive(true);
                resList[i - 1].SetInfo(cost[i], 70);
            }
            // Repositioned after toggling so the grid closes the gaps left by hidden slots.
            grid.Reposition();
            if (count == 0)
            {
                awakeCostResIcon.gameObject.SetActive(false);
                awakeCostResCount.text = string.Empty;
                return;
            }
            GameResData res = cost[0];
            awakeCostResIcon.atlas = GameResUtil.GetGameResAtlas(res);
            awakeCostResIcon.spriteName = GameResUtil.GetGameResIcon(res);
            // The currency type is taken from the entry's subId.
            uint owned = GameProxy.instance.GetBaseRes((EBaseResType)(int)res.subId);
            // When short, the amount is shown through language entry 10410070 in white; when
            // enough, as a plain number in the prefab colour.
            if (res.count > owned)
            {
                awakeCostResCount.color = new Color32(255, 255, 255, 255);
                awakeCostResCount.text = GameBase.Language.Language.GetLanguageById(10410070, res.count);
            }
            else
            {
                awakeCostResCount.color = resLabelColor;
                awakeCostResCount.text = res.count.ToString();
            }
        }

        private void SetInfo()
        {
            // Offset 0 shows the piece as it is, with details.
            LoadGameResBigView(0, true);
            currEquipName.text = GameBase.Language.Language.GetLanguageById(_equip.Data.equipName);
            currEquipName.color = GameUtil.GetColorByQuality(_equip.Data.quality);
            lbAwake.text = GameBase.Language.Language.GetLanguageById(10250023);

            // Rows are looked up by rstarid and an awake level; a missing row comes back null, and
            // for the next level that is shown as the maximum.
            EquipNewStarData curr = EquipNewStarData.GetEquipNewStarData(_equip.Data.rstarid, _equip.AwakeLevel);
            next = EquipNewStarData.GetEquipNewStarData(_equip.Data.rstarid, _equip.AwakeLevel + 1);
            currAwakeLevelTitle.text = curr != null ? GameBase.Language.Language.GetLanguageById(curr.starNameUIWordID) : string.Empty;
            nextAwakeLevelTitle.text = next != null ? GameBase.Language.Language.GetLanguageById(next.starNameUIWordID) : string.Empty;
            SetPropertyLabels(curr, currLabelList);
            SetPropertyLabels(next, nextLabelList);

            labelMax.text = next == null ? GameBase.Language.Language.GetLanguageById(1025) : string.Empty;
            arrow.gameObject.SetActive(next != null);
            btnAwake.gameObject.SetActive(next != null);
            // Called last because it reads next, set just above.
            SetNeedRes();
        }

        private void SetPropertyLabels(EquipNewStarData star, List<UILabel> labels)
        {
            // Every label is blanked first, so a null row or one with fewer properties leaves the
            // rest empty.
            for (int i = 0, max = labels.Count; i < max; i++)
            {
                labels[i].text = string.Empty;
            }
            if (star == null)
                return;
            // Flat and percent values are combined separately, then only their non-zero properties
            // are turned into name and value pairs.
            PropertyData value = PropertyData.CalProperty(star.starBaseValue, star.starAddValue, 0);
            PropertyData percent = PropertyData.CalProperty(star.starBasePercent, star.starAddPercent, 0);
            List<string> nameList, valueList;
            UIUtil.GetPropertyValue(value.GetPropertiesNotZero(), percent.GetPropertiesNotZero(), null, null, out nameList, out valueList, false);
            // Pairs beyond the label count are not shown; shown labels are activated, but blanked
            // ones are not hidden.
            for (int i = 0, max = nameList.Count; i < max && i < labels.Count; i++)
            {
                labels[i].gameObject.SetActive(true);
                labels[i].text = GameBase.Language.Language.GetLanguageById(10410035, nameList[i], valueList[i]);
            }
        }

        /// <summary>
        /// Only visible cost slots count, so unused slots never block the awakening.
        /// </summary>
        public bool CheckNeedItem(bool shouldDisplayLackHint = true)
        {
            for (int i = 0, max = resList.Count; i < max; i++)
            {
                // Returns at the first slot that falls short, so at most one lack hint is shown
                // per check.
                if (resList[i].gameObject.activeSelf && !resList[i].CheckNeedRes(shouldDisplayLackHint))
                    return false;
            }
            return true;
        }

        public void AwakeHandler()
        {
            // No next row means the top level; the function lock is checked before any resources.
            if (next == null || !GameProxy.instance.FunctionIsOpen(FunctionType.EquipNewAwake))
                return;
            if (!CheckNeedItem())
                return;
            GameResData[] cost = next._starCostArr;
            // Entry 0 is checked as base currency only after the items pass; a null or empty cost
            // skips this check.
            if (cost != null && cost.Length > 0 && !UIUtil.CheckNeedBaseRes(cost[0], (EBaseResType)(int)cost[0].subId))
                return;
            // The view is not updated here; it refreshes when the star-change event for this piece
            // arrives.
            EquipNewController.instance.DoAwakeEquip(_equip.Guid);
        }

        private void Awake()
        {
            awakeEffect.SetActive(false);
            currLabelList.Add(currAwakeProperty1);
            currLabelList.Add(currAwakeProperty2);
            nextLabelList.Add(nextAwakeProperty1);
            nextLabelList.Add(nextAwakeProperty2);
            // Captured before SetNeedRes can recolour the label.
            resLabelColor = awakeCostResCount.color;
            // Subscribed in Awake and removed only in OnDestroy, so events still arrive while the
            // object is inactive; both handlers return early when there is no equipment.
            EquipNewProxy.instance.setEquipStarHandler += SetEquipStarHandler;
            ItemProxy.instance.Event_AddItemHandler += ChangeItem;
            ItemProxy.instance.Event_RemoveItemHandler += ChangeItem;
        }

        private void OnDestroy()
        {
            EquipNewProxy.instance.setEquipStarHandler -= SetEquipStarHandler;
            ItemProxy.instance.Event_AddItemHandler -= ChangeItem;
            ItemProxy.instance.Event_RemoveItemHandler -= ChangeItem;
        }

        private void SetEquipStarHandler(ulong equipID, uint oldLevel, uint newLevel)
        {
            // Events for other pieces are ignored.
            if (_equip == null || _equip.Guid != equipID)
                return;
            // Reassigning the same object reruns SetInfo with the new awake level.
            Equip = _equip;
            // Turning the effect off and then on restarts it even if it is still showing.
            awakeEffect.SetActive(false);
            awakeEffect.SetActive(true);
        }

        private void ChangeItem(List<ItemInfo> itemInfoList)
        {
            // Any item change can alter what the cost slots show, so the cost is redrawn whichever
            // item changed.
            if (_equip != null)
                SetNeedRes();
        }

        private void OnDisable()
        {
            // Hidden when the tab is disabled so it does not show again when the player returns.
            awakeEffect.SetActive(false);
        }
    }
}
