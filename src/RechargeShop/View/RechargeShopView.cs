/*
 * Drives the recharge shop screen: a three-tab list of goods for sale, a VIP level and progress
 * header, a first-recharge panel and, for some SDK builds, extra payment buttons. Start loads the
 * background textures, subscribes to events on RechargeShopProxy, ActivityProxy, GameProxy,
 * SdkBase and the scroll view, and sets up the tabs; OnDestroy removes every one of those
 * subscriptions. Choosing a tab runs ClickTabToggleHandler, which checks that the tab's function
 * is open and then rebuilds the list through Clear and Init, cloning the hidden template once for
 * each good it shows into goodList. Proxy events later update that list in place (prices, removed
 * gifts) or rebuild it, and a named notification closes the tutorial arrow that SetTargetGoods
 * opens.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Activity.Model;
using Zenlavio.ChargeShop.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Mgr;
using Zenlavio.NewHand.Controller;
using Zenlavio.NewHand.Model;
using Zenlavio.Platform.Sdk;
using Zenlavio.Protocol;
using Zenlavio.RechargeShop.Model;
using Zenlavio.Shop.View;
using Zenlavio.Tips.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.Vip.Model;
using Observers;
using Observers.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.RechargeShop.View 
{
    /// <summary>
    /// 充值商店界面
    /// </summary>
    public class RechargeShopView : MonoBehaviour 
    {
        /// <summary>
        /// Texture names for the three background slots; Start uses TEXTURE_BG_2 through a hero
        /// body material, while bg1 and bg3 load paths written out with the same names.
        /// </summary>
        public const string TEXTURE_BG_1 = "huodong_bg_baowu";
        public const string TEXTURE_BG_2 = "body_wangyuanji";
        public const string TEXTURE_BG_3 = "shengxing_pingtai2";
        /// <summary>
        /// 资源路径
        /// </summary>
        public static string PrefabPath = "ui/recharge_shop/recharge_shop_view";

        /// <summary>
        /// UI根节点
        /// </summary>
        public GameObject core;
        /// <summary>
        /// TabToggle列表
        /// </summary>
        public List<UIToggle> m_toggleList;
        /// <summary>
        /// UIGrid组件
        /// </summary>
        public UIGrid m_grid;        
        /// <summary>
        ///放置拉动刷新列表组件
        /// </summary>
        UIScrollView sv;
        /// <summary>
        /// 女儿过处理
        /// </summary>
        public UITexture girlTexture;
        /// <summary>
        /// 冲一块钱
        /// </summary>
        public GameObject fristRechargeGO;
        /// <summary>
        /// Four tip lines in the first-recharge panel, filled by UpdateFirstRechargeStatus only
        /// while the player has no VIP experience.
        /// </summary>
        public UILabel firstRechargeTipsLabel1;
        public UILabel firstRechargeTipsLabel2;
        public UILabel firstRechargeTipsLabel3;
        public UILabel firstRechargeTipsLabel4;

        /// <summary>
        /// 商品栏(直购，道具，礼包）的提示图标
        /// 0直购 1.道具 2.礼包 
        /// </summary>
        public List<UISprite> m_tabTipsIcon;
        /// <summary>
        /// 首充活动按钮
        /// </summary>
        public UIButton m_btnFirstRecharge;
        /// <summary>
        /// 首充活动文本
        /// </summary>
        public UILabel m_lbFirstRecharge;
        /// <summary>
        /// Main goods area; OnShowPrivilegeAction hides it while the VIP view is shown.
        /// </summary>
        public GameObject contentRoot;

        public GameObject tabRoot;
        /// <summary>
        /// 充值模板
        /// </summary>
        public GoodTemplateView template;
        /// <summary>
        /// 充值模板列表
        /// </summary>
        public List<GoodTemplateView> goodList;

        /// <summary>
        /// vip根节点
        /// </summary>
        public GameObject vipTop;
        /// <summary>
        /// vip拉动组件
        /// </summary>
        public UIDragScrollView m_vipDragScroll;
        /// <summary>
        /// 宝物拉动组件
        /// </summary>
        public UIDragScrollView m_goodDragScroll;

        /// <summary>
        /// Units digit of the current VIP level; SetVIPLevelSprite writes it, and the matching
        /// decade sprite is hidden below level 10.
        /// </summary>
        public UISprite currVipLevelUnit;

        public UISprite currVipLevelDecade;

        public UISprite nextVipLevelUnit;

        public UISprite nextVipLevelDecade;

        /// <summary>
        /// Text giving the experience still needed for the next VIP level; hidden at the maximum
        /// level.
        /// </summary>
        public UILabel rechargeVipDes1;

        public UILabel rechargeProgress;

        public UILabel rechargeVipBtn;

        /// <summary>
        /// Progress bar for VIP experience, from 0 to 1 and clamped at 1 by UpdateVIPInfo.
        /// </summary>
        public UISlider recahrgeSlider;

        /// <summary>
        /// Root and count label for the diamond balance reported by SdkBase; shown only for two
        /// sdkSign values and a non-empty balance string.
        /// </summary>
        public GameObject zuanShiJuan;

        public UILabel zuanShiJuanCount;

        /// <summary>
        /// Root of the card and small-payment buttons; shown only when shopIsMycard is "1", and
        /// then only while tab 0 is selected.
        /// </summary>
        public GameObject traditionalGo;

        public UILabel cardLable;

        public UILabel mcroLable;

        /// <summary>
        /// Result of SdkBase.UnityCallTraditional, read once in Start; the value "1" switches on
        /// the traditional layout here, in Init and in UpdateRechargeTimes.
        /// </summary>
        string shopIsMycard;

        public GameObject firstRechargeGo;

        public UILabel firstRechargeLabel;

        /// <summary>
        /// First-recharge badge of the traditional layout, shown while the FirstChargeTimes refresh
        /// count is zero or less.
        /// </summary>
        public GameObject myCardFirstRecharge;

        public UITexture bg1;

        public UITexture bg2;

        public UITexture bg3;

        /// <summary>
        /// Grid that holds up to four first-pay reward icons, rebuilt by UpdateFirstRechargeStatus.
        /// </summary>
        public UIGrid gridFirstPay;
     
        /// <summary>
        /// 是否已经第一次选择了Tab
        /// </summary>
        bool _hasChosenDefaultTab = false;

        /// <summary>
        /// 当前Tab选中的下标
        /// </summary>
        int _currentTabSelectedIndex = -1;
        /// <summary>
        /// 默认选中的Tab
        /// </summary>
        int _defaultTabSelectedIndex = 0;
        /// <summary>
        /// 默认选中的Tab
        /// </summary>
        public int DefaultTabSelectedIndex 
        {
            // Read by InitToggles inside Start, so it must be set before Start runs and must be 0,
            // 1 or 2; later changes do not move the selection.
            get 
            {
                return _defaultTabSelectedIndex;
            }
            set 
            {
                _defaultTabSelectedIndex = value;
            }
        }

        void Start() 
        {
            // Backgrounds are loaded at runtime; bg2 takes a material, not a texture.
            bg1.mainTexture = ResMgr.instance.Load<Texture>("texture/huodong_bg_baowu");
			bg2.material= HeroUtil.LoadHeroBodyMat (TEXTURE_BG_2);
            bg3.mainTexture = ResMgr.instance.Load<Texture>("texture/shengxing_pingtai2");
            traditionalGo.gameObject.SetActive(false);
            zuanShiJuan.gameObject.SetActive(false);
            // Subscriptions made here are matched one for one in OnDestroy; keep both lists in
            // step when adding an event.
            SdkBase.instance.yingYongBaoIconAction += UpdateZuanShiJuanCount;
            RechargeShopProxy.instance.DailyRefreshHandler += DailyRefresh;
            // The scroll view is found from the grid's parents; every later ResetPosition and drag
            // hook depends on this lookup.
            sv = m_grid.GetComponentInParent<UIScrollView>();
            sv.onDragStarted += HideTutorialFinger;
            // The template stays hidden as a prefab source; CreateTemplate activates each clone.
            template.gameObject.SetActive(false);
            // Toggles are labelled and grouped before any list exists, so the goods list is first
            // filled only when the default toggle reports its value to ClickTabToggleHandler.
            InitToggles();
            //==充值信息回馈
            RechargeShopProxy.instance.updateRechargeShopHandler += UpdateRechargeShopHandler;
            //新增刷新
            RechargeShopProxy.instance.addRechargeShopHandler += UpdateRechargeShopHandler;
            //==更新货物信息
            RechargeShopProxy.instance.updateRechargeShopGoodsInfoHandler += UpdateRechargeShopGoodsInfoHandler;
            RechargeShopProxy.instance.refreshRechargeGoodsHandler += RefreshRechargeGoods;
            ActivityProxy.instance.showActivityReminderHandle += RefreshFirstPayHideHandler;
            GameProxy.instance.setBaseResHandler += VIPRechargeHandler;
            GameProxy.instance.CrusadeResetTimesAction += UpdateRechargeTimes;
            // First-recharge header, first-pay button and tab tips are drawn once here and then
            // kept current by the events subscribed above.
            UpdateFirstRechargeStatus();
            RefreshFirstPayHideHandler();
            UpdateTabTipsIcon();

            // When VIP is not shown, the VIP header and the third tab (index 2) are hidden
            // together.
            if (!GameProxy.instance.ShowVip())
            {
                vipTop.gameObject.SetActive(false);
                m_toggleList[2].gameObject.SetActive(false);
            }
            UpdateVIPInfo();


            // Same check as UpdateZuanShiJuanCount, run once at start so the balance shows before
            // any SDK callback arrives.
            if (GameProxy.instance.baseConfigVO.sdkSign == 932 || GameProxy.instance.baseConfigVO.sdkSign==1009)
            {
                if (!string.IsNullOrEmpty(SdkBase.instance.Ying_Yong_Bao_Diamond))
                {
                    zuanShiJuan.gameObject.SetActive(true);
                    zuanShiJuanCount.text =SdkBase.instance.Ying_Yong_Bao_Diamond;
                }
                else
                {
                    zuanShiJuan.gameObject.SetActive(false);
                }
                
            }

            
            // Traditional layout: relabels the card, small-payment and first-recharge texts and
            // swaps the normal first-recharge root for the badge.
            shopIsMycard = SdkBase.instance.UnityCallTraditional();
            //判断是否是台服包如果 月卡文本修改
            if (!string.IsNullOrEmpty(shopIsMycard) && shopIsMycard == "1")
            {
                traditionalGo.gameObject.SetActive(true);
                cardLable.text = Language.GetLanguageById(10610050);
                mcroLable.text = Language.GetLanguageById(10610051);
                firstRechargeLabel.text = Language.GetLanguageById(10610052);
                firstRechargeGo.gameObject.SetActive(false);
                // A FirstChargeTimes count above zero hides the badge; zero or less shows it.
                if (GameProxy.instance.GetRefreshCount(ERefershType.FirstChargeTimes) > 0)
                {
                    myCardFirstRecharge.gameObject.SetActive(false);
                }
                else
                {
                    myCardFirstRecharge.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// SDK callback for the diamond balance; the passed count is ignored and the balance is
        /// re-read from SdkBase, so any sdkSign outside the two values keeps the icon hidden.
        /// </summary>
        private void UpdateZuanShiJuanCount(string count)
        {
            if (GameProxy.instance.baseConfigVO.sdkSign == 932 || GameProxy.instance.baseConfigVO.sdkSign == 1009)
            {
                if (!string.IsNullOrEmpty(SdkBase.instance.Ying_Yong_Bao_Diamond))
                {
                    zuanShiJuan.gameObject.SetActive(true);
                    zuanShiJuanCount.text = SdkBase.instance.Ying_Yong_Bao_Diamond;
                }
                else
                {
                    zuanShiJuan.gameObject.SetActive(false);
                }
            }
            else
            {
                zuanShiJuan.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Runs on GameProxy.CrusadeResetTimesAction and repeats the badge check from Start, so the
        /// badge follows the FirstChargeTimes refresh count after a reset.
        /// </summary>
        private void UpdateRechargeTimes()
        {
            //判断是否是台服包如果 月卡文本修改
            if (!string.IsNullOrEmpty(shopIsMycard) && shopIsMycard == "1")
            {
               
                if (GameProxy.instance.GetRefreshCount(ERefershType.FirstChargeTimes) > 0)
                {
                    myCardFirstRecharge.gameObject.SetActive(false);
                }
                else
                {
                    myCardFirstRecharge.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Fills the VIP header from PlayerInfo: the current level sprite always, then either the
        /// maximum-level state or the next level with experience progress.
        /// </summary>
        private void UpdateVIPInfo() 
        {
            rechargeVipBtn.text = Language.GetLanguageById(10610028);
            m_lbFirstRecharge.text = Language.GetLanguageById(10610029);
            uint curVipLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            uint nextVipLevel = curVipLevel;
            SetVIPLevelSprite(curVipLevel, currVipLevelDecade, currVipLevelUnit);

            // At the maximum level there is no next level, so the bar is forced full and the
            // next-level sprites and hint are hidden.
            if (curVipLevel == VipData.GetVipMaxLV()) 
            {
                rechargeProgress.text = Language.GetLanguageById(10610016);
                recahrgeSlider.value = 1;
                rechargeVipDes1.gameObject.SetActive(false);
                nextVipLevelDecade.transform.parent.gameObject.SetActive(false);
            }
            else 
            {
                nextVipLevel+=1;
                SetVIPLevelSprite(nextVipLevel, nextVipLevelDecade, nextVipLevelUnit);

                VipData nextVip = VipData.GetVipData(nextVipLevel);
                uint curVipExp = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipExp);
                // Experience left to reach the next level, shown in the hint text with the next
                // level number.
                uint needShengYuVipExp = nextVip.buyVal - curVipExp;
                rechargeProgress.text = curVipExp + "/" + nextVip.buyVal;
                // Example: 300 experience toward a next level with buyVal 1000 gives the text
                // "300/1000" and a bar value of 0.3; values above 1 are clamped.
                float tempValue = (float)(curVipExp * 1.0f / nextVip.buyVal);
                if (tempValue > 1) 
                {
                    tempValue = 1;
                }
                recahrgeSlider.value = tempValue;
                rechargeVipDes1.text = Language.GetLanguageById(10610002, needShengYuVipExp, nextVipLevel);
            }
        }

        /// <summary>
        /// Splits a level into two digit sprites. Example: level 7 hides the decade sprite and
        /// shows icon 7; level 12 shows icon 1 for the decade and 12 % 10 = 2 for the units.
        /// </summary>
        private void SetVIPLevelSprite(uint level, UISprite decadeSprite, UISprite unitSprite) 
        {
            // 小于10的需要隐藏十位数
            if (level < 10) 
            {
                decadeSprite.gameObject.SetActive(false);
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level);    
            }
            else if (level >= 10) 
            {
                decadeSprite.gameObject.SetActive(true);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(1);      // 10的时候十位固定为贴 1
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level % 10);
            }
        }

        void OnDestroy() 
        {
            // Each unsubscription mirrors one subscription from Start.
            sv.onDragStarted -= HideTutorialFinger;
            RechargeShopProxy.instance.DailyRefreshHandler -= DailyRefresh;
            RechargeShopProxy.instance.updateRechargeShopHandler -= UpdateRechargeShopHandler;
            RechargeShopProxy.instance.addRechargeShopHandler -= UpdateRechargeShopHandler;
            RechargeShopProxy.instance.updateRechargeShopGoodsInfoHandler -= UpdateRechargeShopGoodsInfoHandler;
            GameProxy.instance.setBaseResHandler -= VIPRechargeHandler;
            RechargeShopProxy.instance.refreshRechargeGoodsHandler -= RefreshRechargeGoods;
            ActivityProxy.instance.showActivityReminderHandle -= RefreshFirstPayHideHandler;
            SdkBase.instance.yingYongBaoIconAction -= UpdateZuanShiJuanCount;
            GameProxy.instance.CrusadeResetTimesAction -= UpdateRechargeTimes;
            //Tab Toggle自带加了事件回调
            CloseNewHandView(null);
        }

        /// <summary>
        /// Runs when the goods list starts to be dragged; the tutorial view is closed only when no
        /// function-open guide is in progress (empty name).
        /// </summary>
        private void HideTutorialFinger() 
        {
            if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty) 
            {
                NewHandController.instance.CloseNewHandView();
            }
        }

        /// <summary>
        /// 初始化Tabs Toggles
        /// </summary>
        private void InitToggles() 
        {
            // Tabs are set up only when exactly three toggles are wired; each gets its label, the
            // shared group from UIMgr and an unchecked state before the default one is checked.
            if (m_toggleList.Count == 3) 
            {
                UIToggle toggle;
                int targetGroup = UIMgr.ToggleGroupIndex;

                toggle = m_toggleList[0];
                toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10610007);
                toggle.group = targetGroup;
                toggle.mValue = false;

                toggle = m_toggleList[1];
                toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10610008);
                toggle.group = targetGroup;
                toggle.mValue = false;

                toggle = m_toggleList[2];
                toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10610009);
                toggle.group = targetGroup;
                toggle.mValue = false;

                // Sets the toggle's stored value directly; the default index must be within 0 to
                // 2.
                m_toggleList[DefaultTabSelectedIndex].mValue = true;
            }
        }
        
        /// <summary>
        /// 初始化界面信息
        /// </summary>
        private void Init() 
        {
            // In the traditional layout tab 0 shows the payment buttons in place of a goods list
            // and returns before anything is built.
            if (!string.IsNullOrEmpty(shopIsMycard) && shopIsMycard == "1")
            {
                //tab0为充值钻石的时候添加月卡界面
                if ((_currentTabSelectedIndex+1) ==1)
                {
                    traditionalGo.gameObject.SetActive(true);
                    return;
                }
                else
                {
                    traditionalGo.gameObject.SetActive(false);
                }
            }

            // Builds the list for the current tab. The tab index plus one is cast to
            // RechargeShopType, so tab 0 asks for type value 1, tab 1 for 2 and tab 2 for 3.
            if (goodList == null)
            {
                goodList = new List<GoodTemplateView>();
            }
            List<RechargeShopGoodsInfo> goodsInfoList = RechargeShopProxy.instance.GetGoodsInfos((RechargeShopType)(_currentTabSelectedIndex + 1));
            //充值因为id需要倒序
            if (_currentTabSelectedIndex + 1 == 1)
            {
                // Only tab 0's list is reversed, in place, before the loop.
                goodsInfoList.Reverse();
            }
            //遍历思路:
            //如果商品不显示,跳过; 如果是新增卡包,且卡包已购买,跳过;
            GoodTemplateView item = null;
            RechargeShopGoodsInfo info = null;
            // Set inside the card loop when the good matches a card whose pack was bought; reset
            // before skipping so the next good starts clear.
            Boolean isTrue = false;
            for (int i = 0, n = goodsInfoList.Count; i < n; i++) 
            {
                info = goodsInfoList[i];
                // 已满礼包不显示逻辑
                if ((info.shopType == RechargeShopType.Gift) && (RechargeShopProxy.instance.GetRechargeShopGoodsInfo(info.shopId).already > 0)) 
                {
                    continue;
                }
                // 查看该物品是否是卡包物品
                if(info.goods!=null)
                {
                    GameData gameData = GameData.GetGameData();
                    // Matches the good's first item against each card's subId; card status is
                    // looked up by the 1-based card position j + 1.
                    for(int j=0;j<gameData.cardDatas.Length;j++)
                    {
                        if(info.goods[0].subId==gameData.cardDatas[j].subId){
                            CardStatusInfo cardInfo = ActivityProxy.instance.GetCardStatus((uint)j+1);
                            // 这个商品是 卡包 && 购买了对应的卡包商品 那就不显示
                            if(cardInfo!=null){
                                if (cardInfo.HasBoughtCard)
                                {
                                    isTrue = true;
                                }
                            }
                            
                        }
                    }
                }
                if (isTrue) 
                {
                    isTrue = false;
                    continue;
                }

                // Each shown good gets its own clone under the grid and is tracked in goodList for
                // later price updates, removal and targeting.
                GameObject go = CreateTemplate(template.gameObject, m_grid.transform);
                item = go.GetComponent<GoodTemplateView>();
                item.SetInfo(info);
                goodList.Add(item);
            }
            // Scroll and grid are reset once after all rows are added.
            sv.ResetPosition();
            m_grid.Reposition();
        }

        /// <summary>
        /// Finds the first row with the given shopId; tempView is set back to null after each miss,
        /// so it is still null if nothing matched.
        /// </summary>
        private void RemoveGoodTempView(uint shopId)
        {
            GoodTemplateView tempView = null;
            for (int i = 0, n = goodList.Count; i < n; i++)
            {
                tempView = goodList[i];
                if (tempView.GoodsInfo.shopId == shopId)
                {
                    break;
                }
                tempView = null;
            }

            if (tempView != null)
            {
                goodList.Remove(tempView);
                // DestroyImmediate removes the row at once, so the Reposition call below lays out
                // only the remaining rows instead of waiting for a deferred destroy.
                DestroyImmediate(tempView.gameObject);
                sv.ResetPosition();
                m_grid.Reposition();
            }
        }

        //-------------------------------工具类-----------------------------------
        /// <summary>
        /// 生成模版
        /// </summary>
        /// <param name="template"></param>
        private GameObject CreateTemplate(GameObject template, Transform parent) 
        {
            // Clones the template, activates it (the source is hidden in Start), parents it
            // without keeping world position and resets local scale, position and rotation so the
            // grid can place it.
            GameObject go = Instantiate(template) as GameObject;
            go.SetActive(true);
            go.transform.SetParent(parent, false);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            return go;
        }

        /// <summary>
        /// GameProxy base-resource callback; only VipExp changes matter, and they refresh the
        /// first-recharge header and tab tips but not the VIP progress bar.
        /// </summary>
        private void VIPRechargeHandler(EBaseResType eBaseResType, uint oldValue, uint newValue) 
        {
            if (eBaseResType != EBaseResType.VipExp) 
            {
                return;
            }
           
            UpdateFirstRechargeStatus();
            UpdateTabTipsIcon();
        }

        #region 顶部相关
        /// <summary>
        /// 刷新页签右上角提示信息
        /// </summary>
        private void UpdateTabTipsIcon() 
        {
            // All tip icons are hidden, then only the gift tab's icon (index 2) is shown when a
            // VIP gift can be bought; at least three icons must be wired.
            for (int i = 0, n = m_tabTipsIcon.Count; i < n; i++) 
            {
                m_tabTipsIcon[i].gameObject.SetActive(false);
            }
            //礼包里面VIP的可以购买
            m_tabTipsIcon[2].gameObject.SetActive(RechargeShopProxy.instance.CanBuyVipGift());
        }
        /// <summary>
        /// 刷新钻石购卖界面头部
        /// </summary>
        private void UpdateFirstRechargeStatus() 
        {
            // Any VIP experience above zero shows the girl texture; zero shows the first-recharge
            // panel with its tips and reward icons.
            if (GameProxy.instance.GetBaseRes(EBaseResType.VipExp) > 0) 
            {
                girlTexture.gameObject.SetActive(true);
                fristRechargeGO.SetActive(false);
            }
            else 
            {
                fristRechargeGO.SetActive(true);
                girlTexture.gameObject.SetActive(false);
                firstRechargeTipsLabel1.text = Language.GetLanguageById(10610020);
                firstRechargeTipsLabel2.text = Language.GetLanguageById(10610021);
                firstRechargeTipsLabel3.text = Language.GetLanguageById(10610022);
                firstRechargeTipsLabel4.text = Language.GetLanguageById(10610023);

                List<ClientSource> firstPayList=ActivityProxy.instance.GetFirstPayReward();
                // With no reward list the grid is left as it was, old icons included.
                if(firstPayList==null) return;
                TransformUtil.ClearChildren(gridFirstPay.transform, true);

                // At most four rewards are shown, each as an 80-scale icon with count, name, drop
                // info and an active collider.
                for (int i = 0, n = firstPayList.Count; i < n&&i<4; i++)
                {
                    GameResData gameResData = new GameResData();
                    gameResData.SetGameResData(firstPayList[i]);
                    GameResBigView baseResBigView1 =GameResUtil.GetBaseResBigView(gridFirstPay.transform, false);
                    baseResBigView1.Scale = 80;
                    baseResBigView1.isShowCount = true;
                    baseResBigView1.isShowName=true;
                    baseResBigView1.isEnabledCollider=true;
                    baseResBigView1.isShowResDrop = true;
                    baseResBigView1.GameResData =gameResData;
                   
                }
                gridFirstPay.Reposition();
            }
        }

        /// <summary>
        /// Empties the list before Init rebuilds it: destroys every child of the grid and clears
        /// goodList, creating the list first if needed.
        /// </summary>
        private void Clear()
        {
            if(goodList==null)
            {
                goodList=new List<GoodTemplateView>();
            }
            TransformUtil.ClearChildren(m_grid.transform, true);
            goodList.Clear();
        }

        /// <summary>
        /// 处理刷新价格
        /// </summary>
        private void UpdateGoodsPrice(RechargeShopGoodsInfo rechargeShopGoodsInfo) 
        {
            // Every row with a matching shopId refreshes its own price and buyable count; rows of
            // other tabs are simply not present.
            for (int i = 0, n = goodList.Count; i < n; i++) 
            {
                GoodTemplateView view = goodList[i];
                if (view.GoodsInfo.shopId == rechargeShopGoodsInfo.shopId) 
                {
                    view.RefreshPriceAndBuyAbleCount();
                }
            }
        }

        /// <summary>
        /// 跳转并高亮绘制指定商品
        /// </summary>
        public void SetTargetGoods(uint shopID) 
        {
            // Runs in a coroutine so the lookup and scroll happen after the current frame has
            // finished.
            StartCoroutine(SetTargetGoodsCoroutine(shopID));
        }

        /// <summary>
        /// 点击台服月卡
        /// </summary>
        public void ClickTraditionalCard()
        {
            // Sends a pipe-separated request with Type=card plus server and role ids; sdkSign 1073
            // uses a different SDK method name than every other value.
            if (GameProxy.instance.baseConfigVO.sdkSign == 1073)
            {
                SdkBase.instance.TraditionalCallSdk("Default", "soha_pay", string.Format("Type=card|ServerId={0}|RoleId={1}|PayDescription=透传", GameProxy.instance.baseConfigVO.currentServerData.serverId, GameProxy.instance.PlayerInfo.charId));
            }
            else
            {
                SdkBase.instance.TraditionalCallSdk("Default", "Play9sMycardPay", string.Format("Type=card|ServerId={0}|RoleId={1}|PayDescription=透传", GameProxy.instance.baseConfigVO.currentServerData.serverId, GameProxy.instance.PlayerInfo.charId));
            }
        }

        /// <summary>
        /// 点击台服小额
        /// </summary>
        public void ClickTraditionalMcro()
        {
            // Same request as ClickTraditionalCard but with Type=small.
            if (GameProxy.instance.baseConfigVO.sdkSign == 1073)
            {
                SdkBase.instance.TraditionalCallSdk("Default", "soha_pay", string.Format("Type=small|ServerId={0}|RoleId={1}|PayDescription=透传", GameProxy.instance.baseConfigVO.currentServerData.serverId, GameProxy.instance.PlayerInfo.charId));
                
            }
            else
            {
                SdkBase.instance.TraditionalCallSdk("Default", "Play9sMycardPay", string.Format("Type=small|ServerId={0}|RoleId={1}|PayDescription=透传", GameProxy.instance.baseConfigVO.currentServerData.serverId, GameProxy.instance.PlayerInfo.charId));
            }
        }

        IEnumerator SetTargetGoodsCoroutine(uint shopID) 
        {
            // Waits for end of frame so rows created in this frame exist and have positions.
            yield return new WaitForEndOfFrame();
            GoodTemplateView goodTemplateView = null;
            // Linear search for the first row with shopID, returning null when none matches.
            for (int i = 0, count = goodList.Count; i < count; i++) 
            {
                goodTemplateView = goodList[i];
                if (goodTemplateView.GoodsInfo.shopId == shopID) 
                {
                    break;
                }
                goodTemplateView = null;
            }
            
            if (goodTemplateView != null) 
            {
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.SetArrowTargetInCommonGame(goodTemplateView.gameObject);
                // Moves the scroll view by the row's negative local position to bring it toward
                // the view's origin, then clamps the content inside the panel bounds.
                sv.MoveRelative(-new Vector3(goodTemplateView.transform.localPosition.x, goodTemplateView.transform.localPosition.y, 0));
                sv.RestrictWithinBounds(true);
            }
            // Registered even when no row was found; the next positionNewHand notification closes
            // the guide and removes this observer.
            Facade.Instance.RegisterObserver(positionNewHand, CloseNewHandView);
        }

        /// <summary>
        /// Closes the tutorial view and removes its own observer, so it fires once per
        /// registration; OnDestroy calls it with null for the same cleanup.
        /// </summary>
        private bool CloseNewHandView(INotification arg) 
        {
            NewHandController.instance.CloseNewHandView();
            Facade.Instance.RemoveObserver(positionNewHand, CloseNewHandView);
            return true;
        }

        /// <summary>
        /// Notification name used both to send and to observe; tab changes, the VIP detail button
        /// and the buy quantity view all send it to close the tutorial arrow.
        /// </summary>
        private static string positionNewHand = "ui/recharge_shop/recharge_shop_view/positionNewHand";
        
        /// <summary>
        /// Switches between the goods area and the VIP drag area, then resets scroll and grid so
        /// the visible content is laid out again.
        /// </summary>
        private void OnShowPrivilegeAction(bool show) 
        {
            //vip打开后 部分显示
            contentRoot.SetActive(!show);
            m_goodDragScroll.gameObject.SetActive(!show);
            m_vipDragScroll.gameObject.SetActive(show);
            sv.ResetPosition();
            m_grid.Reposition();
        }

        #endregion
        #region 击事件
        /// <summary>
        /// 点击打开vip详情
        /// </summary>
        public void ClickPrivilege() 
        {
            // Opens the VIP detail view and signals positionNewHand so any tutorial arrow is
            // closed.
            UIMgr.instance.Open<RechargeVipDetailView>(RechargeVipDetailView.PrefabPath);
            ((INotifier)Facade.Instance).SendNotification(positionNewHand);
        }
        /// <summary>
        /// 点击首充奖励
        /// </summary>
        public void ClickFirstPayReward()
        {
            // Does nothing until the Activity function is open; otherwise the first-recharge icon
            // type chooses which view opens, falling back to the activity view.
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Activity))
            {
                EFirstRechargeType firstrechargeType = FirstRecharge.Model.FirstRechargeProxy.instance.GetFirstRechargeIconType();
                switch (firstrechargeType)
                {
                    case EFirstRechargeType.ActivityFirstRecharge:
                        UIMgr.instance.Open(RechargeFirstPayView.PrefabPath);
                        break;
                    case EFirstRechargeType.TaiwanFirstRecharge:
                        UIMgr.instance.Open(FirstRecharge.View.FirstRecahrgeMainView.PrefabPath);
                        break;
                    case EFirstRechargeType.GlobalFirstRecharge:
                        UIMgr.instance.Open(RechargeFirstPayOtherView.PrefabPath);
                        break;
                    default:
                        UIMgr.instance.Open(RechargeFirstPayView.PrefabPath);
                        break;
                }
      
            }
        }
        /// <summary>
        /// 点击了页签 Toggles
        /// </summary>
        public void ClickTabToggleHandler(UIToggle uiToggle) 
        {
            // Toggle callbacks also fire on uncheck; only the newly checked toggle goes on.
            if (!uiToggle.value) 
            {
                return;
            }
            // The first checked toggle is the default set up by InitToggles and plays no sound;
            // later ones do.
            if (!_hasChosenDefaultTab) 
            {
                _hasChosenDefaultTab = true;
            }
            else 
            {
                SoundMgr.PlayUI(gameObject, EUISoundType.On);
            }
            int tabIndex = m_toggleList.IndexOf(uiToggle);
            // Reselecting the current tab does nothing; RefreshRechargeGoods sets the index to -1
            // to get past this check.
            if (tabIndex == _currentTabSelectedIndex) 
            {
                return;
            }
            switch (tabIndex) 
            {
                case 0:
					// A closed function puts the check back on the previous tab, which calls this
					// handler again and stops at the same-tab check; on the first choice (index
					// -1) nothing is checked back and no list is built.
					if (!GameProxy.instance.FunctionIsOpen(FunctionType.Recharge)){
						if (_currentTabSelectedIndex >= 0) m_toggleList[_currentTabSelectedIndex].value = true;
						return;
					}
                    break;
                case 1:
					if (!GameProxy.instance.FunctionIsOpen(FunctionType.RechargeItem)){
						if (_currentTabSelectedIndex >= 0) m_toggleList[_currentTabSelectedIndex].value = true;
						return;
					}
                    break;
                case 2:
					if (!GameProxy.instance.FunctionIsOpen(FunctionType.RechargeGift)) {
						if (_currentTabSelectedIndex >= 0) m_toggleList[_currentTabSelectedIndex].value = true;
						return;
					}
                    break;
                default:
                    break;
            }

            // The index is stored before Init runs because Init reads it to choose the shop type.
            _currentTabSelectedIndex = tabIndex;

            ((INotifier)Facade.Instance).SendNotification("NEW_HAND_RECHARGE_SHOP_VIEW_CHANGE_TOGGLE", _currentTabSelectedIndex);

            ((INotifier)Facade.Instance).SendNotification(positionNewHand);


            // Clear must run before Init or rows from the old tab would stay in the grid and in
            // goodList.
            Clear();
            Init();       
        }

        /// <summary>
        /// 点击了购买按钮
        /// </summary>
        public void ClickBuyBtnHandler(GoodTemplateView goodTemplateView) 
        {
            // Recharge goods go straight to the SDK by shopId when paying is shown and give an
            // error tip when it is not; other types open the quantity chooser.
            if ((goodTemplateView.GoodsInfo.shopType == RechargeShopType.Recharge) && (!GameProxy.instance.ShowPay())) 
            {
                Alert.FlyWordErr(Language.GetLanguageById(10610026));
                return;
            }

            if (goodTemplateView.GoodsInfo.shopType == RechargeShopType.Recharge) 
            {
                SdkBase.instance.Recharge(goodTemplateView.GoodsInfo.shopId);
            }
            else 
            {
                BuyGoodChooseNumView buyGoodNumView = UIMgr.instance.Open<BuyGoodChooseNumView>(BuyGoodChooseNumView.PrefabPath);
                buyGoodNumView.SetGoodData(goodTemplateView.GoodsInfo);
                ((INotifier)Facade.Instance).SendNotification(positionNewHand);
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void CloseHandler() 
        {
            // With a core node the close animation runs first and then calls RealClose by name;
            // without it the view closes at once.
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
            //直接关闭界面
            UIMgr.instance.Close(RechargeShopView.PrefabPath);
        }
        #endregion

        #region 消息处理
        //充值信息回馈
        private void UpdateRechargeShopHandler(ReChargeShopInfo rechargeShopInfo) 
        {
            // A non-zero ret is a failed purchase and only shows an error tip.
            if (rechargeShopInfo.ret != 0) 
            {
                Alert.FlyWordErr(Language.GetLanguageById(10610018));
            }
            else 
            {
                UIMgr.instance.Open<BuySuccessTipsView>("ui/alert/buy_success_tips_view");
                //如果购买成功后刷新礼包
                if (RechargeShopProxy.instance.GetRechargeShopGoodsInfo(rechargeShopInfo.shopId).shopType == RechargeShopType.Gift) {
                    RemoveGoodTempView(rechargeShopInfo.shopId);
                }
            }
        }

        private void RefreshFirstPayHideHandler()
        {
            // The first-recharge button is hidden when there is no FirstPay activity or when its
            // rewardGot list holds exactly one entry.
            ClientActivity clientactivity = ActivityProxy.instance.GetClientActivityByType((int)EActivityType.FirstPay);
            if (clientactivity != null)
            {
                m_btnFirstRecharge.gameObject.SetActive(clientactivity.rewardGot.Count==1?false:true);
            }
            else
            {
                m_btnFirstRecharge.gameObject.SetActive(false);
            }
        }

        //充值信息回馈 //更新货物信息
        private void UpdateRechargeShopGoodsInfoHandler(RechargeShopGoodsInfo rechargeShopGoodsInfo) 
        {
            // Prices update on every goods event; tab tips are redrawn only for gifts, since only
            // the gift tab has a tip icon driven here.
            UpdateGoodsPrice(rechargeShopGoodsInfo);
            if (RechargeShopProxy.instance.GetRechargeShopGoodsInfo(rechargeShopGoodsInfo.shopId).shopType == RechargeShopType.Gift) {
                UpdateTabTipsIcon();
            }
        }

        /// <summary>
        /// Rebuilds the recharge tab only while it is selected: setting the index to -1 lets
        /// ClickTabToggleHandler pass its same-tab check, and the toggle must still be checked for
        /// the rebuild to happen.
        /// </summary>
        private void RefreshRechargeGoods() 
        {
            if (_currentTabSelectedIndex == 0)
            {
                _currentTabSelectedIndex = -1;
                ClickTabToggleHandler(m_toggleList[0]);
            }
        }

        /// 日刷新
        private void DailyRefresh() 
        {
            //只刷新道具兑换。
            if (_currentTabSelectedIndex == 1)
            {
                // The daily reset rebuilds only tab 1; other tabs keep their rows until they are
                // chosen again.
                Clear();
                Init();
            }
        }
        #endregion
    }
}
