/*
 * Drives the equipment strengthen screen: it shows the current and next strengthen bonuses and the
 * coin cost, and sends one-level or multi-level strengthen requests. Setting Equip runs SetInfo,
 * which fills the labels and calls SetNeedRes. SetNeedRes also stores the next level's cost array
 * in res, which the button handlers and CheckStrengIsSuccess read. Awake subscribes to the proxy's
 * strengthen-level and close-mask events. A strengthen result for the shown item refreshes the
 * panel, replays the effect, and schedules the stat hint and the mask close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Observers;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Equip.View;
using Zenlavio.EquipNew.View;
using Zenlavio.Game;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew.Controller;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.Effect;
using Zenlavio.Mgr;
using Zenlavio.ResSystemTips;
using Zenlavio.Hero.Model;



namespace Zenlavio.EquipNew.View
{
    /// <summary>
    /// 装备强化界面
    /// </summary>
    public class EquipNewStrengView : AbstractEquipNewView
    {
        /// <summary>
        /// Level counts passed to CheckStrengIsSuccess: one level for the single button, and an
        /// upper bound of 10 for the multi-level button.
        /// </summary>
        public const uint strengthenOne = 1;
        public const uint strengthenFive = 10;
        public static string PrefabPath = "ui/equipnew/equip_new_streng_view";

        public GameObject core;
        //当前装备名
        public UILabel currEquipName;

        //当前强化等级
        public UILabel currStrengLevelTitle;
        //当前强化属性1
        public UILabel currStrengProperty1;
        //当前强化属性2
        public UILabel currStrengProperty2;
        //下一强化等级
        public UILabel nextStrengLevelTitle;
        //下一强化属性1
        public UILabel nextStrengProperty1;
        //下一强化属性2
        public UILabel nextStrengProperty2;

        //强化所消耗的资源——资源图标
        public UISprite strengCostResIcon;
        //强化所消耗的资源——资源数量
        public UILabel strengCostResCount;
        //强化所消耗的资源——资源标题
        public UILabel strengCostResTitle;

        //强化10次按钮
        public UILabel btnStrengCount10;
        //强化1次按钮
        public UILabel btnStrengCount1;
        //箭头
        public UISprite arrow;
        //装备所需总资源
        public UILabel currTotalResLabel;
        public UILabel currTotalResCountLabel;
        public UISprite currTotalResSprite;
        public UIGrid btnGrid;
        public UILabel labelMax;

        /// <summary>
        /// Cost array for the next strengthen level, set by SetNeedRes below the cap. The button
        /// handlers read res[0], so SetNeedRes must have run for the current item.
        /// </summary>
        private GameResData[] res;

        public GameObject strengthenEffect;
        public GameObject masking;

        /// <summary>
        /// Values from the last strengthen event, kept so the delayed PlayStrengthenHint can use
        /// them.
        /// </summary>
        private uint strengthenUpLevel;
        private uint strentthenCount;
        private uint strengthenCritCount;
        /// <summary>
        /// Prefab colour of the cost label, restored whenever the player can afford the next level.
        /// </summary>
        private Color32 resLabelColor;

        /// <summary>
        /// Awake adds only the first label of each pair, so at most one current and one next
        /// property row are shown.
        /// </summary>
        private List<UILabel> strengthenLabelList = new List<UILabel>();
        private List<UILabel> strengthenNextLabelList = new List<UILabel>();

        /// <summary>
        /// A null assignment stores null without refreshing.
        /// </summary>
        public override EquipNewInfo Equip
        {
            set
            {
                _equip = value;
                if (null != value)
                {
                    SetInfo();
                }
            }
        }

        /// <summary>
        /// Equip is assigned before hero is set.
        /// </summary>
        public override void OpenUI(EquipNewInfo equip, HeroInfo _hero)
        {
            this.Equip = equip;
            hero = _hero;
            base.OpenUI(equip, _hero);
        }

        /// <summary>
        /// 设置强化所需资源
        /// </summary>
        public override void SetNeedRes()
        {
            // At the strengthen cap there is no next cost. The button cost is hidden, and the
            // total-owned row shows the resource that the current level's cost uses.
            if (_equip.EquipStrengthenLevel >= EquipNewUtil.EquipNewStrengLimit())
            {
                // 隐藏强化按钮所需资源
                strengCostResIcon.gameObject.SetActive(false);
                strengCostResCount.text = string.Empty;
                strengCostResTitle.text = string.Empty;

                EquipNewStrengData mEquipStrengData = EquipNewStrengData.GetEquipNewStrengData(_equip.EquipStrengthenLevel);
                // Default entry used when the current level has no cost data, so the total row
                // still has something to show.
                GameResData gameData = new GameResData();
                gameData.eGameResType = EGameResType.RES;
                gameData.subId = 103u;
                if (mEquipStrengData != null)
                {
                    // Cost tables are looked up by the item's cost id, and only the first entry is
                    // used.
                    GameResData[] data = mEquipStrengData.GetStrengCost((int)_equip.Data.costID);
                    if (data != null && data.Length > 0)
                    {
                        gameData = data[0];
                    }
                }
                currTotalResSprite.atlas = GameResUtil.GetGameResAtlas(gameData, false);
                currTotalResSprite.spriteName = GameResUtil.GetGameResIcon(gameData, false);
                currTotalResLabel.text = Language.GetLanguageById(10410064, new object[] { GameResUtil.GetGameResName(gameData) });
                currTotalResCountLabel.text = GameResUtil.GetGameResCount(gameData).ToString();
            }
            else
            {
                // Below the cap the cost is read for level+1. If that level has no data, the
                // method returns and the cost widgets keep their earlier values.
                EquipNewStrengData mEquipStrengData = EquipNewStrengData.GetEquipNewStrengData(_equip.EquipStrengthenLevel + 1);
                if (mEquipStrengData == null)
                {
                    return;
                }
                res = mEquipStrengData.GetStrengCost((int)_equip.Data.costID);
                if (res != null && res.Length > 0)
                {
                    strengCostResIcon.atlas = GameResUtil.GetGameResAtlas(res[0], false);
                    strengCostResIcon.spriteName = GameResUtil.GetGameResIcon(res[0], false);
                    uint ownCount = GameProxy.instance.GetBaseRes((EBaseResType)res[0].subId);
                    // When the cost is more than the player owns, the label turns white with a
                    // formatted text; otherwise it shows the plain number in the prefab colour.
                    if (res[0].count > ownCount)
                    {
                        // 不足
                        strengCostResCount.color = new Color32(255, 255, 255, 255);
                        strengCostResCount.text = Language.GetLanguageById(10410070, new object[] { res[0].count });
                    }
                    else
                    {
                        // 充足
                        strengCostResCount.color = resLabelColor;
                        strengCostResCount.text = res[0].count.ToString();
                    }
                    // 显示强化按钮所需资源
                    strengCostResIcon.gameObject.SetActive(true);
                    strengCostResTitle.text = Language.GetLanguageById(10410065, new object[] { GameResUtil.GetGameResName(res[0]) });

                    // The total-owned row shows how much of the cost resource the player holds,
                    // not the cost.
                    currTotalResSprite.atlas = GameResUtil.GetGameResAtlas(res[0], false);
                    currTotalResSprite.spriteName = GameResUtil.GetGameResIcon(res[0], false);
                    currTotalResLabel.text = Language.GetLanguageById(10410064, new object[] { GameResUtil.GetGameResName(res[0]) });
                    currTotalResCountLabel.text = GameResUtil.GetGameResCount(res[0]).ToString();
                }
            }
        }

        void OnEnable()
        {
            strengthenEffect.gameObject.SetActive(false);
        }

        void OnDisable()
        {
            strengthenEffect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Fills the name and level, the current bonuses, and the next-level column or the
        /// max-level text, then calls SetNeedRes last so res matches the item now shown.
        /// </summary>
        public void SetInfo()
        {
            //当前装备名
            currEquipName.text = GameBase.Language.Language.GetLanguageById(_equip.Data.equipName) + " +" + _equip.EquipStrengthenLevel;
            currEquipName.color = GameUtil.GetColorByQuality(_equip.Data.quality);

            LoadGameResBigView(0, true);

            //当前强化等级
            currStrengLevelTitle.text = GameBase.Language.Language.GetLanguageById(10410049, new object[] { _equip.EquipStrengthenLevel });

            // Cleared first so a property the new item lacks does not keep the old value.
            for (int i = 0, max = strengthenLabelList.Count; i < max; i++) {
                strengthenLabelList[i].text = String.Empty;
            }
            for (int i = 0, max = strengthenNextLabelList.Count; i < max; i++) {
                strengthenNextLabelList[i].text = String.Empty;
            }

            List<string> names;
            List<string> values;
            Dictionary<EPropertyType, float> curAdd = _equip.ProperStrengAdd.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> valueAdd = _equip.Data.strengAddValue.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> curPrecent = _equip.ProperStrengPercent.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> precentPrecent = _equip.Data.strengAddPercent.GetPropertiesNotZero();
            UIUtil.GetPropertyValue(curAdd, curPrecent, valueAdd, precentPrecent, out names, out values, false, 100000u);
            // Names beyond the label list are skipped by the bounds check.
            for (int i = 0, max = names.Count; i < max; i++)
            {
                if (i < strengthenLabelList.Count)
                {
                    strengthenLabelList[i].gameObject.SetActive(true);
                    strengthenLabelList[i].text = GameBase.Language.Language.GetLanguageById(10410035, new object[] { names[i], values[i] });
                }
            };

            // 装备强化数据
            if (_equip.EquipStrengthenLevel < EquipNewUtil.EquipNewStrengLimit())
            {
                // 当前强化后属性
                PropertyData curStrengValue = PropertyData.CalProperty(_equip.Data.strengBaseValue, _equip.Data.strengAddValue, (ushort)(_equip.EquipStrengthenLevel + 1));
                // Stats at the next level, built from the base value plus the per-level addition
                // for level+1.
                PropertyData curStrengPercent = PropertyData.CalProperty(_equip.Data.strengBasePercent, _equip.Data.strengAddPercent, (ushort)(_equip.EquipStrengthenLevel + 1));

                List<string> NextNames;
                List<string> NextValues;
                Dictionary<EPropertyType, float> next = curStrengValue.GetPropertiesNotZero();
                Dictionary<EPropertyType, float> nextValueAdd = _equip.Data.strengAddValue.GetPropertiesNotZero();
                Dictionary<EPropertyType, float> nextprecent = curStrengPercent.GetPropertiesNotZero();
                Dictionary<EPropertyType, float> precentEextPrecent = _equip.Data.strengAddPercent.GetPropertiesNotZero();
                UIUtil.GetPropertyValue(next, nextprecent, nextValueAdd, precentEextPrecent, out NextNames, out NextValues, false, 100000u);
                for (int i = 0, max = NextNames.Count; i < max; i++)
                {
                    if (i < strengthenNextLabelList.Count)
                    {
                        strengthenNextLabelList[i].gameObject.SetActive(true);
                        strengthenNextLabelList[i].text = GameBase.Language.Language.GetLanguageById(10410035, new object[] { NextNames[i], NextValues[i] });
                    }
                };
                nextStrengLevelTitle.text = GameBase.Language.Language.GetLanguageById(10410049, new object[] { _equip.EquipStrengthenLevel + 1 });

                // Below the cap the max text is cleared and the buttons and arrow are shown; the
                // else branch does the reverse.
                labelMax.text = String.Empty;
                btnGrid.gameObject.SetActive(true);
                arrow.gameObject.SetActive(true);
            }
            else
            {
                labelMax.text = Language.GetLanguageById(1025);
                nextStrengLevelTitle.text = String.Empty;

                btnGrid.gameObject.SetActive(false);
                arrow.gameObject.SetActive(false);
            }

            btnStrengCount10.text = Language.GetLanguageById(10410011);
            btnStrengCount1.text = Language.GetLanguageById(10250012);

            SetNeedRes();
        }

        /// <summary>
        /// Feature-lock does nothing. Zero affordable levels opens the lack-of-resource tip for
        /// res[0], and -1 (cap reached) shows an error. Otherwise the mask blocks input and one
        /// level is requested.
        /// </summary>
        public void EquipStrengHandler()
        {
            bool isOpen = GameProxy.instance.FunctionIsOpen(FunctionType.EquipStrengthen);
            if (isOpen)
            {
                int isSuccess = CheckStrengIsSuccess(strengthenOne);
                if (0 == isSuccess)
                {
                    ResSystemTips.ResSystemTips.ShowResTips(res[0].eGameResType, res[0].subId, ResTipsType.Lack);
                    return;
                }
                else if (isSuccess == -1)
                {
                    Alert.FlyWordErr(Language.GetLanguageById(10410014));
                    return;
                }
                masking.gameObject.SetActive(true);
                EquipNewController.instance.DoStrengEquip(_equip.Guid, strengthenOne);
            }
        }
        public void EquipStrengFiveHandler()
        {
    
            bool isOpen = GameProxy.instance.FunctionIsOpen(FunctionType.EquipStrengthen);
            if (isOpen)
            {
                // The returned count is how many levels in a row the player can pay for, up to
                // strengthenFive.
                int isSuccess = this.CheckStrengIsSuccess(strengthenFive);
                if (0 == isSuccess)
                {
                    ResSystemTips.ResSystemTips.ShowResTips(res[0].eGameResType, res[0].subId, ResTipsType.Lack);
                    return;
                }
                else if (-1 == isSuccess)
                {
                    Alert.FlyWordErr(Language.GetLanguageById(10410014));
                    return;
                }
                masking.gameObject.SetActive(true);
                // Sends the affordable count instead of the constant. For example, if only 3 of 10
                // levels can be paid, 3 are requested.
                EquipNewController.instance.DoStrengEquip(_equip.Guid, (uint)isSuccess);
            }
        }

        /// <summary>
        /// Returns -1 at the cap; otherwise it returns how many consecutive next levels the owned
        /// base resource covers. The costs are summed level by level. For example, owning 250 with
        /// costs of 100 each gives 100 (count 1), 200 (count 2) and 300 (not counted), so the
        /// result is 2.
        /// </summary>
        private int CheckStrengIsSuccess(uint count)
        {
            int mValue = 0;
            if (_equip.EquipStrengthenLevel >= EquipNewUtil.EquipNewStrengLimit())
                return -1;

            uint mTotalCoin = 0;
            uint ownCount = GameProxy.instance.GetBaseRes((EBaseResType)res[0].subId);
            for (int i = 0; i < count; i++)
            {
                // Levels start at current+1. A level with no cost data adds 0, so it counts
                // whenever the running total still fits.
                mTotalCoin += CheckNeedCoin(_equip.EquipStrengthenLevel + 1 + (uint)i);
                if (mTotalCoin <= ownCount)
                    mValue += 1;
            }

            return mValue;
        }

        /// <summary>
        /// The argument is a strengthen level, not a count. It returns that level's first cost
        /// amount, or 0 when the level or its cost is missing.
        /// </summary>
        private uint CheckNeedCoin(uint count)
        {
            EquipNewStrengData mEquipStrengData = EquipNewStrengData.GetEquipNewStrengData(count);
            if (mEquipStrengData == null)
                return 0;
            GameResData[] data = mEquipStrengData.GetStrengCost((int)_equip.Data.costID);
            if (data != null && data.Length > 0)
            {
                return data[0].count;
            }
            return 0;
        }

        /// <summary>
        /// Closes the parent equipment view and then this one.
        /// </summary>
        public void CloseAllHandler()
        {
            UIMgr.instance.Close(EquipNewView.PrefabPath);
            RealClose();
        }

        /// <summary>
        /// With core set, the close animation calls RealClose by name when it finishes; otherwise
        /// the view closes at once.
        /// </summary>
        public void CloseHandler()
        {
            if (core != null)
            {
                UIUtil.PlayCloseViewAni(core, gameObject, "RealClose");    
            }
            else
            {
                RealClose();    
            }
        }

        public void RealClose()
        {
            UIMgr.instance.Close(EquipNewStrengView.PrefabPath);
        }

        /// <summary>
        /// Hides the effect, the mask and the property labels, and registers the single label slots
        /// that SetInfo uses. The base label colour is saved before any refresh changes it. The
        /// subscriptions are paired with OnDestroy.
        /// </summary>
        void Awake()
        {
            strengthenEffect.gameObject.SetActive(false);
            currStrengProperty1.gameObject.SetActive(false);
            currStrengProperty2.gameObject.SetActive(false);
            nextStrengProperty1.gameObject.SetActive(false);
            nextStrengProperty2.gameObject.SetActive(false);

            strengthenLabelList.Add(currStrengProperty1);
            strengthenNextLabelList.Add(nextStrengProperty1);
            masking.gameObject.SetActive(false);
            resLabelColor = strengCostResCount.color;
            RegisterEquipChange();
        }

        void OnDestroy()
        {
            UnRegisterEquipChange();
        }

        private void RegisterEquipChange()
        {
            EquipNewProxy.instance.setEquipStrengLevelHandler += new EquipNewProxy.SetEquipStrengLevelHandler(EquipStrengLevelHandler);
            // The proxy can also close the mask directly, besides the delayed CloseMask after a
            // strengthen event.
            EquipNewProxy.instance.closeMaskHandler += new EquipNewProxy.CloseMaskHandler(CloseMask);
        }

        private void UnRegisterEquipChange()
        {
            EquipNewProxy.instance.setEquipStrengLevelHandler -= new EquipNewProxy.SetEquipStrengLevelHandler(EquipStrengLevelHandler);
            EquipNewProxy.instance.closeMaskHandler -= new EquipNewProxy.CloseMaskHandler(CloseMask);
        }

        /// <summary>
        /// Handles strengthen results for the shown item only.
        /// </summary>
        private void EquipStrengLevelHandler(ulong equipID, uint oldLevel, uint newLevel, uint count, uint critCount)
        {
            if (((_equip == null)) || (_equip.Guid != equipID))
            {
                return;
            }

            // Reassigning the same item reruns SetInfo, so labels and costs show the new level.
            this.Equip = _equip;

            // For example, going from 5 to 8 stores 3. PlayStrengthenHint multiplies the per-level
            // gain by this.
            strengthenUpLevel = newLevel - oldLevel;
            strentthenCount = count;
            strengthenCritCount = critCount;

            // Turning the effect off then on restarts it even if it is still active.
            strengthenEffect.gameObject.SetActive(false);
            strengthenEffect.gameObject.SetActive(true);

            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIequipup);

            // The hint floats after 0.3 seconds, and input is released after 1.3 seconds.
            this.Invoke("PlayStrengthenHint", 0.30f);
            this.Invoke("CloseMask", 1.3f);
        }

        /// <summary>
        /// Builds the floating text in this order: the master tip line, then an attempt-count line
        /// that adds a crit part when crits happened, then the summed stat gains.
        /// </summary>
        void PlayStrengthenHint()
        {
            // 获取强化属性变动记录
            List<PropertyData> addExp;
            List<PropertyData> addPercent;
            PropertyData prinPropertyAddExp = new PropertyData();
            PropertyData prinPropertyAddPercent = new PropertyData();
            string mPunishTip = string.Empty;
            string changeProperty = string.Empty;
            // addExp and addPercent first hold the hero's master additions. They are then reused
            // for this item's per-level strengthen additions.
            UIUtil.PromptMaster(hero, out addExp, out addPercent, out mPunishTip);
            if (!String.IsNullOrEmpty(mPunishTip))
            {
                changeProperty += mPunishTip + "\n";
            }
            prinPropertyAddExp += UIUtil.TidyPropertyAddtionList(addExp);
            prinPropertyAddPercent += UIUtil.TidyPropertyAddtionList(addPercent);
            EquipNewUtil.GetEquipStrengthenPropertyAddition(_equip, out addExp, out addPercent);
            string critHint = string.Empty;
            if (strentthenCount >= 1)
            {
                if (strengthenCritCount == 0)
                    critHint = GameBase.Language.Language.GetLanguageById(10410058, new object[] { strentthenCount }) + GameBase.Language.Language.GetLanguageById(10410059, new object[] { strengthenUpLevel });
                else if (strengthenCritCount > 0)
                    critHint = GameBase.Language.Language.GetLanguageById(10410058, new object[] { strentthenCount }) + GameBase.Language.Language.GetLanguageById(10410060, new object[] { strengthenCritCount }) + GameBase.Language.Language.GetLanguageById(10410059, new object[] { strengthenUpLevel });
            }
            if (!string.IsNullOrEmpty(critHint))
            {
                changeProperty += critHint + "\n";
            }
            // The per-level addition is scaled by the levels gained. For example, +5 per level
            // over 3 levels adds +15.
            prinPropertyAddExp += UIUtil.TidyPropertyAddtionList(addExp) * (int)strengthenUpLevel;
            prinPropertyAddPercent += UIUtil.TidyPropertyAddtionList(addPercent) * (int)strengthenUpLevel;
            changeProperty += UIUtil.GetPropertyDataDescribe(prinPropertyAddExp, prinPropertyAddPercent, false);
            Alert.FlyWordsProperty(changeProperty,
                                          new Vector3(215f, 0),
                                          24,
                                          new Color32(192, 237, 11, 255),
                                          new Color32(0, 0, 0, 255));
        }

        /// <summary>
        /// Re-enables input by hiding the mask shown when a request was sent.
        /// </summary>
        void CloseMask()
        {
            masking.gameObject.SetActive(false);
        }
    }
}
