/*
 * Configures one battle-type entry card on Awake based on its function type. It loads the hero
 * body material, sets the type name, and then tints the card and greys its name when the type is
 * unset, has no visible function data, or needs a higher player level than the player has. The
 * unlock level is kept for callers through PlayerLevel, and ShowReminder switches the red dot.
 */
using Zenlavio.Game.Model;
using UnityEngine;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Hero;
using GameBase.Language;
namespace Zenlavio.Map.View
{
    public class BattleTypeTemplate : MonoBehaviour
    {
        public UITexture texHero;
        public UITexture texEff1;
        public UITexture texEff2;
        public GameObject goReminder;//红点
        public GameObject goEffect;//高亮特效
        public UISprite sprTitleBorder;
        public UISprite sprBodyBorder;
        public UILabel lbTypeName;
        public UILabel lbRequireLevel;
        public FunctionType enmType;
        public string texName;
        /// <summary>
        /// Stays 0 when the function data is missing or hidden, and is set to int.MaxValue when no
        /// type is set.
        /// </summary>
        int _playerLv;
        public int PlayerLevel { get { return _playerLv; } }
        void Awake()
        {
            goReminder.SetActive(false);
            // A single tint shared by every disabled state.
            UnityEngine.Color invalid = new Color(0f, 1.0f, 1.0f);
            lbRequireLevel.gameObject.SetActive(false);
            texHero.material = HeroUtil.LoadHeroBodyMat(texName);
            // A type of 0 means the card has no function type, and the else branch greys it out.
            if (enmType != 0)
            {
                FunctionData functionData = FunctionData.GetFunctionData((uint)enmType);
                // The unlock tip is written here but shown only in the level-locked branch below.
                lbRequireLevel.text = GameProxy.instance.FunctionUnopenTips(enmType);
                // Types not listed here keep the name text set in the prefab.
                switch (enmType)
                {
                    case FunctionType.Treasure:
                        lbTypeName.text = Language.GetLanguageById(14000007);
                        break;
                    case FunctionType.Crusade:
                        lbTypeName.text = Language.GetLanguageById(14000004);
                        break;
                    case FunctionType.RebelArmy:
                        lbTypeName.text = Language.GetLanguageById(14000006);
                        break;
                    case FunctionType.NormalCopymap:
                        lbTypeName.text = Language.GetLanguageById(14000001);
                        break;
                    case FunctionType.Arena:
                        lbTypeName.text = Language.GetLanguageById(14000005);
                        break;
                    case FunctionType.DailyCopymap:
                        lbTypeName.text = Language.GetLanguageById(14000003);
                        break;
                    case FunctionType.TeamBattle:
                        lbTypeName.text = Language.GetLanguageById(14000010);
                        break;
                    case FunctionType.ServerTeamWar:
                        lbTypeName.text = Language.GetLanguageById(14000011);
                        break;
                    case FunctionType.XunLong:
                        lbTypeName.text = Language.GetLanguageById(14000012);
                        break;
                    case FunctionType.ServerWar:
                        lbTypeName.text = Language.GetLanguageById(14000008);
                        break;
                    case FunctionType.Uncharted:
                        lbTypeName.text = Language.GetLanguageById(15000001);
                        break;
                }
                // Missing data and hidden functions are handled alike: the card is tinted, its
                // name is replaced with a generic text, and no level tip is shown.
                if (functionData == null || functionData.isShow == false)
                {
                    texHero.color = invalid;
                    texEff1.color = invalid;
                    texEff2.color = invalid;
                    sprTitleBorder.color = invalid;
                    sprBodyBorder.color = invalid;
                    lbTypeName.gradientTop = Color.gray;
                    lbTypeName.gradientBottom = Color.gray;
                    lbTypeName.text = Language.GetLanguageById(14000101);
                    lbRequireLevel.gameObject.SetActive(false);
                    if (goEffect != null)
                    {
                        goEffect.SetActive(false);
                    }
                }
                else
                {
                    _playerLv = functionData.playerLevel;
                    // The card is greyed while the player is below the unlock level; unlike the
                    // hidden case, it keeps its name and shows the unlock tip.
                    if (GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level) < _playerLv)
                    {
                        texHero.color = invalid;
                        texEff1.color = invalid;
                        texEff2.color = invalid;
                        sprTitleBorder.color = invalid;
                        sprBodyBorder.color = invalid;
                        lbTypeName.gradientTop = Color.gray;
                        lbTypeName.gradientBottom = Color.gray;
                        lbRequireLevel.gameObject.SetActive(true);
                        if (goEffect != null)
                        {
                            goEffect.SetActive(false);
                        }
                    }
                    else
                    {
                        if (goEffect != null)
                        {
                            goEffect.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                // Set to int.MaxValue so that any comparison of the player's level against
                // PlayerLevel finds it unreached.
                _playerLv = int.MaxValue;
                lbTypeName.text = Language.GetLanguageById(14000101);
                texHero.color = invalid;
                texEff1.color = invalid;
                texEff2.color = invalid;
                sprTitleBorder.color = invalid;
                sprBodyBorder.color = invalid;
                lbTypeName.gradientTop = Color.gray;
                lbTypeName.gradientBottom = Color.gray;
            }
            // The effect textures are loaded in every state, so disabled cards also show them,
            // tinted.
            texEff1.mainTexture = ResMgr.instance.Load<Texture>("texture/battletype_eff1");
            texEff2.mainTexture = ResMgr.instance.Load<Texture>("texture/battletype_eff2");
        }

        public void ShowReminder(bool show)
        {
            goReminder.SetActive(show);
        }
    }
}
