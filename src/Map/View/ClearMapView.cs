/*
 * Runs a repeated sweep of one map, showing each run's rewards as a sliding row while animating
 * the player's level and exp bar. SetBaseData must supply the map and target count before Start,
 * which subscribes to MapProxy events and calls Init to schedule the first run. Each reply adds a
 * ClearMapResultBtnView row, and that row later calls InvokeExpIncreasing and
 * OnCurrentClearFinish. OnCurrentClearFinish either starts the next run or opens a level-up or
 * world-boss popup. A popup pauses the loop until its close callback calls StartNextClear.
 */
using UnityEngine;
using System.Collections;
using Zenlavio;
using Zenlavio.Map.Model;
using Zenlavio.Map.Controller;
using Zenlavio.Game;
using GameBase.Language;
using System.Collections.Generic;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.WorldBoss.Model;
using Zenlavio.WorldBoss.View;

namespace Zenlavio.Map.View
{
    public class ClearMapView : MonoBehaviour
    {
        public GameObject m_goCore;

        private MapInfo m_MapInfo;

        public static string m_strPrefabPath = "ui/map/clear_map_view";
        /// <summary>
        /// m_pause freezes the level loop of the exp animation and stops OnCurrentClearFinish from
        /// starting another run. The popup close callbacks clear it.
        /// </summary>
        private bool m_pause;
        /// <summary>
        /// m_currentClearTimes goes up when a run is scheduled, so during a run it holds that run's
        /// 1-based number.
        /// </summary>
        private uint m_targetClearTimes, m_currentClearTimes;
        public float m_clearInterval;
        public UILabel m_lbTitle, m_lbClearFinish;
        public ClearMapResultBtnView m_clearMapResultBtnTemplate;

        public UIScrollView svClearMapResult;
        // 使用gridLayout来布局展现清剿结果
        public UIGrid m_gdClearMapResult;

        public GameObject m_Mask;
        public UILabel playerLvLabel;
        public UIProgressBar playerExpBar;

        public float m_animDuration = 0.4F;
        /// <summary>
        /// _prevLevel and _prevExp are the values the bar currently shows. _runStartLevel is the
        /// level when the current run was scheduled.
        /// </summary>
        private uint _prevLevel;
        private uint _prevExp;
        private uint _runStartLevel;
        private bool _closing;

        private bool _clearing;

        public bool Clearing
        {
            set { _clearing = value; }
        }

        private bool _shouldShowLevelUpView = false;
        private void Start()
        {
            UIUtil.PlayOpenViewAni(m_goCore, UIUtil.EViewAniType.Null);
            // 注册扫荡响应事件
            MapProxy.instance.Event_ChallengeRetHandler += Proc_ChallengeRet;
            MapProxy.instance.Event_ChallengeResHandler += Proc_ChallengeRes;
            // 初始化数据
            Init();
        }

        private void OnDestroy()
        {
            // 反注册扫荡响应事件
            MapProxy.instance.Event_ChallengeRetHandler -= Proc_ChallengeRet;
            MapProxy.instance.Event_ChallengeResHandler -= Proc_ChallengeRes;
            // Cancels a pending run request so it cannot fire after the view is destroyed.
            CancelInvoke("SendClearMapMsg");
            Alert.HideWaitingView();
        }

        private void Init()
        {
            _prevLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            _prevExp = GameProxy.instance.GetBaseRes(EBaseResType.Exp);
            m_lbTitle.text = Language.GetLanguageById(10170027);
            m_lbClearFinish.text = Language.GetLanguageById(10170052);
            m_lbClearFinish.transform.parent.gameObject.SetActive(false);
            m_Mask.SetActive(true);

            SetPlayerLvAndExp();

            m_gdClearMapResult.Reposition();
            StartNextClear();
        }

        /// <summary>
        /// Sets the controller's star value to 3. It then sends the CLEAR_UP challenge request for
        /// this map with count 1, followed by the finish message.
        /// </summary>
        private void SendClearMapMsg()
        {
            MapController.instance._Star = 3;
            MapController.instance.SendMsg_C2S_ChallengeReq(m_MapInfo.data.mapID, 1, EBattleReqType.CLEAR_UP);
            MapController.instance.SendMsg_C2S_FinishChallenge(1, 3);
        }

        /// <summary>
        /// 暂停清剿
        /// </summary>
        public void StopClear()
        {
            m_lbClearFinish.transform.parent.gameObject.SetActive(true);
            m_Mask.SetActive(false);
        }

        /// <summary>
        /// 设置基本数据
        /// </summary>
        public void SetBaseData(MapInfo mi, uint targetClearTimes)
        {
            m_MapInfo = mi;
            m_targetClearTimes = targetClearTimes;
        }

        /// <summary>
        /// 关闭button消息响应
        /// </summary>
        public void ClickClose()
        {
            // While a run is being shown, closing is only recorded. OnCurrentClearFinish or
            // CloseLevelUpView does the actual close once the run ends.
            if (_clearing)
            {
                _closing = true;
                return;
            }

            UIMgr.instance.Close(m_strPrefabPath);
        }

        public void ClickRewardItemBtn()
        {
        }

        public void ClcikClearFinish()
        {
            // CancelInvoke with no argument drops every pending Invoke on this component,
            // including a scheduled SendClearMapMsg.
            CancelInvoke();
            ClickClose();
        }

        public void Proc_ChallengeRet(uint uiMapID, uint uiHeroExp,
               List<GameResData> gameResDataList)
        {

            _clearing = true;
            // row is 0-based, and StartNextClear has already made m_currentClearTimes at least 1.
            // For run 3, row is 2, so the new row tweens from x -506 to x 0 at y -2 × cellHeight.
            uint row = m_currentClearTimes - 1;

            if (m_currentClearTimes > 2)
            {
                svClearMapResult.SetDragAmount(1, 1, false);
                svClearMapResult.ResetPosition();
            }

            GameObject rsBtn = Instantiate(m_clearMapResultBtnTemplate.gameObject) as GameObject;
            rsBtn.transform.SetParent(m_gdClearMapResult.transform, false);
            rsBtn.transform.localPosition = new Vector3(-506,- row * m_gdClearMapResult.cellHeight);
            ClearMapResultBtnView btnView = rsBtn.GetComponent<ClearMapResultBtnView>();
            btnView.setData(Language.GetLanguageById(10170028, m_currentClearTimes), gameResDataList, true);
            rsBtn.SetActive(true);
            TweenPosition.Begin(rsBtn, m_animDuration, new Vector3(0, - row * m_gdClearMapResult.cellHeight));
        }

        private void SetPlayerLvAndExp()
        {
            m_gdClearMapResult.Reposition();
            svClearMapResult.ResetPosition();

            // lv label
            playerLvLabel.text = Language.GetLanguageById(10180005, _prevLevel);
            // progress
            PlayerExpData playerExp = PlayerExpData.GetPlayerExpData(_prevLevel);
            
            // The bar fraction is current exp over the exp that level requires; 150 of 600 gives
            // 0.25.
            playerExpBar.value = (float) _prevExp / playerExp.playerExp;
        }
        /// <summary>
        /// Stops any running animation and restarts it from the displayed values toward the live
        /// level and exp.
        /// </summary>
        public void InvokeExpIncreasing()
        {
            uint newLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            uint newExp = GameProxy.instance.GetBaseRes(EBaseResType.Exp);

            StopAllCoroutines();
            StartCoroutine(SetPlayerLvAndExpCoroutine(newLevel, newExp));
        }
        /// <summary>
        /// Raises the shown exp by 1 every 0.04 s. It fills each level to that level's requirement,
        /// then moves up a level with exp reset to 0, and finally climbs to newExp within newLevel.
        /// Example: shown level 5 at 580/600 and new level 6 with exp 10 take 20 steps, then 10
        /// steps, about 1.2 s in all. If m_pause is set, the level loop waits; if it is still set
        /// when that loop ends, the final fill is skipped.
        /// </summary>
        private System.Collections.IEnumerator SetPlayerLvAndExpCoroutine(uint newLevel, uint newExp)
        {
            // lv label
            playerLvLabel.text = Language.GetLanguageById(10180005, _prevLevel);
            // progress
            PlayerExpData data = PlayerExpData.GetPlayerExpData(_prevLevel);
            float progress = (float)_prevExp / data.playerExp;
            playerExpBar.value = progress;

            WaitForSeconds wait = new WaitForSeconds(0.04f);
            uint targetExp = newExp;
            while (_prevLevel < newLevel)
            {
                if (!m_pause)
                {
                    data = PlayerExpData.GetPlayerExpData(_prevLevel);
                    targetExp = data.playerExp;
                    while (_prevExp < targetExp)
                    {
                        yield return wait;
                        _prevExp += 1;

                        playerExpBar.value = (float) _prevExp / data.playerExp;
                    }
                    _prevLevel++;
                    _prevExp = 0;
                    playerLvLabel.text = Language.GetLanguageById(10180005, _prevLevel);
                    playerExpBar.value = 0;
                    _shouldShowLevelUpView = true;
                }
                else
                {
                    yield return wait;
                }
            }

            if (!m_pause)
            {
                data = PlayerExpData.GetPlayerExpData(newLevel);
                targetExp = newExp;
                while (_prevExp < targetExp)
                {
                    yield return wait;
                    _prevExp += 1;

                    playerExpBar.value = (float)_prevExp / data.playerExp;
                }
            }
            StopAllCoroutines();
        }

        private void Proc_ChallengeRes(uint uiMapID)
        {
            m_MapInfo = MapProxy.instance.GetMapInfo(uiMapID);
        }

        /// <summary>
        /// Close callback of the level-up view: carries out a deferred close if one was requested,
        /// otherwise resumes the loop.
        /// </summary>
        private void CloseLevelUpView()
        {
            if (_closing)
            {
                ClickClose();
                return;
            }
            m_pause = false;
            StartNextClear();
        }
        private void CloseWorldBossNotificationView()
        {
            m_pause = false;
            StartNextClear();
        }

        private void Proc_PlayerLvUp(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            if (eBaseResType != EBaseResType.Level)
            {
                return;
            }
            m_pause = true;

            GameProxy.instance.TriggerLevel(CloseLevelUpView);
        }
        /// <summary>
        /// Takes the live level and exp as both the display baseline and the run start. It then
        /// schedules the next request after m_clearInterval unless the target count has been
        /// reached.
        /// </summary>
        public void StartNextClear()
        {
            _prevLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            _prevExp = GameProxy.instance.GetBaseRes(EBaseResType.Exp);
            _runStartLevel = _prevLevel;
            if (m_currentClearTimes < m_targetClearTimes)
            {
                ++m_currentClearTimes;
                Invoke("SendClearMapMsg", m_clearInterval);
            }
        }

        /// <summary>
        /// The order matters. The level-up check may set m_pause, then a pending world-boss notice
        /// also pauses the loop and is cleared so it shows once. Only an unpaused loop with runs
        /// left starts the next run. After the final run, the finish panel shows and the mask
        /// hides.
        /// </summary>
        public void OnCurrentClearFinish()
        {
            // A deferred close happens here only when no level-up view opened; otherwise
            // CloseLevelUpView handles it.
            if (!TryTriggerLevelUpView())
            {
                if (_closing)
                {
                    UIMgr.instance.Close(m_strPrefabPath);
                }
            }
            _clearing = false;
            if (WorldBossProxy.instance.newWorldBossInfo != null)
            {
                m_pause = true;
                WorldBossNotificationView worldBossNotification = UIMgr.instance.Open<WorldBossNotificationView>("ui/world_boss/world_boss_notification_view");
                worldBossNotification.SetInfoWithCloseAction(WorldBossProxy.instance.newWorldBossInfo, CloseWorldBossNotificationView);
                WorldBossProxy.instance.newWorldBossInfo = null;
            }
            if (m_currentClearTimes < m_targetClearTimes)
            {
                if (!m_pause)
                    StartNextClear();
            }
            else
            {
                m_lbClearFinish.transform.parent.gameObject.SetActive(true);
                m_Mask.SetActive(false);
            }
        }

        /// <summary>
        /// Returns whether a level-up view was actually opened, and sets m_pause to that result so
        /// the loop waits only while a view is shown.
        /// </summary>
        private bool TryTriggerLevelUpView()
        {
            bool ret = false;
            uint newLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            // The level is compared with _runStartLevel as it was set by StartNextClear, so any gain
            // during this run shows the popup once.
            _shouldShowLevelUpView = false;
            if (_runStartLevel < newLevel)
            {
                _shouldShowLevelUpView = true;
            }
            if (_shouldShowLevelUpView)
            {
                _shouldShowLevelUpView = false;
                ret = GameProxy.instance.TriggerLevel(CloseLevelUpView);
                m_pause = ret;
            }
            return ret;

        }
    }
}
