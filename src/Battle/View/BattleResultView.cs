/*
 * Shows the end-of-battle result panel and, once it is closed, sends the player on to the screen
 * that fits the battle's map subtype. SetBattleResult is the entry point. It picks one of three
 * layouts from BattleStartInfo.eMapSubType (world boss, server team war, or all others) and builds
 * the reward views. For the general layout it also animates the experience gain on a slider and
 * schedules the level-up view. Closing goes through CloseHandler, which is public and is also
 * reached from TreasureProxy's closeBattleResultHandler (subscribed in Start) and from
 * ShowLevelUpView; it does nothing until SetBattleResult has run. After the panel closes,
 * ShowChapter updates chapter unlock state and OpenExitBattleView opens follow-up views, with a
 * home-scene load as the fallback when none are opened.
 */
#region Using

using Zenlavio.Arena.Controller;
using Zenlavio.Arena.Model;
using Zenlavio.Battle.Model;
using Zenlavio.Crusade.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.View;
using Zenlavio.Hero.View;
using Zenlavio.Map.Controller;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.Mgr;
using Zenlavio.NewHand.Controller;
using Zenlavio.NewHand.Model;
using Zenlavio.Protocol;
using Zenlavio.SearchDragonGetGold.View;
using Zenlavio.ServerWar.View;
using Zenlavio.ServerTeamWar.Controller;
using Zenlavio.Treasure.Model;
using Zenlavio.Treasure.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.WorldBoss.Controller;
using Zenlavio.WorldBoss.Model;
using System.Collections;
using UnityEngine;
using Zenlavio.Uncharted.Controller;
#endregion

namespace Zenlavio.Battle.View
{
    /// <summary>
    /// MonoBehaviour on the prefab at PrefabPath. The public fields are scene references, and
    /// SetBattleResult toggles them per layout; succ, _canClose and _waitingShowLevelUpView carry
    /// state from that call into the close path.
    /// </summary>
    public class BattleResultView : MonoBehaviour
    {
        /// <summary>
        /// Key passed to UIMgr.instance.Close by every path that dismisses this panel.
        /// </summary>
        public static string PrefabPath = "ui/battle/battle_result_view";

        /// <summary>
        /// SetBattleResult activates exactly one of notBossGo and bossGo, depending on whether the
        /// battle is a world boss fight.
        /// </summary>
        public GameObject notBossGo;
        public GameObject bossGo;
        //服=跨服战胜负时对应显示
        public GameObject serverTeamWarGo;

        //boss结果显示
        public UILabel bossRewardTitleLabel;
        /// <summary>
        /// These three boss labels are filled only in the world boss layout: damage comes from
        /// WorldBossProxy, and the other two come from the reward list.
        /// </summary>
        public UILabel bossShangHaiLabel;
        public UILabel bossGongXunLabel;
        public UILabel bossZhanGongLabel;

        //胜利结果
        public StarView starView;
        /// <summary>
        /// levelLabel and levelSlider are driven by ProgressLevelSlider, which starts from the
        /// cached pre-battle level and experience.
        /// </summary>
        public UILabel levelLabel;
        public UISlider levelSlider;
        /// <summary>
        /// Holds one small view per base resource reward. rewardParent (below) holds one big view
        /// per reward of any other type.
        /// </summary>
        public UITable baseResTable;
        public UILabel clickScreenLabel;
        public UILabel battleAgainLabel;
        public GameObject battleAgainBtn;
        /// <summary>
        /// Hidden in Start and shown only when a Treasure battle yields a non-base reward.
        /// </summary>
        public UILabel getDebrisTips;

        public GameObject succGo;
        public UIGrid rewardParent;
        public object rewardTemplate;

        //失败
        public GameObject failGo;
        public UILabel descLabel;
        public UILabel failLabelA;
        public UILabel failLabelB;
        public UILabel failLabelC;

        /// <summary>
        /// commonGo, rewardContentGo, howToStrengthenContentGo and expBarGo are switched per layout
        /// in SetBattleResult.
        /// </summary>
        public GameObject commonGo;
        public GameObject rewardContentGo;
        public GameObject howToStrengthenContentGo;
        public GameObject expBarGo;

        public Transform succesLabelParent;
        public Transform failureLabelParent;
        public Transform bossLabelParent;

        /// <summary>
        /// Stays false until SetBattleResult runs, so any earlier call to CloseHandler is ignored.
        /// </summary>
        private bool _canClose = false;
        /// <summary>
        /// Win flag, derived from starNum &gt; 0 in the server team war and general layouts; the
        /// world boss layout leaves it unchanged. CloseHandler and OpenExitBattleView read it to
        /// choose where to go next.
        /// </summary>
        private bool succ;
        /// <summary>
        /// True while ShowLevelUpView is waiting out its delay. In that state CloseHandler restarts
        /// the coroutine with no delay instead of closing the panel.
        /// </summary>
        private bool _waitingShowLevelUpView = false;

        public UILabel lbMvpWord;
        public UILabel lbMvp1;
        public UILabel lbMvp2;

        /// <summary>
        /// Fills the static texts from the language table, hides the retry button and the debris
        /// tip by default, and hooks the treasure close event.
        /// </summary>
        void Start()
        {
            UIUtil.SetText(succesLabelParent, GameBase.Language.Language.GetLanguageById(10310048));
            UIUtil.SetText(failureLabelParent, GameBase.Language.Language.GetLanguageById(10310049));
            UIUtil.SetText(bossLabelParent, GameBase.Language.Language.GetLanguageById(10310047));
            levelLabel.text = GameBase.Language.Language.GetLanguageById(10310001);
            descLabel.text = GameBase.Language.Language.GetLanguageById(10310002);
            clickScreenLabel.text = GameBase.Language.Language.GetLanguageById(10310003);
            battleAgainLabel.text = GameBase.Language.Language.GetLanguageById(10310004);
            failLabelA.text = GameBase.Language.Language.GetLanguageById(10310010);
            failLabelB.text = GameBase.Language.Language.GetLanguageById(10310011);
            failLabelC.text = GameBase.Language.Language.GetLanguageById(10310012);
            bossRewardTitleLabel.text = GameBase.Language.Language.GetLanguageById(10310080);

            battleAgainBtn.SetActive(false);
            getDebrisTips.gameObject.SetActive(false);
            getDebrisTips.text = GameBase.Language.Language.GetLanguageById(10310402);

            // Paired with the unsubscribe in OnDestroy, so the proxy stops calling into this view
            // once it is destroyed.
            TreasureProxy.instance.closeBattleResultHandler += CloseBattleResultView;
        }

        void OnDestroy()
        {
            TreasureProxy.instance.closeBattleResultHandler -= CloseBattleResultView;
        }

        /// <summary>
        /// 设置战斗战果
        /// </summary>
        /// <param name="starNum">成功星星数，失败时为0</param>
        public void SetBattleResult(EBattleEndType eBattleEndType, byte starNum, BattleStartInfo battleStartInfo)
        {
            // Enabling close here means CloseHandler only acts once the panel holds a real result.
            _canClose = true;
            // Removes big reward views left over from an earlier call before new ones are added
            // under rewardParent.
            TransformUtil.ClearChildren(rewardParent.transform, true);

            // Layout choice: WorldBoss shows the boss panel, ServerTeamWar shows the result with
            // MVP names and no stars or experience bar, and every other subtype shows stars,
            // rewards and the experience animation.
            switch (battleStartInfo.eMapSubType)
            {
                case EMapSubType.WorldBoss:
                    {
                        bossGo.gameObject.SetActive(true);
                        notBossGo.gameObject.SetActive(false);
                        serverTeamWarGo.SetActive(false);
                        expBarGo.SetActive(true);

                        // Set when an Exploits entry appears in the list; if none does, the label
                        // falls back to a count of 0 after the loop.
                        bool getGongxun = false;
                        // Only base resources with subId Exploits or BattleValue are read here and
                        // all other entries are ignored. If the same type appears twice, the later
                        // entry's count overwrites the label.
                        for (int i = 0, count = battleStartInfo.rewardGameResDataList.Count; i < count; i++)
                        {
                            var gd = battleStartInfo.rewardGameResDataList[i];
                            switch (gd.eGameResType)
                            {
                                case EGameResType.RES:
                                    {
                                        switch ((EBaseResType)gd.subId)
                                        {
                                            case EBaseResType.Exploits:// 军功
                                                getGongxun = true;
                                                bossGongXunLabel.text = GameBase.Language.Language.GetLanguageById(10310082, gd.count);
                                                break;
                                            case EBaseResType.BattleValue:// 战功
                                                bossZhanGongLabel.text = GameBase.Language.Language.GetLanguageById(10310083, gd.count);
                                                break;
                                        }

                                    }
                                    break;
                            }
                        }

                        if (!getGongxun)
                        {
                            bossGongXunLabel.text = GameBase.Language.Language.GetLanguageById(10310082, 0);
                        }

                        // Damage is not part of the reward list; it is read from
                        // WorldBossProxy.instance.harm.
                        bossShangHaiLabel.text = GameBase.Language.Language.GetLanguageById(10310081, WorldBossProxy.instance.harm);

                        break;
                    }
                case EMapSubType.ServerTeamWar:
                    {
                        bossGo.gameObject.SetActive(false);
                        notBossGo.gameObject.SetActive(true);
                        commonGo.SetActive(true);
                        expBarGo.SetActive(false);
                        serverTeamWarGo.SetActive(true);
                        starView.gameObject.SetActive(false);
                        // A win is any positive star count; a loss arrives as starNum 0.
                        succ = starNum > 0;

                        if (succ)  // 胜利
                        {
                            SoundMgr.PlayBG(GameData.GetGameData().soundUImapwin, false);
                            succGo.SetActive(true);
                            failGo.SetActive(false);
                        }
                        else  // 失败
                        {
                            battleAgainBtn.SetActive(false);
                            baseResTable.gameObject.SetActive(false);
                            SoundMgr.PlayBG(GameData.GetGameData().soundUImapfail, false);

                            succGo.SetActive(false);
                            failGo.SetActive(true);
                        }
                        #region kua
                        lbMvpWord.text = GameBase.Language.Language.GetLanguageById(14834003);

                        // The first MVP name goes in lbMvp1, or a fallback text when the list is
                        // null or empty. lbMvp2 is shown only when at least two names exist.
                        var mvp = Zenlavio.ServerTeamWar.Controller.ServerTeamWarController.instance.MvpNames;

                        if (mvp != null && mvp.Count > 0)
                        {
                            lbMvp1.text = mvp[0];
                        }
                        else
                        {
                            lbMvp1.text = GameBase.Language.Language.GetLanguageById(14834005);
                        }

                        if (mvp != null &&  mvp.Count > 1)
                        {
                            lbMvp2.text = mvp[1];
                            lbMvp2.gameObject.SetActive(true);
                        }
                        else
                        {
                            lbMvp2.gameObject.SetActive(false);
                        }
                        #endregion
                        // get the reward items
                        battleStartInfo.rewardGameResDataList.Sort(GameResUtil.CompareGameResData);
                        UnityEngine.Debug.LogWarning(battleStartInfo.rewardGameResDataList.Count);
                        for (int i = 0, count = battleStartInfo.rewardGameResDataList.Count; i < count; i++)
                        {
                            var gd = battleStartInfo.rewardGameResDataList[i];
                            switch (gd.eGameResType)
                            {
                                case EGameResType.RES:
                                    {
                                        // In C#, continue inside a switch applies to the enclosing
                                        // for loop, so entries with subId 133 get no view at all
                                        // and the rest of this iteration is skipped.
                                        if (133 == gd.subId)//skin
                                            continue;
                                        // Base resources get a small view, parented below into
                                        // baseResTable. All other types fall to the default branch
                                        // and get a big view under rewardParent.
                                        var view = GameResUtil.GetGameResSmallView();
                                        view.useIncreaseAni = true;
                                        view.GameResData = gd;
                                        if (101 == gd.subId)//公会贡献
                                        {
                                            uint baseContribution;
                                            uint bonusContribution;
                                            // SplitExp divides gd.count into a base part and a
                                            // bonus part. Only when the bonus is above zero is the
                                            // count label replaced by a text that carries both
                                            // values; otherwise the label keeps what GameResData
                                            // set.
                                            GuildController.SplitExp(gd.count, out baseContribution, out bonusContribution);
                                            if (bonusContribution > 0)
                                            {
                                                view.countLabel.ValueString = GameBase.Language.Language.GetLanguageById(10310005, baseContribution, bonusContribution);
                                            }
                                        }

                                        // Passing false keeps the view's local position, rotation
                                        // and scale, so the table's layout decides placement.
                                        view.transform.SetParent(baseResTable.transform, false);
                                    }
                                    break;
                                default:
                                    {
                                        var view = GameResUtil.GetBaseResBigView(rewardParent.transform);
                                        view.isShowTip = true;
                                        view.isEnabledCollider = true;
                                        view.isShowCount = true;
                                        view.isShowName = true;

                                        view.GameResData = gd;
                                        getDebrisTips.gameObject.SetActive(battleStartInfo.eMapSubType == EMapSubType.Treasure);
                                    }
                                    break;
                            }
                        }

                        howToStrengthenContentGo.SetActive(false);
                        // The reward block appears only when the list has at least one entry,
                        // whatever the outcome.
                        rewardContentGo.SetActive(battleStartInfo.rewardGameResDataList.Count > 0);

                        baseResTable.gameObject.SetActive(true);
                        // Both containers are repositioned after all children are added, so the
                        // new views are laid out together.
                        baseResTable.Reposition();
                        rewardParent.Reposition();
                    }
                    break;
                // Every subtype other than WorldBoss and ServerTeamWar takes this layout,
                // including Normal, Hard, Epic, Arena, Treasure and Uncharted.
                default:
                    {
                        bossGo.gameObject.SetActive(false);
                        notBossGo.gameObject.SetActive(true);
                        serverTeamWarGo.SetActive(false);
                        commonGo.SetActive(true);
                        expBarGo.SetActive(true);

                        // Taken from the Exp entry of the reward list, and set back to 0 on defeat
                        // so the slider then shows no gain.
                        uint numGet = 0;  // 本场战斗获得的经验
                        // get the reward items
                        battleStartInfo.rewardGameResDataList.Sort(GameResUtil.CompareGameResData);
                        UnityEngine.Debug.LogWarning(battleStartInfo.rewardGameResDataList.Count);
                        for (int i = 0, count = battleStartInfo.rewardGameResDataList.Count; i < count; i++)
                        {
                            var gd = battleStartInfo.rewardGameResDataList[i];

                            switch (gd.eGameResType)
                            {
                                // base
                                case EGameResType.RES:
                                    {
                                        // The Exp amount is captured before the skip check and
                                        // before any view is built for the entry.
                                        if ((EBaseResType)gd.subId == EBaseResType.Exp)
                                        {
                                            numGet = gd.count;
                                        }
                                        if (133 == gd.subId)//skin
                                            continue;

                                        var view = GameResUtil.GetGameResSmallView();
                                        // Uncharted battles show their base reward counts without
                                        // the increase animation; every other subtype here
                                        // animates them.
                                        if (battleStartInfo.eMapSubType == EMapSubType.Uncharted)
                                        {
                                            view.useIncreaseAni = false;
                                        }
                                        else
                                        {
                                            view.useIncreaseAni = true;
                                        }
                                        view.GameResData = gd;

                                        if (101 == gd.subId)//公会贡献
                                        {
                                            uint baseContribution;
                                            uint bonusContribution;
                                            GuildController.SplitExp(gd.count, out baseContribution, out bonusContribution);
                                            if (bonusContribution > 0)
                                            {
                                                view.countLabel.ValueString = GameBase.Language.Language.GetLanguageById(10310005, baseContribution, bonusContribution);
                                            }
                                        }

                                        view.transform.SetParent(baseResTable.transform, false);
                                    }
                                    break;
                                default:
                                    {
                                        var view = GameResUtil.GetBaseResBigView(rewardParent.transform);
                                        view.isShowTip = true;
                                        view.isEnabledCollider = true;
                                        view.isShowCount = true;
                                        view.isShowName = true;

                                        view.GameResData = gd;
                                        // 奖励中是否有碎片
                                        getDebrisTips.gameObject.SetActive(battleStartInfo.eMapSubType == EMapSubType.Treasure);
                                    }
                                    break;
                            }
                        }

                        succ = starNum > 0;
                        starView.StarNum = starNum;
                        baseResTable.Reposition();
                        rewardParent.Reposition();

                        // The strengthening hints replace the reward area's role on defeat and are
                        // hidden on a win.
                        howToStrengthenContentGo.SetActive(!succ);
                        rewardContentGo.SetActive(battleStartInfo.rewardGameResDataList.Count > 0);

                        if (succ)  // 胜利
                        {
                            succGo.SetActive(true);
                            failGo.SetActive(false);
                        }
                        else  // 失败
                        {
                            // Reads the subtype from BattleProxy.instance rather than from the
                            // battleStartInfo parameter. Arena and Normal show the retry button;
                            // Normal, Activity, GodChallenge, Hard and Epic hide the base resource
                            // table.
                            switch (BattleProxy.instance.BattleStartInfo.eMapSubType)
                            {
                                case EMapSubType.Arena:
                                    battleAgainBtn.SetActive(true);
                                    break;
                                case EMapSubType.Normal:
                                    battleAgainBtn.SetActive(true);
                                    baseResTable.gameObject.SetActive(false);
                                    break;
                                case EMapSubType.Activity:
                                case EMapSubType.GodChallenge:
                                case EMapSubType.Hard:
                                case EMapSubType.Epic:
                                    baseResTable.gameObject.SetActive(false);
                                    break;
                                case EMapSubType.ServerTeamWar:
                                    battleAgainBtn.SetActive(false);
                                    baseResTable.gameObject.SetActive(false);
                                    break;
                            }
                            SoundMgr.PlayBG(GameData.GetGameData().soundUImapfail, false);

                            numGet = 0;
                            succGo.SetActive(false);
                            failGo.SetActive(true);
                        }

                        // get star and modify star number
                        uint playerOldLevel = BattleProxy.instance.CachedLevel;
                        uint playerLevel = playerOldLevel;

                        uint cachedExp = BattleProxy.instance.CachedExp;
                        // Total experience to distribute: the cached experience within the current
                        // level plus this battle's gain.
                        uint playerTotalRighthandExp = cachedExp + numGet;  // 玩家当前拥有的经验，最初始那一部分，该部分经验用于替换当前等级的经验
                        uint playerNeedExp = PlayerExpData.GetPlayerExpData(playerLevel).playerExp;
                        // Starting fill of the bar as a fraction of the current level's
                        // requirement.
                        float _fromValue = (float)cachedExp / playerNeedExp;

                        // Consumes whole levels. For example, with cached 80, gain 50 and a
                        // requirement of 100, the total of 130 raises the level once and leaves
                        // 30. If the next level needs 120, the loop ends with a fill of 30/120 =
                        // 0.25 and one level gained. On reaching playerLvLimit the loop stops
                        // before subtracting, and the level is clamped to the limit.
                        while (playerTotalRighthandExp >= playerNeedExp)
                        {
                            playerLevel++;

                            // 角色等级不可以超过配置最大人物等级
                            if (playerLevel >= GameData.GetGameData().playerLvLimit)
                            {
                                playerLevel = GameData.GetGameData().playerLvLimit;
                                break;
                            }

                            playerTotalRighthandExp = playerTotalRighthandExp - playerNeedExp;

                            var config = PlayerExpData.GetPlayerExpData(playerLevel);
                            if (null != config)
                            {
                                playerNeedExp = config.playerExp;
                            }
                            else
                            {
                                // With no config for the new level, the requirement becomes the
                                // remaining total, or 1 if nothing remains. For example, with 30
                                // left the next pass raises the level once more and leaves 0; if
                                // that level also lacks a config the requirement becomes 1, so the
                                // bar ends at 0/1 = 0 and no division by zero occurs.
                                playerNeedExp = playerTotalRighthandExp == 0 ? 1 : playerTotalRighthandExp;
                            }
                        }

                        float _toValue = (float)playerTotalRighthandExp / playerNeedExp;
                        // The number of levels gained is passed as the level difference. It is
                        // never negative because playerLevel only increases from playerOldLevel.
                        StartCoroutine(ProgressLevelSlider(_fromValue, _toValue, playerLevel - playerOldLevel));

                        if (playerLevel > playerOldLevel)
                        {
                            // Started by name so CloseHandler can stop it by the same name; the 3
                            // second delay lets the slider animation play first.
                            StartCoroutine("ShowLevelUpView", 3f);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Animates levelSlider one frame at a time: first a fill to 1 when a level was gained,
        /// then a fill from 0 to toValue. Each step covers the remaining span in targetFrameRate /
        /// 2 frames. For example, at 30 fps starting from 0.4, the step is 0.6 / 30 * 2 = 0.04,
        /// giving 15 frames.
        /// </summary>
        private IEnumerator ProgressLevelSlider(float fromValue, float toValue, uint upgradeNum)
        {
            levelSlider.value = fromValue;
            levelLabel.text = GameBase.Language.Language.GetLanguageById(10310001)
                    + ":" + BattleProxy.instance.CachedLevel;

            float step;
            if (upgradeNum > 0)
            {
                step = (1 - fromValue) / Application.targetFrameRate * 2f;
                while (fromValue < 1)
                {
                    fromValue += step;
                    levelSlider.value = fromValue;
                    // Yielding any non-special value in a Unity coroutine resumes on the next
                    // frame.
                    yield return 1;
                }
                // Snaps to the exact end value because the last step can overshoot it.
                levelSlider.value = 1;

                // The second phase starts from an empty bar, and the label advances to the cached
                // level plus one.
                fromValue = 0;
                levelLabel.text = GameBase.Language.Language.GetLanguageById(10310001)
                    + ":" + (BattleProxy.instance.CachedLevel + 1);
            }

            step = (toValue - fromValue) / Application.targetFrameRate * 2f;
            // When toValue is not above the start, the loop is skipped and the slider is set
            // directly below.
            while (fromValue < toValue)
            {
                fromValue += step;
                levelSlider.value = fromValue;
                yield return 1;
            }
            levelSlider.value = toValue;
        }

        /// <summary>
        /// Waits the given delay, then asks GameProxy to show the level-up view with CloseHandler
        /// as its callback. If that view is shown this panel only hides itself, leaving
        /// CloseHandler to run later; otherwise CloseHandler runs at once.
        /// </summary>
        private IEnumerator ShowLevelUpView(float waitForSeconds)
        {
            _waitingShowLevelUpView = true;
            if (waitForSeconds > 0)
            {
                yield return new WaitForSeconds(waitForSeconds);
            }

            // Cleared before CloseHandler can run, so CloseHandler takes its closing branch
            // instead of restarting this coroutine.
            _waitingShowLevelUpView = false;
            bool showLevelUp = GameProxy.instance.TriggerLevel(CloseHandler);
            if (showLevelUp == true)
            {
                gameObject.SetActive(false);
            }
            else
            {
                CloseHandler();
            }
        }

        public void ClickOpenFailA()
        {
            // Does nothing unless the Explore function is open; the lottery view opens in the
            // LoadHome callback, after home has loaded.
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Explore))
            {
                UIMgr.instance.Close(PrefabPath);
                GameController.instance.LoadHome(obj => { Util.UIUtil.OpenLotteryView(); });
            }
        }

        /// <summary>
        /// Closes the result, opens the hero view, then loads home; ClickOpenFailC does the same.
        /// </summary>
        public void ClickOpenFailB()
        {
            UIMgr.instance.Close(PrefabPath);
            UIMgr.instance.Open(HeroView.PrefabPath);
            GameController.instance.LoadHome();
        }

        public void ClickOpenFailC()
        {
            UIMgr.instance.Close(PrefabPath);
            UIMgr.instance.Open(HeroView.PrefabPath);
            GameController.instance.LoadHome();
        }

        public void ClickBattleAgain()
        {
            // While in the new-hand flow the retry is refused with an error text, and the button
            // stays visible.
            if (NewHandProxy.instance.InNewHand)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10310352));
                return;
            }

            // Hidden before the request is sent, so the retry can only be triggered once per
            // result. Subtypes not listed below get no request.
            battleAgainBtn.SetActive(false);
            switch (BattleProxy.instance.BattleStartInfo.eMapSubType)
            {
                case EMapSubType.Normal:
                case EMapSubType.Hard:
                case EMapSubType.Activity:
                case EMapSubType.Epic:
                case EMapSubType.GodChallenge:
                    // Re-sends the challenge for the same map ID that the last battle used.
                    MapController.instance.SendMsg_C2S_ChallengeReq(BattleProxy.instance.BattleStartInfo.mapData.mapID, 0, EBattleReqType.BATTLE);
                    break;
                case EMapSubType.Arena:
                    ArenaController.instance.C2SChallengeArena(ArenaProxy.instance.ArenaEnemy.iIndex, ArenaProxy.instance.ArenaEnemy.labelName.text,EChallengeType.Arena);
                    break;
                case EMapSubType.WorldBoss:
                    WorldBossController.instance.SendMsg_ArmyBossBattleStartAgain();
                    break;
            }
        }

        public void PlayStarHitSound()
        {
            SoundMgr.PlayEff(gameObject, GameData.GetGameData().soundUIstar);
        }
       
        /// <summary>
        /// Target of TreasureProxy's closeBattleResultHandler; it just forwards to CloseHandler.
        /// </summary>
        private void CloseBattleResultView()
        {
            CloseHandler();
        }

        /// <summary>
        /// Runs in three cases: an early call, ignored until a result is set; a call during the
        /// level-up wait, which shows the level-up view now; and all other calls, which close the
        /// panel. A Treasure win opens the box animation with ShowChapter as its follow-up action,
        /// and every other case calls ShowChapter directly.
        /// </summary>
        public void CloseHandler()
        {
            if (!_canClose)
            {
                return;
            }
            if (_waitingShowLevelUpView)
            {
                // Stopping by name and starting again with 0 skips the rest of the 3 second wait.
                StopCoroutine("ShowLevelUpView");
                StartCoroutine("ShowLevelUpView", 0f);
            }
            else
            {
                UIMgr.instance.Close(PrefabPath);
                if (BattleProxy.instance != null)
                {
                    // Requires both a Treasure subtype and a win; a lost Treasure battle goes
                    // straight to ShowChapter.
                    if (BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.Treasure&& succ)
                    {
                        var cview = UIMgr.instance.Open<CarttonOpenBoxView>("ui/treasure/cartton_open_box_view");
                        cview.action = ShowChapter;
                    }
                    else
                    {
                        ShowChapter();
                    }
                }

            }
        }

        /// <summary>
        /// Sets UnlockingChapterID to the next chapter when a Normal, Hard or Epic battle was on
        /// the last map of a chapter that is the latest chapter for the current map's subtype. It
        /// then either loads home or opens the exit views. The last-map check assumes the chapter's
        /// map list is not empty.
        /// </summary>
        private void ShowChapter()
        {
            if (BattleProxy.instance.BattleStartInfo.mapData.mapSubType == EMapSubType.Normal
                || BattleProxy.instance.BattleStartInfo.mapData.mapSubType == EMapSubType.Hard
                || BattleProxy.instance.BattleStartInfo.mapData.mapSubType == EMapSubType.Epic)
            {
                var mapList = MapProxy.instance.GetMapInfoList(BattleProxy.instance.BattleStartInfo.mapData.chapterID, BattleProxy.instance.BattleStartInfo.mapData.mapSubType);
                if (BattleProxy.instance.BattleStartInfo.mapData.mapID == mapList[mapList.Count - 1].data.mapID)
                {
                    var chapterID = MapProxy.instance.GetLatestChapterID(MapProxy.instance.CurrentBattleMapInfo.data.mapSubType);
                    if (BattleProxy.instance.BattleStartInfo.mapData.chapterID == chapterID)
                    {
                        MapProxy.instance.UnlockingChapterID = chapterID + 1;
                    }
                }
            }
            
            // && binds tighter than ||, so this loads home when the new-hand flow is active
            // without a Step01300 component, or when a function-open step is running.
            if (NewHandProxy.instance.InNewHand && NewHandProxy.instance.GetComponent<Zenlavio.NewHand.Controller.Step01300>()==null || NewHandProxy.instance.InFunctionOpenStep)
            {
                GameController.instance.LoadHome();
                return;
            }

            // Falls back to loading home whenever no exit views were opened for the subtype.
            var openedExit = OpenExitBattleView();
            if (!openedExit)
            {
                GameController.instance.LoadHome();
            }
        }

        #region 谨慎修改！！！

        /// <summary>
        /// Opens the views the player returns to after a battle and reports whether any were
        /// opened. The result is false for Null, ServerTeamWar and unlisted subtypes, for Arena,
        /// Expedition and Treasure when their function is not open, and for guild battles when the
        /// guild controller returns no view.
        /// </summary>
        private bool OpenExitBattleView()
        {
            bool loadedHome = false;

            switch (BattleProxy.instance.BattleStartInfo.eMapSubType)
            {
                case Zenlavio.Game.EMapSubType.Null:
                    break;
                case Zenlavio.Game.EMapSubType.Normal:
                case Zenlavio.Game.EMapSubType.Hard:
                case Zenlavio.Game.EMapSubType.Epic:
                    {
                        loadedHome = true;
                        bool openChapterInfoView = false;

                        var mapList = MapProxy.instance.GetMapInfoList(BattleProxy.instance.BattleStartInfo.mapData.chapterID, BattleProxy.instance.BattleStartInfo.mapData.mapSubType);

                        // The base screens are opened first and the chapter-level views after
                        // them; the same whenExitLoadHome flag is set on every base view this
                        // method opens.
                        var selectBattleTypeView = UIMgr.instance.Open<SelectBattleTypeView>("ui/map/select_battle_type_view");
                        selectBattleTypeView.whenExitLoadHome = true;

                        var selectChapterView = UIMgr.instance.Open<SelectChapterView>("ui/map/select_chapter_view");
                        selectChapterView.OpenAs(BattleProxy.instance.BattleStartInfo.mapData.mapSubType);

                        // The chapter info view is skipped only after a win on the chapter's last
                        // map with CachedStarNum 0; defeats, wins on any other map, and wins with
                        // CachedStarNum above 0 all open it.
                        if (!succ)
                        {
                            openChapterInfoView = true;
                        }
                        else if (BattleProxy.instance.BattleStartInfo.mapData.mapID != mapList[mapList.Count - 1].data.mapID)
                        {
                            openChapterInfoView = true;
                        }
                        else if (BattleProxy.instance.CachedStarNum > 0)
                        {
                            openChapterInfoView = true;
                        }

                        if (openChapterInfoView)
                        {
                            var chapterInfoView = UIMgr.instance.Open<ChapterInfoView>("ui/map/chapter_info_view");
                            chapterInfoView.SetChapterInfoAndType(MapProxy.instance.GetChapterInfo(BattleProxy.instance.BattleStartInfo.mapData.chapterID), BattleProxy.instance.BattleStartInfo.mapData.mapSubType);
                        }

                        // A pending new world boss notice is shown once and then cleared, so it
                        // does not appear again on the next exit.
                        if (WorldBossProxy.instance.newWorldBossInfo != null)
                        {
                            var view = UIMgr.instance.Open<Zenlavio.WorldBoss.View.WorldBossNotificationView>("ui/world_boss/world_boss_notification_view");
                            view.SetInfo(WorldBossProxy.instance.newWorldBossInfo);
                            WorldBossProxy.instance.newWorldBossInfo = null;
                        }
                    }
                    break;
                case Zenlavio.Game.EMapSubType.Activity:
                case Zenlavio.Game.EMapSubType.GodChallenge:
                    {
                        loadedHome = true;
                        var selectBattleTypeView = UIMgr.instance.Open<SelectBattleTypeView>("ui/map/select_battle_type_view");
                        selectBattleTypeView.whenExitLoadHome = true;
                        var selectChallengeChapterView = UIMgr.instance.Open<SelectChallengeChapterView>("ui/map/select_challenge_chapter_view");
                        selectChallengeChapterView.SwitchMapType(BattleProxy.instance.BattleStartInfo.mapData.mapSubType);
                        var chapterInfoView = UIMgr.instance.Open<ChapterInfoView>("ui/map/chapter_info_view");
                        // For these subtypes the chapter info is built from activity info and then
                        // jumps straight to the map just played.
                        chapterInfoView.SetActivityInfoAndType(MapProxy.instance.GetActivityInfo(BattleProxy.instance.BattleStartInfo.mapData.chapterID));
                        chapterInfoView.NavigateToMap(new MapInfo(BattleProxy.instance.BattleStartInfo.mapData.mapID));
                        if (WorldBossProxy.instance.newWorldBossInfo != null)
                        {
                            var view = UIMgr.instance.Open<Zenlavio.WorldBoss.View.WorldBossNotificationView>("ui/world_boss/world_boss_notification_view");
                            view.SetInfo(WorldBossProxy.instance.newWorldBossInfo);
                            WorldBossProxy.instance.newWorldBossInfo = null;
                        }
                    }
                    break;
                case Zenlavio.Game.EMapSubType.Arena:
                    {
                        // With the Arena function closed, nothing opens and ShowChapter loads home
                        // instead.
                        if (GameProxy.instance.FunctionIsOpen(FunctionType.Arena))
                        {
                            loadedHome = true;
                            var selectBattleTypeView = UIMgr.instance.Open<SelectBattleTypeView>("ui/map/select_battle_type_view");
                            selectBattleTypeView.whenExitLoadHome = true;
                            ArenaController.instance.C2SGetArenaInfo();
                        }
                    }
                    break;
                case EMapSubType.Expedition:
                    {
                        if (GameProxy.instance.FunctionIsOpen(FunctionType.Crusade))
                        {
                            var selectBattleTypeView = UIMgr.instance.Open<SelectBattleTypeView>("ui/map/select_battle_type_view");
                            selectBattleTypeView.whenExitLoadHome = true;
                            UIMgr.instance.Open<CrusadeView>("ui/crusade/crusade_view");
                            loadedHome = true;
                        }
                    }
                    break;
                case EMapSubType.WorldBoss:
                    {
                        var selectBattleTypeView = UIMgr.instance.Open<SelectBattleTypeView>("ui/map/select_battle_type_view");
                        selectBattleTypeView.whenExitLoadHome = true;
                        loadedHome = true;
                        // The base view opens whether or not RebelArmy is open; only the rank data
                        // and boss list requests depend on it.
                        if (GameProxy.instance.FunctionIsOpen(FunctionType.RebelArmy))
                        {
                            WorldBossLeaderboardController.instance.RequestRankData(ERankType.ERankType_Exploits);
                            WorldBossLeaderboardController.instance.RequestRankData(ERankType.ERankType_Harm);
                            WorldBossController.instance.SendMsg_GetArmyBossList();
                        }
                    }
                    break;
                case EMapSubType.Guild:
                    {
                        // The guild controller chooses which views to open; a null result counts
                        // as nothing opened.
                        var guildView = GuildController.instance.OpenHomeUIViewsWhenLeavingBattle();
                        if (guildView != null)
                        {
                            guildView.whenExitLoadHome = true;
                            loadedHome = true;
                        }
                    }
                    break;
                case EMapSubType.Guild_Territory:
                    {
                        var guildView = GuildController.instance.OpenHomeUIViewsWhenLeavingTerritoryBattle();
                        if (guildView != null)
                        {
                            guildView.whenExitLoadHome = true;
                            loadedHome = true;
                        }
                    }
                    break;
                case EMapSubType.Guild_War:
                    {
                        var guildView = GuildController.instance.OpenHomeUIViewsWhenLeavingGuildWar();
                        if (guildView != null)
                        {
                            guildView.whenExitLoadHome = true;
                            loadedHome = true;
                        }
                    }
                    break;
                case EMapSubType.Treasure:
                    {
                        if (GameProxy.instance.FunctionIsOpen(FunctionType.Treasure))
                        {
                            loadedHome = true;
                            var selectBattleTypeView = UIMgr.instance.Open<SelectBattleTypeView>("ui/map/select_battle_type_view");
                            selectBattleTypeView.whenExitLoadHome = true;
                            var treasureMainView = UIMgr.instance.Open<TreasureMainUiView>("ui/treasure/treasure_view");
                            // Reopens the treasure view on the last treasure entry, taken from
                            // TreasureProxy.
                            var data = TreasureProxy.instance.GetLastTreasureData();
                            treasureMainView.ClickTreasureBtnView(data);
                        }
                    }
                    break;

                case Zenlavio.Game.EMapSubType.ServerJiFenWar:
                    {
                        loadedHome = true;
                        // Despite the variable name, this opens a ServerWarView, with the points
                        // view on top of it.
                        var selectBattleTypeView = UIMgr.instance.Open<ServerWarView>("ui/server_war/server_war_view");
                        selectBattleTypeView.whenExitLoadHome = true;
                        var jifenView = UIMgr.instance.Open<JifenView>("ui/server_war/jifen_view");
                    }
                    break;

                case Zenlavio.Game.EMapSubType.ServerZhengbaWar:
                    {
                        loadedHome = true;
                        var selectBattleTypeView = UIMgr.instance.Open<ServerWarView>("ui/server_war/server_war_view");
                        selectBattleTypeView.whenExitLoadHome = true;
                        var jifenView = UIMgr.instance.Open<ZhengbaView>("ui/server_war/zhengba_view");
                        // The bracket view receives the current status from ServerWarUtil after it
                        // opens.
                        jifenView.serverWarStatus = ServerWar.ServerWarUtil.ServerWarStatus;
                    }
                    break;

                case Zenlavio.Game.EMapSubType.SearchDragonPlayer:
                case Zenlavio.Game.EMapSubType.SearchDragonBoss:
                    {
                        //不用打开主界面
                        loadedHome = true;
                        // Init is called before UpdateProgressAndEventHandler, right after the
                        // view opens.
                        var viewDragonGetGold = UIMgr.instance.Open<SearchDragonGetGoldView>("ui/search_dragon_get_gold/search_dragon_get_gold_view");
                        viewDragonGetGold.whenExitLoadHome = true;
                        viewDragonGetGold.Init();
                        viewDragonGetGold.UpdateProgressAndEventHandler();
                    }
                    break;
                    #region kua
                // Returns false, so ShowChapter loads home for this subtype.
                case EMapSubType.ServerTeamWar:
                    break;
                #endregion
                case EMapSubType.Uncharted:
                    {
                        loadedHome = true;
                        // Reports true whatever the controller decides to open, passing along the
                        // win flag.
                        UnchartedController.instance.TryOpenUIAfterBattle(succ);
                    }
                    break;

            }

            return loadedHome;
        }
        #endregion
    }
}
