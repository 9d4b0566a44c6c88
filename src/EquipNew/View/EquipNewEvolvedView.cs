/*
 * Shows an equip's evolution panel: its current name and bonuses, the equipment it evolves into,
 * and the resources the evolution costs, then sends the evolve request. Assigning Equip runs
 * SetInfo, which looks up the evolution target, fills the bonus labels and ends with SetNeedRes
 * for the cost display. Awake collects the property labels, caches the cost label's color and
 * subscribes to the evolve and item events that OnDestroy removes. An evolve event reassigns Equip
 * to redraw, then plays the effect and a delayed hint, while item changes only redraw the cost.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase;
using Language = GameBase.Language;
using Zenlavio.UI;
using System;
using Zenlavio.Equip.View;
using Zenlavio.Equip.Model;

using Zenlavio.Game.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Protocol.ItemInfo;
using Zenlavio.Item.View;
using Zenlavio.Protocol;
using Zenlavio.Item.Controller;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.EquipNew.Controller;
using Zenlavio.Hero.Model;



namespace Zenlavio.EquipNew.View
{
    public class EquipNewEvolvedView : AbstractEquipNewView
    {

        public List<NeedResView> resList;
        public UILabel currEquipName;
        public UILabel currEvolvedLevelTitle;
        public UILabel currEvolvedProperty1;
        public UILabel currEvolvedProperty2;
        public UILabel nextEvolvedLevelTitle;
        public UILabel nextEvolvedProperty1;
        public UILabel nextEvolvedProperty2;
        public UISprite evolvedCostResIcon;
        public UILabel evolvedCostResCount;
        public UILabel lbEvolved;
        public UIButton btnEvolved;
        public UIGrid grid;
        public UISprite arrow;
        public UILabel consumeTitle;
        public UILabel unopened;

        public GameObject evolvedEffect;

        public UILabel labelMax;

        private HeroInfo _heroInfo;
        /// <summary>
        /// Original color of the cost count label. It is captured in Awake and restored whenever
        /// the held amount covers the cost.
        /// </summary>
        private Color32 resLabelColor;

        /// <summary>
        /// Data of the equipment this one evolves into, set by SetInfo from evoid. Null means there
        /// is no further evolution, which hides the arrow, the button and the cost icon.
        /// </summary>
        private EquipNewData end;

        /// <summary>
        /// Current-bonus labels, filled in Awake with the two current property labels. Property
        /// text beyond the second entry is dropped.
        /// </summary>
        private List<UILabel> evolvedLabelList=new List<UILabel>();

        private List<UILabel> evolvedNextLabelList = new List<UILabel>();

        /// <summary>
        /// Assigning a non-null equip redraws the whole panel at once; null only clears the field.
        /// </summary>
        public override EquipNewInfo Equip
        {
            set
            {
                _equip = value;
                if (value != null)
                {
                    SetInfo();
                }
            }
        }

        /// <summary>
        /// Equip is set first, so the panel is drawn before the hero is stored and before the base
        /// handler runs.
        /// </summary>
        public override void OpenUI(EquipNewInfo equip,HeroInfo _hero)
        {
            this.Equip = equip;
            _heroInfo = _hero;
            base.OpenUI(equip,_heroInfo);
        }

        public override void SetNeedRes()
        {
            //将所有需求英雄图标和是否满足
            for (int i = 0, max = resList.Count; i < max; i++)
            {
                resList[i].gameObject.SetActive(false);
            }
            // With no evolution target, every requirement slot stays hidden and the cost icon and
            // count are left as SetInfo set them.
            if (end != null)
            {
                evolvedCostResIcon.gameObject.SetActive(true);
                // Entry 0 of the cost array is the base resource shown by the icon and count.
                // Entries 1 onward fill resList from slot 0, so a three-entry array shows the base
                // resource plus resList[0] and resList[1]. resList needs at least count - 1 slots.
                GameResData[] heros = _equip.Data._evoCostArr;
                int count = 0;
                if (heros != null && heros.Length > 0)
                {
                    count = heros.Length;
                }
                //1、设置需要的资源的地方
                for (int i = 1; i < count; i++)
                {
                    resList[i - 1].gameObject.SetActive(true);
                    resList[i - 1].SetInfo(heros[i],70);
                }
                grid.Reposition();
                // An empty or missing cost array leaves res as a fresh GameResData, which still
                // drives the title and icon lookups.
                GameResData res = new GameResData();
                if (heros != null && heros.Length > 0)
                {
                    res = heros[0];
                }
                consumeTitle.text = Language.Language.GetLanguageById(10410091, GameResUtil.GetGameResName(res));
                if (res != null)
                {
                    evolvedCostResIcon.atlas = GameResUtil.GetGameResAtlas(res);
                    evolvedCostResIcon.spriteName = GameResUtil.GetGameResIcon(res);
                    // The resource's subId is read as a base resource type to fetch the held
                    // amount from GameProxy.
                    uint hcount = GameProxy.instance.GetBaseRes((EBaseResType)(int)res.subId);
                    // When the cost exceeds the held amount, the count turns white and uses the
                    // format of text 10410070. Otherwise it shows the bare number in the cached
                    // color.
                    if (res.count > hcount)
                    {
                        evolvedCostResCount.color = new Color32(255, 255, 255, 255);
                        evolvedCostResCount.text = Language.Language.GetLanguageById(10410070, res.count);
                    }
                    else
                    {
                        evolvedCostResCount.color = resLabelColor;
                        evolvedCostResCount.text = res.count.ToString();
                    }
                }
            }
        }

        private void SetInfo()
        {
            unopened.text = Language.Language.GetLanguageById(10250019);
            unopened.gameObject.SetActive(false);
            LoadGameResBigView(0);
            currEquipName.text = Language.Language.GetLanguageById(_equip.Data.equipName);
            currEquipName.color = GameUtil.GetColorByQuality(_equip.Data.quality);

            currEvolvedLevelTitle.text = Language.Language.GetLanguageById(_equip.Data.equipName);
            currEvolvedLevelTitle.color = GameUtil.GetColorByQuality(_equip.Data.quality);
            arrow.gameObject.SetActive(true);
            //比如当前装备为强化属性的装备的话，读出强化属性
            end = EquipNewData.GetEquipNewData(_equip.Data.evoid);
            PropertyData currPropertyData = new PropertyData();
            PropertyData currPropertyDataPercent = new PropertyData();
            PropertyData nextPropertyData = new PropertyData();
            PropertyData nextPropertyDataPercent = new PropertyData();
            
            if (end!=null)
            {
                //读出强化属性
                labelMax.text = string.Empty;
                nextEvolvedLevelTitle.text = Language.Language.GetLanguageById(end.equipName);
                nextEvolvedLevelTitle.color = GameUtil.GetColorByQuality(end.quality);
                // Current values here are the target's refine and star bonuses computed at the
                // equip's present refine and strengthen levels, so they show what the evolved
                // equip would give. Next values hold only the target's per-level increments.
                currPropertyData = currPropertyData + PropertyData.CalProperty(end.refineBaseValue, end.refineAddValue, (ushort)_equip.EquipRefine);
                currPropertyDataPercent = currPropertyDataPercent + PropertyData.CalProperty(end.refineBasePercent, end.refineAddPercent, (ushort)_equip.EquipRefine);
                nextPropertyData = nextPropertyData + end.refineAddValue;
                nextPropertyDataPercent = nextPropertyDataPercent + end.refineAddPercent;
                //升星属性
                currPropertyData = currPropertyData + PropertyData.CalProperty(end.strengBaseValue, end.strengAddValue, (ushort)_equip.EquipStrengthenLevel);
                currPropertyDataPercent = currPropertyDataPercent + PropertyData.CalProperty(end.strengBasePercent, end.strengAddPercent, (ushort)_equip.EquipStrengthenLevel);
                nextPropertyData = nextPropertyData + end.strengAddValue;
                nextPropertyDataPercent = nextPropertyDataPercent + end.strengAddPercent;
            }
            else
            {
                // At the last stage the max label takes the place of the next title and the cost
                // count.
                evolvedCostResCount.text = string.Empty;
                nextEvolvedLevelTitle.text = string.Empty;
                labelMax.text = Language.Language.GetLanguageById(1025);
            }
            arrow.gameObject.SetActive(end != null);
            btnEvolved.gameObject.SetActive(end != null);
            evolvedCostResIcon.gameObject.SetActive(end != null);

            PropertyData tipCurrPropertyData = new PropertyData();
            PropertyData tipCurrPropertyDataPercent = new PropertyData();
            PropertyData tipNextPropertyData = new PropertyData();
            PropertyData tipNextPropertyDataPercent = new PropertyData();


            // This pair compares the equip's own current refine and strengthen bonuses with its
            // per-level increments, and it drives the current-property labels.
            tipCurrPropertyData = tipCurrPropertyData + _equip.ProperRefineAdd;
            tipCurrPropertyDataPercent = tipCurrPropertyDataPercent + _equip.ProperRefinePercent;
            tipNextPropertyData = tipNextPropertyData + _equip.Data.refineAddValue;
            tipNextPropertyDataPercent = tipNextPropertyDataPercent + _equip.Data.refineAddPercent;

            tipCurrPropertyData = tipCurrPropertyData + _equip.ProperStrengAdd;
            tipCurrPropertyDataPercent = tipCurrPropertyDataPercent + _equip.ProperStrengPercent;
            tipNextPropertyData = tipNextPropertyData + _equip.Data.strengAddValue;
            tipNextPropertyDataPercent = tipNextPropertyDataPercent + _equip.Data.strengAddPercent;

            // Labels are blanked rather than hidden. A label shown once stays active with empty
            // text when fewer properties come back.
            for (int i=0,max=evolvedLabelList.Count;i<max;i++)
            {
                evolvedLabelList[i].text = string.Empty;
            }

            for (int i = 0, max = evolvedNextLabelList.Count; i < max; i++)
            {
                evolvedNextLabelList[i].text = string.Empty;
            }

            List<string> array, titleArray;
            var curLimitMap = tipCurrPropertyData.GetPropertiesNotZero();
            var curSourceMap = tipNextPropertyData.GetPropertiesNotZero();
            var limitMapPercent = tipCurrPropertyDataPercent.GetPropertiesNotZero();
            var sourceMapPercent = tipNextPropertyDataPercent.GetPropertiesNotZero();
            UIUtil.GetPropertyValue(curLimitMap, limitMapPercent, curSourceMap, sourceMapPercent, out array, out titleArray, false);
            // Only as many properties as there are labels are shown; extra entries from
            // GetPropertyValue are ignored.
            for (int i = 0, max = array.Count; i < max; i++)
            {
                if (i < evolvedLabelList.Count)
                {
                    evolvedLabelList[i].gameObject.SetActive(true);
                    evolvedLabelList[i].text =Language.Language.GetLanguageById(10410035, array[i], titleArray[i]);
                }
            }
            // The target's bonus labels are filled only while the equip's refine level is below
            // its refine limit.
            if (_equip.EquipRefine < _equip.Data.refineLim)
            {
                List<string> farray, ftitleArray;
                var fulllimitMap = currPropertyData.GetPropertiesNotZero();
                var fullsourceMap = nextPropertyData.GetPropertiesNotZero();
                var fullimitMapPercent = currPropertyDataPercent.GetPropertiesNotZero();
                var fullsourceMapPercent = nextPropertyDataPercent.GetPropertiesNotZero();
                UIUtil.GetPropertyValue(fulllimitMap, fullimitMapPercent, fullsourceMap, fullsourceMapPercent, out farray, out ftitleArray, false);
                for (int i = 0, max = farray.Count; i < max; i++)
                {
                    if (i < evolvedNextLabelList.Count)
                    {
                        evolvedNextLabelList[i].gameObject.SetActive(true);
                        evolvedNextLabelList[i].text = Language.Language.GetLanguageById(10410035, farray[i], ftitleArray[i]);
                    }
                }
            }
            // The cost display is refreshed last, after end has been set for this equip.
            SetNeedRes();
            lbEvolved.text = Language.Language.GetLanguageById(10250022);
        }


        /// <summary>
        /// The label lists are built and the cost label color is cached here, before any Equip
        /// assignment can call SetInfo or SetNeedRes.
        /// </summary>
        private void Awake()
        {
            evolvedEffect.gameObject.SetActive(false);
            currEvolvedProperty1.gameObject.SetActive(false);
            currEvolvedProperty2.gameObject.SetActive(false);
            nextEvolvedProperty1.gameObject.SetActive(false);
            nextEvolvedProperty2.gameObject.SetActive(false);
            evolvedLabelList.Add(currEvolvedProperty1);
            evolvedLabelList.Add(currEvolvedProperty2);
            evolvedNextLabelList.Add(nextEvolvedProperty1);
            evolvedNextLabelList.Add(nextEvolvedProperty2);
            RegisterEquipChange();
            resLabelColor = evolvedCostResCount.color;
            currEvolvedLevelTitle.text = string.Empty;
            nextEvolvedLevelTitle.text = string.Empty;
        }

        /// <summary>
        /// Removes the handlers added in Awake so the singletons stop calling a destroyed view.
        /// </summary>
        private void OnDestroy()
        {
            UnRegisterEquipChange();
        }

        private void RegisterEquipChange()
        {
            EquipNewProxy.instance.setEquipEvolvedHandler += SetEquipEvolvedHandler;
            ItemProxy.instance.Event_AddItemHandler += AddItem;
            ItemProxy.instance.Event_RemoveItemHandler += RemoveItem;
        }

        private void UnRegisterEquipChange()
        {
            EquipNewProxy.instance.setEquipEvolvedHandler -= SetEquipEvolvedHandler;
            Zenlavio.Item.Model.ItemProxy.instance.Event_AddItemHandler -= AddItem;
            Zenlavio.Item.Model.ItemProxy.instance.Event_RemoveItemHandler -= RemoveItem;
        }

        /// <summary>
        /// Requires three things before the evolve request is sent: the evolve function is open,
        /// every visible requirement slot is satisfied, and, when a cost array exists, there is
        /// enough of its first base resource. Any failed check returns without sending.
        /// </summary>
        public void EvolvedHandler()
        {
            if (GameProxy.instance.FunctionIsOpen(FunctionType.EquipNewEvolved))
            {
                if (!CheckNeedItem())return;
                GameResData[] cost = _equip.Data._evoCostArr;
                if (_equip.Data._evoCostArr != null && _equip.Data._evoCostArr.Length > 0)
                {
                    GameResData res = new GameResData();
                    if (cost != null && cost.Length > 0)
                    {
                        res = cost[0];
                    }
                    if (!UIUtil.CheckNeedBaseRes(res, (EBaseResType)(int)res.subId))
                    {
                        return;
                    }
                }
                EquipNewController.instance.DoEvolveEqiup(_equip.Guid);
            }
        }

        //强化英雄属性提示
        private void PlayEvolvedHint()
        {
            List<PropertyData> WearEquipPropertyAddtion;
            List<PropertyData> WearEquipPropertyAddtionP;
            //================ 以下计算英雄获得的属性加成========================================================================================
            PropertyData data = new PropertyData();
            PropertyData dataPercent = new PropertyData();
            string restxt = string.Empty;
            string memtxt = string.Empty;
            UIUtil.PromptMaster(_heroInfo,out WearEquipPropertyAddtion,out WearEquipPropertyAddtionP,out restxt);
            if (!string.IsNullOrEmpty(restxt))
            {
                memtxt = memtxt +restxt + "\n";
            }
            data = data + UIUtil.TidyPropertyAddtionList(WearEquipPropertyAddtion);
            dataPercent = dataPercent + UIUtil.TidyPropertyAddtionList(WearEquipPropertyAddtionP);
            EquipNewUtil.GetEquipRefinePropertyAddition(_equip, out WearEquipPropertyAddtion, out WearEquipPropertyAddtionP);
            //精炼等级
            memtxt = memtxt + Language.Language.GetLanguageById(10410061, 1) + "\n";
            data = data + UIUtil.TidyPropertyAddtionList(WearEquipPropertyAddtion);
            dataPercent = dataPercent + UIUtil.TidyPropertyAddtionList(WearEquipPropertyAddtionP);
            memtxt = memtxt + UIUtil.GetPropertyDataDescribe(data, dataPercent, false, false);
            Alert.FlyWordsProperty(memtxt, new Vector3(215, 0), 24, new Color32(0xC0, 0xED, 0x0B, 0xFF), new Color32(0, 0, 0, 0xFF));
        }

        /// <summary>
        /// Only active slots are checked. The first unmet slot returns false, and having no active
        /// slots gives true.
        /// </summary>
        private bool CheckNeedItem()
        {
            int totalCount = resList.Count;
            for (int i = 0; i < totalCount; i++)
            {
                if (!resList[i].gameObject.activeSelf)
                    continue;
                if (!resList[i].CheckNeedRes())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The equipGuid and data arguments are not read. Reassigning Equip reruns SetInfo for the
        /// current equip, and toggling the effect off then on restarts it. The hint follows 0.3
        /// seconds later.
        /// </summary>
        private void SetEquipEvolvedHandler(ulong equipGuid, EquipNewData oldData, EquipNewData newData)
        {
            Equip = _equip;
            evolvedEffect.gameObject.SetActive(false);
            evolvedEffect.gameObject.SetActive(true);
            Invoke("PlayEvolvedHint", 0.3f);
        }

        /// <summary>
        /// Any item being added or removed can change held amounts, so the cost display is redrawn.
        /// </summary>
        private void AddItem(List<ItemInfo> itemInfoList)
        {
            SetNeedRes();
        }
        private void RemoveItem(List<ItemInfo> itemInfoList)
        {
            SetNeedRes();
        }

        /// <summary>
        /// The effect is turned off on show and on hide so that it only plays after an evolve
        /// event.
        /// </summary>
        private void OnEnable()
        {
            evolvedEffect.gameObject.SetActive(false);
        }
        private void OnDisable()
        {
            evolvedEffect.gameObject.SetActive(false);
        }
    }
}
