/*
 * Manages a fixed row of recycle slots for one recycle type. The slot contents are held in
 * RecycleProxy as a dictionary from slot index to RecycleResData, where a null value marks an
 * empty slot. Each user action (remove, auto add, or picking from the bag through SelectItemView
 * and its SelectRes callback) builds a new slot dictionary and hands it to
 * RecycleProxy.UpdateResolveRes with the slot count. The proxy's reset event is routed to
 * UpdateSelectRes, which redraws the slot views. Its get-item event goes to RecycleGetItem, which
 * subclasses override. Subclasses call RegisterListener in Awake, UnRegisterListener in OnDestroy,
 * and Init so each slot knows its index.
 */
namespace Zenlavio.Recycle.View
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.UI;
    using Zenlavio.Util;
    using Zenlavio.Recycle.Model;
    using Zenlavio.EquipNew;
    using Zenlavio.EquipNew.Model;
    using GameBase.Language;
    using Zenlavio.GetAward.Controller;
    using Zenlavio.Item;
    using Zenlavio.Item.Model;
    using Zenlavio.Hero;
    using Zenlavio.Hero.Model;

    public class RecycleResBase : MonoBehaviour
    {
        /// <summary>
        /// Slot views in display order; their count is the capacity passed to the proxy and
        /// SelectItemView, and position i stands for slot key i.
        /// </summary>
        public List<SoltTempletView> soltList;
        /// <summary>
        /// Slot index the bag was opened from; SelectRes starts filling empty slots here and wraps
        /// around to 0.
        /// </summary>
        private uint currIndex;
        /// <summary>
        /// Set by Init; subclasses check it in Awake so Init does not run twice.
        /// </summary>
        public bool isInit;
        /// <summary>
        /// Chooses which proxy dictionary, help text and candidate list this panel uses.
        /// </summary>
        public ERecycleType recycleType;

        protected virtual void RegisterListener()
        {
            // Each += here needs the matching -= in UnRegisterListener, or the proxy keeps
            // invoking handlers on a destroyed view.
            RecycleProxy.instance.resetRecycleResHandler += UpdateSelectRes;
            RecycleProxy.instance.updateRecycleGetItemHandler += RecycleGetItem;
        }

        protected virtual void UnRegisterListener()
        {
            RecycleProxy.instance.resetRecycleResHandler -= UpdateSelectRes;
            RecycleProxy.instance.updateRecycleGetItemHandler -= RecycleGetItem;
        }

        public virtual void Init()
        {
            isInit = true;

            // Each slot gets its index before its own Init, so a slot's position in soltList is
            // the key it represents.
            for (int i = 0; i < soltList.Count; i++)
            {
                soltList[i].SetIndex(i);
                soltList[i].Init();
            }
        }

        public virtual void InitUIWords()
        {

        }

        /// <summary>
        /// 移除处理
        /// </summary>
        public void ClickRemoveHandler(uint index)
        {
            // Only occupied slots are copied, so the dictionary sent on holds fewer entries than
            // there are slots; for example, with slots 0 and 2 filled, removing 2 sends just {0:
            // item}.
            Dictionary<uint, RecycleResData> tempDic = new Dictionary<uint, RecycleResData>();
            Dictionary<uint, RecycleResData> _dic = RecycleProxy.instance.GetResDic(recycleType);
            if (_dic == null)
            {
                Debug.LogError("recycle resDic is null");
                return;
            }
            foreach (KeyValuePair<uint, RecycleResData> pair in _dic)
            {
                if (pair.Value != null)
                {
                    tempDic.Add(pair.Key, pair.Value);
                }
            }
            // Nothing changes when index is absent or its slot was already empty.
            tempDic.Remove(index);

            RecycleProxy.instance.UpdateResolveRes(recycleType, tempDic, (uint)soltList.Count);
        }

        public void ClickDescHandler()
        {
            // Each recycle type maps to its own help text id; any other type shows nothing.
            switch (recycleType)
            {
                case ERecycleType.EquipNew:
                    Alert.Help(10710010);
                    break;
                case ERecycleType.HeroAndRecruitToken:
                    Alert.Help(10710011);
                    break;
                case ERecycleType.HeroRebirth:
                    Alert.Help(10710012);
                    break;
                case ERecycleType.EquipNewRebirth:
                    Alert.Help(10710061);//装备重生
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 分解处理
        /// </summary>
        public virtual void ClickResolveHandler()
        {
            List<RecycleResData> resList = RecycleProxy.instance.GetResDicValueList(recycleType);
            // With nothing placed, the button opens the selection bag at slot 0 instead of going
            // on to the reward view.
            if (resList == null || resList.Count == 0)
            {
                ClickOpenResBagHandler(0);
                return;
            }
            RecycleGetRewardView rgView = UIMgr.instance.Open<RecycleGetRewardView>(RecycleGetRewardView.PrefabPath);
            rgView.Open(recycleType, resList);
        }

        /// <summary>
        /// Passed to SelectItemView as a callback; shows a type-specific error formatted with the
        /// slot count, and for an unlisted type passes an empty string.
        /// </summary>
        public void LimitAlert()
        {
            string alert = string.Empty;
            switch (recycleType)
            {
                case ERecycleType.EquipNew:
                    alert = Language.GetLanguageById(10710040, soltList.Count);
                    break;
                case ERecycleType.HeroAndRecruitToken:
                    alert = Language.GetLanguageById(10710041, soltList.Count);
                    break;
                case ERecycleType.HeroRebirth:
                    alert = Language.GetLanguageById(10710042, soltList.Count);
                    break;
                case ERecycleType.EquipNewRebirth:
                    alert = Language.GetLanguageById(10710040, soltList.Count);//装备个数不超过限制
                    break;
                default:
                    break;
            }
            Alert.FlyWordErr(alert);
        }

        /// <summary>
        /// Callback from SelectItemView with the whole chosen list. Slots whose item was deselected
        /// are cleared, items already placed keep their slot, and newly chosen items fill empty
        /// slots from currIndex onward.
        /// </summary>
        public void SelectRes(List<RecycleResData> resList)
        {
            if (resList == null)
            {
                return;
            }
            // An empty choice resets this type's slots in the proxy; the method then carries on,
            // and with no ids every remaining slot is cleared below anyway.
            if (resList.Count == 0)
            {
                RecycleProxy.instance.ResetRecycleResByType(recycleType, soltList.Count);
            }

            Dictionary<uint, RecycleResData> tempDic = RecycleProxy.instance.GetResDic(recycleType);
            // The rest indexes slots 0 to soltList.Count - 1 directly, so the dictionary must hold
            // exactly one entry per slot.
            if (tempDic == null || tempDic.Count != soltList.Count)
            {
                Debug.LogError("recycle resDic is null");
                return;
            }
            #region 基于框架重进时还原数据
            // Ids of the chosen items: guid for EquipNew, subId for every other type.
            List<ulong> tempList = new List<ulong>();
            for (int n = 0; n < resList.Count; n++)
            {
                if (recycleType == ERecycleType.EquipNew)
                {
                    tempList.Add(resList[n].guid);
                }
                else
                {
                    tempList.Add(resList[n].subId);
                }
            }
            // Sets to null, in the dictionary returned by GetResDic, each occupied slot whose item
            // is not among the chosen ids; equipment types compare by guid, hero types by subId.
            for (int i = 0; i < soltList.Count; i++)
            {
                if (tempDic[(uint)i] == null)
                {
                    continue;
                }
                switch (recycleType)
                {
                    case ERecycleType.EquipNew:
                    case ERecycleType.EquipNewRebirth:
                        if (!tempList.Contains(tempDic[(uint)i].guid))
                        {
                            tempDic[(uint)i] = null;
                        }
                        break;
                    case ERecycleType.HeroAndRecruitToken:
                    case ERecycleType.HeroRebirth:
                        if (!tempList.Contains(tempDic[(uint)i].subId))
                        {
                            tempDic[(uint)i] = null;
                        }
                        break;
                    default:
                        break;
                }
            }
            #endregion
            // Copies the pruned slots by key 0 to Count - 1, which the count check above makes
            // valid.
            Dictionary<uint, RecycleResData> newTempDic = new Dictionary<uint, RecycleResData>();
            for (int i = 0; i < tempDic.Count; i++)
            {
                newTempDic.Add((uint)i, tempDic[(uint)i]);
            }
            uint index = currIndex;
            int j = 0;
            // result holds only the chosen items not already sitting in a slot, in the order
            // SelectItemView gave them.
            List<RecycleResData> result = GetSelectTempRes(resList, newTempDic);
            // Fills empty slots from currIndex, wrapping to 0. The loop ends only after every item
            // of result is placed, so result must not outnumber the empty slots. Example: 5 slots,
            // currIndex 3, slots 0 and 3 occupied, two new items. Slot 3 is skipped and slot 4
            // gets the first item. The index then wraps to 0, which is skipped, and slot 1 gets
            // the second.
            while (j < result.Count)
            {
                if (newTempDic.ContainsKey(index))
                {
                    if (newTempDic[index] == null)
                    {
                        //没有就更新
                        newTempDic[index] = result[j];
                        j++;
                    }

                    index++;
                    if (index >= newTempDic.Count)
                    {
                        index = 0;
                    }
                }
            }
            RecycleProxy.instance.UpdateResolveRes(recycleType, newTempDic, (uint)soltList.Count);
        }

        /// <summary>
        /// Returns, in resList order, the items that match no occupied slot on both subId and guid;
        /// empty slots in dic are ignored.
        /// </summary>
        private List<RecycleResData> GetSelectTempRes(List<RecycleResData> resList, Dictionary<uint, RecycleResData> dic)
        {
            List<RecycleResData> temp = new List<RecycleResData>();
            List<RecycleResData> tempRes = new List<RecycleResData>();
            foreach (KeyValuePair<uint, RecycleResData> pair in dic)
            {
                if (pair.Value != null)
                {
                    temp.Add(pair.Value);
                }
            }

            for (int i = 0; i < resList.Count; i++)
            {
                bool found = false;
                for (int j = 0; j < temp.Count; j++)
                {
                    if (resList[i].subId == temp[j].subId && resList[i].guid == temp[j].guid)
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    tempRes.Add(resList[i]);
                }
            }
            return tempRes;
        }

        /// <summary>
        /// 一键添加处理
        /// </summary>
        public void ClickAutoAddHandler()
        {
            // A placed count at or above the slot count means no slot is free, so nothing is
            // added.
            List<RecycleResData> havePutInList = RecycleProxy.instance.GetResDicValueList(recycleType);

            if (havePutInList.Count >= soltList.Count)
            {
                return;
            }

            // Ids already placed; the filters below skip candidates carrying these ids.
            List<ulong> havePutInListGuidList = new List<ulong>();
            for (int i = 0; i < havePutInList.Count; i++)
            {
                havePutInListGuidList.Add(havePutInList[i].guid);
            }
            List<RecycleResData> autoResDataList = new List<RecycleResData>();
            switch (recycleType)
            {
                case ERecycleType.EquipNew:
                    {
                        List<EquipNewInfo> itemList = EquipNewUtil.GetCanRecycleAllEquip();
                        if (itemList == null || itemList.Count == 0)
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(10710025));
                            return;
                        }

                        List<EquipNewInfo> infoList = new List<EquipNewInfo>();
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            // Equipment of quality 4 and above is never auto-added, though the bag
                            // in ClickOpenResBagHandler still lists it.
                            if ((int)itemList[i].Data.quality >= 4)
                            {
                                continue;
                            }
                            if (havePutInListGuidList.Contains(itemList[i].Guid))
                            {
                                continue;
                            }
                            infoList.Add(itemList[i]);
                        }
                        autoResDataList = EquipNewUtil.GetRecycleResData(infoList);
                        if (autoResDataList.Count == 0)
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(10710027));
                            return;
                        }
                    }
                    break;
                case ERecycleType.HeroAndRecruitToken:
                    {
                        List<ItemInfo> itemList = ItemProxy.instance.GetItemInfoList();
                        List<ItemInfo> infoList = new List<ItemInfo>();
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            // Only recruit tokens below quality 5 are auto-added, and a token is
                            // skipped when its itemId appears among the placed guids.
                            if (itemList[i].data.itemType == EItemType.RecruitToken)
                            {
                                if ((int)itemList[i].data.quality >= 5)
                                {
                                    continue;
                                }
                                if (havePutInListGuidList.Contains(itemList[i].data.itemId))
                                {
                                    continue;
                                }
                                infoList.Add(itemList[i]);
                            }
                        }
                        autoResDataList.AddRange(ItemUtil.GetRecycleResDataList(infoList));
                        if (autoResDataList.Count == 0)
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(10710028));
                            return;
                        }
                    }
                    break;
                // The rebirth types have no auto-add candidates, so the loop below only keeps the
                // occupied slots.
                case ERecycleType.HeroRebirth:
                    break;
                case ERecycleType.EquipNewRebirth:
                    break;
                default:
                    break;
            }
            Dictionary<uint, RecycleResData> tempDic = new Dictionary<uint, RecycleResData>();
            Dictionary<uint, RecycleResData> havePutInDic = RecycleProxy.instance.GetResDic(recycleType);
            uint havePutInIndex = 0;
            uint tempIndex = 0;
            // Keeps occupied slots in place and fills the empty ones in order, taking candidates
            // from the end of the list. Once candidates run out, remaining empty slots are left
            // out of the result while later occupied ones are still kept.
            while (havePutInIndex < soltList.Count)
            {
                // Indexing assumes the proxy's dictionary has a key for every slot index. Example:
                // 4 slots, slot 1 occupied, candidates [a, b, c]. Slot 0 gets c, slot 1 is kept,
                // slot 2 gets b and slot 3 gets a.
                if (havePutInDic[havePutInIndex] != null)
                {
                    tempDic.Add(havePutInIndex, havePutInDic[havePutInIndex]);
                }
                else
                {
                    if (autoResDataList.Count <= tempIndex)
                    {
                        havePutInIndex++;
                        continue;
                    }
                    tempDic.Add(havePutInIndex, autoResDataList[autoResDataList.Count - 1 - (int)tempIndex]);
                    tempIndex++;
                }
                havePutInIndex++;
            }
            // Empty only when no slot was occupied and no candidate was found, such as a rebirth
            // type with nothing placed.
            if (tempDic.Count == 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(10710028));
                return;
            }
            RecycleProxy.instance.UpdateResolveRes(recycleType, tempDic, (uint)soltList.Count);
        }

        /// <summary>
        /// Opens SelectItemView with every candidate for this recycle type, remembering index so
        /// SelectRes fills from the slot that was clicked.
        /// </summary>
        public void ClickOpenResBagHandler(uint index)
        {
            currIndex = index;
            List<RecycleResData> tempList = new List<RecycleResData>();
            // Guids of the placed items go to SelectItemView along with the candidates.
            List<ulong> guidList = new List<ulong>();
            List<RecycleResData> tempSelectList = RecycleProxy.instance.GetResDicValueList(recycleType);
            if (tempSelectList == null)
            {
                return;
            }
            for (int i = 0; i < tempSelectList.Count; i++)
            {
                guidList.Add(tempSelectList[i].guid);
            }


            // Set only for the two rebirth types and forwarded to SelectItemView.
            bool needTip = false;
            switch (recycleType)
            {
                case ERecycleType.EquipNew:
                    {
                        List<EquipNewInfo> itemList = EquipNewUtil.GetCanRecycleAllEquip();
                        if (itemList == null || itemList.Count == 0)
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(10710025));
                            return;
                        }
                        tempList = EquipNewUtil.GetRecycleResData(itemList);
                        break;
                    }
                case ERecycleType.HeroAndRecruitToken:
                    {
                        List<ItemInfo> itemList = ItemProxy.instance.GetItemInfoList();
                        List<HeroInfo> targetHero = RecycleUtil.GetTargetHeroInfoList(HeroProxy.instance.GetHeroesList());
                        List<ItemInfo> tempInfoList = new List<ItemInfo>();
                        ItemInfo specificInfo = null;
                        // A token whose itemId equals NewHandController's SpeicificItemID, when
                        // that id is above zero, is held apart so it can head the list.
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            if (itemList[i].data.itemType == EItemType.RecruitToken)
                            {
                                if(Zenlavio.NewHand.Controller.NewHandController.instance.SpeicificItemID > 0 && itemList[i].data.itemId == Zenlavio.NewHand.Controller.NewHandController.instance.SpeicificItemID)
                                {
                                    specificInfo = itemList[i];
                                }
                                else
                                {
                                    tempInfoList.Add(itemList[i]);
                                }
                            }
                        }
                        targetHero.Sort(HeroUtil.CompareHeroInfo);
                        // The no-candidate alert shows only when there are no heroes, no other
                        // tokens and no held-apart token.
                        if (targetHero == null || targetHero.Count == 0)
                        {
                            if (tempInfoList == null || tempInfoList.Count == 0)
                            {
                                if (specificInfo == null)
                                {
                                    Alert.FlyWordErr(Language.GetLanguageById(10710053));
                                    return;
                                }
                            }
                        }
                        // List order: held-apart token first, then the sorted heroes, then the
                        // remaining tokens.
                        if (specificInfo != null)
                        {
                            tempList.Add(ItemUtil.GetRecycleResData(specificInfo));
                        }
                        tempList.AddRange(HeroUtil.GetRecycleResDataList(targetHero));
                        tempList.AddRange(ItemUtil.GetRecycleResDataList(tempInfoList));
                        break;
                    }
                case ERecycleType.HeroRebirth:
                    {
                        List<HeroInfo> itemList = RecycleUtil.GetRebirthHeroInfoList(HeroProxy.instance.GetHeroesList());
                        itemList.Sort(HeroUtil.CompareHeroInfo);
                        if (itemList == null || itemList.Count == 0)
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(10710024));
                            return;
                        }
                        tempList = HeroUtil.GetRecycleResDataList(itemList);
                        needTip = true;
                        break;
                    }
                case ERecycleType.EquipNewRebirth:
                    {
                        List<EquipNewInfo> itemList = EquipNewUtil.GetAllStrengAndRefineEquipNewInfo();//获取可选择的 有重铸过或者 强化过的装备
                        if (itemList == null || itemList.Count == 0)
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(10710029));
                            return;
                        }
                        tempList = EquipNewUtil.GetRecycleResData(itemList);
                        needTip = true;
                        break;
                    }
                default:
                    break;
            }
            // A type without a case above opens the view with an empty candidate list.
            SelectItemView selectItemView = UIMgr.instance.Open<SelectItemView>(SelectItemView.PrefabPath);
            // SelectRes and LimitAlert are handed over as callbacks, together with the slot count.
            selectItemView.Open(tempList, (uint)soltList.Count, needTip, SelectRes, guidList, LimitAlert);
        }

        protected virtual void UpdateSelectRes(ERecycleType type, Dictionary<uint, RecycleResData> recycleResDic)
        {
            // Events for other recycle types are ignored, since every panel listens to the same
            // proxy events.
            if (type == recycleType)
            {
                // Entries are applied to slots by their position in enumeration, not by their key.
                // A null value resets the slot with Init; anything else is shown with SetInfo.
                Dictionary<uint, RecycleResData>.Enumerator enumerator = recycleResDic.GetEnumerator();
                for (int i = 0; i < recycleResDic.Count; i++)
                {
                    if (enumerator.MoveNext())
                    {
                        KeyValuePair<uint, RecycleResData> temp = enumerator.Current;
                        if (temp.Value == null)
                        {
                            soltList[i].Init();
                        }
                        else
                        {
                            soltList[i].SetInfo(enumerator.Current.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty hook; the subclasses play their effects here and start SetState.
        /// </summary>
        protected virtual void RecycleGetItem(ERecycleType recycleType, List<GameResData> resGetList)
        {
        }

        /// <summary>
        /// Subclasses start this by name, so renaming it breaks their StartCoroutine calls. It
        /// waits 0.2 s and clears this type's slots in the proxy. After another 0.2 s it hands the
        /// gained resources to GetAwardController.
        /// </summary>
        public IEnumerator SetState(List<GameResData> resList)
        {
            yield return new WaitForSeconds(0.2f);
            RecycleProxy.instance.ResetRecycleResByType(recycleType, soltList.Count);
            yield return new WaitForSeconds(0.2f);
            GetAwardController.instance.SetAwardList(resList);
        }
    }
}
