/*
 * Drives the battle HUD. It subscribes to BattleProxy and BattleComboController events to refresh
 * the ally slot items, the boss health bar, stage progress and the countdown. It fades the panel
 * out for combo skills, stage ends and red-screen events, and back in at stage start. Settings for
 * auto skill release, combo animation and battle speed are read from PlayerPrefs under
 * per-character keys in Awake and written back whenever they change. Press, drag-over and release
 * handlers build a chain of ally slots, light connector lines between slot positions, and pass the
 * chain to the combo controller on release. The _isShowing flag gates most input, so clicks made
 * while hidden or fading out are ignored or reverted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.Soldier;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Mgr;
using GameBase.Language;
using Zenlavio.UI.Component;

namespace Zenlavio.Battle.View
{
    public class BattleView : MonoBehaviour
    {
        /// <summary>
        /// PlayerPrefs keys, each built in Awake with the player's charId as a prefix.
        /// </summary>
        string AUTO_RELEASE_SKILL;
        string SHOW_COMBO_ANI;
        string BATTLE_SPEED;
        public static string PrefabPath = "ui/battle/battle_view";
        /// <summary>
        /// 我方散仙列表
        /// </summary>
        public List<BattleSoldierItem> battleSoldierItemList;
        /// <summary>
        /// 所有可以连击线
        /// </summary>
        public Transform lineListComboSkillCan;
        /// <summary>
        /// 当前画出的连线
        /// </summary>
        public Transform lineListCamboSkillActived;
        /// <summary>
        /// 副本剩余时间
        /// </summary>
        public UILabel leftTimeLabel;
        /// <summary>
        /// 副本进度
        /// </summary>
        public UILabel stageProgressLabel;
        /// <summary>
        /// 副本boss血条
        /// </summary>
        public UISlider bossBarSlider;
        /// <summary>
        /// Shows the boss's current and maximum HP as whole numbers, written by
        /// ChangeBossBarProgress.
        /// </summary>
        public UILabel bossBarLabel;
        public UILabelWithUISprite bossNameLabel;
        public UISprite bossAvatar;

        /// <summary>
        /// 自动释放itoggle
        /// </summary>
        public UIToggle autoSkillUIToggle;

        /// <summary>
        /// Effect beside the auto-skill toggle; it is turned off as soon as a fade-out starts and
        /// turned back on only after a fade-in finishes.
        /// </summary>
        public GameObject autoSkillUIToggleEff;



        /// <summary>
        /// 演示连击itoggle
        /// </summary>
        public UIToggle showComboAniUIToggle;

        public UIButton exitBtn;

        public GameObject speedBtn;
        /// <summary>
        /// Its sprite is switched between fight_btn_x1, fight_btn_x2 and fight_btn_x3 by
        /// ChangeBattleSpeed.
        /// </summary>
        public UISprite speedBtnCore;
        public GameObject skipBattleBtn;
        /// <summary>
        /// Panel whose alpha is tweened by ShowView and HideView; the component's own GameObject is
        /// the one that gets deactivated.
        /// </summary>
        public UIPanel panel;

        public UILabel autoSkillUnselectedLabel;
        public UILabel autoSkillSelectedLabel;
        public UILabel skipLabel;
        // Use this for initialization
        void Awake()
        {
            autoSkillUnselectedLabel.text = Language.GetLanguageById(10310041);
            autoSkillSelectedLabel.text = Language.GetLanguageById(10310042);
            skipLabel.text = Language.GetLanguageById(10310043);
            // Prefixing with charId keeps separate settings per character on one device; for
            // example, charId 42 gives the key "42_BATTLE_SPEED".
            AUTO_RELEASE_SKILL = GameProxy.instance.PlayerInfo.charId + "_" + "AUTO_RELEASE_SKILL";
            SHOW_COMBO_ANI = GameProxy.instance.PlayerInfo.charId + "_" + "SHOW_COMBO_ANI";
            BATTLE_SPEED = GameProxy.instance.PlayerInfo.charId + "_" + "BATTLE_SPEED";

            // _isShowing starts true, so this call runs the fade-out and the object deactivates
            // when it ends; the HUD stays hidden until StageStartHandler calls ShowView.
            HideView(false);
            RegisterEvent();
            // Stored defaults are auto release off, combo animation on and speed 1. Each setter
            // writes its possibly adjusted value back, so a new-hand or level restriction also
            // overwrites the stored choice.
            AutoReleaseSkill(PlayerPrefs.GetInt(AUTO_RELEASE_SKILL, 0) > 0);
            ShowComboAni(PlayerPrefs.GetInt(SHOW_COMBO_ANI, 1) > 0);
            // A stored value outside 1 to 3 falls to the default branch and becomes speed 1.
            ChangeBattleSpeed((byte)PlayerPrefs.GetInt(BATTLE_SPEED, 1));
            // The boss bar starts hidden; StageStartHandler shows it when it finds a boss.
            ShowBossBar(null);
            // The skip button is shown only when both the server flag and the game data allow
            // skipping for this map sub type, and it is set only here.
            if (BattleProxy.instance.BattleStartInfo.canSkipControlledByServer && GameData.GetGameData().CanSkipBattle(BattleProxy.instance.BattleStartInfo.eMapSubType))
            {
                skipBattleBtn.SetActive(true);
            }
            else 
            {
                skipBattleBtn.SetActive(false);
            }
            
        }
        private void OnDestroy()
        {
            // Detaching matters because the proxy and combo controller are singletons and would
            // otherwise keep calling handlers on this destroyed view.
            UnRegisterEvent();
        }
        void RegisterEvent()
        {
            BattleProxy.instance.changeSoldierHpHandler += ChangeSoldierHpHandler;
            BattleProxy.instance.changeSoldierAngerHandler += ChangeSoldierAngerHandler;
            BattleProxy.instance.stageStartHandler += StageStartHandler;
            BattleProxy.instance.stageEndHandler += StageEndHandler;
            BattleProxy.instance.redScreenHandler += RedScreenHandler;
            BattleProxy.instance.battleStartHandler += BattleStartHandler;
            BattleProxy.instance.battleEndHandler += BattleEndHandler;
            BattleProxy.instance.countDownHandler += CountDownHandler;
            BattleProxy.instance.changeBuffEffectHandler += ChangeBuffEffectHandler;
            // The combo controller hides the HUD while a combo skill plays and shows it again when
            // the skill stops.
            BattleComboController.instance.playComboSkillActoin += HideView;
            BattleComboController.instance.stopComboSkillActoin += ShowView;
        }

        void UnRegisterEvent()
        {
            BattleProxy.instance.changeSoldierHpHandler -= ChangeSoldierHpHandler;
            BattleProxy.instance.changeSoldierAngerHandler -= ChangeSoldierAngerHandler;
            BattleProxy.instance.stageStartHandler -= StageStartHandler;
            BattleProxy.instance.stageEndHandler -= StageEndHandler;
            BattleProxy.instance.redScreenHandler -= RedScreenHandler;
            BattleProxy.instance.battleStartHandler -= BattleStartHandler;
            BattleProxy.instance.battleEndHandler -= BattleEndHandler;
            BattleProxy.instance.countDownHandler -= CountDownHandler;
            BattleProxy.instance.changeBuffEffectHandler -= ChangeBuffEffectHandler;
            BattleComboController.instance.playComboSkillActoin -= HideView;
            BattleComboController.instance.stopComboSkillActoin -= ShowView;
        }


        /// <summary>
        /// True from the moment a fade-in starts until a fade-out starts. ShowView and HideView
        /// return early when it already matches, so repeated events start no duplicate tweens.
        /// </summary>
        bool _isShowing = true;
        void ShowView()
        {
            if (_isShowing)
            {
                return;
            }
            _isShowing = true;
            // The object must be active before the tween starts, since HideFinsh deactivated it
            // and an inactive object runs no tween.
            gameObject.SetActive(true);
            TweenAlpha twa = TweenAlpha.Begin(panel.gameObject, 0.5f, 1);
            twa.from = 0;
            twa.eventReceiver = gameObject;
            // The tween calls the finish method by its string name on eventReceiver, so renaming
            // ShowFinsh or HideFinsh stops the callback without any error.
            twa.callWhenFinished = "ShowFinsh";
        }
        void ShowFinsh()
        {
            autoSkillUIToggleEff.SetActive(true);
        }
        /// <summary>
        /// The bool parameter gives this method the signature of the combo controller's play event.
        /// </summary>
        void HideView(bool isEnemy)
        {
            if (!_isShowing)
            {
                return;
            }
            _isShowing = false;
            TweenAlpha twa = TweenAlpha.Begin(panel.gameObject, 0.5f, 0);
            twa.from = 1;
            twa.eventReceiver = gameObject;
            twa.callWhenFinished = "HideFinsh";
            autoSkillUIToggleEff.SetActive(false);
        }
        void HideFinsh()
        {
            // Runs only after the 0.5 second fade, so the HUD stays active while it fades.
            gameObject.SetActive(false);
        }

        void ChangeSoldierHpHandler(SoldierInstance si, float oldHp, float newHp)
        {
            // Enemy HP only matters when the monster data marks the enemy as a boss; other enemies
            // have no HUD element.
            if (si.BattleSoldierInfo.isEnemy)
            {
                if (si.BattleSoldierInfo.monsterData != null && si.BattleSoldierInfo.monsterData.isBoss)
                {
                    // The bar reads current HP from the soldier's info rather than from the
                    // handler arguments.
                    ChangeBossBarProgress(si.BattleSoldierInfo.Hp, si.BattleSoldierInfo.propertyData.hpMax);
                }
            }
            else
            {
                BattleSoldierItem bsi = battleSoldierItemList[si.BattleSoldierInfo.formulaIndex];
                // Assigns the item's own info back to its BattleSoldierInfo property so the setter
                // runs again with the updated data; formulaIndex selects the slot.
                bsi.BattleSoldierInfo = bsi.BattleSoldierInfo;
            }
        }

        void ChangeSoldierAngerHandler(SoldierInstance si, float oldAnger, float newAnger)
        {
            if (si.BattleSoldierInfo.isEnemy)
            {
                return;
            }
            // Enemies are ignored; an ally's slot is refreshed the same way as on an HP change.
            BattleSoldierItem bsi = battleSoldierItemList[si.BattleSoldierInfo.formulaIndex];
            bsi.BattleSoldierInfo = bsi.BattleSoldierInfo;
        }

        private void ShowBossBar(MonsterData monsterData)
        {
            if (monsterData == null)
            {
                bossBarSlider.gameObject.SetActive(false);
            }
            else
            {
                bossBarSlider.gameObject.SetActive(true);
                // The avatar atlas is looked up by name through UIMgr before the sprite name is
                // set.
                bossAvatar.atlas = UI.UIMgr.instance.GetAtlas(monsterData.iconAtlas);
                bossAvatar.spriteName = monsterData.iconName;
                bossNameLabel.text = monsterData.monsterNameWithColor;
            }
        }

        void ChangeBossBarProgress(float currentValue, float maxValue)
        {
            // A non-positive maximum shows a full bar instead of dividing by it. For example, 250
            // of 1000 gives 0.25 and the label "250/1000", with any fractions cut off by the ulong
            // casts.
            bossBarSlider.value = (maxValue<= 0 ? 1 : (currentValue / maxValue));
            bossBarLabel.text = string.Format("{0}/{1}", (ulong)currentValue, (ulong)maxValue);
        }

        private void StageStartHandler(int stageIndex, int totalNum)
        {
            // Only the first boss found in the enemy list is shown; when no enemy is a boss, the
            // bar keeps whatever state it had.
            List<SoldierInstance> tempSoldierList = BattleProxy.instance.EnemySoldierList;
            for (int i = 0, imax = tempSoldierList.Count; i < imax; ++i)
            {
                SoldierInstance si = tempSoldierList[i];
                if (si.BattleSoldierInfo.monsterData != null && si.BattleSoldierInfo.monsterData.isBoss)
                {
                    ShowBossBar(si.BattleSoldierInfo.monsterData);
                    ChangeBossBarProgress(si.BattleSoldierInfo.Hp, si.BattleSoldierInfo.propertyData.hpMax);
                    break;
                }
            }
            ShowView();
            // stageIndex is zero-based, so index 0 of 3 stages reads "1/3".
            stageProgressLabel.text = string.Format("{0}/{1}", (stageIndex + 1), totalNum);
        }
        private void StageEndHandler(int stageIndex)
        {
            // The HUD fades out between stages and after a red-screen event, and comes back on the
            // next stage start.
            HideView(false);
        }
        private void RedScreenHandler(SoldierInstance si)
        {
            HideView(false);
        }

        private void BattleStartHandler()
        {
            //清空原有数据
            for (int i = 0; i < 6; ++i)
            {
                // Exactly six slots are cleared, so battleSoldierItemList must hold at least six
                // items; slots with no soldier this battle keep a null info.
                BattleSoldierItem bsi = battleSoldierItemList[i];
                bsi.BattleSoldierInfo = null;
            }
            //信息赋值
            List<BattleSoldierInfo> tempList = BattleProxy.instance.BattleStartInfo.mySoldierInfoList;
            for (int i = 0, imax = tempList.Count; i < imax; ++i)
            {
                BattleSoldierInfo si = tempList[i];
                // Null entries in the start list are skipped, and each soldier lands in the slot
                // matching its formulaIndex.
                if (si != null)
                {
                    BattleSoldierItem bsi = battleSoldierItemList[si.formulaIndex];
                    bsi.BattleSoldierInfo = si;
                }
            }
        }
        /// <summary>
        /// 隐藏所有连线
        /// </summary>
        public void HideAllCanComboLine()
        {
            for (int i = 0, imax = lineListComboSkillCan.childCount; i < imax; ++i)
            {
                lineListComboSkillCan.GetChild(i).gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 刷新所有连线，已连接的，未连接的
        /// </summary>
        public void RefreshAllCanComboLine()
        {
            HideAllCanComboLine();
            List<SoldierInstance> mysolders = BattleProxy.instance.MySoldierList;
            int myCount = mysolders.Count;
            // Keyed by hero xmlId so that hero ids returned by the combo calculation map back to
            // soldiers and their slots.
            Dictionary<uint, SoldierInstance> myCanCombineHeroIdDic = new Dictionary<uint, SoldierInstance>();

            for (int i = 0; i < myCount; ++i)
            {
                SoldierInstance si = mysolders[i];
                // A soldier qualifies only with full anger, HP above zero and no buff that
                // restricts its UI.
                if (si.BattleSoldierInfo.Anger < GameData.GetGameData().angerMax || si.BattleSoldierInfo.Hp <= 0 || si.BuffEffect.GetBuffResultByType(EBuffResultType.restrictUI) > 0)
                {
                    continue;
                }
                myCanCombineHeroIdDic.Add(si.BattleSoldierInfo.xmlId, si);
            }

            // With no eligible soldier, all can-combo lines stay hidden and the deselect and
            // active-line steps below do not run.
            if (myCanCombineHeroIdDic.Count <= 0)
            {
                return;
            }
            List<ComboSkillData> resultComboData;
            List<uint> comHeroIdList;
            List<uint> unComHeroIdList;
            // resultComboData receives the combo skills that the eligible heroes can form.
            HeroUtil.CalComboSkillHero(new List<uint>(myCanCombineHeroIdDic.Keys), (byte)255, out resultComboData, out comHeroIdList, out unComHeroIdList);
            HideAllCanComboLine();
            HideAllActivedComboLine();
            // A refresh cancels any chain highlight: every slot is deselected and the active lines
            // are hidden.
            for (int i = 0, imax = battleSoldierItemList.Count; i < imax; ++i)
            {
                BattleSoldierItem bsi = battleSoldierItemList[i];
                bsi.Selected = false;
            }
            for (int i = 0, imax = resultComboData.Count; i < imax; ++i)
            {
                ComboSkillData csd = resultComboData[i];
                List<int> fsList = new List<int>();
                for (int j = 0, jmax = csd.heroArr.Length; j < jmax; ++j)
                {
                    SoldierInstance si;
                    // Heroes in a combo that are not eligible are left out, so a combo may light
                    // fewer slots than it names.
                    if (myCanCombineHeroIdDic.TryGetValue(csd.heroArr[j], out si))
                    {
                        fsList.Add(si.BattleSoldierInfo.formulaIndex);
                    }
                }
                // Sorting ascending makes the first index of every pair the smaller one, matching
                // the line_{small}_{large} names. For example, heroes in slots 4, 1 and 2 light
                // line_1_2, line_1_4 and line_2_4, plus cir_1, cir_2 and cir_4.
                fsList.Sort((a, b) => { return a - b; });
                for (int j = 0, jmax = fsList.Count - 1; j < jmax; ++j)
                {
                    for (int k = j + 1, kmax = fsList.Count; k < kmax; ++k)
                    {
                        // Missing line objects are skipped, so only slot pairs that have a line in
                        // the prefab show one.
                        Transform transform = lineListComboSkillCan.Find(string.Format("line_{0}_{1}", fsList[j], fsList[k]));
                        if (transform != null)
                        {
                            transform.gameObject.SetActive(true);
                        }
                    }
                }
                for (int j = 0, jmax = fsList.Count; j < jmax; ++j)
                {
                    Transform transform = lineListComboSkillCan.Find("cir_" + fsList[j]);
                    if (transform != null)
                    {
                        transform.gameObject.SetActive(true);
                    }
                }

            }
        }
        /// <summary>
        /// 隐藏当前已连接的线
        /// </summary>
        void HideAllActivedComboLine()
        {
            for (int i = 0, imax = lineListCamboSkillActived.childCount; i < imax; ++i)
            {
                lineListCamboSkillActived.GetChild(i).gameObject.SetActive(false);
            }
            // The notification is posted after every clear, even when no line was active.
            Observers.Facade.Instance.SendNotification("NEW_HAND_BATTLE_VIEW_LINELISTCAMBOSKILLACTIVED_CHANGE");
        }
        private void BattleEndHandler(EBattleEndType eBattleEndType, byte starNum)
        {

        }

        private void CountDownHandler(int leftTime)
        {
            leftTimeLabel.text = Util.TimeUtil.FormatTimeToDHMS((uint)leftTime); ;
        }

        private void ChangeBuffEffectHandler(SoldierInstance si)
        {
            if (si.BattleSoldierInfo.isEnemy)
            {
                return;
            }
            BattleSoldierItem bsi = battleSoldierItemList[si.BattleSoldierInfo.formulaIndex];
            // A zero restrictUI result clears the slot's restriction by passing null. Otherwise
            // the slot gets the list of this soldier's BuffInstance components whose own effect
            // carries restrictUI.
            if (si.BuffEffect.GetBuffResultByType(EBuffResultType.restrictUI) == 0)
            {
                bsi.RestrictByBuff(null);
            }
            else
            {
                List<BuffInstance> listTemp = new List<BuffInstance>();
                BuffInstance[] buffarr = si.GetComponents<BuffInstance>();
                for (int i = 0, imax = buffarr.Length; i < imax; ++i)
                {
                    BuffInstance bi = buffarr[i];
                    if (bi.BuffEffect.GetBuffResultByType(EBuffResultType.restrictUI) != 0)
                    {
                        listTemp.Add(bi);
                    }
                }
                bsi.RestrictByBuff(listTemp);
            }
        }



        /// <summary>
        /// 点击退出战斗
        /// </summary>
        public void ClickExitBattle()
        {
            // Clicks are ignored while the HUD is hidden or fading out, and exiting is refused
            // during the new-hand flow.
            if (!_isShowing)
            {
                return;
            }
            if (NewHand.Model.NewHandProxy.instance.InNewHand)
            {
                Util.Alert.FlyWordErr(Language.GetLanguageById(10310350));
                return;
            }
            // The battle is paused while the confirm dialog is open; both the confirm and the
            // cancel callback clear the pause.
            BattleProxy.instance.Pause = true;
            Util.Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(10310101), ConfirmExitBattle,CancelExitBattle);
        }

        /// <summary>
        /// 改变战斗速度
        /// </summary>
        public void ClickChangeSpeed()
        {
            // Each click advances one step. From 3, the value 4 hits the default branch and wraps
            // to 1, and a step the player is not entitled to also drops to 1.
            ChangeBattleSpeed((byte)(_currentSpeed + 1));
            Observers.Facade.Instance.SendNotification("NEW_HAND_CLICKED_SPEED_UP");
        }
        //当前速度1X 2X 3X
        byte _currentSpeed = 1;
        /// <summary>
        /// 改变战斗速度
        /// </summary>
        /// <param name="speed"></param>
        void ChangeBattleSpeed(byte speed)
        {
            // Speeds 2 and 3 each need either the VIP level or the player level to reach its
            // configured threshold. Failing both shows a message with the required level and VIP
            // and falls back to 1.
            switch (speed)
            {
                case 1:
                    _currentSpeed = speed;
                    break;
                case 2:
                    if (GameProxy.instance.GetBaseRes(EBaseResType.VipLevel) >= GameData.GetGameData().battleSpeedx2vip ||
                        GameProxy.instance.GetBaseRes(EBaseResType.Level) >= GameData.GetGameData().battleSpeedx2lv)
                    {
                        _currentSpeed = speed;
                    }
                    else
                    {
                        Util.Alert.FlyWordErr(Language.GetLanguageById(10310302, GameData.GetGameData().battleSpeedx2lv, GameData.GetGameData().battleSpeedx2vip));
                        _currentSpeed = 1;
                    }
                    break;
                case 3:
                    if (GameProxy.instance.GetBaseRes(EBaseResType.VipLevel) >= GameData.GetGameData().battleSpeedx3vip ||
                        GameProxy.instance.GetBaseRes(EBaseResType.Level) >= GameData.GetGameData().battleSpeedx3lv)
                    {
                        _currentSpeed = speed;
                    }
                    else
                    {
                        Util.Alert.FlyWordErr(Language.GetLanguageById(10310302, GameData.GetGameData().battleSpeedx3lv, GameData.GetGameData().battleSpeedx3vip));
                        _currentSpeed = 1;
                    }
                    break;
                default:
                    _currentSpeed = 1;
                    break;
            }
            // The resulting speed is saved under the per-character key before the button sprite
            // and the proxy's CurrentSpeed are updated from game data.
            PlayerPrefs.SetInt(BATTLE_SPEED, _currentSpeed);
            switch (_currentSpeed)
            {
                case 1:
                    speedBtnCore.spriteName = "fight_btn_x1";
                    BattleProxy.instance.CurrentSpeed = GameData.GetGameData().battleSpeedx1speed;
                    break;
                case 2:
                    speedBtnCore.spriteName = "fight_btn_x2";
                    BattleProxy.instance.CurrentSpeed = GameData.GetGameData().battleSpeedx2speed;
                    break;
                case 3:
                    speedBtnCore.spriteName = "fight_btn_x3";
                    BattleProxy.instance.CurrentSpeed = GameData.GetGameData().battleSpeedx3speed;
                    break;
                default:
                    break;
            }
        }
        void ConfirmExitBattle()
        {
            BattleProxy.instance.Pause = false;
            // Unpauses first, then ends the battle as a player-initiated exit.
            BattleProxy.instance.EndBattle(EBattleEndType.PlayerClick, 0);
        }
        void CancelExitBattle()
        {
            BattleProxy.instance.Pause = false;
        }

        /// <summary>
        /// 自动释放技能开关，界面点击事件
        /// </summary>
        /// <param name="uiToggle"></param>
        public void ClickAutoSkillToggle(UIToggle uiToggle)
        {
            // While the HUD is hidden, the toggle is set back to the controller's current setting
            // so the click has no effect; in new-hand mode it is forced off with a message.
            if (!_isShowing)
            {
                autoSkillUIToggle.mValue = BattleComboController.instance.autoReleaseMySkill;
                return;
            }
            if (NewHand.Model.NewHandProxy.instance.InNewHand)
            {
                autoSkillUIToggle.mValue = false;
                Util.Alert.FlyWordErr(Language.GetLanguageById(10310351));
                return;
            }
            // Applies the toggle's new value, then posts a notification about the auto-skill
            // click.
            AutoReleaseSkill(autoSkillUIToggle.value);
            Observers.Facade.Instance.SendNotification("NEW_HAND_CLICKED_AUTO_SKILL");
        }
        /// <summary>
        /// 自动释放技能开关
        /// </summary>
        /// <param name="auto"></param>
        public void AutoReleaseSkill(bool auto)
        {
            // Auto release is forced off during the new-hand flow, whatever the caller asks for.
            if (auto && NewHand.Model.NewHandProxy.instance.InNewHand)
            {
                auto = false;
            }
            if (autoSkillUIToggle.mValue != auto)
            {
                autoSkillUIToggle.mValue = auto;
            }
            PlayerPrefs.SetInt(AUTO_RELEASE_SKILL, auto ? 1 : 0);
            BattleComboController.instance.autoReleaseMySkill = auto;
        }
        /// <summary>
        /// 是否显示连击动画
        /// </summary>
        /// <param name="uiToggle"></param>
        public void ClickShowComboAniToggle(UIToggle uiToggle)
        {
            if (!_isShowing)
            {
                // As with auto skill, a click while hidden restores the toggle from the
                // controller.
                showComboAniUIToggle.mValue = BattleComboController.instance.showComboAni;
                return;
            }
            ShowComboAni(showComboAniUIToggle.value);
        }
        /// <summary>
        /// 是否显示连击动画
        /// </summary>
        /// <param name="show"></param>
        public void ShowComboAni(bool show)
        {

            // Turning the animation off needs the player level to reach comboAniSwitcherLevel;
            // below it, the value is forced back to true and a message names that level. Turning
            // it on is never blocked.
            if (!show && GameProxy.instance.GetBaseRes(EBaseResType.Level) < GameData.GetGameData().comboAniSwitcherLevel)
            {
                show = true;
                Util.Alert.FlyWordErr(Language.GetLanguageById(10310301, GameData.GetGameData().comboAniSwitcherLevel));
            }
            if (showComboAniUIToggle.mValue != show)
            {
                showComboAniUIToggle.mValue = show;
            }
            PlayerPrefs.SetInt(SHOW_COMBO_ANI, show ? 1 : 0);
            BattleComboController.instance.showComboAni = show;
        }

        /// <summary>
        /// 跳过战斗
        /// </summary>
        public void ClickSkipBattle()
        {
            // Ends the battle with the Skip end type; unlike the other click handlers, it does not
            // check _isShowing.
            BattleProxy.instance.EndBattle(EBattleEndType.Skip, 0);
        }

       

        /// <summary>
        /// A slot can join a chain only when it holds a soldier with HP above zero and full anger.
        /// </summary>
        bool CanAddSoldierItem(BattleSoldierItem battleSoldierItem)
        {
            BattleSoldierInfo scInfo = battleSoldierItem.BattleSoldierInfo;
            if (scInfo == null)
            {
                return false;
            }
            if (scInfo.Hp <= 0)
            {
                return false;
            }
            if (scInfo.Anger < GameData.GetGameData().angerMax)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Chain of slots built by a press and drags. Null means no chain is active, which makes
        /// drag-over and release do nothing.
        /// </summary>
        List<BattleSoldierItem> _skillBattleSoldierItemList;
        /// <summary>
        /// The last slot added or dragged over, used as the start point of the next connector line.
        /// </summary>
        BattleSoldierItem _prevBattleSoldierItem;
        /// <summary>
        /// 按下某个按钮，开始一连接
        /// </summary>
        /// <param name="battleSoldierItem"></param>
        public void PressBattleSoldierItem(BattleSoldierItem battleSoldierItem)
        {
            if (!_isShowing)
            {
                return;
            }
            if (!CanAddSoldierItem(battleSoldierItem))
            {
                return;
            }
            // A press always starts a fresh chain, with this slot as both the first and the
            // previous item.
            _skillBattleSoldierItemList = new List<BattleSoldierItem>();
            battleSoldierItem.Selected = true;
            _prevBattleSoldierItem = battleSoldierItem;
            _skillBattleSoldierItemList.Add(_prevBattleSoldierItem);
            // The sound name is the base UI hero sound plus the chain position, here 1.
            SoundMgr.PlayEff(battleSoldierItem.gameObject, GameData.GetGameData().soundUIhero + "1");

        }
        /// <summary>
        /// 松开按钮，释放连线中的技能
        /// </summary>
        /// <param name="battleSoldierItem"></param>
        public void ReleaseBattleSoldierItem(BattleSoldierItem battleSoldierItem)
        {
            if (!_isShowing)
            {
                return;
            }
            if (_skillBattleSoldierItemList == null)
            {
                return;
            }
           
            // The skill fires only when the pointer is released over the right half of the screen
            // while the battle is fighting; otherwise the chain is just deselected.
            if (Input.mousePosition.x > Screen.width * 0.5f && BattleProxy.instance.IsFighting)
            {
                List<BattleSoldierInfo> tempList = new List<BattleSoldierInfo>();
                for (int i = 0, imax = _skillBattleSoldierItemList.Count; i < imax; ++i)
                {
                    BattleSoldierItem bsi = _skillBattleSoldierItemList[i];
                    bsi.Selected=false;
                    // Infos are passed in the order the slots were chained.
                    tempList.Add(bsi.BattleSoldierInfo);
                }
                BattleComboController.instance.PlayStrongSkill(tempList);
            }
            else
            {
                for (int i = 0, imax = _skillBattleSoldierItemList.Count; i < imax; ++i)
                {
                    BattleSoldierItem bsi = _skillBattleSoldierItemList[i];
                    bsi.Selected = false;
                }
            }
            _skillBattleSoldierItemList.Clear();
            _skillBattleSoldierItemList = null;
            _prevBattleSoldierItem = null;
            // Hiding the drawn lines also posts the lines-changed notification.
            HideAllActivedComboLine();
        }
        /// <summary>
        /// 在一个按钮上面，要添加到连线中
        /// </summary>
        /// <param name="battleSoldierItem"></param>
        public void DragOverBattleSoldierItem(BattleSoldierItem battleSoldierItem)
        {
            if (!_isShowing)
            {
                return;
            }
            if (_skillBattleSoldierItemList == null)
            {
                return;
            }
            if (!CanAddSoldierItem(battleSoldierItem))
            {
                return;
            }


            // _prevBattleSoldierItem is set whenever the chain is non-null, because a press sets
            // both together.
            int prevFormulaIndex = _prevBattleSoldierItem.BattleSoldierInfo.formulaIndex;
            int thisFormulaIndex = battleSoldierItem.BattleSoldierInfo.formulaIndex;
            battleSoldierItem.Selected = true;
            _prevBattleSoldierItem = battleSoldierItem;
            // A slot already in the chain is not added again and plays no sound, but it still
            // becomes the previous slot and its line is drawn. The sound suffix is the new chain
            // length, so the third slot plays the base sound plus "3".
            if (!_skillBattleSoldierItemList.Contains(_prevBattleSoldierItem))
            {
                _skillBattleSoldierItemList.Add(_prevBattleSoldierItem);

                SoundMgr.PlayEff(battleSoldierItem.gameObject, GameData.GetGameData().soundUIhero + _skillBattleSoldierItemList.Count);
            }
            // Swapping puts the smaller index first to match the line names; dragging from slot 4
            // to slot 2 looks up line_2_4.
            if (prevFormulaIndex > thisFormulaIndex)
            {
                int tempInt = prevFormulaIndex;
                prevFormulaIndex = thisFormulaIndex;
                thisFormulaIndex = tempInt;
            }

            // Dragging between slots that have no matching line object draws nothing and sends no
            // notification, though the slot is still chained.
            Transform trans = lineListCamboSkillActived.Find(string.Format("line_{0}_{1}", prevFormulaIndex, thisFormulaIndex));
            if (trans != null)
            {
                trans.gameObject.SetActive(true);
                Observers.Facade.Instance.SendNotification("NEW_HAND_BATTLE_VIEW_LINELISTCAMBOSKILLACTIVED_CHANGE");
            }
        }
    }
}
