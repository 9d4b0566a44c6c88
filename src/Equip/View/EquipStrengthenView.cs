/*
 * Shows the strengthen screen for one equipment slot: the current item's stats, the next-tier
 * item's stats, and the currency, materials and hero level the upgrade needs. OpenUI stores the
 * hero and the slot, then sets EquipInfo, whose setter runs SetInfo to fill every label from the
 * equipment data. Awake subscribes to equipment, item and base-resource events, and OnDestroy
 * removes the same handlers. Each callback re-runs either the full setter or SetNeedRes, so shown
 * counts follow inventory changes while the view is open. ClickStrengthenHandler checks currency,
 * then materials, then hero level, before asking EquipController to upgrade the slot.
 */
using GameBase;
using GameBase.Language;
using Zenlavio.Equip.Controller;
using Zenlavio.Equip.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Map.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Observers;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Equip.View
{
    /// <summary>
    /// 装备强化界面
    /// </summary>
    public class EquipStrengthenView : MonoBehaviour
    {
        /// <summary>
        /// 预制件路径
        /// </summary>
        public static string PrefabPath = "ui/equip/equip_strengthen_view";

        /// <summary>
        /// Root handed to the close animation; when it is null, CloseHandler skips the animation
        /// and closes at once.
        /// </summary>
        public GameObject core = null;
        /// <summary>
        /// 装备信息
        /// </summary>
        private EquipInfo _equipInfo;

        /// <summary>
        /// 装备信息
        /// </summary>
        public EquipInfo EquipInfo
        {
            get
            {
                return _equipInfo;
            }
            set
            {
                // A null value is stored but SetInfo is skipped, so the labels keep the previous
                // item's text.
                _equipInfo = value;
                if (value != null)
                {
                    SetInfo();
                }
            }
        }

        /// <summary>
        /// 英雄信息
        /// </summary>
        private HeroInfo _hero;

        /// <summary>
        /// 英雄信息
        /// </summary>
        public HeroInfo Hero
        {
            set
            {
                // Write-only; read later by ClickStrengthenHandler for the hero id and by
                // CheckNeedLevel for the hero level.
                _hero = value;
            }
        }

        /// <summary>
        /// 装备栏位
        /// </summary>
        private uint _index;

        /// <summary>
        /// 装备栏位
        /// </summary>
        public uint Index
        {
            set
            {
                // Slot number sent with the upgrade request in ClickStrengthenHandler.
                _index = value;
            }
        }

        public UISprite topResIcon;

        public UILabel currEquipName;
        public UILabel nextEquipName;
        public UILabel heroLevel;
        public UISprite currencyIcon;
        public UILabel currencyCount;
        /// <summary>
        /// The button caption is set once in Awake.
        /// </summary>
        public UILabel strengthenBtn;    //强化按钮

        /// <summary>
        /// Slot k shows entry k+1 of _equipUpResData, because entry 0 is the currency drawn by
        /// currencyIcon and currencyCount; SetPositionByResCount has layouts for one to four slots.
        /// </summary>
        public List<NeedResView> resList;       //需求材料列表
        public Transform currProperty;      //当前装备属性
        public Transform nextProperty;      //下一级装备属性
        /// <summary>
        /// Filled in Awake from the child labels in GetComponentsInChildren order; stats beyond the
        /// number of labels are not shown.
        /// </summary>
        private List<UILabel> currPropertyList;      //当前装备属性列表
        private List<UILabel> nextPropertyList;      //下一级装备属性列表

        public GameObject btnStrengthen;
        public GameObject downArrow;
        public GameObject nextEquipInfo;
        public GameObject downInfo;
        public GameObject bottomBG2;
        public GameObject bottomBG1;
        /// <summary>
        /// Hidden together with the other upgrade widgets when the item has no next tier.
        /// </summary>
        public GameObject strengthenRes;    //不同标题栏切换
        public UILabel unopened;
        public UILabel notice;
        /// <summary>
        /// 重铸特效
        /// </summary>
        public GameObject refineEffect;

        /// <summary>
        /// 装备信息
        /// </summary>
        /// <param name="_hero">选择英雄信息</param>
        /// <param name="_index">当前栏位</param>
        /// <param name="info">装备信息</param>
        public void OpenUI(HeroInfo _hero, uint _index, EquipInfo info)
        {
            // EquipInfo is assigned last because its setter fills the view right away.
            this.Hero = _hero;
            this.Index = _index;
            this.EquipInfo = info;
        }

        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            // Starts hidden so it appears only when SetEquipInfoChange toggles it.
            refineEffect.gameObject.SetActive(false);
            // Every handler added here has a matching removal in UnRegisterHeroEquipChange, called
            // from OnDestroy.
            RegisterHeroEquipChange();
            currPropertyList = new List<UILabel>(currProperty.GetComponentsInChildren<UILabel>());
            nextPropertyList = new List<UILabel>(nextProperty.GetComponentsInChildren<UILabel>());
            notice.text = Language.GetLanguageById(10250030);

            // All property rows start hidden; SetInfo shows only the rows it fills.
            for (int i = 0, count = currPropertyList.Count; i < count; i++)
            {
                currPropertyList[i].gameObject.SetActive(false);
                nextPropertyList[i].gameObject.SetActive(false);
            }

            strengthenBtn.text = Language.GetLanguageById(10250012);
        }

        /// <summary>
        /// OnDestory
        /// </summary>
        private void OnDestroy()
        {
            UnRegisterHeroEquipChange();
        }

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// 设置装备信息
        /// </summary>
        private void SetInfo()
        {

            MDebug.Log(_equipInfo.data.id);

            // Reset here and shown again only when the item has no next tier.
            unopened.gameObject.SetActive(false);

            // Item name followed by a quality suffix built from text id 10100567 and the item's
            // quality.
            currEquipName.text = Language.GetLanguageById(EquipInfo.data.equipNameWordsId) + Language.GetLanguageById(10100567, EquipInfo.data.quality);

            //隐藏装备资源
            for (int i = 0, count = resList.Count; i < count; i++)
            {
                // Every material slot is hidden first; SetNeedRes re-enables as many as the
                // current item needs.
                resList[i].gameObject.SetActive(false);
            }

            {
                // 当前装备属性
                List<string> list, value;
                // Flat and percent additions are tidied, their zero entries dropped, and
                // GetPropertyValue merges them into the parallel lists list (names) and value.
                var propDict = UIUtil.TidyPropertyAddtionList(EquipInfo.data._propertyAddArr).GetPropertiesNotZero();
                var precdDict = UIUtil.TidyPropertyAddtionList(EquipInfo.data._propertyPrecentArr).GetPropertiesNotZero();
                UIUtil.GetPropertyValue(propDict, precdDict, null, null, out list, out value, false);

                // When nothing survives the merge, the rows come from _addDic and then _precentDic
                // instead, using UIUtil's name for each property type. For example, two flat
                // entries and one percent entry give three rows in that order.
                if (list.Count == 0)
                {
                    // 未强化时，list长度为0
                    var equipInfoTypeList = new List<EPropertyType>();
                    var equipInfoAddValueList = new List<float>();
                    foreach (var kvp in EquipInfo.data._addDic)
                    {
                        equipInfoTypeList.Add(kvp.Key);
                        equipInfoAddValueList.Add(kvp.Value);
                    }
                    foreach (var kvp in EquipInfo.data._precentDic)
                    {
                        equipInfoTypeList.Add(kvp.Key);
                        equipInfoAddValueList.Add(kvp.Value);
                    }
                    for (int i = 0, count = equipInfoTypeList.Count; i < count; i++)
                    {
                        // Entries beyond the number of labels are skipped.
                        if (i < currPropertyList.Count)
                        {
                            currPropertyList[i].gameObject.SetActive(true);
                            currPropertyList[i].text = Language.GetLanguageById(10410035, UIUtil.GetPropertyNameByType(equipInfoTypeList[i]), equipInfoAddValueList[i]);
                        }
                    }
                }
                else
                {
                    for (int i = 0, count = list.Count; i < count; i++)
                    {
                        if (i < currPropertyList.Count)
                        {
                            currPropertyList[i].gameObject.SetActive(true);
                            currPropertyList[i].text = Language.GetLanguageById(10410035, list[i], value[i]);
                        }
                    }
                }
            }

            // An upEquipID of 0 takes this branch: all upgrade widgets are hidden and the unopened
            // text is shown. The method returns before SetNeedRes, so the material slots hidden
            // above stay hidden.
            if (EquipInfo.data.upEquipID == 0)
            {
                btnStrengthen.SetActive(false);
                downArrow.SetActive(false);
                nextEquipInfo.SetActive(false);
                downInfo.SetActive(false);
                bottomBG1.SetActive(false);
                bottomBG2.SetActive(false);
                strengthenRes.SetActive(false);

                nextProperty.gameObject.SetActive(false);
                unopened.gameObject.SetActive(true);
                unopened.text = Language.GetLanguageById(10250019);
                return;
            }

            EquipData equipData = EquipData.GetEquipData(EquipInfo.data.upEquipID);
            // The next tier's name uses quality + 1; an item of quality 3 shows the suffix for
            // quality 4.
            nextEquipName.text = Language.GetLanguageById(equipData.equipNameWordsId) + Language.GetLanguageById(10100567, EquipInfo.data.quality + 1);

            SetNeedRes();
            {
                // 下一级装备属性
                List<string> list, value;
                // Next-tier stats come from the upgraded item's data, with no dictionary fallback,
                // so an empty merged list leaves every next row hidden.
                var propDict = UIUtil.TidyPropertyAddtionList(equipData._propertyAddArr).GetPropertiesNotZero();
                var percdDict = UIUtil.TidyPropertyAddtionList(equipData._propertyPrecentArr).GetPropertiesNotZero();
                UIUtil.GetPropertyValue(propDict, percdDict, null, null, out list, out value, false);
                for (int i = 0, count = list.Count; i < count; i++)
                {
                    if (i < nextPropertyList.Count)
                    {
                        nextPropertyList[i].gameObject.SetActive(true);
                        nextPropertyList[i].text = Language.GetLanguageById(10410035, list[i], value[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 设置需求材料
        /// </summary>
        private void SetNeedRes()
        {
            // The guard is repeated here because the item and gold callbacks call this method
            // directly, without going through SetInfo.
            if (EquipInfo.data.upEquipID == 0)
            {
                return;
            }
            // The length includes the currency at index 0. With a length of 3, slots 0 and 1 show
            // entries 1 and 2 and sit at x = -105 and 105.
            int needResCount = EquipInfo.data._equipUpResData.Length;
            SetPositionByResCount((uint)needResCount);

            for (int i = 1; i < needResCount; i++)
            {
                resList[i - 1].gameObject.SetActive(true);
                resList[i - 1].SetInfo(EquipInfo.data._equipUpResData[i]);
            }

            GameResData resData = EquipInfo.data._equipUpResData[0];

            heroLevel.text = Language.GetLanguageById(10250010, EquipInfo.data.needHeroLv);
            currencyIcon.atlas = GameResUtil.GetGameResAtlas(resData);
            currencyIcon.spriteName = GameResUtil.GetGameResIcon(resData);
            // The colour goes back to white on every refill; a shortage is shown through the text
            // of id 10410070 instead.
            currencyCount.color = new Color32(255, 255, 255, 255);
            uint needCount = resData.count;
            currencyCount.text = Language.GetLanguageById(10100569, needCount);

            // The currency's subId is cast to EBaseResType to read the owned amount. Needing 500
            // while holding 300 switches the text to the shortage form.
            uint haveCount = GameProxy.instance.GetBaseRes((EBaseResType)(int)EquipInfo.data._equipUpResData[0].subId);
            if (needCount > haveCount)
            {
                currencyCount.text = Language.GetLanguageById(10410070, needCount);
            }
        }

        /// <summary>
        /// 根据资源个数设置资源显示位置
        /// </summary>
        /// <param name="count"></param>
        private void SetPositionByResCount(uint count)
        {
            // The count includes the currency, so count − 1 slots are visible. A count of 2
            // centres the single slot. A count of 4 puts slot 0 in the middle and slots 1 and 2 at
            // ±140. Other counts leave the positions as they were.
            if (count == 2)
            {
                resList[0].transform.localPosition = Vector3.zero;
            }
            else if (count == 3)
            {
                resList[0].transform.localPosition = new Vector3(-105, 0, 0);
                resList[1].transform.localPosition = new Vector3(105, 0, 0);
            }
            else if (count == 4)
            {
                resList[0].transform.localPosition = Vector3.zero;
                resList[1].transform.localPosition = new Vector3(-140, 0, 0);
                resList[2].transform.localPosition = new Vector3(140, 0, 0);
            }
            else if (count == 5)
            {
                resList[0].transform.localPosition = new Vector3(-157f, 0, 0);
                resList[1].transform.localPosition = new Vector3(-52, 0, 0);
                resList[2].transform.localPosition = new Vector3(52, 0, 0);
                resList[3].transform.localPosition = new Vector3(157f, 0, 0);
            }
        }

        /// <summary>
        /// 点击需求材料
        /// </summary>
        /// <param name="resData"></param>
        public void ClickNeedResHandler(GameResData resData)
        {
            Item.Model.ItemData itemData = null;
            EquipNew.Model.EquipNewData equipData = null;
            // Only ITEM and EQUIP resources are looked up in their config tables; any other type
            // leaves both lookups null.
            switch (resData.eGameResType)
            {
                case EGameResType.ITEM:
                    itemData = Item.Model.ItemData.GetItemData(resData.subId);
                    break;
                case EGameResType.EQUIP:
                    equipData = EquipNew.Model.EquipNewData.GetEquipNewData(resData.subId);
                    break;
                default:
                    break;
            }

            // No tip is shown when the type is not handled or the config row is missing.
            if (itemData == null && equipData == null)
            {
                return;
            }

            ResSystemTips.ResSystemTips.ShowResTips(resData, ResTipsType.Lack);
        }

        /// <summary>
        /// 点击强化按钮
        /// </summary>
        public void ClickStrengthenHandler()
        {
            MDebug.Log("点击强化装备");
            // Index 0 of the requirement array is the currency, the same entry that SetNeedRes
            // shows.
            GameResData resData = EquipInfo.data._equipUpResData[0];
            // The checks run in order: currency, then every visible material slot, then hero
            // level. Only a level failure raises its own message inside this method.
            if (!UIUtil.CheckNeedBaseRes(resData, (EBaseResType)(int)resData.subId))
            {
                return;
            }
            if (!CheckNeedItem()) { return; }
            if (!CheckNeedLevel())
            {
                Alert.FlyWordErr(Language.GetLanguageById(10100509));
                return;
            }

            // The request carries the hero's id and the stored slot, not the item id.
            EquipController.instance.DoUpgradeEquip(_hero.data.id, _index, EquipMessageType.Strengthen);

            // Sent right after the request, whatever the server later replies.
            Facade.Instance.SendNotification("NEW_HAND_EQUIP_STRENGTHEN_CLICK");
        }

        /// <summary>
        /// 检查是否有足够的材料
        /// </summary>
        /// <returns></returns>
        private bool CheckNeedItem()
        {
            // Hidden slots are skipped, so only the slots SetNeedRes filled count; the first slot
            // that falls short ends the check.
            for (int i = resList.Count, j = 0; j < i; j++)
            {
                if (!resList[j].gameObject.activeSelf)
                {
                    continue;
                }
                if (!resList[j].CheckNeedRes())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 检查英雄等级是否足够
        /// </summary>
        /// <returns></returns>
        private bool CheckNeedLevel()
        {
            uint needLevel = EquipInfo.data.needHeroLv;
            uint heroLevel = _hero.level;
            // Equal levels pass: needing 20 with a level-20 hero returns true.
            if (needLevel > heroLevel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查是否有足够的资源
        /// </summary>
        /// <param name="res">资源数据</param>
        /// <returns></returns>
        private bool CheckNeedRes(GameResData res)
        {
            var itemInfo = Item.Model.ItemProxy.instance.GetItemInfo(res.subId);
            // A missing item counts as zero owned.
            uint count = (uint)(itemInfo != null ? itemInfo.m_uiCount : 0);
            MDebug.Log(count + " " + res.count);
            if (count < res.count)
            {
                return false;
            }
            return true;
        }

        public void CloseHandler()
        {
            if (core != null)
            {
                // The string names RealClose, the same method the branch without animation calls
                // directly.
                UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
            }
            else RealClose();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void RealClose()
        {
            // Closed through the UI manager by the same prefab path that identifies the view.
            UI.UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// 注册英雄装备改变
        /// </summary>
        private void RegisterHeroEquipChange()
        {
            // A delegate holds a reference to this view, so any subscription added here also needs
            // its removal below, or the singleton proxies would keep calling a destroyed view.
            EquipProxy.instance.setStrengthen += SetEquipInfoChange;
            Item.Model.ItemProxy.instance.Event_CombineChipHandler += SetCombineInfo;
            Item.Model.ItemProxy.instance.Event_AddItemHandler += Proc_AddItem;
            Item.Model.ItemProxy.instance.Event_RemoveItemHandler += Proc_RemoveItem;
            GameProxy.instance.setBaseResHandler += SetBaseResHandler;
        }

        /// <summary>
        /// 注销英雄装备改变
        /// </summary>
        private void UnRegisterHeroEquipChange()
        {
            EquipProxy.instance.setStrengthen -= SetEquipInfoChange;
            Item.Model.ItemProxy.instance.Event_CombineChipHandler -= SetCombineInfo;
            Item.Model.ItemProxy.instance.Event_AddItemHandler -= Proc_AddItem;
            Item.Model.ItemProxy.instance.Event_RemoveItemHandler -= Proc_RemoveItem;
            GameProxy.instance.setBaseResHandler -= SetBaseResHandler;
        }

        /// <summary>
        /// 设置装备改变 
        /// </summary>
        /// <param name="heroID">英雄ID</param>
        /// <param name="equip">装备数据</param>
        private void SetEquipInfoChange(ulong heroID, EquipInfo equip)
        {
            // heroID is not used, and a null equip is ignored.
            if (equip != null)
            {
                EquipInfo = equip;
                // Switching the effect off and on again restarts it for each new item.
                refineEffect.gameObject.SetActive(false);
                refineEffect.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 碎片合成
        /// </summary>
        private void SetCombineInfo()
        {
            // Refills only the material slots; the currency, level text and stats are left as they
            // were.
            int needResCount = EquipInfo.data._equipUpResData.Length;
            SetPositionByResCount((uint)needResCount);
            for (int i = 1; i < needResCount; i++)
            {
                resList[i - 1].gameObject.SetActive(true);
                resList[i - 1].SetInfo(EquipInfo.data._equipUpResData[i]);
            }
        }

        /// <summary>
        /// 添加道具返回
        /// </summary>
        /// <param name="listItemInfo">道具数组</param>
        void Proc_AddItem(List<Protocol.ItemInfo> listItemInfo)
        {
            // Item changes can alter owned counts, so the requirement display is rebuilt.
            SetNeedRes();
        }

        /// <summary>
        /// 删除道具返回
        /// </summary>
        /// <param name="listItemInfo">道具数组</param>
        void Proc_RemoveItem(List<Protocol.ItemInfo> listItemInfo)
        {
            SetNeedRes();
        }

        private void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            switch (eBaseResType)
            {
                // Only Gold changes refresh the requirement display; any other base resource is
                // ignored.
                case EBaseResType.Gold:
                    SetNeedRes();
                    break;
            }
        }
    }

}
