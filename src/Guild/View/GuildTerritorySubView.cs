/*
 * Shows one guild territory in a sub-panel: a title, a visit button, a rotatable 3D model, and
 * either a send-patrol button or the running patrol's countdown, event log and rewards. DoShow
 * stores the MyTerritoryInfo in _info and picks one of three states. If the viewer is in their own
 * territory and it is unoccupied, the map's boss model is shown. If the territory is not
 * patrolling, the send-patrol button is shown. Otherwise the patrolling hero's model is shown. The
 * model coroutines then start a once-per-second InvokeRepeating tick that decrements _timer and
 * rebuilds the countdown labels, event log and reward grid. Click handlers branch on
 * GuildController.IsInOwnTerritory, so visitors get the suppress flow instead of battles and
 * patrols.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Hero.View;
using Zenlavio.Helper;
using Zenlavio.Game.Model;
using Zenlavio.Battle.Soldier;
using System.Collections.Generic;
using Zenlavio.Guild.Model;
using Zenlavio.Guild.Controller;
using Zenlavio.Map.Model;

namespace Zenlavio.Guild.View
{
	public class GuildTerritorySubView : MonoBehaviour
        {
        public GameObject UINode;
        public Transform EnemyModelNode;
        public UILabel lbVisitBtn;
        public GameObject goVisitReminder;
        public GameObject goEnemyNameNode;
        public UILabel lbEnemyName;
        public UILabel lbEnemyCountry;
        public GameObject btnSendPatrolHero;
        public UILabel lbTitle;
        public UILabel lbPatrolResultTitle;
        public GameObject goPatrolResultNode;
        public UIScrollView svPatrolResult;
        public UIGrid gdPatrolResult;
        public UIScrollView svPatrolRewards;
        public UIGrid gdPatrolRewards;
        public GameObject templatePatrolResult;
        public UILabel nextRewardCountDownLabel;
        public UILabel countDownLabel;
        public UILabel noRewardsHintLabel;
        public UILabel underSurrectionHintLabel;
        public GameObject sendHelpMessageBtn;
        public UILabel sendHelpMessageBtnLabel;
        public GameObject goGetRewards;
        public UILabel lbGetRewardsBtn;
        public GameObject goIndicator;
        /// <summary>
        /// Set by DoShow and read by every later method, so DoShow must run first; Refresh re-runs
        /// DoShow with this same value.
        /// </summary>
        MyTerritoryInfo _info;
        /// <summary>
        /// Map row for the territory's map id; it supplies bossID for the enemy model, and mapID
        /// and recommendFightCapacity for the battle prompt.
        /// </summary>
        MapData _currentMapData;
        SoldierInstance _soldierInstance;
        /// <summary>
        /// Patrol seconds left, measured against the server clock. The model coroutines set it,
        /// each tick takes one off, and it is clamped at 0, where the reward button appears.
        /// </summary>
        long _timer;

        /// <summary>
        /// Fixes the static label texts and hides the optional nodes, so nothing shows until DoShow
        /// chooses a state.
        /// </summary>
        public void Awake()
            {
            lbPatrolResultTitle.text = Language.GetLanguageById(14420015);
            noRewardsHintLabel.text = Language.GetLanguageById(14420023);
            underSurrectionHintLabel.text = Language.GetLanguageById(14420021);
            sendHelpMessageBtnLabel.text = Language.GetLanguageById(14420029);
            lbGetRewardsBtn.text = Language.GetLanguageById(14420032);
            goEnemyNameNode.SetActive(false);
            goVisitReminder.SetActive(false);
            underSurrectionHintLabel.gameObject.SetActive(false);
            sendHelpMessageBtn.SetActive(false);
            }
        public void DoShow(MyTerritoryInfo info)
            {
            // Stops the previous display's tick and any pending 0.3 s model coroutine, so neither
            // can write into the panel for the new territory.
            CancelInvoke();
            StopAllCoroutines();
            underSurrectionHintLabel.gameObject.SetActive(false);
            sendHelpMessageBtn.SetActive(false);
            _info = info;
            _info.RePopupEvents();
            _currentMapData = MapData.GetMapData(_info.TerritoryData.territoryMapID);
            ShowUI();
            goEnemyNameNode.SetActive(false);
            btnSendPatrolHero.SetActive(false);
            goPatrolResultNode.SetActive(false);
            // Empties the model node, the patrol log (its entries are direct children of the
            // scroll view) and the reward grid, so each DoShow rebuilds them from scratch.
            TransformUtil.ClearChildren(EnemyModelNode, true);
            TransformUtil.ClearChildren(svPatrolResult.transform, true);
            TransformUtil.ClearChildren(gdPatrolRewards.transform, true);
            svPatrolResult.ResetPosition();
            gdPatrolRewards.Reposition();
            svPatrolRewards.ResetPosition();
            // The viewer only fights for their own territory, so the boss is offered only when it
            // is both unoccupied and their own; every other case falls through to the patrol
            // checks.
            if (!GuildController.IsInOwnTerritory)
                {
                CancelInvoke();
                }
            if (!_info.TerritoryIsOccupied && GuildController.IsInOwnTerritory)
                {
                StartCoroutine(ShowEnemyModel(_currentMapData.bossID, false));
                }
            else if (!_info.IsTerritoryPatroling)
                {
                btnSendPatrolHero.SetActive(true);
                }
            else
                {
                StartCoroutine(ShowModel(_info.TerritoryPatrolingHeroID, true));
                }
            }
        /// <summary>
        /// Stopping coroutines here also cancels a model spawn still inside its 0.3 s wait, so no
        /// model appears after the panel is hidden.
        /// </summary>
        public void DoHide()
            {
            CancelInvoke();
            StopAllCoroutines();
            HideUI();
            HideModel();
            }
        void ShowUI()
            {
            goIndicator.SetActive(false);
            goGetRewards.SetActive(false);
            nextRewardCountDownLabel.gameObject.SetActive(false);
            countDownLabel.gameObject.SetActive(false);
            lbTitle.text = Language.GetLanguageById(_info.TerritoryData.nameUIWordsID);
            UpdateVisitLabel();
            UINode.SetActive(true);
            }
        /// <summary>
        /// After a 0.3 s delay, looks targetID up as a monster; if no row exists, it hands the same
        /// id to ShowModel to be built as a hero instead.
        /// </summary>
        System.Collections.IEnumerator ShowEnemyModel(uint targetID, bool isPatroling)
            {
            yield return new WaitForSeconds(0.3f);
            MonsterData _enemyData = MonsterData.GetMonsterData(targetID);
            if (_enemyData == null)
                {
                StartCoroutine(ShowModel(targetID, isPatroling));
                }
            else
                {
                _soldierInstance = SoldierInstance.CreateSoldierInstance(_enemyData, "idle");
                UIPanel uiPanel = this.gameObject.GetComponent<UIPanel>();
                // Renders the model one sorting order above this panel's UIPanel, so it draws over
                // the panel's widgets.
                _soldierInstance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(uiPanel.sortingOrder + 1);
                _soldierInstance.SoldierHeadView.ShowNameLabel(false);
                _soldierInstance.transform.SetParent(EnemyModelNode, false);
                // 60 × 2 gives 120 on each axis, and the particle systems under the node are
                // scaled by 0.3.
                EnemyModelNode.localScale = new Vector3(60f, 60f, 60f) * 2f;
                ParticleSystemScaler.SetParticleSystemScale(EnemyModelNode.gameObject, 0.3f);
                HeroPlayAniAndRotate hpaar = _soldierInstance.gameObject.AddComponent<HeroPlayAniAndRotate>();
                hpaar.isDrag = true;
                hpaar.isUI = true;
                _soldierInstance.ShowCapsuleCollider(true);
                _soldierInstance.transform.SetLayerRecursion(LayerMask.NameToLayer("NGUI"));
                SoldierInstance siEx = EnemyModelNode.GetChild(0).GetComponent<SoldierInstance>();
                siEx.PlayAni("idle_attack");
                Zenlavio.Mgr.SoundMgr.PlayEff(_soldierInstance.gameObject, _enemyData.soundEx);
                HeroPlayAniAndRotate rotate = _soldierInstance.gameObject.GetComponent<HeroPlayAniAndRotate>();
                // Not patrolling: the model is a clickable target, and the indicator and name
                // plate are shown. Patrolling: the click is only wired for a visitor when the
                // territory is under surrection.
                if (isPatroling == false)
                    {
                    //显示箭头提示还有点击事件
                    if (rotate != null) { rotate.clickModelActionHandler += ClickEnemyModel; }
                    goGetRewards.SetActive(false);
                    goIndicator.SetActive(true);
                    goEnemyNameNode.SetActive(true);
                    goPatrolResultNode.SetActive(false);
                    }
                else
                    {
                    if (!GuildController.IsInOwnTerritory && rotate != null && _info.TerritoryIsUnderSurrection)
                        { rotate.clickModelActionHandler += ClickEnemyModel; }
                    goIndicator.SetActive(false);
                    goEnemyNameNode.SetActive(false);
                    goPatrolResultNode.SetActive(true);
                    ShowTimer(true);

                    // Remaining time is the patrol length minus the time since the patrol began.
                    // For example, with a length of 7200 and 500 s elapsed, 6700 s remain; with
                    // 8000 s elapsed the result is −800, which is clamped to 0, so the first
                    // update already shows the reward button.
                    _timer = GameData.GetGameData().guildPatrolTime - (GameProxy.instance.ServerTimeTicksSEC - _info.PatrolBeginTime);
                    if (_timer < 0) _timer = 0;
                    UpdateCountDownAndRewards();
                    svPatrolRewards.ResetPosition();
                    // Ticks every second from a second on (the update above shows the start).
                    // CancelInvoke in the update stops it for visitors and at expiry.
                    InvokeRepeating("UpdateCountDownAndRewardsCoroutine", 1, 1);
                    }
                lbEnemyName.text = _enemyData.monsterNameWithColor;
                lbEnemyCountry.text = GameUtil.GetHeroCampName(_enemyData.eCountry);
                }
            }
        /// <summary>
        /// 显示英雄模型
        /// </summary>
        System.Collections.IEnumerator ShowModel(uint targetID, bool isPatroling)
            {
            yield return new WaitForSeconds(0.3f);
            Zenlavio.Hero.Model.HeroInfo heroInfo = new Zenlavio.Hero.Model.HeroInfo(targetID);
            _soldierInstance = SoldierInstance.CreateSoldierInstance(heroInfo, "home");
            UIPanel uiPanel = this.gameObject.GetComponent<UIPanel>();
            _soldierInstance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(uiPanel.sortingOrder + 1);
            _soldierInstance.SoldierHeadView.ShowNameLabel(false);
            _soldierInstance.transform.SetParent(EnemyModelNode, false);
            EnemyModelNode.localScale = new Vector3(60f, 60f, 60f) * 2f;
            ParticleSystemScaler.SetParticleSystemScale(EnemyModelNode.gameObject, 0.3f);
            HeroPlayAniAndRotate hpaar = _soldierInstance.gameObject.AddComponent<HeroPlayAniAndRotate>();
            hpaar.isDrag = true;
            hpaar.isUI = true;
            _soldierInstance.ShowCapsuleCollider(true);
            _soldierInstance.transform.SetLayerRecursion(LayerMask.NameToLayer("NGUI"));
            SoldierInstance siEx = EnemyModelNode.GetChild(0).GetComponent<SoldierInstance>();
            siEx.PlayAni("idle_attack");
            Zenlavio.Mgr.SoundMgr.PlayEff(_soldierInstance.gameObject, heroInfo.data.soundEx);
            HeroPlayAniAndRotate rotate = _soldierInstance.gameObject.GetComponent<HeroPlayAniAndRotate>();
            // The click handler goes on the HeroPlayAniAndRotate added above; each call adds a new
            // component, and the model node was emptied in DoShow, so the handler is subscribed
            // once per model.
            if (isPatroling == false)
                {
                //显示箭头提示还有点击事件
                if (rotate != null) { rotate.clickModelActionHandler += ClickEnemyModel; }
                goGetRewards.SetActive(false);
                goIndicator.SetActive(true);
                goEnemyNameNode.SetActive(true);
                goPatrolResultNode.SetActive(false);
                }
            else
                {
                if (!GuildController.IsInOwnTerritory && rotate != null && _info.TerritoryIsUnderSurrection)
                    { rotate.clickModelActionHandler += ClickEnemyModel; }
                goIndicator.SetActive(false);
                goEnemyNameNode.SetActive(false);
                goPatrolResultNode.SetActive(true);
                ShowTimer(true);
                _timer = GameData.GetGameData().guildPatrolTime - (GameProxy.instance.ServerTimeTicksSEC - _info.PatrolBeginTime);
                if (_timer < 0) _timer = 0;
                UpdateCountDownAndRewards();
                svPatrolRewards.ResetPosition();
                InvokeRepeating("UpdateCountDownAndRewardsCoroutine", 1, 1);
                }

            lbEnemyName.text = heroInfo.data.NameWithColor;
            lbEnemyCountry.text = GameUtil.GetHeroCampName(heroInfo.data.eCountry);
            }
        /// <summary>
        /// Removes only the model; the patrol log and reward grid are cleared on the next DoShow.
        /// </summary>
        void HideModel()
            {
            TransformUtil.ClearChildren(EnemyModelNode, true);
            }
        void HideUI()
            {
            UINode.SetActive(false);
            }

        /// <summary>
        /// Picks the visit-button caption by location, matching ClickVisit's two actions.
        /// </summary>
        void UpdateVisitLabel()
            {
            if (GuildController.IsInOwnTerritory)
                lbVisitBtn.text = GameBase.Language.Language.GetLanguageById(14449203);
            else
                lbVisitBtn.text = GameBase.Language.Language.GetLanguageById(14449204);
            }
        public void ClickOpenChooseHeroView()
            {
            UIMgr.instance.Open<GuildChoosePatrolHeroView>("ui/guild/guild_choose_patrol_hero_view");
            }

        /// <summary>
        /// Ignored until the patrol has ended; after that, the reward request is sent for this
        /// territory's id.
        /// </summary>
        public void ClickGetRewards()
            {
            if (_info.TerritoryPatrolEnd)
                GuildController.instance.SendGetTerritoryRewardRequest(_info.TerritoryID);
            }

        /// <summary>
        /// Visitors can only suppress a territory under surrection, and only while the proxy's
        /// suppress count is below the daily limit. For example, with a limit of 3 and a count of
        /// 1, the prompt receives 2; with a count of 3, an error flies instead. Owners may attack
        /// only if the previous territory is missing or already occupied. They then confirm a
        /// prompt showing the recommended capacity before the battle starts for this chapter and
        /// map.
        /// </summary>
        public void ClickEnemyModel()
            {
            if (!GuildController.IsInOwnTerritory)
                {
                if (_info.TerritoryIsUnderSurrection)
                    {
                    GameData gameData = GameData.GetGameData();
                    uint remainTimes = GuildProxy.instance.GetRemainSuppressTimes();
                    if (remainTimes < gameData.guildDailySuppressTimes)
                        Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14420014, gameData.guildDailySuppressTimes - remainTimes), () =>
                            {
                            GuildController.instance.SendSuppressMemberTerritoryRequest(GuildController.instance.CurrentVisitingMemberID, _info.TerritoryData.chapterID);
                            });
                    else
                        Alert.FlyWordErr(Language.GetLanguageById(14420017));
                    }
                // Visitors always stop here, whether or not a prompt was shown, so they never
                // reach the battle flow below.
                return;
                }
            MyTerritoryInfo prevTerritory = GuildProxy.instance.GetPrevTerritory(_info);
            if (prevTerritory != null && !prevTerritory.TerritoryIsOccupied)
                {
                Alert.FlyWordErr(Language.GetLanguageById(14420027, Language.GetLanguageById(prevTerritory.TerritoryData.nameUIWordsID), Language.GetLanguageById(_info.TerritoryData.nameUIWordsID)));
                return;
                }
            System.Action btnClick = () =>
            {
                GuildController.instance.StartTerritoryBattle(_info.TerritoryData.chapterID, _currentMapData.mapID);
            };
            Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14420001, _currentMapData.recommendFightCapacity), btnClick);
            }

        public void ClickVisit()
            {
            if (GuildController.IsInOwnTerritory)
                UIMgr.instance.Open<GuildMemberTerritoryListView>("ui/guild/guild_member_territory_list_view");
            else
                GuildController.instance.OpenGuildTerritory();
            }

        public void ClickAskHelp()
            {
            GuildController.instance.SendHelpSurrenctMessage(_info);
            }

        /// <summary>
        /// Requires an earlier DoShow, since it replays the stored _info.
        /// </summary>
        internal void Refresh()
            {
            DoShow(_info);
            }
        /// <summary>
        /// Target of the InvokeRepeating set up in the model coroutines, called by name; renaming
        /// it breaks the tick.
        /// </summary>
        void UpdateCountDownAndRewardsCoroutine()
            {
            _timer--;
            if (_timer < 0) _timer = 0;
            UpdateCountDownAndRewards();
            }
        /// <summary>
        /// Recomputes the whole patrol display. It runs once right after the model appears and then
        /// on each tick.
        /// </summary>
        void UpdateCountDownAndRewards()
            {
            // Visitors see no countdown or patrol log. The tick is stopped, and only the suppress
            // hint and indicator show, and only when the territory is under surrection. The hint
            // receives the daily limit minus the proxy's suppress count.
            if (!GuildController.IsInOwnTerritory)
                {
                CancelInvoke();
                GameData gameData = GameData.GetGameData();
                underSurrectionHintLabel.text = Language.GetLanguageById(14420005, gameData.guildDailySuppressTimes - GuildProxy.instance.GetRemainSuppressTimes());
                underSurrectionHintLabel.gameObject.SetActive(_info.TerritoryIsUnderSurrection);
                goPatrolResultNode.SetActive(false);
                nextRewardCountDownLabel.gameObject.SetActive(false);
                countDownLabel.gameObject.SetActive(false);
                goIndicator.SetActive(_info.TerritoryIsUnderSurrection);
                return;
                }
            underSurrectionHintLabel.text = Language.GetLanguageById(14420021);
            // When time runs out, the tick stops and the countdown gives way to the reward button;
            // otherwise both countdown labels are refreshed from _timer.
            if (_timer <= 0)
                {
                CancelInvoke();
                ShowTimer(false);
                underSurrectionHintLabel.gameObject.SetActive(false);
                goGetRewards.SetActive(true);
                }
            else
                {
                nextRewardCountDownLabel.text = Language.GetLanguageById(14420031, TimeUtil.FormatTimeToDHMS(_info.GetNextRewardTime(_timer)));
                countDownLabel.text = Language.GetLanguageById(14420013, TimeUtil.FormatTimeToDHMS(_timer));
                goGetRewards.SetActive(false);
                }
            string msg;
            List<GameResDataForSorting> rewards;
            // Takes events from _info until PopupNextEvent returns false. Each event may carry a
            // log line, a reward list, both or neither, and each non-null part is appended to the
            // display.
            while (_info.PopupNextEvent(out msg, out rewards))
                {
                if (msg != null)
                    {
                    GameObject go = Instantiate(templatePatrolResult) as GameObject;
                    go.transform.SetParent(svPatrolResult.transform, false);
                    go.GetComponent<UILabel>().text = msg;
                    go.SetActive(true);
                    // Placement is based on the label's printed height, so the text is set before
                    // its position is computed.
                    go.transform.localPosition = GenResultPosition(go.GetComponent<UILabel>().printedSize.y);
                    }
                if (rewards != null)
                    {
                    int i = 0, Imax = rewards.Count;
                    for (; i < Imax; i++)
                        {
                        // Each reward becomes a 70-scale clickable view with name and count, and
                        // dragging it scrolls svPatrolRewards.
                        GameResBigView view = GameResUtil.GetBaseResBigView(gdPatrolRewards.transform, false);
                        view.Scale = 70;
                        view.isEnabledCollider = true;
                        view.isShowCount = true;
                        view.isShowName = true;
                        view.GameResData = rewards[i];
                        view.SetDragScrollView(svPatrolRewards);
                        }
                    }
                }
            underSurrectionHintLabel.gameObject.SetActive(_info.TerritoryIsUnderSurrection);
            // The help button follows the hint's own active state, so both appear exactly when the
            // territory is under surrection.
            sendHelpMessageBtn.SetActive(underSurrectionHintLabel.gameObject.activeSelf); //侵略时才有求援按钮
            gdPatrolRewards.Reposition();
            // The empty-reward hint appears only when the grid has no children after the events
            // above were added.
            noRewardsHintLabel.gameObject.SetActive(gdPatrolRewards.transform.childCount == 0);
            }
        /// <summary>
        /// Stacks log lines downward. This is called after the new label is already parented, so
        /// childCount includes it and child count−2 is the previous line. A lone first line goes to
        /// (−150, 110, 0). Each later line sits below the previous one by half of each height plus
        /// 10. For example, with a previous height of 40 and a new height of 20, y drops by 30 + 10
        /// = 40, from 110 to 70.
        /// </summary>
        Vector3 GenResultPosition(float childHeight)
            {
            Transform parent = svPatrolResult.transform;
            if (parent.childCount == 1) return new Vector3(-150, 110, 0);
            Transform lastChild = svPatrolResult.transform.GetChild(parent.childCount - 2);
            float prevHeight = lastChild.GetComponent<UILabel>().printedSize.y;
            return lastChild.localPosition - new Vector3(0, (childHeight + prevHeight) / 2 + 10);
            }
        /// <summary>
        /// Shows or hides both countdown labels together.
        /// </summary>
        void ShowTimer(bool notExpired)
            {
            nextRewardCountDownLabel.gameObject.SetActive(notExpired);
            countDownLabel.gameObject.SetActive(notExpired);
            }
        }
    }
