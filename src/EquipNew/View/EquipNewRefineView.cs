/*
 * Drives the equipment refine screen: it shows the item's current and next refine bonuses and the
 * cost of the next refine, checks that the player can pay, and then asks the controller to refine.
 * Setting Equip rebuilds the labels through SetInfo, which then calls SetNeedRes to fill the cost
 * widgets and the item slots that RefineHandler and CheckNeedItem later read. Awake subscribes to
 * the proxy's refine-level event and OnDestroy unsubscribes. When that event arrives for the shown
 * item, the effect component plays. After PlayRefineEffect, CloseMask runs with a delay to hide
 * the mask, refresh the panel and float a summary of the gained stats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Observers;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.Equip.View;
using Zenlavio.EquipNew.Controller;
using Zenlavio.EquipNew.Model;
using Zenlavio.Effect;
using Zenlavio.ResSystemTips;
using Zenlavio.Mgr;
using Zenlavio.Hero.Model;


namespace Zenlavio.EquipNew.View
{
    public class EquipNewRefineView : AbstractEquipNewView
    {
        public GameObject core;

        /// <summary>
        /// Hero wearing the item; only CloseMask reads it, to build the master-bonus part of the
        /// success text.
        /// </summary>
        private HeroInfo _heroInfo;
        public static string PrefabPath = "ui/equipnew/equip_new_refine_view";

        [SerializeField]
        private EquipNewRefineEffect refineEff;

        /// <summary>
        /// Item-cost slots for the next refine. Slot i shows cost entry i+1, because entry 0 is the
        /// base resource shown by refineCostResIcon.
        /// </summary>
        public List<NeedResView> resList;
        public UILabel currEquipName;


        public UILabel currRefineLevelTitle;
        public UILabel currRefineProperty1;
        public UILabel currRefineProperty2;

        /// <summary>
        /// Filled in Awake with the two current-bonus labels, so at most two current property rows
        /// can be shown.
        /// </summary>
        private List<UILabel> refineLabelList = new List<UILabel>();

        public UILabel nextRefineLevelTitle;
        public UILabel nextRefineProperty1;
        public UILabel nextRefineProperty2;

        /// <summary>
        /// Next-level counterpart of refineLabelList, also filled in Awake with two labels.
        /// </summary>
        private List<UILabel> refineNextLabelList = new List<UILabel>();

        public UISprite refineCostResIcon;
        public UILabel refineCostResCount;
        /// <summary>
        /// Cost label colour taken from the prefab in Awake; it is restored whenever the player can
        /// afford the base cost.
        /// </summary>
        private Color32 resLabelColor;

        //精炼按钮
        public UILabel btnRefine;

        public UIGrid grid;
        public UISprite arrow;
        public UILabel consumeTitle;
        public UILabel unopened;
        public GameObject refineEffect;

        /// <summary>
        /// Assigning null only stores it and skips the refresh, so the labels keep showing the
        /// previous item.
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
        /// Equip is set first so SetInfo runs before the base class opens the view.
        /// </summary>
        public override void OpenUI(EquipNewInfo equip, HeroInfo _hero)
        {
            this.Equip = equip;
            _heroInfo = _hero;
            base.OpenUI(equip, _hero);
        }

        /// <summary>
        /// Hides every item slot first, so slots left from an earlier, longer cost list do not stay
        /// visible or get checked by CheckNeedItem.
        /// </summary>
        public override void SetNeedRes()
        {
            for (int i = 0, max = resList.Count; i < max; i++)
            {
                resList[i].gameObject.SetActive(false);
            }
            // Below the cap, costs come from the table entry keyed by the next refine level. For
            // example, at refine 2 the code reads the entry for key 3.
            if (_equip.EquipRefine < _equip.Data.refineLim)
            {
                refineCostResIcon.gameObject.SetActive(true);
                GameResData[] _refineNeed = _equip.Data._refineResDataDic[_equip.EquipRefine + 1];
                int len = _refineNeed.Length;
                // The item count excludes entry 0. A cost array of length 3 holds the base
                // resource plus two items, so the grid is laid out for 2.
                SetResPosition(len - 1);
                for (int i = 1; i < len; i++)
                {
                    resList[i - 1].gameObject.SetActive(true);
                    resList[i - 1].SetInfo(_refineNeed[i], 95f);
                }
                GameResData gameData = _refineNeed[0];
                consumeTitle.text = GameBase.Language.Language.GetLanguageById(10410091, new object[] { GameResUtil.GetGameResName(gameData) });
                if (null != gameData)
                {
                    refineCostResIcon.atlas = GameResUtil.GetGameResAtlas(gameData, false);
                    refineCostResIcon.spriteName = GameResUtil.GetGameResIcon(gameData, false);
                    // Owned amount is looked up as a base resource through subId, so entry 0 is
                    // expected to be a base resource type.
                    uint ownCount = GameProxy.instance.GetBaseRes((EBaseResType)gameData.subId);
                    // When the player cannot pay, the label turns white and uses a formatted text
                    // instead of the plain number.
                    if (gameData.count > ownCount)
                    {
                        // 不足
                        refineCostResCount.color = new Color32(255, 255, 255, 255);
                        refineCostResCount.text = Language.GetLanguageById(10410070, new object[] { gameData.count });
                    }
                    else
                    {
                        // 充足
                        refineCostResCount.color = resLabelColor;
                        refineCostResCount.text = gameData.count.ToString();
                    }
                }
            }
            else
            {
                // At the cap there is no next cost, so the count text is blanked.
                refineCostResIcon.gameObject.SetActive(true);
                refineCostResCount.text = String.Empty;
            }
        }

        /// <summary>
        /// Rebuilds every label for the current item: name with strengthen level, current refine
        /// bonuses, next-level bonuses and arrow (hidden at the cap), and finally the costs through
        /// SetNeedRes.
        /// </summary>
        private void SetInfo()
        {
            unopened.text = Language.GetLanguageById(10250019);
            unopened.gameObject.SetActive(false);

            LoadGameResBigView(0, true);

            currEquipName.text = GameBase.Language.Language.GetLanguageById(_equip.Data.equipName) + " +" + _equip.EquipStrengthenLevel;
            currEquipName.color = GameUtil.GetColorByQuality(_equip.Data.quality);
            currRefineLevelTitle.text = GameBase.Language.Language.GetLanguageById(10410051, new object[] { _equip.EquipRefine });
            if (_equip.EquipRefine < _equip.Data.refineLim)
            {
                arrow.gameObject.SetActive(true);
                nextRefineLevelTitle.text = GameBase.Language.Language.GetLanguageById(10410051, new object[] { _equip.EquipRefine + 1 });
            }
            else
            {
                arrow.gameObject.SetActive(false);
                unopened.gameObject.SetActive(true);
                nextRefineLevelTitle.text = String.Empty;
            }
            // Stats the item would have at the next refine level, built from the base value plus
            // the per-level addition for level refine+1.
            PropertyData curRefineValue = PropertyData.CalProperty(_equip.Data.refineBaseValue, _equip.Data.refineAddValue, (ushort)(_equip.EquipRefine + 1));
            PropertyData curRefinePercent = PropertyData.CalProperty(_equip.Data.refineBasePercent, _equip.Data.refineAddPercent, (ushort)(_equip.EquipRefine + 1));

            // Texts are cleared first so a property row that the new item lacks does not keep the
            // old item's value.
            for (int i = 0, max = refineLabelList.Count; i < max; i++) {
                refineLabelList[i].text = String.Empty;
            }
            for (int i = 0, max = refineNextLabelList.Count; i < max; i++) {
                refineNextLabelList[i].text = String.Empty;
            }

            List<string> names;
            List<string> values;
            Dictionary<EPropertyType, float> curAdd = _equip.ProperRefineAdd.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> valueAdd = _equip.Data.refineAddValue.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> curPrecent = _equip.ProperRefinePercent.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> precentPrecent = _equip.Data.refineAddPercent.GetPropertiesNotZero();
            // The non-zero current totals and per-level additions go in. Any names beyond the
            // label slots are dropped by the bounds check below.
            UIUtil.GetPropertyValue(curAdd, curPrecent, valueAdd, precentPrecent, out names, out values, false, 100000u);
            for (int i = 0, max = names.Count; i < max; i++)
            {
                if (i < refineLabelList.Count)
                {
                    refineLabelList[i].gameObject.SetActive(true);
                    refineLabelList[i].text = GameBase.Language.Language.GetLanguageById(10410035, new object[] { names[i], values[i] });
                }
            };

            // The next-level column is only filled below the cap; at the cap it stays cleared.
            if (_equip.EquipRefine < _equip.Data.refineLim)
            {
                List<string> NextNames;
                List<string> NextValues;
                Dictionary<EPropertyType, float> next = curRefineValue.GetPropertiesNotZero();
                Dictionary<EPropertyType, float> nextValueAdd = _equip.Data.refineAddValue.GetPropertiesNotZero();
                Dictionary<EPropertyType, float> nextprecent = curRefinePercent.GetPropertiesNotZero();
                Dictionary<EPropertyType, float> precentEextPrecent = _equip.Data.refineAddPercent.GetPropertiesNotZero();
                UIUtil.GetPropertyValue(next, nextprecent, nextValueAdd, precentEextPrecent, out NextNames, out NextValues, false, 100000u);
                for (int i = 0, max = NextNames.Count; i < max; i++)
                {
                    if (i < refineNextLabelList.Count) {
                        refineNextLabelList[i].gameObject.SetActive(true);
                        refineNextLabelList[i].text = GameBase.Language.Language.GetLanguageById(10410035, new object[] { NextNames[i], NextValues[i] });
                    }
                };
            }

            SetNeedRes();

            btnRefine.text = GameBase.Language.Language.GetLanguageById(10250006);
        }

        /// <summary>
        /// Keeps the refine effect hidden whenever the view is shown or hidden, so a leftover
        /// effect from an earlier refine does not replay.
        /// </summary>
        void OnEnable()
        {
            refineEffect.gameObject.SetActive(false);
        }

        void OnDisable()
        {
            refineEffect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Runs the checks in order and stops at the first that fails: feature unlocked, not at the
        /// cap, items owned, then base resource. Only then does it send the refine request and the
        /// tutorial notification. When the feature is locked it does nothing.
        /// </summary>
        public void RefineHandler()
        {
            bool isOpen = GameProxy.instance.FunctionIsOpen(FunctionType.EquipRefine);
            if (isOpen)
            {
                // 已达精炼等级上限
                if (_equip.EquipRefine >= _equip.Data.refineLim)
                {
                    Alert.FlyWordErr(Language.GetLanguageById(10410013));
                    return;
                }

                // 不符合精炼物品所需数量
                if (!CheckNeedItem())
                {
                    return;
                }

                // 不符合精炼金币所需数量
                GameResData resData = _equip.Data._refineResDataDic[_equip.EquipRefine + 1][0];
                if (!UIUtil.CheckNeedBaseRes(resData, (EBaseResType)resData.subId))
                {
                    return;
                }
                EquipNewController.instance.DoRefineEquip(_equip.Guid);
                Observers.Facade.Instance.SendNotification("NEW_HAND_EQUIPNEW_REFINE_CLICK");
            }
        }

        /// <summary>
        /// Checks only the slots SetNeedRes left active, so it depends on SetNeedRes having run for
        /// the current level. With no active slots it returns true.
        /// </summary>
        private bool CheckNeedItem()
        {
            for (int i = 0, max = resList.Count; i < max; i++)
            {
                if (!resList[i].gameObject.activeSelf)
                {
                    continue;
                }
                if (!resList[i].CheckNeedRes())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Lays out the item grid for one or two items using fixed offsets. For any other count
        /// only Reposition runs, keeping the current position and cell width.
        /// </summary>
        public void SetResPosition(int resCount)
        {
            float localPos = grid.transform.localPosition.y;
            if (resCount == 1)
            {
                grid.transform.localPosition = new Vector3(-77.11f, localPos, 0);
                grid.cellWidth = 0f;
                grid.pivot = UIWidget.Pivot.TopLeft;
            }
            else if (resCount == 2)
            {
                grid.transform.localPosition = new Vector3(-132.0f, localPos, 0);
                grid.cellWidth = 110f;
                grid.pivot = UIWidget.Pivot.TopLeft;
            }

            grid.Reposition();
        }

        /// <summary>
        /// Closes the parent equipment view as well as this one.
        /// </summary>
        public void CloseAllHandler()
        {
            UIMgr.instance.Close(EquipNewView.PrefabPath);
            RealClose();
        }

        /// <summary>
        /// With core set, the close animation calls RealClose by name on this object when it ends;
        /// without it, the view closes at once.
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
            UIMgr.instance.Close(EquipNewRefineView.PrefabPath);
        }

        /// <summary>
        /// Hides the effect and all property labels, then fills the label lists that SetInfo
        /// indexes. It subscribes to refine events here, and the matching unsubscribe is in
        /// OnDestroy.
        /// </summary>
        void Awake()
        {
            refineEffect.gameObject.SetActive(false);
            currRefineProperty1.gameObject.SetActive(false);
            currRefineProperty2.gameObject.SetActive(false);

            nextRefineProperty1.gameObject.SetActive(false);
            nextRefineProperty2.gameObject.SetActive(false);

            refineLabelList.Add(currRefineProperty1);
            refineLabelList.Add(currRefineProperty2);

            refineNextLabelList.Add(nextRefineProperty1);
            refineNextLabelList.Add(nextRefineProperty2);

            RegisterEquipChange();
            // Captured before any Equip assignment can recolour the label.
            resLabelColor = refineCostResCount.color;
        }

        void OnDestroy()
        {
            UnRegisterEquipChange();
        }

        private void RegisterEquipChange()
        {
            EquipNewProxy.instance.setRefineLevelHandler += new EquipNewProxy.SetRefineLevelHandler(RefineLevelHandler);
        }

        private void UnRegisterEquipChange()
        {
            // Removing with a new delegate works because C# delegates compare equal when their
            // target and method match.
            EquipNewProxy.instance.setRefineLevelHandler -= new EquipNewProxy.SetRefineLevelHandler(RefineLevelHandler);
        }

        /// <summary>
        /// Ignores refine events for other items or when no item is shown.
        /// </summary>
        private void RefineLevelHandler(ulong equipID, uint oldLevel, uint newLevel)
        {
            if (_equip == null || _equip.Guid != equipID)
            {
                return;
            }

            if (refineEff != null)
            {
                refineEff.Play();
            }
        }

        /// <summary>
        /// Plays the refine sound and restarts the effect. Turning it off then on makes it replay
        /// even if it is still active. CloseMask follows after 2.5 seconds.
        /// </summary>
        public void PlayRefineEffect()
        {
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIjinglian);

            refineEffect.gameObject.SetActive(false);
            refineEffect.gameObject.SetActive(true);

            this.Invoke("CloseMask", 2.5f);
        }

        /// <summary>
        /// Hides the shared mask, then reassigns Equip so SetInfo redraws the panel with the new
        /// refine level. After that it floats the gained stats: the master-bonus tip line, a refine
        /// line, and a description of the summed master and refine additions.
        /// </summary>
        void CloseMask()
        {
            Alert.HideMaskView();

            // 刷新装备信息的UI
            Equip = _equip;
            // 弹出飘字表示成功精炼
            // 获取精炼加点数据
            List<PropertyData> addExp;
            List<PropertyData> addPercent;
            PropertyData prinPropertyAddExp = new PropertyData();
            PropertyData prinPropertyAddPercent = new PropertyData();
            string mPunishTip = string.Empty;
            string changeProperty = string.Empty;
            // addExp and addPercent are reused. They first hold the hero's master additions, which
            // are summed, and are then overwritten with this item's refine additions, which are
            // added to the same totals.
            UIUtil.PromptMaster(_heroInfo, out addExp, out addPercent, out mPunishTip);
            if (!String.IsNullOrEmpty(mPunishTip))
            {
                changeProperty += mPunishTip + "\n";
            }
            prinPropertyAddExp += UIUtil.TidyPropertyAddtionList(addExp);
            prinPropertyAddPercent += UIUtil.TidyPropertyAddtionList(addPercent);
            EquipNewUtil.GetEquipRefinePropertyAddition(_equip, out addExp, out addPercent);
            // The refine line is always formatted with 1, since each refine raises the level by
            // one step.
            changeProperty += GameBase.Language.Language.GetLanguageById(10410061, new object[] { 1 }) + "\n";
            prinPropertyAddExp += UIUtil.TidyPropertyAddtionList(addExp);
            prinPropertyAddPercent += UIUtil.TidyPropertyAddtionList(addPercent);
            changeProperty += UIUtil.GetPropertyDataDescribe(prinPropertyAddExp, prinPropertyAddPercent, false);
            Alert.FlyWordsProperty(changeProperty,
                                          new Vector3(0, 0),
                                          24,
                                          new Color32(192, 237, 11, 255),
                                          new Color32(0, 0, 0, 255));
        }
    }
}
