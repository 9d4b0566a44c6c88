/*
 * Shows one side's fighter during a server team battle and reports each animation milestone to
 * ServerTeamBattleView, which waits for both sides before moving on. Each round, the view calls
 * InitTurnInfo, which reads this side's fighter and damage from the controller's current turn and
 * lowers the stored HP. The view then calls TryPlayerEnter, which loads and animates a new fighter
 * in or lets an unchanged one report entry directly. After the duel state, the node shows the
 * damage, sets the HP bar and reports one second later. PlayerDie flags the node so that the next
 * round brings in a new fighter.
 */
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.Hero;
using UnityEngine;
using Zenlavio.ServerTeamWar.Controller;
using Zenlavio.Util;
using GameBase.Language;

namespace Zenlavio.ServerTeamWar.View
{
    public class ServerTeamFighterSubNode : MonoBehaviour
    {
        public ServerTeamBattleView mainController;

        public UITexture texHero;
        public Animator anim;

        public UISlider sldHpBar;
        public UILabel lbName;
        public UILabel lbVip;
        public UILabel lbPower;
        public UILabel lbDamage;

        /// <summary>
        /// Selects which side's fields of the turn info this node reads, and is passed to the
        /// animator as is_my_side.
        /// </summary>
        public bool isMyTeam;
        public TweenScale tsDamage;

        int _currentRound;

        ServerTeamMemberBattleInfo _fighterInfo;

        /// <summary>
        /// Set by PlayerDie and cleared by IsNewFighter, so a fighter that died is replaced in the
        /// next round.
        /// </summary>
        bool _fighterDead;

        void Start()
        {
            anim.SetBool("is_my_side", isMyTeam);
        }

        internal void InitTurnInfo(int round)
        {
            _currentRound = round;

            if (isMyTeam)
            {
                _fighterInfo = ServerTeamWarController.instance.GetTeamMemberAtPos(true, ServerTeamWarController.instance.CurrentTurnInfo.MyTeamFighterPos);
            }
            else
            {
                _fighterInfo = ServerTeamWarController.instance.GetTeamMemberAtPos(false, ServerTeamWarController.instance.CurrentTurnInfo.OppTeamFighterPos);
            }

            if (isMyTeam)
            {
                lbDamage.text = Language.GetLanguageById(14833110u, ServerTeamWarController.instance.CurrentTurnInfo.MyTeamFighterDamage);
                // Resets the damage label to the tween's start scale before it is shown.
                lbDamage.transform.localScale = tsDamage.from;

                // Damage is subtracted only when it is smaller than the HP; otherwise HP becomes
                // 0, which keeps the unsigned value from wrapping. For example, HP 500 and damage
                // 800 give 0.
                _fighterInfo.CurrentHp = _fighterInfo.CurrentHp > ServerTeamWarController.instance.CurrentTurnInfo.MyTeamFighterDamage ? _fighterInfo.CurrentHp - ServerTeamWarController.instance.CurrentTurnInfo.MyTeamFighterDamage : 0u;
            }
            else
            {
                lbDamage.text = Language.GetLanguageById(14833110u, ServerTeamWarController.instance.CurrentTurnInfo.OppTeamFighterDamage);
                lbDamage.transform.localScale = tsDamage.from;

                _fighterInfo.CurrentHp = _fighterInfo.CurrentHp > ServerTeamWarController.instance.CurrentTurnInfo.OppTeamFighterDamage ? _fighterInfo.CurrentHp - ServerTeamWarController.instance.CurrentTurnInfo.OppTeamFighterDamage : 0u;
            }

            _fighterInfo.CurrentHp = (uint)Mathf.Max(0, _fighterInfo.CurrentHp);
        }

        public void TryPlayerEnter()
        {
            if (IsNewFighter())
            {
                PreloadFighter();
                FighterEnter();
            }
            else
            {
                AnimFighterEnteredCallBack();
            }
        }

        /// <summary>
        /// A fighter counts as new in round 0, after an automatic leave or after a death; the check
        /// also clears the death flag.
        /// </summary>
        bool IsNewFighter()
        {
            if (_currentRound == 0 || ServerTeamWarController.instance.IsAutoLeft(isMyTeam, _currentRound) || _fighterDead)
            {
                _fighterDead = false;

                return true;
            }

            return false;
        }

        void PreloadFighter()
        {
            if (isMyTeam)
            {
                _fighterInfo = ServerTeamWarController.instance.GetTeamMemberAtPos(true, ServerTeamWarController.instance.CurrentTurnInfo.MyTeamFighterPos);

                texHero.material = HeroUtil.LoadHeroBodyMat(ServerTeamWarController.instance.GetMemberBodyByRound(true, _currentRound));
            }
            else
            {
                _fighterInfo = ServerTeamWarController.instance.GetTeamMemberAtPos(false, ServerTeamWarController.instance.CurrentTurnInfo.OppTeamFighterPos);

                texHero.material = HeroUtil.LoadHeroBodyMat(ServerTeamWarController.instance.GetMemberBodyByRound(false, _currentRound));
            }

            // The bar starts full for a new fighter even though InitTurnInfo has already lowered
            // CurrentHp; the real ratio is set only after the duel.
            sldHpBar.value = 1;

            lbName.text = _fighterInfo.CharName;
            lbVip.text = ServerTeamWarProxy.instance.GetVipAndRank(_fighterInfo.VipLevel, _fighterInfo.WinTimes);
            lbPower.text = Language.GetLanguageById(14830002u, UIUtil.ParseResCount(_fighterInfo.Power));
        }

        void FighterEnter()
        {
            anim.SetInteger("stat", 1);
        }

        /// <summary>
        /// Reports entry to the view; TryPlayerEnter also calls this directly for a fighter who
        /// stays, so the view's count of two is reached either way.
        /// </summary>
        void AnimFighterEnteredCallBack()
        {
            anim.SetInteger("stat", 0);

            mainController.FighterEntered();
        }

        public void PlayerDuel()
        {
            anim.SetInteger("stat", 2);
        }

        void AnimPlayDuelEffect()
        {
            mainController.PlayDuelEffect();
        }

        void AnimFighterDueledCallBack()
        {
            mainController.DuelFinished();

            anim.SetInteger("stat", 0);

            tsDamage.ResetToBeginning();
            tsDamage.PlayForward();
            lbDamage.gameObject.SetActive(true);

            // The bar fraction is current over maximum HP; for example, 700 of 1000 gives 0.7.
            sldHpBar.value = (float)_fighterInfo.CurrentHp / _fighterInfo.HpMax;

            // The damage label stays visible for one second before the view is told the bar is
            // done.
            Invoke("DecreaseHpBar", 1.0f);
        }

        void DecreaseHpBar()
        {
            lbDamage.gameObject.SetActive(false);

            mainController.HpBarFinishedDecreasing();
        }

        public void PlayerDie()
        {
            anim.SetInteger("stat", 3);

            // Marks the fighter as dead so that the next round's IsNewFighter loads a replacement.
            _fighterDead = true;
        }

        /// <summary>
        /// Clears the dead fighter's portrait and labels, then counts this side toward the view's
        /// FighterDied barrier.
        /// </summary>
        void AnimFighterDiedCallBack()
        {
            texHero.mainTexture = null;

            anim.SetInteger("stat", 0);

            lbName.text = string.Empty;
            lbVip.text = string.Empty;
            lbPower.text = string.Empty;

            mainController.FighterDied();
        }
    }
}
