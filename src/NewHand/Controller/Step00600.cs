/*
 * Guides the first battle through its ultimate skills. Start skips the step, after syncing it to
 * the server, when the first normal map entry already has stars. Otherwise it turns off the forced
 * combo-skill flag, then listens for the battle view and level-up view and for BattleProxy and
 * BattleComboController events. When a friendly soldier's anger reaches the maximum, which is
 * prompted at most twice, that soldier's battle item is raised above the mask and time is frozen
 * until PlayDaZhaoAction clears the guidance. Battle end syncs the step, and opening the level-up
 * view finishes it.
 */
using System;
using UnityEngine;
using Observers;
using Observers.Interfaces;
using Zenlavio.Battle.View;
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.UI;
using Zenlavio.Game.Model;
using Zenlavio.Battle.Controller;
using Zenlavio.Levelup.View;
using Zenlavio.NewHand.Model;
using Zenlavio.MainUI;

namespace Zenlavio.NewHand.Controller
{
    /// <summary>
    /// 封装战斗动作
    /// </summary>
    public class Step00600 : StepBase
    {
        /// <summary>
        /// Counts full-anger prompts shown. The check `&gt; 1` allows two: 0 becomes 1, 1 becomes
        /// 2, and at 2 further prompts are skipped.
        /// </summary>
        private byte _angerFullNum;

        /// <summary>
        /// Counts friendly ultimate casts. Only the first and second map to leave points.
        /// </summary>
        private int _daZhaoIndex;

        public Step00600()
        {
        }

        private void Start()
        {
            if (Map.Model.MapProxy.instance.GetMapInfoList(1, Game.EMapSubType.Normal)[0].m_uiStar > 0)
            {
                // Unlike the skip in the dungeon-entry step, this path syncs the step to the
                // server before finishing it.
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.FinshStep(this);
                return;
            }

            NewHandProxy.instance.newHandMustComboSkill = false; // 屏蔽第一队的必须打连技

            BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
            if (battleView != null)
            {
                // The built notification is named after the main UI path, but OpenedBattleView
                // reads only its Type.
                OpenedBattleView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
            }
            else
            {
                Facade.Instance.RegisterObserver(BattleView.PrefabPath, OpenedBattleView);
            }

            Facade.Instance.RegisterObserver(LevelupView.PrefabPath, OpenedLevelupView);

            BattleProxy.instance.changeSoldierAngerHandler += ChangeSoldierAngerHandler;
            BattleComboController.instance.playDaZhaoAction += PlayDaZhaoAction;

            BattleProxy.instance.battleEndHandler += BattleEndHandler;
        }

        private void OnDestroy()
        {
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(BattleView.PrefabPath, OpenedBattleView);
                Facade.Instance.RemoveObserver(LevelupView.PrefabPath, OpenedLevelupView);
            }

            BattleProxy.instance.changeSoldierAngerHandler -= ChangeSoldierAngerHandler;
            BattleComboController.instance.playDaZhaoAction -= PlayDaZhaoAction;

            BattleProxy.instance.battleEndHandler -= BattleEndHandler;
        }

        private bool OpenedBattleView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.OpenNewHandView();
                // The overlay opens with its mask hidden; the mask is shown only when a prompt
                // fires.
                NewHandController.instance.ShowMask(false);
            }
            return true;
        }

        private void ChangeSoldierAngerHandler(SoldierInstance si, float oldAnger, float newAnger)
        {
            if (si.BattleSoldierInfo.isEnemy) return;

            // The check uses the soldier's current Anger, not newAnger, against the game-wide
            // angerMax.
            if (si.BattleSoldierInfo.Anger < GameData.GetGameData().angerMax) return;

            if (_angerFullNum > 1) return;

            ++_angerFullNum;

            BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);

            // 克隆一个依队伍位置为id的技能节点，直接赋值，方便操作
            BattleSoldierItem bsi = NewHandController.instance.ExceptGameObject(battleView.battleSoldierItemList[si.BattleSoldierInfo.formulaIndex].gameObject).GetComponent<BattleSoldierItem>();
            // Copies the soldier info from the original item at the same formation index into the
            // returned item.
            bsi.BattleSoldierInfo = battleView.battleSoldierItemList[si.BattleSoldierInfo.formulaIndex].BattleSoldierInfo;
            UIEventTrigger uet = bsi.GetComponent<UIEventTrigger>();
            // Rebinds parameter 0 of the first press, release and drag-over delegates to the
            // returned item, so those handlers receive it rather than the original.
            EventDelegate.Parameter param = new EventDelegate.Parameter(bsi);
            uet.onPress[0].parameters[0] = param;
            uet.onRelease[0].parameters[0] = param;
            uet.onDragOver[0].parameters[0] = param;

            NewHandController.instance.ShowMask(true);

            NewHandController.instance.GuiderTalk(900001115, new UnityEngine.Vector3(-50, 0, 0));

            // Freezes scaled time while the player is prompted to cast.
            UnityEngine.Time.timeScale = 0f;
        }

        /// <summary>
        /// Undoes the prompt for any friendly ultimate, whether or not a prompt is showing.
        /// </summary>
        private void PlayDaZhaoAction(SoldierInstance si)
        {
            if (si.BattleSoldierInfo.isEnemy) return;

            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0);

            BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);

            // Here the original item from the list is used, and its trigger parameters are pointed
            // back at that same original item.
            BattleSoldierItem bsi = battleView.battleSoldierItemList[si.BattleSoldierInfo.formulaIndex];
            UIEventTrigger uet = bsi.GetComponent<UIEventTrigger>();
            EventDelegate.Parameter param = new EventDelegate.Parameter(bsi);
            uet.onPress[0].parameters[0] = param;
            uet.onRelease[0].parameters[0] = param;
            uet.onDragOver[0].parameters[0] = param;

            ++_daZhaoIndex;

            // For example, the first friendly cast records FirstDaZhaoDone, the second records
            // SeconedDaZhaoDone, and the third onward records nothing.
            switch (_daZhaoIndex)
            {
                case 1:
                    NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.FirstDaZhaoDone);
                    break;
                case 2:
                    NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.SeconedDaZhaoDone);
                    break;
            }
        }

        /// <summary>
        /// Records BattleWin whatever the end type or star count. The step stays open until the
        /// level-up view appears.
        /// </summary>
        private void BattleEndHandler(EBattleEndType eBattleEndType, byte starNum)
        {
            NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.BattleWin);
            NewHandController.instance.SyncServerStep(stepIndex);

            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0);
        }

        /// <summary>
        /// Finishes the step on the level-up view's "open", after recording its leave point.
        /// </summary>
        private bool OpenedLevelupView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.OpenedLevelupView);

                NewHandController.instance.FinshStep(this);
            }
            return true;
        }
    }
}
