/*
 * Keeps the client-side store of owned equipment, keyed by instance guid, plus a map from hero
 * guid to the items that hero wears. Server data enters through InitEquipNew, which must run
 * before InitHeroEquipNew because the hero pass only links guids already in the store. Mutators
 * look up the item by guid, change it, refresh the wearing hero through HeroProxy, and then raise
 * the matching public delegate so listeners see the state after the change. Queries scan a copy of
 * the store's values, filtering on template ID, worn flag and levels.
 */
using System.Collections.Generic;
using Zenlavio.EquipNew.Model;
using Zenlavio.Protocol;
using GameBase;
using Zenlavio.Platform.Sdk;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using UnityEngine;

namespace Zenlavio.EquipNew
{
    public class EquipNewProxy : MonoBehaviour
    {
        /// <summary>
        /// Every owned item by instance guid; AddEquip ignores a guid already present, so the first
        /// object added for a guid is the one kept.
        /// </summary>
        private Dictionary<ulong, EquipNewInfo> equipNewDic;
        /// <summary>
        /// Hero guid to the list of items that hero wears; entries are the same EquipNewInfo
        /// objects held in equipNewDic, so level changes show through both maps.
        /// </summary>
        private Dictionary<ulong, List<EquipNewInfo>> heroNewEquipDic;
        /// <summary>
        /// Reused result of HeroNewEquipIDDic, created on its first read.
        /// </summary>
        private Dictionary<ulong, List<uint>> heroNewEquipIDDic;
        public List<EquipNewInfo> EquipList 
        {
            // Builds a new list from the dictionary values on every access, so callers may edit it
            // without touching the store; loops that index EquipList repeatedly get a fresh copy
            // each time.
            get { return new List<EquipNewInfo>(equipNewDic.Values); } 
        }

        /// <summary>
        /// 获得所有当前背包中装备id
        /// </summary>
        public List<uint> EquipsNewIdList
        {
            get
            {
                // Collects distinct template IDs in first-seen order: items with templates 5, 5
                // and 9 give [5, 9].
                List<uint> newIdList = new List<uint>();
                for (int i = 0, max = EquipList.Count; i < max; i++)
                {
                    if (!newIdList.Contains(EquipList[i].Data.newEquipID))
                    {
                        newIdList.Add(EquipList[i].Data.newEquipID);
                    }
                }
                return newIdList;
            }
        }

        /// <summary>
        /// Exposes the live map, not a copy, so edits by callers change proxy state.
        /// </summary>
        public Dictionary<ulong, List<EquipNewInfo>> HeroNewEquipDic 
        {
            get 
            {
                return heroNewEquipDic;
            }
        }

        public Dictionary<ulong, List<uint>> HeroNewEquipIDDic
        {
            get
            {
                List<uint> equipIdlist = new List<uint>();
                if (null == heroNewEquipIDDic)
                {
                    heroNewEquipIDDic = new Dictionary<ulong, List<uint>>();
                }
                // The same dictionary instance is cleared and refilled on every read, so a
                // reference kept from an earlier read changes with the next one. Example: hero 7
                // wearing templates 101 and 102 gives {7: [101, 102]}.
                heroNewEquipIDDic.Clear();
                if (null == heroNewEquipDic)
                {
                    return heroNewEquipIDDic;
                }
                Dictionary<ulong,List<EquipNewInfo>>.Enumerator data=   heroNewEquipDic.GetEnumerator();

                // Count bounds the loop while MoveNext advances the enumerator; each pass copies
                // one hero's template IDs into a new list.
                for (int i = 0,max=heroNewEquipDic.Count; i < max; i++)
                {
                    if (data.MoveNext())
                    {
                        equipIdlist = new List<uint>();
                        for (int j = 0,count= data.Current.Value.Count; j < count; j++)
                        {
                            equipIdlist.Add(data.Current.Value[j].Data.newEquipID);
                        }
                        heroNewEquipIDDic.Add(data.Current.Key, equipIdlist);
                    }
                }          
                return heroNewEquipIDDic;
            }
        }
        /// <summary>
        /// Set in Awake; a second EquipNewProxy throws there.
        /// </summary>
        public static EquipNewProxy instance;
        public delegate void SetRefineLevelHandler(ulong equipID, uint oldLevel, uint newLevel);
        public delegate void SetEquipStrengLevelHandler(ulong equipID, uint oldLevel, uint newLevel, uint count, uint critCount);
        public delegate void CloseMaskHandler();
        public delegate void SetEquipFitOut(ulong heroID, EquipNewInfo equip);
        public delegate void SetUnEquip(ulong heroID, EquipNewInfo equip);
        public delegate void GetDropEquip(ulong guid);
        public delegate void RemoveSaleEquip(ulong guid ,EquipNewInfo equip);
        public delegate void AddEquipHandle(EquipNewInfo equip);
        public delegate void SetEquipEvolvedHandler(ulong equipID,EquipNewData oldData, EquipNewData newData);
        public delegate void SetEquipStarHandler(ulong equipID, uint oldLevel, uint newLevel);
        /// <summary>
        /// Listeners are plain delegate fields: add with += and every raise site checks for null
        /// first; assigning with = replaces all other listeners.
        /// </summary>
        public SetRefineLevelHandler setRefineLevelHandler;
        public SetEquipStrengLevelHandler setEquipStrengLevelHandler;
        public CloseMaskHandler closeMaskHandler;
        public SetEquipFitOut setEquipFitOutHandler;
        public SetUnEquip setUnEquipHandler;
        public GetDropEquip getDropEquipHandler;
        public RemoveSaleEquip removeEquipHandler;
        public AddEquipHandle addEquipHandle;
        public SetEquipEvolvedHandler setEquipEvolvedHandler;
        public SetEquipStarHandler setEquipStarHandler;

        private void Awake()
        {
            // Enforces one instance by throwing when instance is already set; both dictionaries
            // exist only after this runs.
            if (instance != null)
            {
                throw new System.Exception("EquipNewProxy must be singleton");
            }
            instance = this;
            heroNewEquipDic = new Dictionary<ulong, List<EquipNewInfo>>();
            equipNewDic = new Dictionary<ulong, EquipNewInfo>();
        }

        /// <summary>
        /// Returns null for an unknown guid instead of throwing.
        /// </summary>
        public EquipNewInfo GetEquipInfo(ulong guid)
        {
            EquipNewInfo equip = null;
            equipNewDic.TryGetValue(guid, out equip);
            return equip;
        }

        /// <summary>
        /// Returns null, not an empty list, when the hero has no entry.
        /// </summary>
        public List<EquipNewInfo> GetEquipNewByHeroID(ulong guid)
        {
            List<EquipNewInfo> list = null;
            heroNewEquipDic.TryGetValue(guid, out list);
            return list;
        }

        /// <summary>
        /// Counts items of template id while skipping any item flagged IsFitOut, so worn copies are
        /// not counted.
        /// </summary>
        public uint GetEquipCountByType(uint id)
        {
            uint count = 0;
            for (int i = 0, max = EquipList.Count; i < max; i++)
            {
                if (!EquipList[i].IsFitOut && EquipList[i].Data.newEquipID == id)
                {
                    count++;
                }
            }
                      
            return count;
        }
        
        /// <summary>
        /// Adds strengthen level 0 and refine level 0 to the GetEquipCountByType filter: three
        /// unworn template-5 items, one strengthened to 2, give 2.
        /// </summary>
        public uint GetBaseEqiupCountByXMLId(uint id)
        {
            uint count = 0;
            for (int i = 0, max = EquipList.Count; i< max; i++)
            {
                if (!EquipList[i].IsFitOut 
                    && EquipList[i].Data.newEquipID == id
                    && EquipList[i].EquipStrengthenLevel == 0 
                    && EquipList[i].EquipRefine == 0)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Includes worn items, unlike the two counters above.
        /// </summary>
        public List<EquipNewInfo> GetEquipNewInfoListByXmlId(uint xmlId)
        {
            List<EquipNewInfo> equips = new List<EquipNewInfo>();
            for (int i = 0, max = EquipList.Count; i < max; i++)
            {
                EquipNewInfo equip = EquipList[i];
                if (equip.Data.newEquipID == xmlId)
                {
                    equips.Add(equip);
                }
            }
            return equips;
        }

        public void InitEquipNew(List<HeroEquipNew> heroEquipNewList)
        {
            // Each server record is wrapped and passed to AddEquip, so a guid already stored is
            // dropped and addEquipHandle fires once per new item.
            for (int i = 0,max=heroEquipNewList.Count; i < max; i++)
            {
                EquipNewInfo equip = new EquipNewInfo(heroEquipNewList[i]);
                AddEquip(equip);
            }
        }

        public void InitHeroEquipNew(ulong heroID, ulong equipGuid)
        {
            // Links a stored item to a hero during load and marks it worn. A hero's list is capped
            // at six here: with six already linked, a warning is logged and the item is not added.
            // Unknown guids are ignored, and no hero refresh or delegate is raised.
            EquipNewInfo equip = GetEquipInfo(equipGuid);
            if (equip == null)
            {
                return;
            }
            equip.IsFitOut = true;
            if (!heroNewEquipDic.ContainsKey(heroID))
            {
                List<EquipNewInfo> equipList = new List<EquipNewInfo>();
                equipList.Add(equip);
                heroNewEquipDic.Add(heroID, equipList);
            }
            else
            {
                if (heroNewEquipDic[heroID].Count >= 6)
                {
                    MDebug.LogWarning("英雄装备超出上限 6");
                    return;
                }

                if (!heroNewEquipDic[heroID].Contains(equip))
                {
                    heroNewEquipDic[heroID].Add(equip);
                }
            }
        }

        public void AddEquip(EquipNewInfo equip)
        {
            // A duplicate guid is a no-op and raises no event.
            if (!equipNewDic.ContainsKey(equip.Guid))
            {
                equipNewDic.Add(equip.Guid, equip);
                if (addEquipHandle != null)
                {
                    addEquipHandle(equip);
                }
            }
        }

        public GameResData ConvertToGameResData(EquipNewInfo equip)
        {
            // Describes one unit of the item's template as a generic resource; the guid and levels
            // are not carried over.
            GameResData gameResData = new GameResData();
            gameResData.count = 1;
            gameResData.eGameResType = EGameResType.EQUIP;
            gameResData.subId = equip.Data.newEquipID;
            return gameResData;
        }

        public void RemoveEquip(EquipNewInfo equip)
        {
            ulong itemID = equip.Guid;
            // The item leaves the store, then removeEquipHandler and the SDK use-item report
            // (template ID, amount 1) run whether or not the guid was stored.
            if (equipNewDic.ContainsKey(equip.Guid))
            {
                equipNewDic.Remove(equip.Guid);
            }
            if (removeEquipHandler != null)
            {
                removeEquipHandler(itemID, equip);
            }
            SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", string.Format("EventId={0}|ItemId={1}|Amount={2}", "EVENT_NAME_USE_ITEM", equip.Data.newEquipID, 1));
        }

        /// <summary>
        /// RemoveEquip notifies removeEquipHandler, once per sale.
        /// </summary>
        public void SaleEquip(ulong equipGuid)
        {
            // Unknown guids return without any event.
            EquipNewInfo equip = GetEquipInfo(equipGuid);
            if (equip == null)
            {
                return;
            }

            RemoveEquip(equip);
        }

        /// <summary>
        /// 计算装备穿戴到英雄身上
        /// </summary>
        public bool AddHeroEquipDic(ulong heroID, ulong equipGuid)
        {
            // Returns false for an unknown guid or one this hero already wears; otherwise the item
            // joins the hero's list, which is created on first use, and is marked worn.
            EquipNewInfo equip = GetEquipInfo(equipGuid);
            if (equip == null)
            {
                return false;
            }

            if (!heroNewEquipDic.ContainsKey(heroID))
            {
                List<EquipNewInfo> equipList = new List<EquipNewInfo>();
                 equip.IsFitOut = true;
                equipList.Add(equip);      
                heroNewEquipDic.Add(heroID, equipList);

            }
            else
            {
                if (heroNewEquipDic[heroID].Contains(equip))
                {
                    return false;
                }
                heroNewEquipDic[heroID].Add(equip);
                equip.IsFitOut = true;
            }



            // The map is updated first so the hero receives the new list before its properties are
            // recomputed; listeners are called last, also when HeroProxy has no such hero.
            HeroInfo hero = HeroProxy.instance.GetHero(heroID);
            if (hero != null)
            {
                hero.SetEquipNewList(HeroNewEquipDic[hero.guid]);
                HeroProxy.instance.SetHeroPropertyData(hero.guid);
            }
            if (setEquipFitOutHandler != null)
            {
                setEquipFitOutHandler(heroID, equip);
            }
            return true;
        }

        /// <summary>
        /// 从英雄身上卸下一个装备
        /// </summary>
        public bool RemoveHeroEquip(ulong heroID, ulong equipGuid)
        {
            // Returns false when the hero has no list, the guid is unknown, or the item is not in
            // that hero's list; the hero's entry stays in the map even after its last item is
            // removed.
            if (!heroNewEquipDic.ContainsKey(heroID))
            {
                return false;
            }
            EquipNewInfo equip = GetEquipInfo(equipGuid);
            if (equip == null || !heroNewEquipDic[heroID].Contains(equip))
            {
                return false;
            }
            heroNewEquipDic[heroID].Remove(equip);
            equip.IsFitOut = false;

            HeroInfo hero = HeroProxy.instance.GetHero(heroID);
            if (hero != null)
            {
                hero.SetEquipNewList(HeroNewEquipDic[hero.guid]);
                HeroProxy.instance.SetHeroPropertyData(hero.guid);
            }
            if (setUnEquipHandler != null)
            {
                setUnEquipHandler(heroID, equip);
            }
            return true;
        }

        /// <summary>
        /// 使用强化石强化装备
        /// </summary>
        public bool SetEquipStrengLevel(ulong equipGuid, uint level, uint strengCount,uint critCount) 
        {
            EquipNewInfo equip = GetEquipInfo(equipGuid);
            if (equip == null || !equipNewDic.ContainsKey(equip.Guid))
            {
                return false;
            }

            // The old level is read before SetStrengLevel overwrites it, so listeners get both,
            // e.g. 3 then 5; strengCount and critCount are only forwarded.
            uint oldLevel = equip.EquipStrengthenLevel;
            equip.SetStrengLevel(level);

            SetMaster(equip);
            
            if (setEquipStrengLevelHandler != null)
            {
                setEquipStrengLevelHandler(equipGuid, oldLevel, level, strengCount, critCount);
            }

            return true;
        }

        /// <summary>
        /// 关闭强化或者精炼界面时添加一层遮罩
        /// </summary>
        public bool CloseMask()
        {
            // Only forwards to closeMaskHandler; the result is true in every case.
            if (closeMaskHandler != null)
            {
                closeMaskHandler();
            }

            return true;
        }

        /// <summary>
        /// 装备变化后设置英雄，也发送英雄变化通知
        /// </summary>
        /// <param name="equip">发生变化的装备</param>
        private void SetMaster(EquipNewInfo equip)
        {
            // Finds the first hero whose list holds the item, refreshes its master info and
            // properties, then stops; an unworn item causes no hero update.
            Dictionary<ulong, List<EquipNewInfo>>.Enumerator heroNewEquip =  heroNewEquipDic.GetEnumerator();
            for (int i = 0,max = heroNewEquipDic.Count; i < max; i++)
            {
                if (heroNewEquip.MoveNext())
                {
                    if (heroNewEquip.Current.Value.Contains(equip))
                    {
                        HeroInfo hero = HeroProxy.instance.GetHero(heroNewEquip.Current.Key);
                        if (hero != null)
                        {
                            hero.SetMasterInfo();
                            HeroProxy.instance.SetHeroPropertyData(hero.guid);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 设置精炼等级
        /// </summary>
        public bool SetEquipRefineLevel(ulong equipGuid, uint level) 
        {
            // Same flow as strengthening: capture the old refine level, store the new one, refresh
            // the wearer, then notify with both.
            EquipNewInfo equip = GetEquipInfo(equipGuid);
            if (equip == null || !equipNewDic.ContainsKey(equip.Guid))
            {
                return false;
            }
            uint oldLevel = equip.EquipRefine;
            equip.SetRefineLevel(level);

            SetMaster(equip);

            if (setRefineLevelHandler != null)
            {
                setRefineLevelHandler(equipGuid, oldLevel, level);
            }

            return true;
        }

        /// <summary>
        /// 进化装备
        /// </summary>
        public bool SetEvolve(ulong equipGuid, uint newTemplateId)
        {
            EquipNewInfo equip = GetEquipInfo(equipGuid);
            if (equip == null || !equipNewDic.ContainsKey(equip.Guid))
            {
                return false;
            }
            // The previous template is kept so listeners can compare; the item keeps its guid and
            // levels while its template changes.
            EquipNewData oldData = equip.Data;
            EquipNewData newData = EquipNewData.GetEquipNewData(newTemplateId);
            equip.SetNewData(newData);

            // 设置对应的英雄
            foreach (var item in HeroNewEquipDic)
            {
                // Only the first wearing hero is refreshed, through SetProperData rather than the
                // SetMasterInfo and SetHeroPropertyData pair used by SetMaster.
                if (item.Value.Contains(equip))
                {
                    HeroInfo hero = HeroProxy.instance.GetHero(item.Key);
                    if (hero != null)
                    {
                        hero.SetProperData();
                    }
                    break;
                }
            }

            if (setEquipEvolvedHandler != null)
            {
                setEquipEvolvedHandler(equipGuid, oldData, newData);
            }
            return true;
        }


        /// <summary>
        /// 装备觉醒
        /// </summary>
        public bool SetAwake(ulong equipGuid,uint level)
        {
            // Follows the evolve flow: old star captured, new star stored, first wearer refreshed
            // with SetProperData, then setEquipStarHandler gets old and new star.
            EquipNewInfo equip = GetEquipInfo(equipGuid);

            if (equip == null || !equipNewDic.ContainsKey(equip.Guid))
            {
                return false;
            }
            uint oldStar = equip.AwakeLevel;
            equip.SetAwakerStar(level);

            foreach (var item in HeroNewEquipDic)
            {
                if (item.Value.Contains(equip))
                {
                    HeroInfo hero = HeroProxy.instance.GetHero(item.Key);
                    if (hero != null)
                    {
                        hero.SetProperData();
                    }
                    break;
                }
            }

            if (setEquipStarHandler != null)
            {
                setEquipStarHandler(equipGuid, oldStar, level);
            }

            return true;
        }
    }
}
