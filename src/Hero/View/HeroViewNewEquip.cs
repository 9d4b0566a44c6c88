/*
 * A MonoBehaviour that shows a hero's equipment, one item per part, in the EquipNewTemplateView
 * slots and turns slot clicks into tips, pickers or detail views. Assigning CurrentHeroInfo is the
 * single redraw path: it resets every slot, then fills each slot whose equipType matches the
 * partType of an item listed for that hero in EquipNewProxy.HeroNewEquipDic. Awake subscribes six
 * proxy events and OnDestroy removes them; each handler redraws by assigning CurrentHeroInfo to
 * itself. OtherHeroInfo fills the same slots from a hero's own EquipNewList without storing that
 * hero. SelectEquip is the picker's callback and sends unequip and outfit requests to
 * EquipNewController for the current hero.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Hero.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.EquipNew.View;
using Zenlavio.EquipNew.Model;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.Recycle.View;
using Zenlavio.Tips.View;
using GameBase;
using Zenlavio.UI;
using Zenlavio.EquipNew;
using Zenlavio.EquipNew.Controller;
using System.Xml.Serialization;
using Zenlavio.Shop.View;
using Zenlavio.Shop;
using Zenlavio.Shop.Model;
using Zenlavio.Battle;

namespace Zenlavio.Hero.View
{
    public class HeroViewNewEquip : MonoBehaviour
    {
        public List<EquipNewTemplateView> heroEquipList;

        /// <summary>
        /// Backing field read directly by the picker code in ClickEquipSoltHandler; it is only
        /// written through the CurrentHeroInfo setter.
        /// </summary>
        private HeroInfo _currentHeroInfo;

        public List<EquipNewInfo> currEquip;

        public HeroInfo CurrentHeroInfo
        {
            get
            {
                return _currentHeroInfo;
            }
            set 
            {
                // ReSetMasterLevel runs only when a different hero is assigned, so the
                // self-assignments used for refreshes skip it.
                if (_currentHeroInfo != value)
                {
                    value.ReSetMasterLevel();
                }
                _currentHeroInfo = value;
                // Every slot is reset before filling, so a part the hero no longer wears is left
                // in its Init state rather than showing the old item.
                for (int i = 0, n = heroEquipList.Count; i < n; i++)
                {
                    EquipNewTemplateView tem = heroEquipList[i];
                    tem.Init();
                }
                // When the dictionary has no entry for this guid the slots stay reset and
                // currEquip keeps whatever list it held before.
                if (Zenlavio.EquipNew.EquipNewProxy.instance.HeroNewEquipDic.ContainsKey(_currentHeroInfo.guid))
                {
                    currEquip = Zenlavio.EquipNew.EquipNewProxy.instance.HeroNewEquipDic[_currentHeroInfo.guid];
                    if (currEquip == null) return;
                    // Each item is offered to every slot, so a slot gets each item of its part; if
                    // two listed items share a part, the later one in the list is what the slot
                    // ends with.
                    for (int index = 0, count = currEquip.Count; index < count; index++)
                    {
                        for (int i = 0, n = heroEquipList.Count; i < n; i++)
                        {
                            EquipNewTemplateView tem = heroEquipList[i];
                            if (currEquip[index].Data.partType == tem.equipType)
                            {
                                tem.SetInfo(currEquip[index]);
                            }
                        }
                    }
                }
             }
        }

        /// <summary>
        /// Write-only and not stored: the next proxy event handled here reassigns CurrentHeroInfo,
        /// which resets the slots and replaces this display with the current hero's items.
        /// </summary>
        public HeroInfo OtherHeroInfo
        {
            set 
            {
                if (value == null) return;
                for (int i = 0, n = heroEquipList.Count; i < n; i++)
                {
                    EquipNewTemplateView tem = heroEquipList[i];
                    tem.Init();
                }
                for (int index = 0, count = value.EquipNewList.Count; index < count; index++)
                {
                    for (int i = 0, n = heroEquipList.Count; i < n; i++)
                    {
                        EquipNewTemplateView tem = heroEquipList[i];
                        if (value.EquipNewList[index].Data.partType == tem.equipType)
                        {
                            tem.SetInfo(value.EquipNewList[index]);
                        }
                    }
                }
            }
        }   



        void Awake()
        {
            // Subscribing in Awake and removing the same six handlers in OnDestroy keeps the proxy
            // instance from calling back into a destroyed component.
            RegisterEquipChange();
        }

        void OnDestroy()
        {
            UnRegisterEquipChange();
        }

        void RegisterEquipChange()
        {
            EquipNewProxy.instance.setEquipFitOutHandler += FitOutEquipHandler;
            EquipNewProxy.instance.setUnEquipHandler += UnEquipHandler;
            EquipNewProxy.instance.setEquipStrengLevelHandler += EquipStrengLevelHandler;
            EquipNewProxy.instance.setRefineLevelHandler += RefineLevelHandler;
            EquipNewProxy.instance.setEquipEvolvedHandler += EvolvedHandler;
            EquipNewProxy.instance.addEquipHandle += AddEquipHandler;
        }

        void UnRegisterEquipChange()
        {
            EquipNewProxy.instance.setEquipFitOutHandler -= FitOutEquipHandler;
            EquipNewProxy.instance.setUnEquipHandler -= UnEquipHandler;
            EquipNewProxy.instance.setEquipStrengLevelHandler -= EquipStrengLevelHandler;
            EquipNewProxy.instance.setRefineLevelHandler -= RefineLevelHandler;
            EquipNewProxy.instance.setEquipEvolvedHandler -= EvolvedHandler;
            EquipNewProxy.instance.addEquipHandle -= AddEquipHandler;
        }

        private void AddEquipHandler(EquipNewInfo equip)
        {
            // Any added item triggers a full redraw, whatever hero it belongs to, once a hero is
            // set.
            if (equip != null && CurrentHeroInfo != null)
            {
                // Self-assignment runs the setter, which rebuilds all slots from the proxy
                // dictionary.
                CurrentHeroInfo = CurrentHeroInfo;
            }
        }

        void FitOutEquipHandler(ulong heroID, EquipNewInfo equip)
        {
            // Events for other heroes, or with no hero set, are ignored.
            if (CurrentHeroInfo == null || CurrentHeroInfo.guid != heroID) return;
            CurrentHeroInfo = CurrentHeroInfo;
        }

        /// <summary>
        /// 脱下装备广播回调
        /// </summary>
        /// <param name="heroID">英雄Guid</param>
        /// <param name="equip">装备信息</param>
        void UnEquipHandler(ulong heroID, EquipNewInfo equip)
        {
            if (CurrentHeroInfo == null || CurrentHeroInfo.guid != heroID) return;
            // The unequip handler is the only one that calls SetSuitInfo on the hero, and it does
            // so before the redraw.
            CurrentHeroInfo.SetSuitInfo();
            CurrentHeroInfo = CurrentHeroInfo;
        }

        /// <summary>
        /// Strengthen, refine and evolve events redraw without checking which hero owns the item,
        /// once a hero is set.
        /// </summary>
        void EquipStrengLevelHandler(ulong equipID, uint oldLevel, uint newLevel, uint count,uint critCount)
        {
            if (CurrentHeroInfo == null) return;
            CurrentHeroInfo = CurrentHeroInfo;
        }

        void RefineLevelHandler(ulong equipID, uint oldLevel, uint newLevel)
        {
            if (CurrentHeroInfo == null) return;
            CurrentHeroInfo = CurrentHeroInfo;
        }


        void EvolvedHandler(ulong equipID,EquipNewData oldData,EquipNewData newData)
        {
            if (CurrentHeroInfo == null) return;
            CurrentHeroInfo = CurrentHeroInfo;
        }



        public void ClickEquipSoltHandler(EEquipNewType type, EEquipSoltType soltState, Zenlavio.EquipNew.Model.EquipNewInfo info)
        {
            // Null shows a tip for the part's default item, HaveBag opens a picker of owned items
            // of this part, and HaveBagPerfect and Have both open the detail view for the clicked
            // item.
            switch (soltState)
            {
                case EEquipSoltType.Null:
                    //打开Tips 未拥有装备 图标显示默认的装备
                    uint eId = GameData.GetGameData().defaultEquipNewIdArr[(int)type - 1];
                    if (eId == 0)
                    {
                        return;
                    }
                    GameResData res = new GameResData();
                    res.subId = eId;
                    res.eGameResType = EGameResType.EQUIP;
                    // The tip is built with count 0 and the Lack tip type.
                    res.count =0;
                    ResSystemTips.ResSystemTips.ShowResTips(res, Zenlavio.Game.ResTipsType.Lack, null);
                    break;
                case EEquipSoltType.HaveBag:
                    //打开箱子 拥有装备
                    SelectItemView selectItem = Zenlavio.UI.UIMgr.instance.Open<SelectItemView>(SelectItemView.PrefabPath);
                    List<EquipNewInfo> tempEquip = EquipNewUtil.GetAllEquip(type);
                    // SetFateCount is applied to each candidate for the current hero before the
                    // Sort call, so the list is prepared in that order.
                    for (int i = 0, n = tempEquip.Count; i < n; i++)
                    {
                        tempEquip[i].SetFateCount(_currentHeroInfo);
                    }
                    tempEquip.Sort(EquipNewUtil.CompareEquipNewFata);
                    List<RecycleResData> list = EquipNewUtil.GetRecycleResData(tempEquip);
                    // SelectEquip is passed as the picker's callback and receives the chosen
                    // entries.
                    selectItem.Open(list, SelectEquip);
                    selectItem.ShowEquipFateActivateCount(_currentHeroInfo);
                    break;
                case EEquipSoltType.HaveBagPerfect:
                    //打开装备详细系统 拥有装备
                    EquipNewView equipDetailView = UIMgr.instance.Open<EquipNewView>(EquipNewView.PrefabPath);
                    equipDetailView.OpenUI(CurrentHeroInfo, info);
                    break;
                case EEquipSoltType.Have:
                    //打开装备详细系统 拥有装备
                    EquipNewView equipDetailView1 = UIMgr.instance.Open<EquipNewView>(EquipNewView.PrefabPath);
                    equipDetailView1.OpenUI(CurrentHeroInfo, info);             
                    break;
            }
        }

        /// <summary>
        /// 选择装备后置入装备栏
        /// </summary>
        /// <param name="resList"></param>
        public void SelectEquip(List<RecycleResData> resList)
        {
            // Each chosen entry is looked up by guid; if the hero already wears one of them, the
            // method logs and returns, ending the loop for any remaining entries.
            for (int i = 0, count = resList.Count; i < count; i++)
            {
                EquipNewInfo selectInfo =EquipNewProxy.instance.GetEquipInfo(resList[i].guid);
                if (Zenlavio.EquipNew.EquipNewProxy.instance.HeroNewEquipDic.ContainsKey(CurrentHeroInfo.guid) && Zenlavio.EquipNew.EquipNewProxy.instance.HeroNewEquipDic[CurrentHeroInfo.guid].Contains(selectInfo))
                {
                    MDebug.Log("英雄装备此装备");
                    return;
                }
                // Whatever the hero wears in the same part is sent to DoUnEquip before
                // DoOutfitEquip is sent for the new item.
                EquipNewInfo unEquipInfo = EquipNewUtil.CheckEquipSoltIsHaveByPart(CurrentHeroInfo, selectInfo.Data.partType);
                if (unEquipInfo != null)
                {
                    EquipNewController.instance.DoUnEquip((uint)CurrentHeroInfo.guid, unEquipInfo.Guid);
                }
                EquipNewController.instance.DoOutfitEquip((uint)CurrentHeroInfo.guid, selectInfo.Guid); 
            }
        }

        public void ClickEquipStrengSystemHandler()
        {
            // Opens the strengthen view with an argument array holding the single value 0.
            UIUtil.OpenEquipNewSystemStrengView(new object[] { 0 });
        }
    }
}
