/*
 * Shows a scrollable list of chapter buttons for one stage category (normal, hard, epic and
 * others) and plays the unlock animation for a newly opened chapter. Setting CurrentMapSubType
 * drives everything: it refreshes the remaining-attempts counter, swaps the title, and rebuilds
 * the list through ResetChapterBtnList, which reuses or clones buttons kept in m_dictChapterBtn.
 * After a rebuild, either a just-cleared chapter starts its mark refresh, or the view points the
 * guide finger at the newest unlocked chapter and notifies the tutorial system.
 * ShowNextUnlockedStageCoroutine then moves focus to the newly unlocked chapter. Level-ups,
 * challenge results, daily refreshes and purchases arrive through proxy events and trigger partial
 * or full rebuilds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.Controller;
using Zenlavio.Map.Model;
using Zenlavio.Mgr;
using Zenlavio.NewHand.Controller;
using Zenlavio.NewHand.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Observers;
using Observers.Interfaces;
using UnityEngine;

namespace Zenlavio.Map.View
{
    public class SelectChapterView : BaseView
    {
        public const string m_strPrefabPath = "ui/map/select_chapter_view";

        public const string TEXTURE_BG = "guanka_putong_bg";

        /// <summary>
        /// Chapter ID to its button, shared across rebuilds so later passes reuse buttons instead
        /// of cloning them; set to null only in OnDestroy.
        /// </summary>
        private Dictionary<uint, ChapterBtnView> m_dictChapterBtn = new Dictionary<uint, ChapterBtnView>();

        private EMapSubType m_eCurMapSubType;

        /// <summary>
        /// Chapter ID handed to buttons cloned during a rebuild; SetFocus sets it to the category's
        /// latest chapter before cloning starts.
        /// </summary>
        private uint m_uiInitFocusChapterID;

        public UITexture m_txBackground;
        public UILabel m_lbTitle;
        public UIScrollView m_svChapterList;
        public UIGrid m_gdChapterList;
        public ChapterBtnView m_T_ChapterBtn;
        public GameObject m_lastUnlockedChapterFX;
        public GameObject chooseSubTypeNode;

        public UILabel normalTypeLabel;
        public UILabel eliteTypeLabel;
        public UILabel epicTypeLabel;

        public Transform normalBtnTrans;

        public Transform eliteBtnTrans;

        public Transform epicBtnTrans;

        public GameObject eliteTypeBtn;

        public GameObject m_TotalRemainTimesGroup;

        public UILabel m_TotalRemainTimesLabel;

        public GameObject buyTimesBtn;

        public UICenterOnChild centerOnChild;

        public GameObject unlockEffect;

        /// <summary>
        /// Tab highlight objects indexed 0, 1, 2 for Normal, Hard and Epic, toggled in
        /// ResetChapterBtnList.
        /// </summary>
        public List<GameObject> clickedTabObjects;

        public float chapterCellWidth;

        public float activiyCellWidth;

        /// <summary>
        /// True from the start of a rebuild until the unlock sequence ends; while set, the tab
        /// buttons refuse to switch category.
        /// </summary>
        private bool _onUnlockEffectPlaying;

        /// <summary>
        /// Button of the last unlocked chapter found after a rebuild; its focus is removed when the
        /// unlock animation moves to the next chapter.
        /// </summary>
        private ChapterBtnView _lastUnlockedChapterButton;

        /// <summary>
        /// Last chapter in list order whose cleared flag for the current category differs from its
        /// previous value; set during a rebuild.
        /// </summary>
        private ChapterBtnView _prevClearedChapter;

        public EMapSubType CurrentMapSubType
        {
            // The remaining-times counter refreshes on every assignment, even with an unchanged
            // value, so reassigning the current category still updates it. SetFocus assigns the
            // same value again from inside ResetChapterBtnList; that nested call stops at the
            // early return.
            set
            {
                this.ResetTotalRemainTimes(value);
                if (this.m_eCurMapSubType == value)
                {
                    return;
                }
                this.m_lbTitle.text = MapProxy.instance.GetTitleLabelText(value);
                // MapProxy decides whether the old and new categories can share buttons; if not,
                // the grid's children are destroyed and the map emptied so the rebuild clones
                // everything anew.
                if (MapProxy.instance.ShouldResetGridChildren(this.m_eCurMapSubType, value))
                {
                    this.ClearUIGridChildren(this.m_gdChapterList);
                    this.ClearDictChapterBtn(false);
                }
                // The field must be stored before the rebuild, because ResetChapterBtnList and its
                // helpers read m_eCurMapSubType rather than their parameter.
                this.m_eCurMapSubType = value;
                this.ResetChapterBtnList(value);
            }
        }

        public void OpenAs(EMapSubType mapSubType)
        {
            this.CurrentMapSubType = mapSubType;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Passing true also sets the map to null; Proc_ChallengeRes allocates a new one if an
            // event arrives after this.
            this.ClearDictChapterBtn(true);
            // Removes the one-shot centering handler in case OnChapterButtonCenter never ran and
            // removed it.
            this.centerOnChild.onCenter -= this.OnChapterButtonCenter;
        }

        protected override void InitFixedObjects()
        {
            // Holds back main-UI guide checks while this view is open; RealClose lifts the block.
            GameController.instance.ShouldBlockMainUIGuideChecking = true;
            // Subscribed once at setup; OnChapterButtonCenter unsubscribes itself after its first
            // call.
            this.centerOnChild.onCenter += this.OnChapterButtonCenter;
            this.m_txBackground.mainTexture = ResMgr.instance.Load<Texture>("texture/guanka_putong_bg");
            this.normalTypeLabel.text = Language.GetLanguageById(10171001u);
            this.eliteTypeLabel.text = Language.GetLanguageById(10171002u);
            this.epicTypeLabel.text = Language.GetLanguageById(10171008u);
        }

        protected override void OnStartProc()
        {
            base.OnStartProc();
            UIUtil.PlayOpenViewAni(this.core, UIUtil.EViewAniType.FullScreenView);
            this.ResetTotalRemainTimes(this.m_eCurMapSubType);
        }

        protected override void RegisterDelegates()
        {
            // Centering stays off until something else enables it, so the one-shot handler does
            // not fire at registration.
            this.centerOnChild.enabled = false;
            GameProxy.instance.setBaseResHandler += this.Proc_PlayerLvUp;
            MapProxy.instance.Event_ChallengeResHandler += this.Proc_ChallengeRes;
            MapProxy.instance.DailyRefreshHandler += this.DailyRefresh;
            GameProxy.instance.refreshPurchaseTimesDelegate += this.BuyTotalTimesSuccessHandler;
        }

        protected override void UnregisterDelegates()
        {
            GameProxy.instance.setBaseResHandler -= this.Proc_PlayerLvUp;
            MapProxy.instance.Event_ChallengeResHandler -= this.Proc_ChallengeRes;
            MapProxy.instance.DailyRefreshHandler -= this.DailyRefresh;
            GameProxy.instance.refreshPurchaseTimesDelegate -= this.BuyTotalTimesSuccessHandler;
        }

        /// <summary>
        /// Walks chapters in list order, skipping any above the player's max chapter ID, and
        /// returns the button of the last unlocked chapter before the first locked one. While an
        /// unlock is pending, chapters past UnlockingChapterID end the walk. For example, with
        /// chapters 1 to 5 and UnlockingChapterID 3, the walk stops at 4 and returns chapter 3's
        /// button if 1 to 3 are unlocked. If chapter 2 is locked, it returns chapter 1's. Returns
        /// null when the first chapter is locked or the list is empty. Every chapter it looks up is
        /// expected to have a button in m_dictChapterBtn.
        /// </summary>
        private ChapterBtnView GetLastUnlockedChapterButton()
        {
            ChapterBtnView result = null;
            List<ChapterInfo> chapterInfoList = MapProxy.instance.GetChapterInfoList();
            int count = chapterInfoList.Count;
            GameData gameData = Zenlavio.Game.Model.GameData.GetGameData();
            for (int i = 0; i < count; i++)
            {
                ChapterInfo chapterInfo = chapterInfoList[i];
                if (chapterInfo.data.chapterID > gameData.maxChapterID)
                {
                    continue;
                }
                // A zero ID means no unlock is pending and no cap applies.
                if (MapProxy.instance.UnlockingChapterID == 0u || MapProxy.instance.UnlockingChapterID >= chapterInfo.data.chapterID)
                {
                    if (MapProxy.instance.ChapterIsLocked(this.m_eCurMapSubType, chapterInfo))
                    {
                        if (i > 0)
                        {
                            result = this.m_dictChapterBtn[chapterInfoList[i - 1].data.chapterID];
                        }
                        break;
                    }
                    result = this.m_dictChapterBtn[chapterInfo.data.chapterID];
                    continue;
                }
                break;
            }
            return result;
        }

        /// <summary>
        /// Handles the first centering event only. If the list settled on a locked chapter, focus
        /// moves to the last unlocked one instead.
        /// </summary>
        private void OnChapterButtonCenter(GameObject gameObject)
        {
            ChapterBtnView component = gameObject.GetComponent<ChapterBtnView>();
            if (component == null)
            {
                return;
            }
            if (MapProxy.instance.ChapterIsLocked(this.m_eCurMapSubType, component.m_ChapterInfo))
            {
                ChapterBtnView lastUnlockedChapterButton = this.GetLastUnlockedChapterButton();
                if (lastUnlockedChapterButton != null)
                {
                    lastUnlockedChapterButton.BSetFocus = true;
                }
            }
            this.centerOnChild.onCenter -= this.OnChapterButtonCenter;
        }

        /// <summary>
        /// Clones the template under the grid with worldPositionStays false, so the copy takes the
        /// grid's local layout. The first button registered for a chapter ID stays in the map. The
        /// template is deactivated before cloning, so each copy is activated explicitly.
        /// </summary>
        private void CloneChapterBtn(GameObject goTemplet, ChapterInfo ci, EMapSubType type)
        {
            if (null == goTemplet || ci == null)
            {
                throw new Exception("Clone chapter btn failed: null chapter info.");
            }
            GameObject gameObject = Instantiate(goTemplet) as GameObject;
            gameObject.transform.SetParent(this.m_gdChapterList.transform, false);
            ChapterBtnView component = gameObject.GetComponent<ChapterBtnView>();
            component.SetTempletValue(ci, type, this.m_uiInitFocusChapterID);
            if (!this.m_dictChapterBtn.ContainsKey(ci.data.chapterID))
            {
                this.m_dictChapterBtn.Add(ci.data.chapterID, component);
            }
            gameObject.SetActive(true);
        }

        private void ClearDictChapterBtn(bool bOnDestroy = false)
        {
            this.m_dictChapterBtn.Clear();
            if (bOnDestroy)
            {
                this.m_dictChapterBtn = null;
            }
        }

        private void ClearUIGridChildren(UIGrid grid)
        {
            TransformUtil.ClearChildren(grid.transform, true);
        }

        /// <summary>
        /// Assigning CurrentMapSubType here returns early when the type is unchanged, which is the
        /// case when called from ResetChapterBtnList, so only the focus ID effectively changes.
        /// </summary>
        private void SetFocus(uint uiChapterID, EMapSubType type)
        {
            this.m_uiInitFocusChapterID = uiChapterID;
            this.CurrentMapSubType = type;
        }

        private void ResetUIPanelPos(UIScrollView sv)
        {
            sv.ResetPosition();
        }

        /// <summary>
        /// Rebuilds or refreshes the buttons for the current category and decides how the unlock
        /// sequence starts. The tab lock is set first and cleared either at the end of this method
        /// or at the end of ShowNextUnlockedStageCoroutine.
        /// </summary>
        private void ResetChapterBtnList(EMapSubType mapSubType)
        {
            this._onUnlockEffectPlaying = true;
            this.chooseSubTypeNode.SetActive(true);
            this.m_gdChapterList.cellWidth = this.chapterCellWidth;
            // The latest chapter ID goes both into cloned buttons, through SetFocus, and into
            // reused ones, through SetTempletValue.
            uint latestChapterID = MapProxy.instance.GetLatestChapterID(this.m_eCurMapSubType);
            this.SetFocus(latestChapterID, this.m_eCurMapSubType);
            List<ChapterInfo> chapterInfoList = MapProxy.instance.GetChapterInfoList();
            ChapterBtnView chapterBtnView = null;
            // Hides the template so it never shows as a list entry; clones copy this inactive
            // state.
            this.m_T_ChapterBtn.gameObject.SetActive(false);
            bool flag = true;
            int count = chapterInfoList.Count;
            int num = 0;
            GameData gameData = Zenlavio.Game.Model.GameData.GetGameData();
            for (int i = 0; i < count; i++)
            {
                // After the locked limit is reached, the loop continues only over chapters that
                // already have a button, so those can be hidden.
                if (!flag && !this.m_dictChapterBtn.ContainsKey(chapterInfoList[i].data.chapterID))
                {
                    break;
                }
                ChapterInfo chapterInfo = chapterInfoList[i];
                if (chapterInfo.data.chapterID > gameData.maxChapterID)
                {
                    continue;
                }

                if (this.m_dictChapterBtn.Count == 0 || !this.m_dictChapterBtn.ContainsKey(chapterInfo.data.chapterID))
                {
                    this.CloneChapterBtn(this.m_T_ChapterBtn.gameObject, chapterInfo, this.m_eCurMapSubType);
                }
                else
                {
                    chapterBtnView = this.m_dictChapterBtn[chapterInfo.data.chapterID];
                    chapterBtnView.SetTempletValue(chapterInfo, this.m_eCurMapSubType, latestChapterID);
                }
                // At this point a button exists for the chapter, either just cloned or reused.
                ChapterBtnView component = this.m_dictChapterBtn[chapterInfo.data.chapterID];
                // The button is activated or hidden before the counter below updates, so the
                // chapter that brings the locked count to three is still shown.
                component.gameObject.SetActive(flag);
                if (!flag)
                {
                    continue;
                }
                // Counts a chapter as locked in four cases: in Normal, its normal lock when no
                // unlock is pending; in Hard, its normal lock flag; in Epic, its epic lock; and in
                // any category, any chapter beyond a pending UnlockingChapterID.
                if (MapProxy.instance.UnlockingChapterID == 0u && this.m_eCurMapSubType == EMapSubType.Normal && chapterInfo.m_bNormalLock
                    || this.m_eCurMapSubType == EMapSubType.Hard && chapterInfo.m_bNormalLock
                    || this.m_eCurMapSubType == EMapSubType.Epic && chapterInfo.m_bEpicLock
                    || (MapProxy.instance.UnlockingChapterID > 0u && MapProxy.instance.UnlockingChapterID < chapterInfo.data.chapterID))
                {
                    num++;
                }
                // Once three locked chapters are listed, flag turns false. Later chapters that
                // kept a button from an earlier pass have it rebound and hidden; the loop stops at
                // the first chapter without one. So the list shows all unlocked chapters plus at
                // most three locked ones.
                if (num >= 3)
                {
                    flag = false;
                }
                // Each matching case records a changed clear state and highlights that category's
                // tab; other categories only get their buttons shown or hidden.
                switch (this.m_eCurMapSubType)
                {
                    case EMapSubType.Normal:
                        if (chapterInfo.m_bNormalClearOld != chapterInfo.m_bNormalClear)
                        {
                            this._prevClearedChapter = component;
                        }
                        this.clickedTabObjects[0].SetActive(true);
                        this.clickedTabObjects[1].SetActive(false);
                        this.clickedTabObjects[2].SetActive(false);
                        continue;
                    case EMapSubType.Hard:
                        if (chapterInfo.m_bHardClearOld != chapterInfo.m_bHardClear)
                        {
                            this._prevClearedChapter = component;
                        }
                        this.clickedTabObjects[1].SetActive(true);
                        this.clickedTabObjects[0].SetActive(false);
                        this.clickedTabObjects[2].SetActive(false);
                        continue;
                    case EMapSubType.Epic:
                        {
                            if (chapterInfo.m_bEpicClearOld != chapterInfo.m_bEpicClear)
                            {
                                this._prevClearedChapter = component;
                            }
                            this.clickedTabObjects[2].SetActive(true);
                            this.clickedTabObjects[1].SetActive(false);
                            this.clickedTabObjects[0].SetActive(false);
                            continue;
                        }
                }

            }
            // Grid layout and scroll position are reset after all buttons are activated or hidden,
            // so positions match the final set.
            this.m_gdChapterList.Reposition();
            this.m_svChapterList.ResetPosition();
            this._lastUnlockedChapterButton = this.GetLastUnlockedChapterButton();
            // When a chapter's clear state changed, its mark refresh is started and the tabs stay
            // locked. Otherwise nothing animates, so the lock and the pending unlock ID are
            // cleared right away and the tutorial is told the new-chapter step is complete.
            if (_prevClearedChapter != null)
            {
                this._prevClearedChapter.RefreshUnlockedMark();
            }
            else
            {
                this._onUnlockEffectPlaying = false;
                MapProxy.instance.UnlockingChapterID = 0u;
                if (GameController.instance.IsGuidingToBattle)
                {
                    // During the guided flow, the finger points at the last unlocked button.
                    this.SetFigureObject(_lastUnlockedChapterButton.gameObject);
                    this.ShowFinger();


                }
                ((INotifier)Facade.Instance).SendNotification("NEW_HAND_OPEN_NEW_CHAPTER_ANI_COMP");

            }
            if (_lastUnlockedChapterButton != null)
            {
                // The highlight effect is placed on the last unlocked button whichever branch ran.
                this.m_lastUnlockedChapterFX.transform.position = _lastUnlockedChapterButton.transform.position;
                this.m_lastUnlockedChapterFX.gameObject.SetActive(true);
            }
            ((INotifier)Facade.Instance).SendNotification("NEW_HAND_REFRESHED_CHAPTER_LIST", this.m_eCurMapSubType);
        }

        /// <summary>
        /// Plays the clear sound on the recorded chapter, if there is one, then continues the
        /// sequence; both paths end in ShakeScreenDone.
        /// </summary>
        public void RefreshUnlockedMarkDone()
        {
            if (null != _prevClearedChapter)
            {
                SoundMgr.PlayEff(_prevClearedChapter.gameObject, "/effect/ui_tongguan");
                this.ShakeScreenDone();
                this._prevClearedChapter = null;
            }
            else
            {
                this.ShakeScreenDone();
            }
        }

        /// <summary>
        /// Runs the rest of the unlock sequence as a coroutine so its waits do not block.
        /// </summary>
        public void ShakeScreenDone()
        {
            StartCoroutine(this.ShowNextUnlockedStageCoroutine());
        }

        /// <summary>
        /// Waits until the end of the frame. If an unlock is pending, it finds the target button
        /// while UnlockingChapterID still caps the search, then zeroes the ID. If that chapter is
        /// about to unlock, it waits 0.5 s, moves focus from the previous last-unlocked button,
        /// waits 0.3 s, and attaches the unlock effect 50 units above the button. It then waits for
        /// the button's own display coroutine to finish before moving the highlight, showing the
        /// message, guiding the finger and notifying the tutorial.
        /// </summary>
        private IEnumerator ShowNextUnlockedStageCoroutine()
        {
            yield return new WaitForEndOfFrame();
            if (MapProxy.instance.UnlockingChapterID > 0u)
            {
                ChapterBtnView view = this.GetLastUnlockedChapterButton();
                MapProxy.instance.UnlockingChapterID = 0u;
                if (null != view && view.WillBeUnlocked())
                {
                    yield return new WaitForSeconds(0.5f);
                    if (null != this._lastUnlockedChapterButton)
                    {
                        this._lastUnlockedChapterButton.BSetFocus = false;
                    }
                    view.BSetFocus = true;
                    yield return new WaitForSeconds(0.3f);
                    this.unlockEffect.transform.SetParent(view.transform, false);
                    this.unlockEffect.transform.localPosition = new Vector3(0f, 50f, 0f);
                    this.unlockEffect.gameObject.SetActive(true);
                    yield return this.StartCoroutine(view.RefreshDisplayStateCoroutine(this.unlockEffect.transform));
                    this.m_lastUnlockedChapterFX.transform.position = view.transform.position;
                    this.m_lastUnlockedChapterFX.gameObject.SetActive(true);
                    Alert.FlyWordsProperty(Language.GetLanguageById(10170056u));

                    if (GameController.instance.IsGuidingToBattle)
                    {
                        this.SetFigureObject(view.gameObject);
                        this.ShowFinger();
                    }

                    ((INotifier)Facade.Instance).SendNotification("NEW_HAND_OPEN_NEW_CHAPTER_ANI_COMP");
                }
            }
            // Runs even when no unlock was pending (the last chapter cleared), so the tabs are
            // released and the shown-state is always recorded once the chain finishes.
            this._onUnlockEffectPlaying = false;
            MapProxy.instance.HasShownNewChapterUnlockEffect();
            this._lastUnlockedChapterButton = null;
        }

        /// <summary>
        /// Shows the counter group only when the category has a total-times limit. The buy button
        /// appears only for Activity and GodChallenge, whether or not the counter is shown. The
        /// label fills in remaining and total, for example 3 and 5.
        /// </summary>
        private void ResetTotalRemainTimes(EMapSubType type)
        {
            bool hasTotalTimes;
            uint remainTimes;
            uint totalTimes;
            MapProxy.instance.CalTotalRemainTimes(type, out remainTimes, out totalTimes, out hasTotalTimes);
            this.m_TotalRemainTimesGroup.SetActive(hasTotalTimes);
            this.buyTimesBtn.SetActive(type == EMapSubType.Activity || type == EMapSubType.GodChallenge);
            if (hasTotalTimes)
            {
                this.m_TotalRemainTimesLabel.text = Language.GetLanguageById(10170209u, new object[]
                {
                    remainTimes,
                    totalTimes
                });
            }
        }

        public void ClickBackToHome()
        {
            UIMgr.instance.Close(EUILayer.PanelMin);
        }

        /// <summary>
        /// Checks the guard before touching the guide state, so a refused click leaves the guided
        /// flow running.
        /// </summary>
        public void ClickGoNormalStages()
        {
            if (this.m_eCurMapSubType == EMapSubType.Normal || _onUnlockEffectPlaying)
            {
                return;
            }
            GameController.instance.IsGuidingToBattle = false;
            // The tutorial overlay closes only when no function-open guide is active and the
            // player is outside the new-hand flow.
            if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHandProxy.instance.InNewHand)
            {
                NewHandController.instance.CloseNewHandView();
            }
            this.CurrentMapSubType = EMapSubType.Normal;
        }

        /// <summary>
        /// Unlike the Normal tab, this clears the guide state and may close the tutorial overlay
        /// even when the switch is refused. The switch needs the advanced map function to be open.
        /// </summary>
        public void ClickGoEliteStages()
        {
            GameController.instance.IsGuidingToBattle = false;
            if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHandProxy.instance.InNewHand)
            {
                NewHandController.instance.CloseNewHandView();
            }
            if (GameProxy.instance.FunctionIsOpen(FunctionType.AdvancedCopymap)
                && this.m_eCurMapSubType != EMapSubType.Hard
                && !this._onUnlockEffectPlaying)
            {
                this.CurrentMapSubType = EMapSubType.Hard;
            }
        }

        /// <summary>
        /// Like ClickGoEliteStages, but gated on the Epic function.
        /// </summary>
        public void ClickGoEpicStages()
        {
            GameController.instance.IsGuidingToBattle = false;
            if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHandProxy.instance.InNewHand)
            {
                NewHandController.instance.CloseNewHandView();
            }
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Epic)
                && this.m_eCurMapSubType != EMapSubType.Epic
                && !this._onUnlockEffectPlaying)
            {
                this.CurrentMapSubType = EMapSubType.Epic;
            }
        }

        /// <summary>
        /// Opens the purchase dialog for the current category; the counter updates later through
        /// BuyTotalTimesSuccessHandler.
        /// </summary>
        public void ClickBuyTimes()
        {
            GameController.instance.IsGuidingToBattle = false;
            if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHandProxy.instance.InNewHand)
            {
                NewHandController.instance.CloseNewHandView();
            }
            MapController.instance.ShowBuyMapCount(this.m_eCurMapSubType, null);
        }

        /// <summary>
        /// Undoes the global state this view set while open, namely the guide-check block, the
        /// guided flow and the stored chapter info view, then closes the view.
        /// </summary>
        public override void RealClose()
        {
            GameController.instance.ShouldBlockMainUIGuideChecking = false;
            GameController.instance.IsGuidingToBattle = false;
            UIUtil.m_ChapterInfoView = null;
            UIMgr.instance.Close(SelectChapterView.m_strPrefabPath);
        }

        /// <summary>
        /// Does nothing when no chapter is unlocked, because ClickChapterBtn ignores null.
        /// </summary>
        public void OpenNewestStage()
        {
            this.ClickChapterBtn(GetLastUnlockedChapterButton());
        }

        /// <summary>
        /// A locked chapter shows an error naming the level needed for the current category; Hard
        /// and Epic share one message text. An unlocked chapter opens the chapter info view and
        /// stores it globally so RealClose can clear it.
        /// </summary>
        public void ClickChapterBtn(ChapterBtnView cbv)
        {
            if (cbv == null)
            {
                return;
            }
            uint msgId = 0u;
            uint unlockLvByType = 0u;
            if (cbv.BIsLocked)
            {
                switch (this.m_eCurMapSubType)
                {
                    case EMapSubType.Normal:
                        {
                            msgId = 10170005u;
                            unlockLvByType = cbv.m_ChapterInfo.GetUnlockLvByType(EMapSubType.Normal);
                            break;
                        }
                    case EMapSubType.Hard:
                        {
                            msgId = 10170036u;
                            unlockLvByType = cbv.m_ChapterInfo.GetUnlockLvByType(EMapSubType.Hard);
                            break;
                        }
                    case EMapSubType.Epic:
                        {
                            msgId = 10170036u;
                            unlockLvByType = cbv.m_ChapterInfo.GetUnlockLvByType(EMapSubType.Epic);
                            break;
                        }
                }
                Alert.FlyWordErr(Language.GetLanguageById(msgId, new object[]
                {
                    unlockLvByType
                }));
                return;
            }
            ChapterInfoView chapterInfoView = UIMgr.instance.Open<ChapterInfoView>("ui/map/chapter_info_view");
            chapterInfoView.SetChapterInfoAndType(cbv.m_ChapterInfo, this.m_eCurMapSubType);
            UIUtil.m_ChapterInfoView = chapterInfoView;
        }

        /// <summary>
        /// Only level changes rebuild the list; existing buttons are reused and rebound, not
        /// recreated.
        /// </summary>
        private void Proc_PlayerLvUp(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            if (eBaseResType == EBaseResType.Level)
            {
                this.ResetChapterBtnList(this.m_eCurMapSubType);
            }
        }

        private void BuyTotalTimesSuccessHandler()
        {
            this.ResetTotalRemainTimes(this.m_eCurMapSubType);
        }

        private void DailyRefresh()
        {
            this.ResetTotalRemainTimes(this.m_eCurMapSubType);
        }

        /// <summary>
        /// A challenge result forces a full rebuild: the map is emptied or recreated if OnDestroy
        /// had nulled it, and all grid children are destroyed, so every chapter is cloned again
        /// before the counter refreshes.
        /// </summary>
        private void Proc_ChallengeRes(uint uiMapID)
        {
            if (this.m_dictChapterBtn != null)
            {
                this.m_dictChapterBtn.Clear();
            }
            else
            {
                this.m_dictChapterBtn = new Dictionary<uint, ChapterBtnView>();
            }
            TransformUtil.ClearChildren(this.m_gdChapterList.transform, true);
            this.ResetChapterBtnList(this.m_eCurMapSubType);
            this.ResetTotalRemainTimes(this.m_eCurMapSubType);
        }
    }
}
