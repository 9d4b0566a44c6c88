/*
 * Drives the shop window. SetData asks ShopController to load the shops for a function type, then
 * builds one toggle tab per non-null shop. Selecting a tab maps it back to a shop index, makes
 * that the current shop, and redraws the goods, currency labels and refresh-cost display. It
 * starts the RefreshTime countdown when auto refresh is allowed. Start subscribes to
 * ShopController and GuildController events and OnDestroy removes them, so later init, refresh,
 * purchase, reminder and guild-leave events reach the handlers. Closing plays an animation that
 * calls RealClose by name, which closes the view through UIMgr using PrefabPath.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Shop.Model;
using Zenlavio.Item.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using GameBase.Language;
using Zenlavio.Shop.Controller;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.Refresh.Model;

namespace Zenlavio.Shop.View
{
    public class ShopView : MonoBehaviour
    {
        /// <summary>
        /// Key handed to UIMgr.Close in RealClose.
        /// </summary>
        public static string PrefabPath = "ui/shop/shop_view";
        public UIButton closeBtn;

        //自动刷新节点
        public GameObject autoRefreshNode;
        //手动刷新节点
        public GameObject manualRefreshNode;
        //手动刷新按钮
        public UIButton refreshBtn;
        //手动刷新次数
        public UILabel refreshTimesLabel;
        //免费数量
        public UILabel freeRefreshTimesLabel;
        //下次自动刷新时间
        public UILabel nextRefreshTimeLabel;
        //刷新Label
        public UILabel refreshLabel;
        //刷新消耗的资源
        public UILabel refreshCostLabel;
        //刷新花费图标
        public UISprite refreshCostSprite;
        //可获得资源
        public UITable tableObtainCoins;

        //刷新购买道具
        public List<GameObject> costNodes;

        /// <summary>
        /// costTypeNameLabels, costTypeSprites and costNumLabels run parallel to costNodes: index i
        /// of each shows currency i of the current shop's ShopCoinTypes.
        /// </summary>
        public List<UILabel> costTypeNameLabels;

        public List<UISprite> costTypeSprites;

        public List<UILabel> costNumLabels;

        /// <summary>
        /// Shown in place of refreshCostSprite when the refresh is paid with an item the player has
        /// an ItemInfo for; the label shows how many are owned.
        /// </summary>
        public UISprite refreshCardSprite;
        public UILabel refreshCardNumLabel;

        /// <summary>
        /// Both are activated on every tab selection; the UIButton on goBtnRefresh is what
        /// EnableOperations switches.
        /// </summary>
        public GameObject goBtnRefresh;
        public GameObject goTime;

        /// <summary>
        /// Each shop tab is a clone of templateTabs parented under this grid.
        /// </summary>
        public UIGrid gdTabs;
        public GameObject templateTabs;

        /// <summary>
        /// Toggles in creation order. A position here is a tab index, not a shop list index,
        /// because null shops get no tab.
        /// </summary>
        private List<UIToggle> _tabs;

        /// <summary>
        /// Saved by SetData and passed on to the purchase quantity view.
        /// </summary>
        private FunctionType _funcType;

        /// <summary>
        /// Stays false until the first tab is switched on, so the automatic selection made by
        /// InitTabs plays no sound.
        /// </summary>
        private bool _hasChosenDefaultTab = false;
        private int _currentSelectedIndex = 0;
        /// <summary>
        /// Filled through the out parameters of ReadLeftRefreshCount in UpdateRefreshData;
        /// _totalFreeRefreshCount is later subtracted to index the paid refresh cost.
        /// </summary>
        private bool _isFreeRefresh = false;
        private uint _totalFreeRefreshCount = 0;
        private uint _leftFreeRefreshCount = 0;

        private void Awake()
        {
            refreshLabel.text = Language.GetLanguageById(10151001);
        }

        private void Start()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);

            RegisterShopChange();
        }

        private void OnDestroy()
        {
            UnRegisterShopChange();

            // RefreshTime is started by its string name, so it must also be stopped by that name.
            StopCoroutine("RefreshTime");
        }

        private void RegisterShopChange()
        {
            // initedShopHandler invokes both handlers in subscription order: OnAutoRefreshEnd
            // restarts the countdown, then RefreshShopHandler redraws the goods.
            ShopController.instance.initedShopHandler += OnAutoRefreshEnd;
            ShopController.instance.initedShopHandler += RefreshShopHandler;
            ShopController.instance.refreshShopHandler += RefreshShopHandler;
            ShopController.instance.refreshPurchaseGoodsHandler += RefreshPurchaseGoodsHandler;
            ShopController.instance.refreshShopReminder += RefreshShopTabReminder;
            ShopController.instance.enableOperationHandler += EnableOperations;
            // Lets the view close itself if the guild shop is on screen when the player leaves the
            // guild.
            Guild.Controller.GuildController.instance.leftGuildHandler += OnLeftGuildProcess;
        }

        private void UnRegisterShopChange()
        {
            // Must mirror RegisterShopChange exactly, otherwise the controller singletons keep
            // calling handlers on a destroyed view.
            ShopController.instance.initedShopHandler -= OnAutoRefreshEnd;
            ShopController.instance.initedShopHandler -= RefreshShopHandler;
            ShopController.instance.refreshShopHandler -= RefreshShopHandler;
            ShopController.instance.refreshPurchaseGoodsHandler -= RefreshPurchaseGoodsHandler;
            ShopController.instance.refreshShopReminder -= RefreshShopTabReminder;
            ShopController.instance.enableOperationHandler -= EnableOperations;
            Guild.Controller.GuildController.instance.leftGuildHandler -= OnLeftGuildProcess;
        }

        public void SetData(FunctionType funcType)
        {
            // LoadShops has to run before InitTabs, which reads CurrentShopList.
            ShopController.instance.LoadShops(funcType);
            _funcType = funcType;

            InitTabs();
        }

        public GameObject core;
        public GoodListView goods;

        /// <summary>
        /// Rebuilds one tab per non-null shop. ClickShopTypeToggle maps the index in _tabs back to
        /// the shop list index, skipping null entries, before passing it to SetCurrentShopByIndex.
        /// </summary>
        private void InitTabs()
        {
            // Old tabs are removed before rebuilding, and _tabs is replaced, so a second SetData
            // does not leave stale toggles.
            TransformUtil.ClearChildren(gdTabs.transform);
            gdTabs.Reposition();

            _tabs = new List<UIToggle>();

            List<ShopInfo> shopList = ShopController.instance.CurrentShopList;
            for (int i = 0, count = shopList.Count; i < count; ++i)
            {
                ShopInfo shopInfo = shopList[i];
                if (shopInfo == null)
                {
                    continue;
                }

                GameObject go = Instantiate(templateTabs) as GameObject;
                // Passing false keeps the template's local layout instead of its world position.
                go.transform.SetParent(gdTabs.transform, false);
                go.GetComponent<ShopTabTemplate>().SetData(shopInfo);
                go.SetActive(true);

                UIToggle toggle = go.GetComponent<UIToggle>();
                // The toggle is added before it is switched on below, so the IndexOf in
                // ClickShopTypeToggle can find it.
                _tabs.Add(toggle);

                // Selecting the first tab fires ClickShopTypeToggle, which loads that shop.
                if (_tabs.Count == 1)
                {
                    toggle.value = true;
                }
            }

            gdTabs.Reposition();
        }

        /// <summary>
        /// Shows the name and icon of each shop currency. Example: 2 coin types and 3 nodes gives
        /// nodes 0 and 1 filled and shown, node 2 hidden. Counts are written separately by
        /// UpdateCostNum.
        /// </summary>
        private void InitLabels()
        {
            int numNeedDisplay = ShopController.instance.CurrentShop.data.ShopCoinTypes.Length;
            for (int i = 0, count = costNodes.Count; i < count; ++i)
            {
                if (i < numNeedDisplay)
                {
                    GameResData gameResData = ShopController.instance.CurrentShop.data.ShopCoinTypes[i];
                    // Wrapped only to obtain the resource's nameID for the label.
                    GameResDataForSorting resData = new GameResDataForSorting((uint)gameResData.eGameResType, gameResData.subId, gameResData.count);
                    costTypeNameLabels[i].text = Language.GetLanguageById(resData.nameID);
                    costTypeSprites[i].atlas = GameResUtil.GetGameResAtlas(gameResData);
                    costTypeSprites[i].spriteName = GameResUtil.GetGameResIcon(gameResData);
                    costNodes[i].SetActive(true);
                }
                else
                {
                    costNodes[i].SetActive(false);
                }
            }

            // The set of active children changed, so the table is asked to lay itself out again.
            tableObtainCoins.repositionNow = true;
        }

        private void EnableOperations(bool enable)
        {
            goBtnRefresh.GetComponent<UIButton>().isEnabled = enable;
        }

        /// <summary>
        /// Ignored while no shop is selected; otherwise it redraws all goods and the refresh
        /// section.
        /// </summary>
        private void RefreshShopHandler()
        {
            if (ShopController.instance.CurrentShop == null)
            {
                return;
            }

            goods.RefreshAllGoods();

            UpdateRefreshData();
        }

        private void RefreshPurchaseGoodsHandler(GoodsInfo goodsInfo, List<GameResData> awardList)
        {
            // Only a purchase from the shop on screen redraws its good and currency counts. The
            // success tip opens for every purchase.
            if (ShopController.instance.CurrentShop.data.shopType == goodsInfo.shopType)
            {
                goods.RefreshOneGood(goodsInfo);

                UpdateCostNum();
            }

            UIMgr.instance.Open<Tips.View.BuySuccessTipsView>("ui/alert/buy_success_tips_view");
        }

        /// <summary>
        /// Writes the player's held amount of each shop currency into the nodes InitLabels
        /// activated. The loop stops at the first index past ShopCoinTypes.
        /// </summary>
        private void UpdateCostNum()
        {
            int numNeedDisplay = ShopController.instance.CurrentShop.data.ShopCoinTypes.Length;
            for (int i = 0, count = costNodes.Count; i < count; ++i)
            {
                if (i < numNeedDisplay)
                {
                    GameResData gameResData = ShopController.instance.CurrentShop.data.ShopCoinTypes[i];
                    costNumLabels[i].text = UIUtil.ParseResCount(GameResUtil.GetGameResCount(gameResData, true));
                }
                else
                {
                    break;
                }
            }

            tableObtainCoins.repositionNow = true;
        }

        public void ClickShopTypeToggle(UIToggle toggle)
        {
            // A toggle also fires when it is switched off; returning here makes the work run once
            // per switch, for the newly selected tab.
            if (!toggle.value)
            {
                return;
            }

            //第一次设置数据需要更新，所以要屏蔽声音
            if (_hasChosenDefaultTab)
            {
                Mgr.SoundMgr.PlayUI(gameObject, UI.Component.EUISoundType.On);
            }
            else
            {
                _hasChosenDefaultTab = true;
            }

            // Stops the old countdown before the shop changes; it is restarted below only if auto
            // refresh is allowed, so at most one runs.
            StopCoroutine("RefreshTime");

            _currentSelectedIndex = _tabs.IndexOf(toggle);
            ShopController.instance.SetCurrentShopByIndex(GetShopIndexByTabIndex(_currentSelectedIndex));

            if (ShopController.instance.CurrentShop == null)
            {
                return;
            }

            goBtnRefresh.SetActive(true);
            goTime.SetActive(true);

            // The refresh button stays disabled until enableOperationHandler passes true.
            EnableOperations(false);

            goods.RefreshAllGoods();
            // InitLabels runs before UpdateRefreshData because UpdateRefreshData ends in
            // UpdateCostNum, which fills the nodes InitLabels activated.
            InitLabels();
            UpdateRefreshData();

            if (ShopProxy.IsShopAllowAutoRefresh())
            {
                StartCoroutine("RefreshTime");
            }
        }

        /// <summary>
        /// Walks the shop list, skipping nulls, to find the shop behind a tab. Example: list [A,
        /// null, B] and tab 1 gives A at i=0 (remaining 1→0), skips i=1, and returns 2 for B. A tab
        /// index beyond the non-null count is returned unchanged.
        /// </summary>
        private int GetShopIndexByTabIndex(int tabIndex)
        {
            List<ShopInfo> shopList = ShopController.instance.CurrentShopList;
            int remaining = tabIndex;
            for (int i = 0, count = shopList.Count; i < count; ++i)
            {
                if (shopList[i] == null)
                {
                    continue;
                }
                if (remaining == 0)
                {
                    return i;
                }
                --remaining;
            }
            return tabIndex;
        }

        /// <summary>
        /// Redraws the refresh section. If the next refresh is free, the cost shows "0" with the
        /// currency sprite. Otherwise the first refreshCost entry, when the player has an ItemInfo
        /// for it, shows as a card with its owned count, and the price comes from the RefreshData
        /// table.
        /// </summary>
        private void UpdateRefreshData()
        {
            if (ShopController.instance.CurrentShop == null)
            {
                return;
            }

            ShopData shopData = ShopController.instance.CurrentShop.data;

            if (shopData == null)
            {
                return;
            }

            //read refresh count for display
            uint count = ShopProxy.instance.ReadLeftRefreshCount(out _isFreeRefresh, out _leftFreeRefreshCount, out _totalFreeRefreshCount);
            refreshTimesLabel.text = Language.GetLanguageById(10181031, count);
            GameResData refreshCostRes = null;
            if (shopData.refreshCost != null)
            {
                // Only the first refresh-cost entry is used.
                refreshCostRes = shopData.refreshCost[0];
            }

            // Each node appears only when ShopProxy allows that kind of refresh for this shop.
            autoRefreshNode.SetActive(ShopProxy.IsShopAllowAutoRefresh());
            manualRefreshNode.SetActive(ShopProxy.IsShopAllowManuallyRefresh(shopData));

            bool hasResCardConsumption = false;

            freeRefreshTimesLabel.text = Language.GetLanguageById(10151019, _leftFreeRefreshCount, _totalFreeRefreshCount);

            if (_isFreeRefresh)
            {
                refreshCardSprite.gameObject.SetActive(false);
                refreshCostSprite.gameObject.SetActive(true);
                freeRefreshTimesLabel.gameObject.SetActive(true);

                refreshCostLabel.text = "0";
            }
            else
            {
                //card exist
                if (refreshCostRes != null)
                {
                    ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(refreshCostRes.subId);
                    if (itemInfo != null)
                    {
                        hasResCardConsumption = true;

                        refreshCardSprite.atlas = GameResUtil.GetGameResAtlas(refreshCostRes);
                        refreshCardSprite.spriteName = GameResUtil.GetGameResIcon(refreshCostRes);
                        refreshCardNumLabel.text = itemInfo.m_uiCount.ToString();
                    }
                }

                // RefreshData rows are looked up by shopID minus one.
                uint shopId = ShopController.instance.CurrentShop.data.shopID - 1;
                RefreshData refreshData = RefreshData.GetRefreshData(shopId);
                // Index into the price list is refreshes done minus free refreshes. Example: 5
                // refreshes with 2 free reads price index 3.
                uint idx = GameProxy.instance.GetRefreshCount(ShopProxy.instance.GetRefreshType((EShopType)ShopController.instance.CurrentShop.data.shopType)) - _totalFreeRefreshCount;
                refreshCostLabel.text = refreshData.GetrefreshValueArrByIndex(idx).ToString();

                if (hasResCardConsumption)
                {
                    refreshCardSprite.gameObject.SetActive(true);
                    refreshCostSprite.gameObject.SetActive(false);
                }
                else
                {
                    refreshCardSprite.gameObject.SetActive(false);
                    refreshCostSprite.gameObject.SetActive(true);
                }
            }

            UpdateCostNum();
        }

        public void CloseHandler()
        {
            // The close animation calls "RealClose" on this gameObject by name, so renaming
            // RealClose breaks closing.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void ClickShopRefreshHandler()
        {
            // The button is disabled for one second while the request goes out, which blocks
            // repeated taps.
            StartCoroutine(RefreshTrigger(1));
            ShopController.instance.SendRefreshGoodsListRequest();
        }

        IEnumerator RefreshTrigger(float time)
        {
            refreshBtn.isEnabled = false;
            yield return new WaitForSeconds(time);
            refreshBtn.isEnabled = true;
        }

        /// <summary>
        /// 点击商品购买按钮回调
        /// </summary>
        /// <param name="goodsInfo"></param>
        public void ClickShopBuyGoodsHandler(GoodsInfo goodsInfo)
        {
            // When goodsInfo.sale is set, only an error message appears; otherwise the quantity
            // picker opens with the good and _funcType.
            if (goodsInfo.sale)
            {
                Alert.FlyWordErr(Language.GetLanguageById(10181025));
            }
            else
            {
                BuyGoodChooseNumView buyNumView = UIMgr.instance.Open<BuyGoodChooseNumView>(BuyGoodChooseNumView.PrefabPath);
                buyNumView.SetGoodData(goodsInfo, _funcType);
            }
        }

        /// <summary>
        /// Countdown to the next auto refresh, updated every half second until stopped. Example:
        /// refreshTime 3600, lastSTTS 1000 and server seconds 1600 give 3000 seconds left,
        /// formatted as hours, minutes and seconds. An elapsed time at or past refreshTime shows 0.
        /// </summary>
        IEnumerator RefreshTime()
        {
            // uint.MaxValue matches no shop, so shopInfo is loaded on the first pass and again
            // whenever the current shop changes.
            uint lastShopId = uint.MaxValue;
            ShopInfo shopInfo = null;
            uint leftTime = 0;
            long timeDiff = 0;

            while (true)
            {
                if (ShopController.instance.CurrentShop == null || ShopController.instance.CurrentShop.data == null)
                {
                    // With no shop or no shop data, the loop only waits a frame and checks again.
                    yield return 1;
                }
                else
                {
                    if (ShopController.instance.CurrentShop.data.shopID != lastShopId)
                    {
                        lastShopId = ShopController.instance.CurrentShop.data.shopID;
                        shopInfo = ShopProxy.instance.GetShop(lastShopId);
                    }

                    timeDiff = GameProxy.instance.ServerTimeTicksSEC - shopInfo.lastSTTS;
                    if (shopInfo.refreshTime <= timeDiff)
                    {
                        leftTime = 0;
                    }
                    else
                    {
                        leftTime = (uint)(shopInfo.refreshTime - timeDiff);
                    }

                    Mathf.Clamp(leftTime, 0, shopInfo.refreshTime);

                    string time = TimeUtil.FormatTimeToHMS(leftTime);
                    nextRefreshTimeLabel.text = Language.GetLanguageById(10181030, time);

                    yield return new WaitForSeconds(0.5f);
                }
            }
        }

        /// <summary>
        /// After the shop is initialised, it redraws the refresh section and restarts the
        /// countdown, but only when a shop is selected and auto refresh is allowed.
        /// </summary>
        private void OnAutoRefreshEnd()
        {
            UpdateRefreshData();

            StopCoroutine("RefreshTime");
            if (ShopController.instance.CurrentShop != null && ShopProxy.IsShopAllowAutoRefresh())
            {
                StartCoroutine("RefreshTime");
            }
        }

        private void OnLeftGuildProcess()
        {
            // Closes through the animated path only if the current shop is the guild shop.
            if (ShopController.instance.CurrentShop.data.shopType == (uint)EShopType.GuildShop)
            {
                CloseHandler();
            }
        }

        private void RefreshShopTabReminder(uint shopType)
        {
            // Every tab template refreshes its own reminder.
            for (int i = 0, count = _tabs.Count; i < count; ++i)
            {
                _tabs[i].GetComponent<ShopTabTemplate>().RefreshReminder();
            }
        }
    }
}
