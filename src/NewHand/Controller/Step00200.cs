/*
 * Drives the first scripted tutorial battle. Start clears the must-combo flag, opens the guide
 * overlay without its mask, marks the first tutorial battle, listens for GameController entering
 * battle, and stores a fixed BattleStartInfo on GameController. Once the battle is entered,
 * EnterBattleHandler hooks the anger, battle-end and combo events. Those events pause time and
 * spotlight soldier slots at set moments: first when a friendly soldier reaches full anger, then
 * after the big-move story for the slot 0 to slot 5 drag. Battle end reports the step, finishes it
 * and opens the create view, and OnDestroy removes the subscriptions it added.
 */
using System.Collections.Generic;
using UnityEngine;
using Observers;
using Observers.Interfaces;
using MDebug;
using Zenlavio;
using Zenlavio.Battle;
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.Model;
using Zenlavio.Hero.Model;
using Zenlavio.NewHand;
using Zenlavio.NewHand.Model;
using Zenlavio.NewHand.View;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.Soldier;
using System;
using Zenlavio.Battle.View;
using GameBase.ResMgr;
using Zenlavio.CreatePlayer.View;
using Zenlavio.Startup;

namespace Zenlavio.NewHand.Controller
{
    public class Step00200 : StepBase
    {
        /// <summary>
        /// Guide talk ids, read at index 0 for the first full-anger prompt and at index 1 after the
        /// big-move story, each paired with the same index of _guiderTalkPosArr.
        /// </summary>
        uint[] _guiderTalkArr = new uint[] { 900001123, 900001125, 900001126, 900001127 };
        Vector3[] _guiderTalkPosArr = new Vector3[] { new Vector3(100f, 60f, 0f), new Vector3(100f, 60f, 0f) };
        /// <summary>
        /// Counts friendly soldiers that reached full anger; the guard in ChangeSoldierAngerHandler
        /// stops counting at 3, so the byte cannot wrap.
        /// </summary>
        byte _angerFullNum = 0;
        /// <summary>
        /// Object returned by the last spotlight on the activated combo line, kept so the next
        /// notification can clear it before spotlighting again.
        /// </summary>
        GameObject _lineListCamboSkillActivedGo;
        void Start()
        {
			NewHandProxy.instance.newHandMustComboSkill = false;
			NewHandController.instance.OpenNewHandView();
			NewHandController.instance.ShowMask(false);
			NewHandProxy.instance.isFirstNewHandBattle = true;

			// Battle-side events are hooked from this callback rather than here, because
			// BattleProxy and BattleComboController are used from that handler; OnDestroy removes
			// this subscription.
			GameController.instance.enterBattleHandler += EnterBattleHandler;

			CreateBattle();
        }

        void OnDestroy()
        {
            NewHandProxy.instance.isFirstNewHandBattle = false;

            GameController.instance.enterBattleHandler -= EnterBattleHandler;

			// Battle-side unsubscriptions run only when BattleProxy.instance exists, and the combo
			// controller removals sit inside the same check.
			if (BattleProxy.instance != null)
			{
				BattleProxy.instance.changeSoldierAngerHandler -= ChangeSoldierAngerHandler;
				BattleProxy.instance.battleEndHandler -= BattleEndHandler;
				BattleComboController.instance.playComboSkillActoin -= PlayComboSkillActoin;
				BattleComboController.instance.playDaZhaoAction -= PlayDaZhaoAction;
				BattleComboController.instance.firstNewHandAfterDaZhaoStroyEndAction -= FirstNewHandAfterDaZhaoStroyEndAction;
			}
            // The combo-line observer can still be registered if the step ends before a friendly
            // combo plays, so it is removed here too.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver("NEW_HAND_BATTLE_VIEW_LINELISTCAMBOSKILLACTIVED_CHANGE", ChangeLineListCamboSkillActived);
            }
        }

        void EnterBattleHandler()
        {
            // Reopens the overlay without a mask once the battle is entered, then hooks the battle
            // events that drive the prompts below.
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ShowMask(false);
            BattleProxy.instance.changeSoldierAngerHandler += ChangeSoldierAngerHandler;
            BattleProxy.instance.battleEndHandler += BattleEndHandler;
            BattleComboController.instance.playComboSkillActoin += PlayComboSkillActoin;
            BattleComboController.instance.playDaZhaoAction += PlayDaZhaoAction;
            BattleComboController.instance.firstNewHandAfterDaZhaoStroyEndAction += FirstNewHandAfterDaZhaoStroyEndAction;
        }

        void ChangeSoldierAngerHandler(SoldierInstance si, float oldAnger, float newAnger)
        {
            // Reacts to at most three friendly soldiers reaching full anger: the first pauses with
            // a prompt, the second requires a combo skill, the third only raises the count, and
            // later calls return here.
            if (_angerFullNum > 2)
            {
                return;
            }

            if (si.BattleSoldierInfo.isEnemy)
            {
                return;
            }

            // Only a soldier at or above angerMax counts; e.g. with angerMax 100, anger 99 returns
            // here and anger 100 goes on to the increment.
            if (si.BattleSoldierInfo.Anger < GameData.GetGameData().angerMax)
            {
                return;
            }

            _angerFullNum++;

            BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
            // After the increment, a count of 1 marks the first full-anger friendly soldier, so
            // talk and position index 0 are used.
            if (_angerFullNum <= 1)
            {
                // The slot is picked by the soldier's formulaIndex. The object returned by
                // ExceptGameObject gets the original item's BattleSoldierInfo, and the first
                // parameter of its first press, release and drag-over triggers is rebound to it,
                // so input on it reports that item.
                BattleSoldierItem battleSoldierItem = NewHandController.instance.ExceptGameObject(battleView.battleSoldierItemList[si.BattleSoldierInfo.formulaIndex].gameObject).GetComponent<BattleSoldierItem>();
                battleSoldierItem.BattleSoldierInfo = battleView.battleSoldierItemList[si.BattleSoldierInfo.formulaIndex].BattleSoldierInfo;
                UIEventTrigger uiet = battleSoldierItem.GetComponent<UIEventTrigger>();
                EventDelegate.Parameter newPatameter = new EventDelegate.Parameter(battleSoldierItem);
                uiet.onPress[0].parameters[0] = newPatameter;
                uiet.onRelease[0].parameters[0] = newPatameter;
                uiet.onDragOver[0].parameters[0] = newPatameter;

                NewHandController.instance.ShowMask(true);
                NewHandController.instance.GuiderTalk(_guiderTalkArr[_angerFullNum - 1], _guiderTalkPosArr[_angerFullNum - 1]);
                // Time scale 0 freezes time-scaled updates until something sets it back.
                Time.timeScale = 0f;
            }
            else if (_angerFullNum == 2)
            {
                // The second full-anger soldier flags that the tutorial now requires a combo
                // skill.
                NewHandProxy.instance.newHandMustComboSkill = true;
            }
        }

        void BattleEndHandler(EBattleEndType eBattleEndType, byte starNum)
        {
            // Both arguments are ignored, so any end type or star count finishes the step and
            // opens the create view.
            NewHandController.instance.SyncServerStep(stepIndex);
            NewHandController.instance.FinshStep(this);
			UIMgr.instance.Open(CreateView.PrefabPath);
        }
        void PlayComboSkillActoin(bool isEnemy)
        {
            // Only the player's combo acts here: it drops the combo-line observer registered after
            // the big-move story and brings the overlay back without the mask.
            if (isEnemy)
            {
                return;
            }

            Facade.Instance.RemoveObserver("NEW_HAND_BATTLE_VIEW_LINELISTCAMBOSKILLACTIVED_CHANGE", ChangeLineListCamboSkillActived);
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ShowMask(false);
        }

        void PlayDaZhaoAction(Zenlavio.Battle.Soldier.SoldierInstance si)
        {
            if (si.BattleSoldierInfo.isEnemy)
            {
                return;
            }

            // On a friendly big move, the mask and every spotlight are dropped, talk is called
            // with 0, and a leave point is synced.
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0);
            NewHandController.instance.SyncLeavePoint(600100200);
        }

        void FirstNewHandAfterDaZhaoStroyEndAction()
        {
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ShowMask(true);

            BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
            // Slots 0 and 5 are the two ends of the drag, and CreateBattle puts heroes in both.
            // Each returned object gets its original's BattleSoldierInfo and has its trigger
            // parameters rebound, as in the first full-anger prompt; slot 5 uses its own parameter
            // object.
            BattleSoldierItem battleSoldierItem0 = NewHandController.instance.ExceptGameObject(battleView.battleSoldierItemList[0].gameObject).GetComponent<BattleSoldierItem>();
            BattleSoldierItem battleSoldierItem1 = NewHandController.instance.ExceptGameObject(battleView.battleSoldierItemList[5].gameObject).GetComponent<BattleSoldierItem>();
            battleSoldierItem0.BattleSoldierInfo = battleView.battleSoldierItemList[0].BattleSoldierInfo;
            UIEventTrigger uiet = battleSoldierItem0.GetComponent<UIEventTrigger>();
            EventDelegate.Parameter newPatameter = new EventDelegate.Parameter(battleSoldierItem0);
            uiet.onPress[0].parameters[0] = newPatameter;
            uiet.onRelease[0].parameters[0] = newPatameter;
            uiet.onDragOver[0].parameters[0] = newPatameter;

            battleSoldierItem1.BattleSoldierInfo = battleView.battleSoldierItemList[5].BattleSoldierInfo;
            uiet = battleSoldierItem1.GetComponent<UIEventTrigger>();
            EventDelegate.Parameter newPatameter1 = new EventDelegate.Parameter(battleSoldierItem1);
            uiet.onPress[0].parameters[0] = newPatameter1;
            uiet.onRelease[0].parameters[0] = newPatameter1;
            uiet.onDragOver[0].parameters[0] = newPatameter1;

            // The combo-line widget is spotlighted too, and the observer registered below tracks
            // its activated state.
            NewHandController.instance.ExceptGameObject(battleView.lineListComboSkillCan.gameObject);

            Facade.Instance.RegisterObserver("NEW_HAND_BATTLE_VIEW_LINELISTCAMBOSKILLACTIVED_CHANGE", ChangeLineListCamboSkillActived);

            NewHandController.instance.HideArrow();
            // Any earlier arrow is hidden, then a drag arrow runs from the slot 0 item's position
            // to the slot 5 item's position.
            NewHandController.instance.ShowDragArrow(battleView.battleSoldierItemList[0].transform.position, battleView.battleSoldierItemList[5].transform.position);
            NewHandController.instance.GuiderTalk(_guiderTalkArr[1], _guiderTalkPosArr[1]);

            // Pauses time, as the first full-anger prompt does.
            Time.timeScale = 0f;
        }

        /// <summary>
        /// Returns false without changes when either view is missing. Otherwise it swaps the
        /// spotlight, clearing the previous activated-line object before making a new one, so at
        /// most one is held.
        /// </summary>
        bool ChangeLineListCamboSkillActived(INotification note)
        {
            GameObject newHandViewGo = UIMgr.instance.Get(NewHandView.PrefabPath);
            if (newHandViewGo == null)
            {
                return false;
            }

            BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
            if (battleView == null)
            {
                return false;
            }
            if (_lineListCamboSkillActivedGo != null)
            {
                NewHandController.instance.ClearExceptGameObject(_lineListCamboSkillActivedGo);
            }
            _lineListCamboSkillActivedGo = NewHandController.instance.ExceptGameObject(battleView.lineListCamboSkillActived.gameObject);
            NewHandController.instance.HideArrow();

            return true;
        }

        void CreateBattle()
        {
            BattleStartInfo battleStartInfo = new BattleStartInfo();
            // The int overload of Random.Range excludes the max, so the seed falls between
            // int.MinValue and int.MaxValue - 1.
            battleStartInfo.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            battleStartInfo.mapData = MapData.GetMapData(GameData.GetGameData().firstMapId);
            battleStartInfo.rewardHeroExp = 0;
            battleStartInfo.rewardGameResDataList = new List<GameResData>();
            battleStartInfo.eMapSubType = EMapSubType.Normal;

			// The six entries are indexed by position and slot 3 is null. Each soldier's sixth
			// constructor argument equals its list index (0, 1, 2, 4, 5), and the battle prompts
			// later index battleSoldierItemList by formulaIndex.
			battleStartInfo.mySoldierInfoList = new System.Collections.Generic.List<BattleSoldierInfo>();
            battleStartInfo.mySoldierInfoList.Add(new BattleSoldierInfo(new HeroInfo(2004, 1, 0), null, null, null, null, 0, false));
            battleStartInfo.mySoldierInfoList.Add(new BattleSoldierInfo(new HeroInfo(2002, 1, 0), null, null, null, null, 1, false));
            battleStartInfo.mySoldierInfoList.Add(new BattleSoldierInfo(new HeroInfo(2003, 1, 0), null, null, null, null, 2, false));
			battleStartInfo.mySoldierInfoList.Add(null);
			battleStartInfo.mySoldierInfoList.Add(new BattleSoldierInfo(new HeroInfo(2001, 1, 0), null, null, null, null, 4, false));
            battleStartInfo.mySoldierInfoList.Add(new BattleSoldierInfo(new HeroInfo(2005, 1, 0), null, null, null, null, 5, false));

            battleStartInfo.myFightingCapacity = 0xffffffff;
            battleStartInfo.enemyFightingCapacity = 0;

            // The battle map config is loaded from a path built from the map id, so it follows
            // firstMapId.
            battleStartInfo.battleMapData = ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + battleStartInfo.mapData.mapID);

            // The finished info is handed to GameController before the login view is closed.
            GameController.instance.BattleStartInfo = battleStartInfo;
            UIMgr.instance.Close(LoginView.PrefabPath);
        }
    }
}
