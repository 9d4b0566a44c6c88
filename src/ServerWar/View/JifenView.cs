/*
 * Main screen of the jifen stage of the cross-server war. Start fills the static texts and
 * counters and subscribes to events on ServerWarProxy and GameProxy. It then shows the top-four
 * board unless ServerWarUtil reports JifenRunning, and finally asks ServerWarController for jifen
 * info. Opponent updates from the proxy fill the JifenOpponentView slots, but only while the jifen
 * phase is running. Refresh-count, buy-count, base-resource, score and rank events recompute the
 * counter labels and the bottom summary from the proxies; the values passed with the events are
 * not used. Button handlers forward to the controllers or open other views through UIMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.ServerWar.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using GameBase.Language;
using Zenlavio.Vip.Model;
using Zenlavio.ServerWar.Controller;
using Zenlavio.UI.Component;
using Zenlavio.Hero;
using Zenlavio.Shop.Controller;

namespace Zenlavio.ServerWar.View
{
    public class JifenView : MonoBehaviour
    {
        public const string PREFAB_PATH = "ui/server_war/jifen_view";

        public UITexture mainBG;
        public GameObject core;
        public UILabel titleLabel;
        public GameObject closeBtn;
        public UILabel btnLabelRank;
        public UILabel btnLabelReward;
        public UILabel btnLabelRefresh;
        public UILabel diamondLabel;
        public GameObject refreshCostGO;
        public UILabel btnLabelShop;
        public UILabel bottomDescLabel;
        public UILabelWithUISprite challengeCountLabel;
        public UILabel nullOpponentDescLabel;
        public UILabel top4TitleLabel;
        public UILabel labelWei;
        public UILabel labelShu;
        public UILabel labelWu;
        public UILabel labelQunxiong;
        public Transform labelWeiT;
        public Transform labelShuT;
        public Transform labelWuT;
        public Transform labelQunxiongT;
        public List<JifenOpponentView> opponentList;
        public GameObject opponentGO;
        public GameObject top4GO;
        public UITexture bgWei;
        public UITexture bgShu;
        public UITexture bgWu;
        public UITexture bgQunxiong;
        public UITexture avatarWei;
        public UITexture avatarShu;
        public UITexture avatarWu;
        public UITexture avatarQunxiong;

        void Start()
        {
            // Stays empty until an opponent update decides whether the "no opponents" message is
            // needed.
            nullOpponentDescLabel.text = string.Empty;
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.FullScreenView);
            // Both counters are computed once here and afterwards only when GameProxy raises the
            // matching refresh or buy event.
            UpdateLeftFreeRefreshCountHandler();
            UpdateLeftChallengeCountHandler();
            mainBG.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/kuafuzhan_bg");
            titleLabel.text = Language.GetLanguageById(14810102);
            btnLabelRank.text = Language.GetLanguageById(14810051);
            btnLabelReward.text = Language.GetLanguageById(14810052);
            diamondLabel.text = GameData.GetGameData().jifenRefreshOpponentCost.ToString();
            btnLabelShop.text = Language.GetLanguageById(14810053);
            // The arguments are server honor, jifen score and rank. A rank of 0 or below shows
            // text 14810062 instead of a number. The same expression appears in SetBaseResHandler,
            // ChangeScoreHandler and ChangeJifenRankHandler, so all four must change together.
            bottomDescLabel.text = Language.GetLanguageById(14810055,
     GameProxy.instance.GetBaseRes(EBaseResType.ServerHonor),
                ServerWarProxy.instance.Score, ServerWarProxy.instance.JifenRank <= 0 ? Language.GetLanguageById(14810062) : ServerWarProxy.instance.JifenRank.ToString());
            // These six subscriptions are made before the info request below, so the reply reaches
            // the handlers. OnDestroy removes each of them, checking each proxy for null first.
            ServerWarProxy.instance.updateJifenOpponentsHandler += UpdateJifenOpponentsHandler;
            ServerWarProxy.instance.changeScoreHandler += ChangeScoreHandler;
            ServerWarProxy.instance.changeJifenRankHandler += ChangeJifenRankHandler;
            GameProxy.instance.setRefreshCountHandler += SetRefreshCountHandler;
            GameProxy.instance.setBuyTimeCountHandler += SetBuyTimeCountHandler;
            GameProxy.instance.setBaseResHandler += SetBaseResHandler;
            var serverWarStatus = ServerWarUtil.ServerWarStatus;
            // Every status other than JifenRunning (waiting for jifen, and both zhengba phases)
            // shows the top-four board. It is built from whatever the proxy holds at this moment,
            // and this class calls SetTop4Info only here.
            switch (serverWarStatus.eServerWarStatus)
            {
                case EServerWarStatus.JifenRunning:
                    break;
                default:
                    SetTop4Info();
                    break;
            }
            ServerWarController.instance.DoRequestJifenInfo();
        }

        /// <summary>
        /// Hides the opponent area and shows one card per camp. Each card shows "server name,
        /// newline, character name" for its top player, or placeholder text 14810143 when that camp
        /// has no player.
        /// </summary>
        private void SetTop4Info()
        {
            opponentGO.SetActive(false);

            UIUtil.SetText(labelWeiT, Language.GetLanguageById(100100511));
            UIUtil.SetText(labelShuT, Language.GetLanguageById(100100512));
            UIUtil.SetText(labelWuT, Language.GetLanguageById(100100513));
            UIUtil.SetText(labelQunxiongT, Language.GetLanguageById(100100514));

            // Hides the container of the challenge counter; UpdateJifenOpponentsHandler shows it
            // again.
            challengeCountLabel.transform.parent.gameObject.SetActive(false);
            top4GO.SetActive(true);
            top4TitleLabel.text = Language.GetLanguageById(14810059);
            if (ServerWarProxy.instance.JifenTopPlayerInfoWei != null)
            {
                labelWei.text = string.Format("{0}\n{1}", ServerWarProxy.instance.JifenTopPlayerInfoWei.battle_player.server_name, 
                    ServerWarProxy.instance.JifenTopPlayerInfoWei.battle_player.charName);
            }
            else
            {
                labelWei.text = Language.GetLanguageById(14810143);
            }
            if (ServerWarProxy.instance.JifenTopPlayerInfoShu != null)
            {
                labelShu.text = string.Format("{0}\n{1}", ServerWarProxy.instance.JifenTopPlayerInfoShu.battle_player.server_name,
                    ServerWarProxy.instance.JifenTopPlayerInfoShu.battle_player.charName);
            }
            else
            {
                labelShu.text = Language.GetLanguageById(14810143);
            }
            if (ServerWarProxy.instance.JifenTopPlayerInfoWu != null)
            {
                labelWu.text = string.Format("{0}\n{1}", ServerWarProxy.instance.JifenTopPlayerInfoWu.battle_player.server_name,
                    ServerWarProxy.instance.JifenTopPlayerInfoWu.battle_player.charName);
            }
            else
            {
                labelWu.text = Language.GetLanguageById(14810143);
            }
            if (ServerWarProxy.instance.JifenTopPlayerInfoQunxiong != null)
            {
                labelQunxiong.text = string.Format("{0}\n{1}", ServerWarProxy.instance.JifenTopPlayerInfoQunxiong.battle_player.server_name,
                    ServerWarProxy.instance.JifenTopPlayerInfoQunxiong.battle_player.charName);
            }
            else
            {
                labelQunxiong.text = Language.GetLanguageById(14810143);
            }
            // One loaded texture is shared by all four card backgrounds.
            var tmpTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/juntuan_bg");
            bgWei.mainTexture = tmpTexture;
            bgShu.mainTexture = tmpTexture;
            bgWu.mainTexture = tmpTexture;
            bgQunxiong.mainTexture = tmpTexture;
            avatarWei.material = HeroUtil.LoadHeroBodyMat("body_zhangliao");
            avatarShu.material = HeroUtil.LoadHeroBodyMat("body_zhaoyun");
            avatarWu.material = HeroUtil.LoadHeroBodyMat("body_ganning");
            avatarQunxiong.material = HeroUtil.LoadHeroBodyMat("body_lvbu");
        }

        void OnDestroy()
        {
            if (ServerWarProxy.instance != null)
            {
                ServerWarProxy.instance.updateJifenOpponentsHandler -= UpdateJifenOpponentsHandler;
                ServerWarProxy.instance.changeScoreHandler -= ChangeScoreHandler;
                ServerWarProxy.instance.changeJifenRankHandler -= ChangeJifenRankHandler;
            }
            if (GameProxy.instance != null)
            {
                GameProxy.instance.setRefreshCountHandler -= SetRefreshCountHandler;
                GameProxy.instance.setBuyTimeCountHandler -= SetBuyTimeCountHandler;
                GameProxy.instance.setBaseResHandler -= SetBaseResHandler;
            }
        }

        /// <summary>
        /// Only changes to JifenChallengeTimes update the counter. The value is ignored and the
        /// count is rebuilt from GameProxy.
        /// </summary>
        private void SetBuyTimeCountHandler(ERefershType type, uint value)
        {
            switch (type)
            {
                case ERefershType.JifenChallengeTimes:
                    UpdateLeftChallengeCountHandler();
                    break;
                default:
                    break;
            }
        }

        private void SetRefreshCountHandler(ERefershType type, uint value)
        {
            switch (type)
            {
                case ERefershType.JifenFreeRefreshTimes:
                    UpdateLeftFreeRefreshCountHandler();
                    break;
                default:
                    break;
            }
        }

        private void UpdateLeftChallengeCountHandler()
        {
            // Remaining challenges = free times for the VIP level + times bought − times used. For
            // example, 5 + 2 − 4 = 3. Casting each term to int lets the result drop below zero
            // instead of wrapping.
            var max = (int)VipData.GetVipData(GameProxy.instance.GetBaseRes(EBaseResType.VipLevel)).serverJifenFreeTimes;
            max += (int)GameProxy.instance.GetBuyTimes(ERefershType.JifenChallengeTimes);
            max -= (int)GameProxy.instance.GetRefreshCount(ERefershType.JifenChallengeTimes);
            challengeCountLabel.text = Language.GetLanguageById(14810054, max);
        }

        private void UpdateLeftFreeRefreshCountHandler()
        {
            // Free refreshes left = the VIP allowance minus refreshes used. At 3 allowed and 1
            // used, the button shows 2 and the diamond cost stays hidden. At 0 or less, it shows
            // the paid label and the cost from jifenRefreshOpponentCost.
            var count = (int)(VipData.GetVipData(GameProxy.instance.GetBaseRes(EBaseResType.VipLevel)).serverJifenRefreshOpponentTimes - GameProxy.instance.GetRefreshCount(ERefershType.JifenFreeRefreshTimes));
            if (count > 0)
            {
                btnLabelRefresh.text = Language.GetLanguageById(14810056, count);
                refreshCostGO.SetActive(false);
            }
            else
            {
                btnLabelRefresh.text = Language.GetLanguageById(14810057);
                refreshCostGO.SetActive(true);
            }
        }

        void UpdateJifenOpponentsHandler()
        {
            // Updates that arrive outside the running jifen phase are ignored, so the top-four
            // board stays in place.
            if (ServerWarUtil.ServerWarStatus.eServerWarStatus != EServerWarStatus.JifenRunning)
            {
                return;
            }
            opponentGO.SetActive(true);
            challengeCountLabel.transform.parent.gameObject.SetActive(true);
            top4GO.SetActive(false);
            var olist = ServerWarProxy.instance.JifenOpponentList;
            int min = 0;
            if (olist != null)
            {
                // Only as many opponents as there are slots are shown. With 3 opponents and 4
                // slots, slots 0 to 2 get data and slot 3 is set to null, which hides it.
                // Opponents beyond the slot count are not displayed.
                min = Mathf.Min(olist.Count, opponentList.Count);
            }

            for (int i = 0; i < min; ++i)
            {
                opponentList[i].Data = olist[i];
            }

            for (int i = min; i < opponentList.Count;++i)
            {
                opponentList[i].Data = null;
            }

            // A null or empty list shows message 14810141 in place of opponents.
            if (olist == null || olist.Count == 0)
            {
                nullOpponentDescLabel.text = Language.GetLanguageById(14810141);
            }
            else
            {
                nullOpponentDescLabel.text = string.Empty;
            }
        }

        void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            // Only ServerHonor and ServerScore changes refresh the summary; every other resource
            // type is ignored. The score shown still comes from ServerWarProxy.Score.
            if (eBaseResType == EBaseResType.ServerHonor || eBaseResType == EBaseResType.ServerScore)
            {
                bottomDescLabel.text = Language.GetLanguageById(14810055,
                              GameProxy.instance.GetBaseRes(EBaseResType.ServerHonor),
                                             ServerWarProxy.instance.Score, ServerWarProxy.instance.JifenRank <= 0 ? Language.GetLanguageById(14810062) : ServerWarProxy.instance.JifenRank.ToString());
            }
        }

        /// <summary>
        /// The new score passed in is unused; the label is rebuilt from the proxies.
        /// </summary>
        public void ChangeScoreHandler(uint value)
        {
            bottomDescLabel.text = Language.GetLanguageById(14810055,
                              GameProxy.instance.GetBaseRes(EBaseResType.ServerHonor),
                ServerWarProxy.instance.Score, ServerWarProxy.instance.JifenRank <= 0 ? Language.GetLanguageById(14810062) : ServerWarProxy.instance.JifenRank.ToString());
        }


        /// <summary>
        /// The new rank passed in is unused; the rank shown is read again from ServerWarProxy.
        /// </summary>
        public void ChangeJifenRankHandler(uint value)
        {
            bottomDescLabel.text = Language.GetLanguageById(14810055,
                              GameProxy.instance.GetBaseRes(EBaseResType.ServerHonor),
                ServerWarProxy.instance.Score, ServerWarProxy.instance.JifenRank <= 0 ? Language.GetLanguageById(14810062) : ServerWarProxy.instance.JifenRank.ToString());
        }

        /// <summary>
        /// Clicking an empty slot does nothing. An opponent already marked win gets error text
        /// 14810142 and is not attacked. Any other opponent starts an attack with the
        /// ServerJiFenWar map subtype.
        /// </summary>
        public void ClickOpponent(JifenOpponentView jifenOpponentView)
        {
            if (jifenOpponentView.Data == null)
            {
                return;
            }
            if (jifenOpponentView.Data.win)
            {
                Alert.FlyWordErr(Language.GetLanguageById(14810142));
                return;
            }
            ServerWarController.instance.DoAttackServerWarPlayerStart(jifenOpponentView.Data, EMapSubType.ServerJiFenWar);
        }

        public void ClickHelp()
        {
            Alert.Help(14810005);
        }

        public void ClickShop()
        {
            ShopController.OpenShopViewDirect(FunctionType.CrossServerShop);
        }

        public void ClickReward()
        {
            UIMgr.instance.Open<JifenRewardView>(JifenRewardView.PREFAB_PATH);
        }

        public void ClickRank()
        {
            ServerWarRankView rankView = UIMgr.instance.Open<ServerWarRankView>("ui/server_war/server_war_rank_view");
            // isJifen is set after Open returns, so the rank view receives it only after it has
            // been opened.
            rankView.isJifen = true;
        }

        public void ClickRefreshOpponent()
        {
            ServerWarController.instance.DoRefreshJifenOpponent();
            // The mask runs for a fixed 1.2 seconds and is not tied to the reply to the refresh
            // request.
            Alert.ShowMaskView(1.2f);
        }

        public void ClickBuyChallengeCount()
        {
            ServerWarController.instance.DoBuyChallengeCount();
        }

        public void ClickClose()
        {
            // After the full-screen close animation, PlayCloseViewAni is given "RealClose" to
            // call, which closes this prefab through UIMgr.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }
    }
}
