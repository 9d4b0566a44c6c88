/*
 * Drives the main screen of the uncharted mode, which switches between two states: a chapter list
 * under goMainNode and one chapter's stages under goChapterDetailNode. The two are swapped
 * together, so only one is shown at a time. Data flows one way: UnchartedController raises
 * delegates that this view subscribes to in RegisterDelegates, and each handler rereads
 * UnchartedProxy or the controller and rewrites its labels. Clicks go the other way as Try calls
 * on the controller, whose results come back through those same delegates. Entering a chapter
 * refreshes every stage template; leaving rebuilds the chapter list.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.Uncharted.Model;
using Zenlavio.Game.CommonComponents;
using Zenlavio.Game;
using Zenlavio.Uncharted.Controller;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Protocol;

namespace Zenlavio.Uncharted.View
{
    public class UnchartedMainView : BaseView
    {
        public const string PrefabPath = "ui/uncharted/uncharted_main_view";

        // 标题
        public UILabel lbTitle;
        public UILabel lbCurrentBuffsBtn;
        public UILabel lbRankingBtn;
        public UILabel lbShopBtn;

        // 底部
        public UILabel lbOpenBoxBtn;
        public UILabel lbBuyBuffBtn;
        public UILabel lbSweepBtn;
        public UILabel lbHistoryRecord;
        public UILabel lbTotalStarCount;
        public UILabel lbEnterCost;
        public UILabel lbRemainTimes;
        public CommonCoinUI coinUI;

        // 章节位置
        public UILabel lbCurrentChapterName;
        public UILabel lbCurrentStar;
        public GameObject goMainNode;
        public GameObject goChapterDetailNode;
        public UIScrollView svChapters;
        public UIGrid gdChapters;
        public GameObject goChapterTemplate;

        // 商品
        public GameObject goOnSaleGoods;
        public Transform sprGoodsIcon;
        public UILabel lbOriginPrice;
        public UILabel lbOnSalePrice;

        // 当前章节UI
        public UICenterOnChild centerOnChild;
        public List<UnchartedStageTemplate> goStages;
        public Transform transCurrentChapterEffect;

        // 背景
        public UITexture texBg1;
        public UITexture texBg2;

        /// <summary>
        /// Sets the static texts and both backgrounds once, and starts in the chapter list state
        /// with the detail node hidden.
        /// </summary>
        protected override void InitFixedObjects()
        {
            lbTitle.text = Language.GetLanguageById(15000001);
            lbCurrentBuffsBtn.text = Language.GetLanguageById(15001001);
            lbRankingBtn.text = Language.GetLanguageById(15001002);
            lbShopBtn.text = Language.GetLanguageById(15001003);

            lbOpenBoxBtn.text = Language.GetLanguageById(15001104);
            lbBuyBuffBtn.text = Language.GetLanguageById(15001105);
            lbSweepBtn.text = Language.GetLanguageById(15001106);
            texBg1.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/guanka_putong_bg");
            texBg2.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/guanka_putong_bg");

            goMainNode.SetActive(true);
            goChapterDetailNode.SetActive(false);
        }

        /// <summary>
        /// Subscribing comes first so that the chapter info request made at the end is not missed
        /// when its result arrives through initedChapterInfoDelegate into InitChapters. The direct
        /// Refresh calls fill the labels from current proxy data before any event arrives.
        /// </summary>
        protected override void RegisterDelegates()
        {
            UnchartedController.instance.initedChapterInfoDelegate += InitChapters;
            UnchartedController.instance.enterChapterDelegate += EnterChapter;
            UnchartedController.instance.leaveChapterDelegate += LeaveChapter;
            UnchartedController.instance.refreshStagesDelegate += RefreshStages;
            UnchartedController.instance.refreshStarCountDelegate += RefreshTotalStar;
            UnchartedController.instance.refreshOnSaleDelegate += RefreshOnSaleGoods;
            UnchartedController.instance.refreshCoinDelegate += RefreshCoin;
            UnchartedController.instance.refreshRemainTimesDelegate += RefreshRemainTimes;
            UnchartedController.instance.refreshCurrentChapterStarDelegate += RefreshCurrentStarCount;

            coinUI.SetCoinType(EBaseResType.Uncharted_Coin);
            RefreshHistoryRecord();
            RefreshTotalStar();
            RefreshCoin();
            RefreshRemainTimes();
            RefreshOnSaleGoods();
            RefreshCurrentStarCount();
            UnchartedController.instance.TryRetrieveChapterInfos();
        }

        /// <summary>
        /// The null check covers the case where the controller instance no longer exists when this
        /// view is torn down.
        /// </summary>
        protected override void UnregisterDelegates()
        {
            if (UnchartedController.instance != null)
            {
                UnchartedController.instance.initedChapterInfoDelegate -= InitChapters;
                UnchartedController.instance.enterChapterDelegate -= EnterChapter;
                UnchartedController.instance.leaveChapterDelegate -= LeaveChapter;
                UnchartedController.instance.refreshStagesDelegate -= RefreshStages;
                UnchartedController.instance.refreshStarCountDelegate -= RefreshTotalStar;
                UnchartedController.instance.refreshOnSaleDelegate -= RefreshOnSaleGoods;
                UnchartedController.instance.refreshCoinDelegate -= RefreshCoin;
                UnchartedController.instance.refreshRemainTimesDelegate -= RefreshRemainTimes;
                UnchartedController.instance.refreshCurrentChapterStarDelegate -= RefreshCurrentStarCount;
            }
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// In the chapter detail state, closing steps back to the chapter list through LeaveChapter
        /// instead of closing the view.
        /// </summary>
        public override void ClickClose()
        {
            if (goMainNode.activeSelf)
            {
                base.ClickClose();
            }
            else
            {
                LeaveChapter();
            }
        }

        // 刷新三个次数
        void RefreshRemainTimes()
        {
            // Of the three values read, only the free count and the diamond cost are shown. A cost
            // of 0 picks the free entry text; any other cost, e.g. 50, is shown with the diamond
            // resource name.
            uint baseFreeTimes;
            uint baseBuyTimes;
            uint baseCost;
            UnchartedProxy.instance.ReadOpenChapterTimes(out baseFreeTimes, out baseBuyTimes, out baseCost);

            lbRemainTimes.text = Language.GetLanguageById(15001008, baseFreeTimes);
            if (baseCost == 0)
            {
                lbEnterCost.text = Language.GetLanguageById(15001006);
            }
            else
            {
                lbEnterCost.text = Language.GetLanguageById(15001007, GameResUtil.GetBaseResName(EBaseResType.Diamond), baseCost);
            }
        }

        // 刷新金币
        void RefreshCoin()
        {
            coinUI.RefreshCount();
        }

        // 刷新星星总数
        void RefreshTotalStar()
        {
            lbTotalStarCount.text = Language.GetLanguageById(15001005, UnchartedProxy.instance.HistoryStarCount);
        }

        // 刷新历史记录
        void RefreshHistoryRecord()
        {
            lbHistoryRecord.text = Language.GetLanguageById(15001004, UnchartedProxy.instance.GetHistoryRecordWord());
        }

        void InitChapters()
        {
            // The current chapter effect may still be a child of an item from the last build, so
            // it is moved back under goMainNode and hidden before the grid's children are cleared.
            transCurrentChapterEffect.SetParent(goMainNode.transform, false);
            transCurrentChapterEffect.gameObject.SetActive(false);
            gdChapters.transform.ClearChildren();

            Transform targetTransform = null;
            int targetIndex = 0;
            GameObject temporaryGo;
            int chapterId;

            // One item is built per configured chapter. targetIndex ends at the last index that
            // matches either the current chapter or the best recorded chapter: with the current
            // chapter at index 2 and the record at index 4, it ends at 4. Only a current chapter
            // match sets targetTransform.
            for (int i = 0, imax = UnchartedChapterData.GetTotalCount(); i < imax; i ++)
            {
                chapterId = UnchartedChapterData.GetIdByIndex(i);
                temporaryGo = GameObject.Instantiate(goChapterTemplate) as GameObject;
                temporaryGo.transform.SetParent(gdChapters.transform, false);
                temporaryGo.GetComponent<UnchartedChapterTemplate>().SetData(chapterId);
                temporaryGo.SetActive(true);

                if (UnchartedController.instance.GetCurrentChapterId() == chapterId)
                {
                    targetIndex = i;
                    targetTransform = temporaryGo.transform;
                }
                else if (UnchartedProxy.instance.HistoryRecordMaxChapter == chapterId)
                {
                    targetIndex = i;
                }
            }

            // After layout and a scroll reset, the content moves left by whole cells, e.g.
            // targetIndex 3 with cellWidth 200 moves it by -600 on x.
            gdChapters.Reposition();
            svChapters.ResetPosition();
            svChapters.MoveRelative(new Vector3(-targetIndex * gdChapters.cellWidth, 0));

            // The effect is shown only when the current chapter's item was found.
            if (targetTransform != null)
            {
                transCurrentChapterEffect.SetParent(targetTransform, false);
                transCurrentChapterEffect.gameObject.SetActive(true);
            }
            else
            {
                transCurrentChapterEffect.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// chapterId is not read; the stages come from the controller's current chapter, each
        /// template refreshed by its position in goStages.
        /// </summary>
        void EnterChapter(int chapterId)
        {
            for (int i = 0, imax = goStages.Count; i < imax; i++)
            {
                goStages[i].RefreshStageAt(i);
            }
            // This runs after every template has read HasChangedStageIndex, so any change it makes
            // to controller state cannot alter which templates play the reset effect.
            UnchartedController.instance.NotifyStageChanged();

            goMainNode.SetActive(false);
            goChapterDetailNode.SetActive(true);
            lbCurrentChapterName.text = Language.GetLanguageById(UnchartedController.instance.GetCurrentChapterNameId());
            RefreshCurrentStarCount();
        }

        /// <summary>
        /// Rebuilding the list on return picks up any change to the current chapter or the records
        /// made while the detail was shown.
        /// </summary>
        void LeaveChapter()
        {
            goMainNode.SetActive(true);
            goChapterDetailNode.SetActive(false);

            InitChapters();
        }

        // 只刷新选中章节对应的stage
        void RefreshStages()
        {
            // Going through EnterChapter also reapplies the detail state, chapter name and star
            // count; the 0 is ignored.
            EnterChapter(0);
        }

        // 刷新章节star数量
        void RefreshCurrentStarCount()
        {
            lbCurrentStar.text = Language.GetLanguageById(15001107, UnchartedController.instance.CurrentStageStars, UnchartedController.instance.GetCurrentChapterMaxStarCount());
        }

        void RefreshOnSaleGoods()
        {
            // A null goods info hides the offer. Otherwise the first sell entry and the first cost
            // entry are shown, with the icon at scale 56.
            ClientGoodsInfo cgi = UnchartedProxy.instance.OnSaleGoodsInfo;
            if (cgi == null)
            {
                goOnSaleGoods.SetActive(false);
            }
            else
            {
                GameResData gameResData = GameResUtil.ConvertGameResDataFromClientSource(cgi.sell[0]);
                GameResBigView grbv = GameResUtil.GetBaseResBigView(sprGoodsIcon, true);
                grbv.Scale = 56;
                grbv.isShowCount = true;
                grbv.GameResData = gameResData;

                // The original price is derived from the sale price. With discount 0 it is three
                // times the sale price, e.g. 40 shows 120. Otherwise the sale price is divided by
                // discount and truncated to int.
                lbOnSalePrice.text = cgi.cost[0].sourceNum.ToString();
                if (cgi.discount == 0)
                {
                    lbOriginPrice.text = (cgi.cost[0].sourceNum * 3).ToString();
                }
                else
                {
                    lbOriginPrice.text = ((int)(cgi.cost[0].sourceNum / cgi.discount)).ToString();
                }

                goOnSaleGoods.SetActive(true);
            }
        }





        #region 事件传递

        /// <summary>
        /// These handlers hand off to the controller or open another window. Any resulting change
        /// reaches this view through the delegates subscribed in RegisterDelegates.
        /// </summary>
        public void ClickChapter(int chapterId)
        {
            UnchartedController.instance.TryEnterChapter(chapterId);
        }

        public void ClickStage(int stageIndex)
        {
            UnchartedController.instance.TryOpenStageAt(stageIndex);
        }

        public void ClickBox()
        {
            UnchartedController.instance.TryOpenBoxView();
        }

        public void ClickBuyBuff()
        {
            UnchartedController.instance.TryOpenBuyBuffView();
        }

        public void ClickSweep()
        {
            UnchartedController.instance.TrySweep();
        }

        public void ClickRewards()
        {
        }

        public void ClickHelp()
        {
            Util.Alert.Help(900008003);
        }

        public void ClickRanking()
        {
            UnchartedController.instance.TryRetrieveRankingData();
        }

        /// <summary>
        /// The buffs view is opened directly by its prefab path, not through the controller.
        /// </summary>
        public void ClickCurrentBuffs()
        {
            UIMgr.instance.Open<UnchartedCurrentBuffsView>("ui/uncharted/uncharted_current_buffs_view");
        }

        public void ClickShop()
        {
            GameProxy.instance.OpenFunctionWindow(FunctionType.UnchartedShop, 0);
        }

        public void ClickGoodsOnSale()
        {
            UIMgr.instance.Open<UnchartedPurchaseOnSaleGoodsView>(UnchartedPurchaseOnSaleGoodsView.PrefabPath);
        }

        #endregion
    }
}
