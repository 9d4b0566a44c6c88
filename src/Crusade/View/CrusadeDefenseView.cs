/*
 * Shows a crusade level's defender beside the player's own team before a fight. Assigning Chapter
 * fills both sides: the defender side from the level's info, the attacker side from the player's
 * data and maze formation. While the view exists it listens for formation changes, which redraw
 * the attacker side, and for robot fight-value updates, which redraw the defender's fight value
 * when the robot matches. Buttons start the battle or open the formation screen, and closing can
 * play an animation first.
 */
using GameBase;
using Zenlavio;
using Zenlavio.Crusade.Controller;
using Zenlavio.Crusade.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Map.Controller;
using Zenlavio.Map.View;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;
 
namespace Zenlavio.Crusade.View
{
    public class CrusadeDefenseView : MonoBehaviour
    {
        public static string PrefabPath = "ui/crusade/crusade_defense_view";
        public GameObject core;
 
        public UISprite defendPlayerIcon;
        public UISprite defendPlayervip;
        public UISprite defendPlayerVipValueDecade;
        public UISprite defendPlayerVipValueUnit;
        public UILabel defendPlayeroLevel;
        public UILabel defendPlayerName;
        public UILabel defendPlayerFightValue;
 
        public UISprite attackPlayerIcon;
        public UISprite attackPlayervip;
        public UISprite attackPlayerVipValueDecade;
        public UISprite attackPlayerVipValueUnit;
        public UILabel attackPlayeroLevel;
        public UILabel attackPlayerName;
        public UILabel attackPlayerFightValue;
 
        public UILabel btnMakeWar;
        public UILabel btnEmbattle;
        public List<DefenseView> defenseList;
        public List<DefenseView> attackList;
        CrusadeInfo _chapter;
        /// <summary>
        /// Setting null only stores it; any other value redraws both sides, so the view refreshes
        /// each time a level is assigned.
        /// </summary>
        public CrusadeInfo Chapter
        {
            set
            {
                _chapter = value;
                if (value != null)
                {
                    SetDefendInfo();
                    SetAttackSideInfo();
                }
            }
        }
 
        void Start()
        {
            // When the game does not show VIP, every VIP sprite on both sides is hidden.
            if (!Game.Model.GameProxy.instance.ShowVip())
            {
                defendPlayervip.gameObject.SetActive(false);
                defendPlayerVipValueDecade.gameObject.SetActive(false);
                defendPlayerVipValueUnit.gameObject.SetActive(false);
                attackPlayervip.gameObject.SetActive(false);
                attackPlayerVipValueDecade.gameObject.SetActive(false);
                attackPlayerVipValueUnit.gameObject.SetActive(false);
            }
 
        }
 
        public void ClickMakeWarHandler()
        {
            CrusadeController.instance.StartCrusadeBattle();
        }
 
        /// <summary>
        /// 进入布阵界面
        /// </summary>
        public void ClickEmbattle()
        {
            MDebug.Log("Embattle");
            // Nothing opens without an assigned level; the formation screen is opened for the maze
            // challenge type.
            if (_chapter == null)
            {
                return;
            }
            ArrangeHeroMainView view = UIMgr.instance.Open<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
            view.SetInfo(EChallengeType.maze, null);
        }
 
        /// <summary>
        /// 设置防守队伍的信息
        /// </summary>
        void SetDefendInfo()
        {
            UIUtil.SetHeroPhoto(defendPlayerIcon, _chapter.PlayIcon);
            defendPlayeroLevel.text = _chapter.PlayerLevel.ToString();
 
            // The VIP badge shows only for a positive VIP level; SetVIPLevelSprite sets its
            // digits.
            defendPlayervip.gameObject.SetActive(false);
            if (_chapter.VipLevel > 0)
            {
                defendPlayervip.gameObject.SetActive(true);
                SetVIPLevelSprite(_chapter.VipLevel, defendPlayerVipValueDecade, defendPlayerVipValueUnit);
            }
            defendPlayerFightValue.text = string.Format(GameBase.Language.Language.GetLanguageById(10510001, UIUtil.ParseResCount(_chapter.FightValue)));
            // The level's configured crusade name is used when it is not empty; otherwise the
            // defending player's name.
            string name = string.Empty;
            if (string.IsNullOrEmpty(_chapter.Data.crusadeName))
            {
                name = _chapter.PlayerName;
            }
            else
            {
                name = _chapter.Data.crusadeName;
            }
 
            // Every slot is first reset with the name, then filled only for heroes with a nonzero
            // guid; hero list index i maps to slot i, so a guid-0 hero leaves its slot as reset.
            for (int i = 0, max = defenseList.Count; i < max; i++)
            {
                defenseList[i].Init(name);
            }
            for (int i = 0, max = _chapter.CrusadeHeroList.Count; i < max; i++)
            {
                if (_chapter.CrusadeHeroList[i].guid == 0)
                {
                    continue;
                }
                defenseList[i].SetInfo(_chapter.CrusadeHeroList[i], false);
            }
 
            btnMakeWar.text = GameBase.Language.Language.GetLanguageById(10510002);
            btnEmbattle.text = GameBase.Language.Language.GetLanguageById(13380007);
 
            defendPlayerName.text = name;
        }
 
 
        /// <summary>
        /// 设置攻击方的信息
        /// </summary>
        void SetAttackSideInfo()
        {
            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
            uint avatarId = playerInfo.GetBaseRes(EBaseResType.AvatarId);
            UIUtil.SetHeroPhoto(attackPlayerIcon,  avatarId );
 
            attackPlayeroLevel.text = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level).ToString();
 
            // Unlike the defender side, SetVIPLevelSprite runs even at VIP 0, where it hides both
            // digit sprites.
            uint playerViplevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            attackPlayervip.gameObject.SetActive(false);
            if (playerViplevel > 0)
            {
                attackPlayervip.gameObject.SetActive(true);
            }
            SetVIPLevelSprite(playerViplevel, attackPlayerVipValueDecade, attackPlayerVipValueUnit);
 
            // PlayerEffect is a float and is truncated to uint before formatting.
            float fightValue = GameProxy.instance.PlayerInfo.PlayerEffect;
            attackPlayerFightValue.text = string.Format(GameBase.Language.Language.GetLanguageById(10510001, UIUtil.ParseResCount((uint)fightValue)));
 
            for (int i = 0, max = attackList.Count; i < max; i++)
            {
                attackList[i].Init(GameProxy.instance.PlayerInfo.playerName);
            }
            
            // Formation entries are hero ids by slot; 0 marks an empty slot, which keeps the state
            // set by Init.
            List<uint> formationList = GameProxy.instance.GetFormation(ESortieHeroType.maze);
            for (int i = 0, max = formationList.Count; i < max; i++)
            {
                if (formationList[i] == 0)
                {
                    continue;
                }
                attackList[i].SetInfo(HeroProxy.instance.GetHero(formationList[i]), true);
            }
           
            attackPlayerName.text = GameProxy.instance.PlayerInfo.playerName;
        }
 
        public void CloseHandler()
        {
            // With a core object the close animation is played with RealClose named as its
            // callback; otherwise the view closes at once.
            if (core != null)
            {
                UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
            }
            else
            {
                RealClose();
            }
        }
 
        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
 
        /// <summary>
        /// Shows a VIP level as one or two digit sprites: below 10 only the unit digit, from 10 up
        /// a fixed 1 for the tens and level % 10 for the unit, and 0 hides both. Example: level 12
        /// shows 1 and 2.
        /// </summary>
        void SetVIPLevelSprite(uint level, UISprite decadeSprite, UISprite unitSprite)
        {
            unitSprite.gameObject.SetActive(true);
            if (level < 10 && level > 0)
            {
                decadeSprite.gameObject.SetActive(false);
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level);
            }
            else if (level >= 10)
            {
                decadeSprite.gameObject.SetActive(true);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(1);
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level % 10);
            }
            else if (level <= 0)
            {
                decadeSprite.gameObject.SetActive(false);
                unitSprite.gameObject.SetActive(false);
            }
        }
 
        /// <summary>
        /// Digit sprites start hidden, and the handlers are subscribed here and removed in
        /// OnDestroy so the shared proxies stop calling this view once it is gone.
        /// </summary>
        void Awake()
        {
            attackPlayerVipValueDecade.gameObject.SetActive(false);
            attackPlayerVipValueUnit.gameObject.SetActive(false);
            defendPlayerVipValueDecade.gameObject.SetActive(false);
            defendPlayerVipValueUnit.gameObject.SetActive(false);
            RegisterHeroChange();
        }
 
        void OnDestroy()
        {
            UnRegisterHeroChange();
        }
 
        void RegisterHeroChange()
        {
            GameProxy.instance.setFormationListHandler += SetFormationHeroInfoHandler;
            CrusadeProxy.instance.updateEfffectHandler += UpdateEfffectHandler;
        }
 
        void UnRegisterHeroChange()
        {
            GameProxy.instance.setFormationListHandler -= SetFormationHeroInfoHandler;
            CrusadeProxy.instance.updateEfffectHandler -= UpdateEfffectHandler;
        }
 
        /// <summary>
        /// Matches by robot id and rereads _chapter.FightValue; SetRobotFightEffect stores the new
        /// value before raising this handler.
        /// </summary>
        void UpdateEfffectHandler(RobotEffect re)
        {
            if (_chapter.Data.robotID == re.id)
            {
                defendPlayerFightValue.text = string.Format(GameBase.Language.Language.GetLanguageById(10510001, UIUtil.ParseResCount(_chapter.FightValue)));
            }
        }
 
        /// <summary>
        /// Any formation change, whatever its type, redraws the attacker side.
        /// </summary>
        void SetFormationHeroInfoHandler(List<uint> formation, ESortieHeroType type)
        {
            MDebug.Log("设置开战英雄");
            SetAttackSideInfo();
        }
    }
}
