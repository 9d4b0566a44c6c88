/*
 * Shows a confirmation dialog for a recycle or rebirth action and previews what the player will
 * get back. Open stores the recycle type and the list of things to give up, and the RewardList
 * setter then runs Init. Init sets the description and an optional warning label, then builds one
 * reward cell under the grid for each resource that CalculateRecycleRes returns.
 * CalculateRecycleRes walks each entry's upgrade costs, recycling tables and experience for the
 * chosen type, then merges entries that share a subId. Confirming turns the same list into
 * ResolveItem requests for RecycleController and closes at once, while cancelling closes through
 * the view's close animation.
 */
using System.Collections.Generic;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Protocol;
using Zenlavio.Recycle.Controller;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Recycle.View
{
    public class RecycleGetRewardView : MonoBehaviour
    {
        /// <summary>
        /// Resource path of the view's prefab; RealClose also passes it to UIMgr to name the view
        /// being closed.
        /// </summary>
        public static string PrefabPath = "ui/recycle/recycle_get_reward_view";


    
        /// <summary>
        /// Root object that the close animation plays on; when it is left unassigned, CloseHandler
        /// skips the animation and closes straight away.
        /// </summary>
        [SerializeField]
        public GameObject core;
        [SerializeField]
        public UILabel title;
        [SerializeField]
        public UILabel desc;
        [SerializeField]
        public UILabel hint;
        [SerializeField]
        public UILabel confim;
        [SerializeField]
        public UILabel cancle;
        [SerializeField]
        public UIGrid grid;
        [SerializeField]
        public UIScrollView scrollView;
        [SerializeField]
        public GameObject tutorialConfirmBtn;
        

        /// <summary>
        /// Picks the branch taken in Init, CalculateRecycleRes and ClickConfimHandler; it keeps its
        /// default value until Open assigns it.
        /// </summary>
        private ERecycleType _recycleType;
        /// <summary>
        /// Cells created by Init, one per shown reward, kept so OnDestroy can destroy their game
        /// objects.
        /// </summary>
        public List<GameResBigView> templateList;
        /// <summary>
        /// Entries the player chose to give up; both the preview in Init and the request in
        /// ClickConfimHandler read guid, subId, count and eGameResType from these.
        /// </summary>
        private List<RecycleResData> rewardList;

        /// <summary>
        /// Write-only; assigning a non-null list rebuilds the preview at once through Init, while
        /// null only stores the value and builds nothing.
        /// </summary>
        public List<RecycleResData> RewardList
        {
            set
            {
                this.rewardList = value;
                if (this.rewardList != null)
                {
                    this.Init();
                }
            }
        }
        
        /// <summary>
        /// Both labels start hidden; Init shows desc once a list arrives, and hint appears only
        /// when one of the warning checks in Init matches.
        /// </summary>
        private void Awake()
        {
            this.hint.gameObject.SetActive(false);
            this.desc.gameObject.SetActive(false);
        }

        /// <summary>
        /// Fills the fixed title and button captions from the language table; these do not depend
        /// on the recycle type.
        /// </summary>
        void Start()
        {
            title.text = GameBase.Language.Language.GetLanguageById(10710018);
            confim.text = GameBase.Language.Language.GetLanguageById(10010001);
            cancle.text = GameBase.Language.Language.GetLanguageById(10010002);
        }

        /// <summary>
        /// Runs on each non-null RewardList assignment. It first sets the desc text and the warning
        /// hint for the current _recycleType, then computes the merged rewards and creates a cell
        /// for each one with a non-zero count, and finally lays out the grid and resets the scroll
        /// view.
        /// </summary>
        private void Init()
        {
            // desc is shown even for ERecycleType.Null and unknown types; in those cases its text
            // is left as it already was and no hint is set.
            this.desc.gameObject.SetActive(true);
            switch (this._recycleType)
            {
                case ERecycleType.Null:
                    break;
                case ERecycleType.EquipNew:
                    // The description is one template filled with a second localized string that
                    // differs per recycle type.
                    this.desc.text = GameBase.Language.Language.GetLanguageById(10710017,GameBase.Language.Language.GetLanguageById(10710001));
                    int equipLength = rewardList.Count;
                    
                    // Each equipment is looked up by guid; the first one whose quality is above
                    // Orange shows the warning and ends the scan, so later entries are not
                    // checked.
                    for (int i = 0; i < equipLength; i++)
                    {
                        var equipNewData = Zenlavio.EquipNew.EquipNewProxy.instance
                            .GetEquipInfo(rewardList[i].guid).Data;
                        if (equipNewData.quality > EQuality.Orange)
                        {
                            this.hint.gameObject.SetActive(true);
                            this.hint.text = GameBase.Language.Language.GetLanguageById(10710019);
                            break;
                        }
                    }
                    
                    break;
                case ERecycleType.HeroAndRecruitToken:
                    this.desc.text = GameBase.Language.Language.GetLanguageById(10710017,GameBase.Language.Language.GetLanguageById(10710002));
                    // The hint text can be set more than once in this loop: the quality and star
                    // checks do not break, so a later match overwrites the text, while a formation
                    // match sets its own text and stops the scan.
                    for (int i = 0, length = rewardList.Count; i < length; i++)
                    {
                        if (rewardList[i].eGameResType == EGameResType.ITEM)
                        {
                            // Items are looked up here by subId; an item with no table entry is
                            // skipped and the check moves on to the next entry.
                            var itemData = ItemData.GetItemData(rewardList[i].subId);
                            if(itemData == null) continue;
                            if (itemData.quality > EQuality.Blue)
                            {
                                this.hint.gameObject.SetActive(true);
                                this.hint.text = GameBase.Language.Language.GetLanguageById(10710020);
                            }
                            // Only items with at least one _pointComItemIDArr entry reach the
                            // formation check, and only the first entry of that array is compared.
                            if(itemData._pointComItemIDArr == null
                               || itemData._pointComItemIDArr.Length == 0)continue;
                            
                            // If that first entry's subId is in the maze sortie formation, this
                            // warning replaces any earlier hint text and no later entries are
                            // checked.
                            if (GameProxy.instance.GetFormation(ESortieHeroType.maze)
                                .Contains(itemData._pointComItemIDArr[0].subId))
                            {
                                this.hint.gameObject.SetActive(true);
                                this.hint.text = GameBase.Language.Language.GetLanguageById(10710021);
                                break;
                            }
                        }
                        else if (rewardList[i].eGameResType == EGameResType.HERO)
                        {
                            // Heroes are looked up by subId; one that is not found is skipped, and
                            // a star level of 6 or more sets the warning without stopping the
                            // loop.
                            var heroInfo = HeroProxy.instance.GetHero(rewardList[i].subId);
                            if (heroInfo == null) continue;
                            if (heroInfo.StarLevel > 5)
                            {
                                this.hint.gameObject.SetActive(true);
                                this.hint.text = GameBase.Language.Language.GetLanguageById(10710055);
                            }
                        }
                    }
                    break;
                case ERecycleType.HeroRebirth:
                    this.desc.text = GameBase.Language.Language.GetLanguageById(10710017,GameBase.Language.Language.GetLanguageById(10710003));
                    for (int i = 0, length = rewardList.Count; i < length; i++)
                    {
                        var heroData = HeroData.GetHeroData(rewardList[i].subId);
                        // The hero table is read by subId, and the first hero whose baseStar is
                        // above 3 shows the warning and ends the scan.
                        if (heroData.baseStar > 3)
                        {
                            this.hint.gameObject.SetActive(true);
                            this.hint.text = GameBase.Language.Language.GetLanguageById(10710022);
                            break;
                        }
                    }
                    break;
                case ERecycleType.EquipNewRebirth:
                    this.desc.text = GameBase.Language.Language.GetLanguageById(10710017,GameBase.Language.Language.GetLanguageById(10710062));
                    int redoLength = rewardList.Count;
                    
                    // Same scan as the EquipNew case, only with a different warning text.
                    for (int i = 0; i < redoLength; i++)
                    {
                        var equipNewData = EquipNew.EquipNewProxy.instance
                            .GetEquipInfo(rewardList[i].guid).Data;
                        if (equipNewData.quality > EQuality.Orange)
                        {
                            this.hint.gameObject.SetActive(true);
                            this.hint.text = GameBase.Language.Language.GetLanguageById(10710064);
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }
            
            // A new list is created on each run; Create parents every cell to the grid.
            this.templateList = new List<GameResBigView>();
            // Holds the merged rewards in order of first appearance, as returned by
            // CalculateRecycleRes.
            List<GameResData> dic = CalculateRecycleRes(rewardList);
            for (int i = 0, length = dic.Count; i < length; i++)
            {
                // Entries whose merged count is zero get no cell; a percentage return can truncate
                // to zero, for example a count of 1 at 40 percent gives 0.4, which becomes 0.
                if(dic[i] == null) continue;
                if (dic[i].count == 0)
                {
                    continue;
                }
                var go = Create();
                var goodsCellTemplate = go.GetComponent<GameResBigView>();
                goodsCellTemplate.GameResData = dic[i];
                this.templateList.Add(goodsCellTemplate);
            }
            // Reposition arranges the cells just added under the grid, and ResetPosition moves the
            // scroll view back to its start for the new content.
            grid.Reposition();
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Destroys the reward cells Init created; if Init never ran, templateList is null and
        /// nothing is done.
        /// </summary>
        private void OnDestroy()
        {
            if (this.templateList == null)
                return;
            int length = this.templateList.Count;
            for (int i = 0; i < length; i++)
            {
                Destroy(this.templateList[i].gameObject);
            }

            this.templateList.Clear();
        }

        /// <summary>
        /// The type is stored before the list because assigning RewardList runs Init immediately
        /// and Init reads _recycleType; swapping the two lines would build the preview with the
        /// previous type.
        /// </summary>
        public void Open(ERecycleType type, List<RecycleResData> res)
        {
            this._recycleType = type;
            this.RewardList = res;
        }

        GameObject Create()
        {
            // The cell is created under the grid's transform so that grid.Reposition lays it out;
            // the flags then turn on name, count, collider and tip display.
            GameResBigView gameResBigView = GameResUtil.GetBaseResBigView(this.grid.transform, false);
            gameResBigView.isShowName = true;
            gameResBigView.isShowCount = true;
            gameResBigView.isEnabledCollider = true;
            gameResBigView.isShowTip = true;
            return gameResBigView.gameObject;
        }

        /// <summary>
        /// Builds one ResolveItem per original entry, not per merged reward, and sends the whole
        /// batch in one DoRecycle call before closing.
        /// </summary>
        public void ClickConfimHandler()
        {
            // The mask view is shown before the request is sent; this method does not hide it
            // again.
            Alert.ShowMaskView();
            var itemList = new List<ResolveItem>();
            int length = rewardList.Count;
            for (int i = 0; i < length; ++i)
            {
                var item = new ResolveItem();
                // Starts as EResolveType_None, so an entry whose combination of resource type and
                // recycle type is not matched below is still sent, with type None.
                item.type = EResolveType.EResolveType_None;
                // ITEM becomes HeroCard in HeroAndRecruitToken; HERO becomes HeroDel in
                // HeroAndRecruitToken and Hero in HeroRebirth; EQUIP becomes Equip in EquipNew and
                // EquipReset in EquipNewRebirth.
                switch (rewardList[i].eGameResType)
                {
                        case EGameResType.ITEM:
                            if (this._recycleType == ERecycleType.HeroAndRecruitToken)
                                item.type = EResolveType.EResolveType_HeroCard;
                            break;
                        case EGameResType.HERO:
                            if(this._recycleType == ERecycleType.HeroAndRecruitToken)
                                item.type = EResolveType.EResolveType_HeroDel;
                            else if (this._recycleType == ERecycleType.HeroRebirth)
                            {
                                item.type = EResolveType.EResolveType_Hero;
                            }
                            break;
                    case EGameResType.EQUIP:
                        if (this._recycleType == ERecycleType.EquipNew)
                        {
                            item.type = EResolveType.EResolveType_Equip;
                        }

                        if (this._recycleType == ERecycleType.EquipNewRebirth)
                        {
                            item.type = EResolveType.EResolveType_EquipReset;
                        }
                        break;
                }
                // Every request carries the entry's guid as id and its count as num, whatever the
                // type.
                item.id = rewardList[i].guid;
                item.num = rewardList[i].count;
                itemList.Add(item);
            }
            RecycleController.instance.DoRecycle(itemList);
            // Closes directly through RealClose, so the animation that CloseHandler plays on
            // cancel is not used here.
            RealClose();
        }

        /// <summary>
        /// Cancelling sends nothing; it closes with the animation when core is set.
        /// </summary>
        public void ClickCancleHandler()
        {
            CloseHandler();
        }

        /// <summary>
        /// 计算回收后的奖励
        /// </summary>
        private List<GameResData> CalculateRecycleRes(List<RecycleResData> rtList)
        {
            // tempList collects every returned resource with duplicates included; resultList is
            // the merged output built at the end.
            List<GameResData> tempList = new List<GameResData>();
            List<GameResData> resultList = new List<GameResData>();
            for (int i = 0, length = rtList.Count; i < length; i++)
            {
                // _recycleType is the same for every entry, so every entry takes the same case,
                // apart from the resource-type sub-branches in HeroAndRecruitToken. A break inside
                // a case leaves only the switch, so an entry whose data is missing is skipped and
                // the loop goes on with the next one.
                switch (this._recycleType)
                {
                    case ERecycleType.Null:
                        break;
                    case ERecycleType.EquipNew:
                        // Equipment is looked up by guid; missing equipment contributes nothing.
                        var equipInfo = Zenlavio.EquipNew.EquipNewProxy.instance.GetEquipInfo(rtList[i].guid);
                        if (equipInfo == null)
                            break;
                        //强化&精炼
                        for (int j = 1,length2 = (int) equipInfo.EquipStrengthenLevel;  j <= length2; j++)
                        {
                            // Strengthening levels run from 1 through EquipStrengthenLevel
                            // inclusive, and levels missing from the strengthening table are
                            // skipped; at level 3, the costs of levels 1, 2 and 3 are all
                            // returned.
                            var strengData = Zenlavio.EquipNew.Model.EquipNewStrengData.GetEquipNewStrengData((uint)j);
                            if(strengData == null) continue;
                            List<GameResData> tpData = new List<GameResData>();
                            // The cost row is chosen by the equipment's costID.
                            var strengCost = strengData.GetStrengCost((int)equipInfo.Data.costID);
                            for (int k = 0, length3 = strengCost.Length; k < length3; k++)
                            {
                                // Entries with subId 103 return only the equipmentStrengthening
                                // percentage of their cost, entries with 135 the
                                // equipCrystalStrengthening percentage, and all others return in
                                // full.
                                if (strengCost[k].subId == 103)
                                {
                                    var data = new GameResData();
                                    uint tp = strengCost[k].count;
                                    // The float product is truncated by the uint cast: a count of
                                    // 250 at 40 gives 100, and a count of 333 at 50 gives 166,
                                    // since 166.5 is cut down.
                                    data.count = (uint)(tp * (GameData.GetGameData().equipmentStrengthening / 100f));
                                    data.subId = strengCost[k].subId;
                                    data.eGameResType = strengCost[k].eGameResType;
                                    tpData.Add(data);
                                    continue;
                                }
                                else if (strengCost[k].subId == 135)
                                {
                                    var data = new GameResData();
                                    uint tp = strengCost[k].count;
                                    data.count = (uint)(tp * (GameData.GetGameData().equipCrystalStrengthening / 100f));
                                    data.subId = strengCost[k].subId;
                                    data.eGameResType = strengCost[k].eGameResType;
                                    tpData.Add(data);
                                    continue;
                                }
                                else
                                {
                                    var data = new GameResData();
                                    data.subId = strengCost[k].subId;
                                    data.eGameResType = strengCost[k].eGameResType;
                                    data.count = strengCost[k].count;
                                    tpData.Add(data);
                                }
                            }
                            tempList.AddRange(tpData);
                        }
                        
                        // Refinement levels also run from 1 through EquipRefine inclusive, with
                        // the same 103 and 135 percentage rules as strengthening.
                        for (int j = 1,length2 = (int) equipInfo.EquipRefine;  j <= length2; j++)
                        {
                            List<GameResData> tpData = new List<GameResData>();
                            // The dictionary indexer throws KeyNotFoundException for a level with
                            // no entry, so every refine level from 1 to EquipRefine must be
                            // present in _refineResDataDic.
                            var refineCost = equipInfo.Data._refineResDataDic[(uint)j];
                            for (int k = 0; k < refineCost.Length; k++)
                            {
                                if (refineCost[k].subId == 103)
                                {
                                    var data = new GameResData();
                                    
                                    uint tp = refineCost[k].count;
                                    data.count = (uint)(tp * (GameData.GetGameData().equipmentStrengthening / 100f));
                                    data.subId = refineCost[k].subId;
                                    data.eGameResType = refineCost[k].eGameResType;
                                    tpData.Add(data);
                                    continue;
                                }
                                else if (refineCost[k].subId == 135)
                                {
                                    var data = new GameResData();
                                    uint tp = refineCost[k].count;
                                    data.count = (uint)(tp * (GameData.GetGameData().equipCrystalStrengthening / 100f));
                                    data.subId = refineCost[k].subId;
                                    data.eGameResType = refineCost[k].eGameResType;
                                    tpData.Add(data);
                                    continue;
                                }
                                else
                                {
                                    var data = new GameResData();
                                    data.subId = refineCost[k].subId;
                                    data.eGameResType = refineCost[k].eGameResType;
                                    data.count = refineCost[k].count;
                                    tpData.Add(data);
                                }
                            }
                            tempList.AddRange(tpData);
                        }
                        
                        //基础回炉
                        var recyReward = new GameResData[equipInfo.Data._recyclingReward.Length];
                        // Each fixed recycling reward is copied into a new GameResData, so the
                        // merge at the end, which adds to counts in place, leaves the table data
                        // unchanged.
                        for (int k = 0; k < recyReward.Length; k++)
                        {
                            var data = new GameResData();
                            data.eGameResType = equipInfo.Data._recyclingReward[k].eGameResType;
                            data.subId = equipInfo.Data._recyclingReward[k].subId;
                            data.count = equipInfo.Data._recyclingReward[k].count;
                            recyReward[k] = data;
                        }
                        tempList.AddRange(new List<GameResData>(recyReward));
                        break;
                    case ERecycleType.HeroRebirth:
                    {
                        // In HeroRebirth the hero is looked up by guid, and a missing hero
                        // contributes nothing.
                        var heroInfo = HeroProxy.instance.GetHero(rtList[i].guid);
                        if (heroInfo == null)
                            break;
                        //重置装备物品返还
                        if (heroInfo.equip != null && heroInfo.equip.Count != 0)
                        {
                            // For each equipped item, its whole _allUpCost list is returned;
                            // equipment with a null or empty cost list is skipped.
                            for (int j = 0, length2 = heroInfo.equip.Count; j < length2; j++)
                            {
                                if(heroInfo.equip[j].data._allUpCost == null
                                    || heroInfo.equip[j].data._allUpCost.Length == 0)
                                    continue;
                                var costs = new List<GameResData>();
                                for (int k = 0, length3 = heroInfo.equip[j].data._allUpCost.Length; k < length3; k++)
                                {
                                    var cost = new GameResData();
                                    cost.count = heroInfo.equip[j].data._allUpCost[k].count;
                                    cost.eGameResType = heroInfo.equip[j].data._allUpCost[k].eGameResType;
                                    cost.subId = heroInfo.equip[j].data._allUpCost[k].subId;
                                    costs.Add(cost);
                                }
                                tempList.AddRange(costs);
                            }
                        }
                        //重置强化物品返还
                        for (int j = 0,length2 = heroInfo.StrengthenLevel; j < length2; j++)
                        {
                            // Hero strengthening levels run from 0 to StrengthenLevel minus 1,
                            // unlike the equipment loops that start at 1; each level maps to an
                            // advanced-data id whose resArr is returned in full. A StrengthenLevel
                            // of 2 returns the costs of levels 0 and 1.
                            uint advancedId = heroInfo.data.GetStrengthenIdByStrengthenLevel((ushort)j);
                            var costGroup = AdvancedData.GetAdvancedData(advancedId);
                            List<GameResData> costs = new List<GameResData>();
                            for (int k = 0, length3 = costGroup.resArr.Length; k < length3; k++)
                            {
                                var cost = new GameResData();
                                cost.count = costGroup.resArr[k].count;
                                cost.eGameResType = costGroup.resArr[k].eGameResType;
                                cost.subId = costGroup.resArr[k].subId;
                                costs.Add(cost);
                            }
                            tempList.AddRange(costs);
                        }
                        
                        //重置需要返还的经验值
                        uint exp = 0;
                        // Total experience is the HeroExpData value of every level below the
                        // current one plus the exp already earned at this level; a level 3 hero
                        // with 40 exp gives GetHeroExp(1) + GetHeroExp(2) + 40.
                        for (int j = 1, length2 = heroInfo.level; j < length2; j++)
                        {
                            exp += HeroExpData.GetHeroExp((uint)j);
                        } 
                        exp += heroInfo.exp;
                        // Only the last and the first TrainingItemList entries are used, and the
                        // count field of each serves as the experience that one such item stands
                        // for.
                        var heroItems = GameData.GetGameData().TrainingItemList;
                        GameResData heroExpGreat = heroItems[heroItems.Length - 1];
                        GameResData heroExpMiddle = heroItems[0];
                        if (exp > 0)
                        {
                            // Experience is converted greedily: as many great items as fit, then
                            // the remainder in middle items, and anything below one middle item is
                            // not returned. 2550 exp with counts of 1000 and 100 gives 2 great and
                            // 5 middle, and the last 50 is lost.
                            uint greatCount = exp / heroExpGreat.count;
                            uint middleCount = exp % heroExpGreat.count / heroExpMiddle.count;
                            GameResData greatExp = new GameResData();
                            greatExp.eGameResType = heroExpGreat.eGameResType;
                            greatExp.subId = heroExpGreat.subId;
                            greatExp.count = greatCount;
                            GameResData middleExp = new GameResData();
                            middleExp.eGameResType = heroExpMiddle.eGameResType;
                            middleExp.subId = heroExpMiddle.subId;
                            middleExp.count = middleCount;
                            // An item whose count came out zero is not added.
                            if(greatExp.count > 0)
                                tempList.Add(greatExp);
                            if (middleExp.count > 0)
                                tempList.Add(middleExp);
                        }
                        
                        //返还英雄
                        GameResData addHero = new GameResData();
                        // The hero itself comes back as one HERO resource with its table id.
                        addHero.eGameResType = EGameResType.HERO;
                        addHero.count = 1;
                        addHero.subId = heroInfo.data.id;
                        tempList.Add(addHero);
                        
                        //加上回炉重造获得的道具
                        List<GameResData> resList = new List<GameResData>();
                        // Each recycleResList entry is copied one for one and added unchanged.
                        for (int j = 0, length2 = heroInfo.recycleResList.Count; j < length2; j++)
                        {
                            GameResData res = new GameResData();
                            res.eGameResType = heroInfo.recycleResList[j].eGameResType;
                            res.count = heroInfo.recycleResList[j].count;
                            res.subId = heroInfo.recycleResList[j].subId;
                            resList.Add(res);
                        }
                        tempList.AddRange(resList);

                        // The loop runs once per HuaShen level, from the hero's current HuaShen
                        // level down to 1, and adds the useResList of each of those levels.
                        for (var lv = heroInfo.HuaShenLevel; lv > 0; lv--)
                        {
                            // Each level's data is looked up by the hero's table id and that
                            // level, so level 0 is never read.
                            var huashenData = HuaShenData.GetHuaShenData(heroInfo.data.id, lv);
                            var huaShenRes = new List<GameResData>();
                            for (int l = 0, length3 = huashenData.useResList.Count; l < length3; l++)  
                            {
                                var res = new GameResData();
                                res.count = huashenData.useResList[l].count;
                                res.eGameResType = huashenData.useResList[l].eGameResType;
                                res.subId = huashenData.useResList[l].subId;
                                huaShenRes.Add(res);
                            }
                            tempList.AddRange(huaShenRes);
                        }
                        break;
                    }
                    case ERecycleType.HeroAndRecruitToken:
                        // Items return their reclaim rewards, and heroes go through a hero
                        // breakdown; any other resource type adds nothing.
                        if (rtList[i].eGameResType == EGameResType.ITEM)
                        {
                            // Here the item table is read by the entry's guid cast to uint.
                            var itemData = ItemData.GetItemData((uint)rtList[i].guid);
                            if(itemData == null)
                                break;
                            var soulData = new GameResData[itemData._reclaimSoul.Length];
                            for (int j = 0; j < soulData.Length; j++)
                            {
                                var data = new GameResData();
                                data.eGameResType = itemData._reclaimSoul[j].eGameResType;
                                data.subId = itemData._reclaimSoul[j].subId;
                                data.count = itemData._reclaimSoul[j].count;
                                soulData[j] = data;
                            }
                            var dataList = new List<GameResData>(soulData);
                            for (int j = 0, length2 = dataList.Count; j < length2; j++)
                            {
                                // Each reclaim amount is multiplied by the number of items given
                                // up, so a reclaim count of 20 with an entry count of 3 gives 60;
                                // the objects are fresh copies, so the item table is not changed.
                                dataList[j].count *= rtList[i].count;
                            }
                            tempList.AddRange(dataList);
                        }
                        else if (rtList[i].eGameResType == EGameResType.HERO)
                        {
                            // This breakdown follows HeroRebirth for the equipment, strengthening,
                            // experience, recycle and HuaShen returns, but the hero is looked up
                            // by subId, and the hero table's fenjieRes is added instead of the
                            // hero itself.
                            var heroInfo = HeroProxy.instance.GetHero(rtList[i].subId);
                            if(heroInfo == null)
                                break;
                            //重置装备物品返还
                            if (heroInfo.equip != null && heroInfo.equip.Count != 0)
                            {
                                for (int j = 0, length2 = heroInfo.equip.Count; j < length2; j++)
                                {
                                    if(heroInfo.equip[j].data._allUpCost == null
                                       || heroInfo.equip[j].data._allUpCost.Length == 0)
                                        continue;
                                    var costs = new List<GameResData>();
                                    for (int k = 0, length3 = heroInfo.equip[j].data._allUpCost.Length; k < length3; k++)
                                    {
                                        var cost = new GameResData();
                                        cost.count = heroInfo.equip[j].data._allUpCost[k].count;
                                        cost.eGameResType = heroInfo.equip[j].data._allUpCost[k].eGameResType;
                                        cost.subId = heroInfo.equip[j].data._allUpCost[k].subId;
                                        costs.Add(cost);
                                    }
                                    tempList.AddRange(costs);
                                }
                            }
                            //重置强化物品返还
                            for (int j = 0,length2 = heroInfo.StrengthenLevel; j < length2; j++)
                            {
                                // Same strengthening rule as in HeroRebirth, counting levels from
                                // 0.
                                uint advancedId = heroInfo.data.GetStrengthenIdByStrengthenLevel((ushort)j);
                                var costGroup = AdvancedData.GetAdvancedData(advancedId);
                                List<GameResData> costs = new List<GameResData>();
                                for (int k = 0, length3 = costGroup.resArr.Length; k < length3; k++)
                                {
                                    var cost = new GameResData();
                                    cost.count = costGroup.resArr[k].count;
                                    cost.eGameResType = costGroup.resArr[k].eGameResType;
                                    cost.subId = costGroup.resArr[k].subId;
                                    costs.Add(cost);
                                }
                                tempList.AddRange(costs);
                            }
                            
                            //重置需要返还的经验值 
                            uint exp = 0;
                            // Same experience sum and great/middle split as in HeroRebirth.
                            for (int j = 1, length2 = heroInfo.level; j < length2; j++)
                            {
                                exp += HeroExpData.GetHeroExp((uint)j);
                            } 
                            exp += heroInfo.exp;
                            var heroItems = GameData.GetGameData().TrainingItemList;
                            GameResData heroExpGreat = heroItems[heroItems.Length - 1];
                            GameResData heroExpMiddle = heroItems[0];
                            if (exp > 0)
                            {
                                uint greatCount = exp / heroExpGreat.count;
                                uint middleCount = exp % heroExpGreat.count / heroExpMiddle.count;
                                GameResData greatExp = new GameResData();
                                greatExp.eGameResType = heroExpGreat.eGameResType;
                                greatExp.subId = heroExpGreat.subId;
                                greatExp.count = greatCount;
                                GameResData middleExp = new GameResData();
                                middleExp.eGameResType = heroExpMiddle.eGameResType;
                                middleExp.subId = heroExpMiddle.subId;
                                middleExp.count = middleCount;
                                if(greatExp.count > 0)
                                    tempList.Add(greatExp);
                                if (middleExp.count > 0)
                                    tempList.Add(middleExp);
                            }
                            //重置回收返还物品
                            var heroFenjieRes = new GameResData[heroInfo.data.fenjieRes.Length];
                            // fenjieRes is copied entry by entry, so the in-place merge does not
                            // alter the hero table.
                            for (int j = 0, lenth2 = heroInfo.data.fenjieRes.Length; j < lenth2; j++)
                            {
                                var data = new GameResData();
                                data.eGameResType = heroInfo.data.fenjieRes[j].eGameResType;
                                data.subId = heroInfo.data.fenjieRes[j].subId;
                                data.count = heroInfo.data.fenjieRes[j].count;
                                heroFenjieRes[j] = data;
                            }
                            tempList.AddRange(new List<GameResData>(heroFenjieRes));
                            
                            //加上回炉重造获得的道具
                            List<GameResData> resList = new List<GameResData>();
                            for (int j = 0, length2 = heroInfo.recycleResList.Count; j < length2; j++)
                            {
                                GameResData res = new GameResData();
                                res.eGameResType = heroInfo.recycleResList[j].eGameResType;
                                res.count = heroInfo.recycleResList[j].count;
                                res.subId = heroInfo.recycleResList[j].subId;
                                resList.Add(res);
                            }
                            tempList.AddRange(resList);
                            // Returns the HuaShen costs from the current HuaShen level down to 1,
                            // as in HeroRebirth.
                            for (var lv = heroInfo.HuaShenLevel; lv > 0; lv--)
                            {
                                var huashenData = HuaShenData.GetHuaShenData(heroInfo.data.id, lv);
                                var huaShenRes = new List<GameResData>();
                                for (int l = 0, length3 = huashenData.useResList.Count; l < length3; l++)  
                                {
                                    var res = new GameResData();
                                    res.count = huashenData.useResList[l].count;
                                    res.eGameResType = huashenData.useResList[l].eGameResType;
                                    res.subId = huashenData.useResList[l].subId;
                                    huaShenRes.Add(res);
                                }
                                tempList.AddRange(huaShenRes);
                            }
                        }
                        break;
                    
                    //装备重造
                    case ERecycleType.EquipNewRebirth:
                        // Returns the strengthening and refinement costs under the same rules as
                        // EquipNew, but adds one piece of newEquipID equipment in place of the
                        // recycling reward.
                        var equipInfo2 = EquipNew.EquipNewProxy.instance.GetEquipInfo(rtList[i].guid);
                        if(equipInfo2 == null)
                            break;
                        //强化&精炼
                        for (int j = 1,length2 = (int) equipInfo2.EquipStrengthenLevel;  j <= length2; j++)
                        {
                            var strengData = Zenlavio.EquipNew.Model.EquipNewStrengData.GetEquipNewStrengData((uint)j);
                            if(strengData == null) continue;
                            List<GameResData> tpData = new List<GameResData>();
                            var strengCost = strengData.GetStrengCost((int)equipInfo2.Data.costID);
                            for (int k = 0, length3 = strengCost.Length; k < length3; k++)
                            {
                                if (strengCost[k].subId == 103)
                                {
                                    var data = new GameResData();
                                    uint tp = strengCost[k].count;
                                    data.count = (uint)(tp * (GameData.GetGameData().equipmentStrengthening / 100f));
                                    data.subId = strengCost[k].subId;
                                    data.eGameResType = strengCost[k].eGameResType;
                                    tpData.Add(data);
                                    continue;
                                }
                                else if (strengCost[k].subId == 135)
                                {
                                    var data = new GameResData();
                                    uint tp = strengCost[k].count;
                                    data.count = (uint)(tp * (GameData.GetGameData().equipCrystalStrengthening / 100f));
                                    data.subId = strengCost[k].subId;
                                    data.eGameResType = strengCost[k].eGameResType;
                                    tpData.Add(data);
                                    continue;
                                }
                                else
                                {
                                    var data = new GameResData();
                                    data.subId = strengCost[k].subId;
                                    data.eGameResType = strengCost[k].eGameResType;
                                    data.count = strengCost[k].count;
                                    tpData.Add(data);
                                }
                            }
                            tempList.AddRange(tpData);
                        }
                        
                        for (int j = 1,length2 = (int) equipInfo2.EquipRefine;  j <= length2; j++)
                        {
                            List<GameResData> tpData = new List<GameResData>();
                            // As above, every refine level up to EquipRefine must be a key in
                            // _refineResDataDic, or the indexer throws.
                            var refineCost = equipInfo2.Data._refineResDataDic[(uint)j];
                            for (int k = 0; k < refineCost.Length; k++)
                            {
                                if (refineCost[k].subId == 103)
                                {
                                    var data = new GameResData();
                                    
                                    uint tp = refineCost[k].count;
                                    data.count = (uint)(tp * (GameData.GetGameData().equipmentStrengthening / 100f));
                                    data.subId = refineCost[k].subId;
                                    data.eGameResType = refineCost[k].eGameResType;
                                    tpData.Add(data);
                                    continue;
                                }
                                else if (refineCost[k].subId == 135)
                                {
                                    var data = new GameResData();
                                    uint tp = refineCost[k].count;
                                    data.count = (uint)(tp * (GameData.GetGameData().equipCrystalStrengthening / 100f));
                                    data.subId = refineCost[k].subId;
                                    data.eGameResType = refineCost[k].eGameResType;
                                    tpData.Add(data);
                                    continue;
                                }
                                else
                                {
                                    var data = new GameResData();
                                    data.subId = refineCost[k].subId;
                                    data.eGameResType = refineCost[k].eGameResType;
                                    data.count = refineCost[k].count;
                                    tpData.Add(data);
                                }
                            }
                            tempList.AddRange(tpData);
                        }
                        
                        // The returned equipment is always one piece, and its subId comes from
                        // newEquipID of the current equipment's data.
                        GameResData newEquip = new GameResData();
                        newEquip.eGameResType = EGameResType.EQUIP;
                        newEquip.count = 1;
                        newEquip.subId = equipInfo2.Data.newEquipID;
                        tempList.Add(newEquip);
                        
                        break;
                    default:
                        break;
                }
            }
            //开始合并
            var mergeLength = tempList.Count;
            // Merges by subId in order of first appearance: tempList [subId 5 x10, subId 7 x3,
            // subId 5 x4] becomes [subId 5 x14, subId 7 x3]. The result holds the same objects as
            // tempList, and the first object with each subId has its count increased in place.
            for (int i = 0; i < mergeLength; i++)
            {
                var index = IsContainSameType(resultList, tempList[i]);
                if (index >= 0)
                {
                    resultList[index].count += tempList[i].count;
                    continue;
                }

                resultList.Add(tempList[i]);
            }

            return resultList;
        }

        /// <summary>
        /// Linear search that returns the index of the first entry in resList whose subId equals
        /// tempRes's, or -1 when none matches; the merge therefore takes time quadratic in the
        /// number of collected entries.
        /// </summary>
        private int IsContainSameType(List<GameResData> resList, GameResData tempRes)
        {
            int index = -1;
            for (int i = 0, length = resList.Count; i < length; i++)
            {
                // Entries are matched on subId alone.
                if (tempRes.subId == resList[i].subId)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// When core is assigned, plays the normal close animation on core and passes the name
        /// "RealClose" as text rather than as a delegate; without core it closes directly.
        /// </summary>
        public void CloseHandler()
        {
            if (core != null)
            { 
                UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
            }
            else
            {
                RealClose();
            }
        }
        public void RealClose()
        {
            // UIMgr is told which view to close through the same PrefabPath string.
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
