/*
 * Static helpers for the NGUI-based UI. They open feature views, map game enums to localized names
 * and sprite names, format counts and property values, play open and close scale tweens, save
 * values to PlayerPrefs, and build text for notices, fates, masters and suits. Every Open* method
 * hands the view to the home camera's MoveToNpc when the camera is present and active. If the move
 * starts, it sends an OPEN_VIEW_START_MOVE notification carrying the view path; otherwise the
 * matching *Direct method opens the view at once. Property text comes from
 * PropertyData.GetPropertiesNotZero and passes through GetPropertyValue, which returns names and
 * values as two lists aligned by index. PlayCloseViewAni keeps its last tweens and target in
 * static fields shared by all callers.
 */
using GameBase;
using GameBase.Language;
using Zenlavio.Activity.Controller;
using Zenlavio.EquipNew;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Helper;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Home.Controller;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Item.Model.ItemInfo;
using Zenlavio.Map.View;
using Zenlavio.Notice.Model;
using Zenlavio.Protocol;
using Zenlavio.Rank.Controller;
using Zenlavio.Rank.View;
using Zenlavio.Startup;
using Zenlavio.UI;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
namespace Zenlavio.Util
{
    public static class UIUtil
    {
        /// <summary>
        /// Notification name sent by the Open* methods when the home camera accepts a move instead
        /// of opening the view. Its body is the prefab path of the view that has not been opened
        /// yet.
        /// </summary>
        public const string OPEN_VIEW_START_MOVE = "OPEN_VIEW_START_MOVE";

        /// <summary>
        /// Assigned outside this class. ShowChapterInfoEft does nothing while it is null.
        /// </summary>
        public static ChapterInfoView m_ChapterInfoView;

        /// <summary>
        /// Public, mutable static fields shared by every button passed to ChangeButtonColor, so
        /// reassigning one recolours every later call. The disable value is the same as _grayColor.
        /// </summary>
        public static Color BTN_DISABLE_COLOR = new Color(0, 1, 1);
        public static Color BTN_ENABLE_COLOR = new Color(1, 1, 1);

        /// <summary>
        /// The home camera is tried first. The null check comes before the activeInHierarchy and
        /// MoveToNpc calls, so a missing camera never throws. A missing or inactive camera, or
        /// MoveToNpc returning false, falls through to the direct open. When values is not empty,
        /// values[0] must be a boxed int, because CanOpenEquipNewSystemStrengView unboxes it.
        /// </summary>
        public static void OpenEquipNewSystemStrengView(params object[] values)
        {
            int index;
            if (CanOpenEquipNewSystemStrengView(out index, values))
            {
                // 如果当前为露营界面，先做移动
                if ((null == HomeCameraController.instance)
                    || (!HomeCameraController.instance.gameObject.activeInHierarchy)
                    || !HomeCameraController.instance.MoveToNpc(2, values))
                {
                    OpenEquipNewSystemStrengViewDirect(values);
                }
                else
                {
                    // The move was accepted, so the view is not opened here; only its prefab path
                    // is announced.
                    Observers.Facade.Instance.SendNotification(OPEN_VIEW_START_MOVE, EquipNewSystemStrengView.PrefabPath);
                }
            }
        }
        /// <summary>
        /// Opening is done in two steps. The HeroView is opened now, and the equipment view is
        /// opened in OpenEquipNewSystemStrengViewDirectDelay after a 0.01-second delay attached to
        /// the HeroView's game object. The boxed index is passed along as the delay parameter.
        /// </summary>
        public static void OpenEquipNewSystemStrengViewDirect(params object[] values)
        {
            int index;
            if (CanOpenEquipNewSystemStrengView(out index, values))
            {
                HeroView heroView = Zenlavio.UI.UIMgr.instance.Open<HeroView>(HeroView.PrefabPath);
                Zenlavio.Helper.DelayDoSomething.Begin(0.01f, heroView.gameObject, OpenEquipNewSystemStrengViewDirectDelay, index);
            }
        }
        /// <summary>
        /// Runs as the delayed callback. It fetches the HeroView again instead of holding a
        /// reference, and returns without opening anything if that view is gone or has no current
        /// hero. param must be the boxed int index supplied by OpenEquipNewSystemStrengViewDirect.
        /// </summary>
        static void OpenEquipNewSystemStrengViewDirectDelay(object param)
        {
            HeroView heroView = Zenlavio.UI.UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            if ((null == heroView) || (null == heroView.CurrentHeroInfo))
            {
                return;
            }
            // 打开装备系统界面，并打开选中装备列表
            int index = (int)param;
            EquipNewSystemStrengView view = Zenlavio.UI.UIMgr.instance.Open<EquipNewSystemStrengView>(EquipNewSystemStrengView.PrefabPath);
            // The equipment view is given the HeroView's current hero and the list index. For
            // example, values {2} leads to view.Open(currentHero, 2).
            view.Open(heroView.CurrentHeroInfo, index);
        }
        /// <summary>
        /// Reads the list index and always returns true. An empty values array gives index 0.
        /// Otherwise values[0] is unboxed as int, so a boxed value of any other type throws
        /// InvalidCastException. For example, values {4} gives index 4.
        /// </summary>
        static bool CanOpenEquipNewSystemStrengView(out int index, params object[] values)
        {
            if (0 == values.Length)
            {
                index = 0;
            }
            else
            {
                index = (int)values[0];
            }
            return true;
        }

        /// <summary>
        /// Unlike the other Open* methods, this one runs no check before the camera move. MoveToNpc
        /// is called without the values array, and the check runs only in OpenActivityViewDirect.
        /// </summary>
        public static void OpenActivityView(params object[] values)
        {
            // 如果当前为露营界面，先做移动
            if ((null == HomeCameraController.instance)
                || !HomeCameraController.instance.gameObject.activeInHierarchy
                || !HomeCameraController.instance.MoveToNpc(3))
            {
                OpenActivityViewDirect(values);
            }
            else
            {
                Observers.Facade.Instance.SendNotification(OPEN_VIEW_START_MOVE, "ui/activity/activity_view");
            }
        }
        /// <summary>
        /// No view is opened here. The call only asks ActivityController to request activity data,
        /// with the flag true.
        /// </summary>
        public static void OpenActivityViewDirect(params object[] values)
        {
            if (CanOpenActivityViewDirect(values))
            {
                Zenlavio.Activity.Controller.ActivityController.instance.RequestAcvityData(true);
            }
        }

        static bool CanOpenActivityViewDirect(params object[] values)
        {
            return true;
        }

        /// <summary>
        /// The rank type is resolved and gated first, so a ranking whose function is closed neither
        /// moves the camera nor opens. MoveToNpc receives no values; OpenRankViewDirect resolves
        /// the rank type again from the same values.
        /// </summary>
        public static void OpenRankView(params object[] values)
        {
            ERankType eRankType;
            if (CanOpenRankView(out eRankType, values))
            {
                // 如果当前为露营界面，先做移动
                if ((null == HomeCameraController.instance)
                    || !HomeCameraController.instance.gameObject.activeInHierarchy
                    || !HomeCameraController.instance.MoveToNpc(4))
                {
                    OpenRankViewDirect(values);
                }
                else
                {
                    Observers.Facade.Instance.SendNotification(OPEN_VIEW_START_MOVE, RankView.PrefabPath);
                }
            }
        }

        /// <summary>
        /// Requests rank data for the resolved type with the flag false. Opening the view itself is
        /// left to RankController.
        /// </summary>
        public static void OpenRankViewDirect(params object[] values)
        {
            ERankType eRankType;
            if (CanOpenRankView(out eRankType, values))
            {
                RankController.instance.RequestRankData(eRankType, false);
            }
        }
        /// <summary>
        /// Resolves the rank type and decides whether it may open. With no values the player-level
        /// ranking is used. Otherwise values[0] must be a boxed int, which is cast to ERankType.
        /// Arena needs the ArenaRanking function open; Harm and Exploits both need
        /// RebelArmyRanking. Every other rank type is always allowed. For example, values
        /// {(int)ERankType.ERankType_Harm} returns FunctionIsOpen(RebelArmyRanking).
        /// </summary>
        private static bool CanOpenRankView(out ERankType eRankType, params object[] values)
        {
            if (0 == values.Length)
            {
                eRankType = ERankType.ERankType_PlayerLevel;
            }
            else
            {
                eRankType = (ERankType)(int)values[0];
            }
            Zenlavio.Game.FunctionType eFunctionType = Zenlavio.Game.FunctionType.Null;
            switch (eRankType)
            {
                case ERankType.ERankType_Arena:
                    eFunctionType = Zenlavio.Game.FunctionType.ArenaRanking;
                    break;
                case ERankType.ERankType_Harm:
                    eFunctionType = Zenlavio.Game.FunctionType.RebelArmyRanking;
                    break;
                case ERankType.ERankType_Exploits:
                    eFunctionType = Zenlavio.Game.FunctionType.RebelArmyRanking;
                    break;
            }
            // Null here means no switch case matched, so that rank type is not gated by any
            // function.
            if (Zenlavio.Game.FunctionType.Null == eFunctionType)
            {
                return true;
            }
            else
            {
                return Zenlavio.Game.Model.GameProxy.instance.FunctionIsOpen(eFunctionType);
            }
        }

        /// <summary>
        /// callBack is forwarded only on the direct path. When the camera move is accepted, it is
        /// not invoked by this method.
        /// </summary>
        public static void OpenSelectBattleTypeView(System.Action callBack, params object[] values)
        {
            if (CanOpenSelectBattleTypeView(values))
            {
                // 如果当前为露营界面，先做移动
                if ((null == HomeCameraController.instance)
                    || !HomeCameraController.instance.gameObject.activeInHierarchy
                    || !HomeCameraController.instance.MoveToNpc(5))
                {
                    OpenSelectBattleTypeViewDirect(callBack, values);
                }
                else
                {
                    Observers.Facade.Instance.SendNotification(OPEN_VIEW_START_MOVE, "ui/map/select_battle_type_view");
                }
            }
        }
        /// <summary>
        /// callBack runs synchronously right after UIMgr.Open returns, and only when the check
        /// passes and callBack is not null.
        /// </summary>
        public static void OpenSelectBattleTypeViewDirect(System.Action callBack, params object[] values)
        {
            if (CanOpenSelectBattleTypeView(values))
            {
                Zenlavio.UI.UIMgr.instance.Open("ui/map/select_battle_type_view");
                if (null != callBack)
                {
                    callBack();
                }
            }
        }

        static bool CanOpenSelectBattleTypeView(params object[] values)
        {
            return true;
        }

        /// <summary>
        /// Gated by the Explore function before any camera move, so a closed function neither moves
        /// the camera nor opens the lottery view.
        /// </summary>
        public static void OpenLotteryView(params object[] values)
        {
            if (CanOpenLotteryView(values))
            {
                // 如果当前为露营界面，先做移动
                if ((null == HomeCameraController.instance)
                    || !HomeCameraController.instance.gameObject.activeInHierarchy
                    || !HomeCameraController.instance.MoveToNpc(6))
                {
                    OpenLotteryViewDirect(values);
                }
                else
                {
                    Observers.Facade.Instance.SendNotification(OPEN_VIEW_START_MOVE, "ui/lottery/lottery_view");
                }
            }
        }

        public static void OpenLotteryViewDirect(params object[] values)
        {
            if (CanOpenLotteryView(values))
            {
                // Checks the same Explore condition that CanOpenLotteryView has just checked, so
                // both gates must pass.
                if (GameProxy.instance.FunctionIsOpen(Zenlavio.Game.FunctionType.Explore))
                {
                    Zenlavio.UI.UIMgr.instance.Open("ui/lottery/lottery_view");
                }
            }
        }

        static bool CanOpenLotteryView(params object[] values)
        {
            return GameProxy.instance.FunctionIsOpen(Zenlavio.Game.FunctionType.Explore);
        }

        /// <summary>
        /// No function check runs before the camera move. The Guild function gate is applied only
        /// in OpenGuildViewDirect, so the camera can move to the guild NPC even when the function
        /// is closed.
        /// </summary>
        public static void OpenGuildView(params object[] values)
        {
            // 如果当前为露营界面，先做移动
            if ((null == HomeCameraController.instance)
                || !HomeCameraController.instance.gameObject.activeInHierarchy
                || !HomeCameraController.instance.MoveToNpc(7))
            {
                OpenGuildViewDirect(values);
            }
            else
            {
                Observers.Facade.Instance.SendNotification(OPEN_VIEW_START_MOVE, "ui/guild/guild_view");
            }
        }
        /// <summary>
        /// Chooses the view from the player's guild state. With no MyGuildInfo the guild list
        /// opens; otherwise the player's own guild view opens.
        /// </summary>
        public static void OpenGuildViewDirect(params object[] values)
        {
            if (CanOpenGuildViewDirect(values))
            {
                if (GuildProxy.instance.MyGuildInfo == null)
                {
                    Zenlavio.UI.UIMgr.instance.Open("ui/guild/guild_list_view");
                }
                else
                {
                    Zenlavio.UI.UIMgr.instance.Open("ui/guild/guild_view");
                }
            }
        }

        static bool CanOpenGuildViewDirect(params object[] values)
        {
            return GameProxy.instance.FunctionIsOpen(Zenlavio.Game.FunctionType.Guild);
        }

        /// <summary>
        /// Color is a struct, so each getter below returns a copy. Callers cannot change these
        /// shared values through the properties.
        /// </summary>
        private static Color _grayColor = new Color(0, 1, 1);
        public static Color GrayColor
        {
            get
            {
                return _grayColor;
            }
        }

        private static Color _darkColor = new Color(0.5f, 0.5f, 0.5f);
        public static Color DarkColor
        {
            get
            {
                return _darkColor;
            }
        }

        private static Color _normalColor = new Color(1, 1, 1);
        public static Color NormalColor
        {
            get
            {
                return _normalColor;
            }
        }

        /// <summary>
        /// Wraps str in an NGUI colour tag: the encoded colour in square brackets before it and
        /// "[-]" after it, which ends that colour. The label must have BBCode enabled for the tags
        /// to take effect.
        /// </summary>
        public static string FormatBBCodeString(Color color, string str)
        {
            return "[" + NGUIText.EncodeColor(color) + "]" + str + "[-]";
        }

        /// <summary>
        /// Returns a localized effect name. Null, and any type without a case, give an empty
        /// string.
        /// </summary>
        public static string GetSkillEffNameByType(ESkillEffType effType)
        {
            string retSk = string.Empty;

            switch (effType)
            {
                case ESkillEffType.Null:
                    {
                        retSk = string.Empty;
                        break;
                    }
                case ESkillEffType.PhyHurt:
                    {
                        retSk = Language.GetLanguageById(10014001);
                        break;
                    }
                case ESkillEffType.MagHurt:
                    {
                        retSk = Language.GetLanguageById(10014002);
                        break;
                    }
                case ESkillEffType.HpRecovery:
                    {
                        retSk = Language.GetLanguageById(10014003);
                        break;
                    }
                case ESkillEffType.AngerRecovery:
                    {
                        retSk = Language.GetLanguageById(10014004);
                        break;
                    }
                default:
                    break;
            }

            return retSk;
        }
        /// <summary>
        /// Returns the localized name of a property type. Any type without a case gives an empty
        /// string. GetPropertyValue puts that empty name into its list as is.
        /// </summary>
        public static string GetPropertyNameByType(EPropertyType property)
        {
            string name = string.Empty;
            switch (property)
            {
                case EPropertyType.Force:
                    name = Language.GetLanguageById(10013001);
                    break;
                case EPropertyType.Intelligence:
                    name = Language.GetLanguageById(10013002);
                    break;
                case EPropertyType.Command:
                    name = Language.GetLanguageById(10013003);
                    break;
                case EPropertyType.HpMax:
                    name = Language.GetLanguageById(10013004);
                    break;
                case EPropertyType.BaseHp:
                    name = Language.GetLanguageById(10013028);
                    break;
                case EPropertyType.PhyAtk:
                    name = Language.GetLanguageById(10013005);
                    break;
                case EPropertyType.PhyDef:
                    name = Language.GetLanguageById(10013007);
                    break;
                case EPropertyType.MagDef:
                    name = Language.GetLanguageById(10013008);
                    break;
                case EPropertyType.DodgeLv:
                    name = Language.GetLanguageById(10013009);
                    break;
                case EPropertyType.HitLv:
                    name = Language.GetLanguageById(10013010);
                    break;
                case EPropertyType.BaseCrit:
                    name = Language.GetLanguageById(10013011);
                    break;
                case EPropertyType.BaseCritDef:
                    name = Language.GetLanguageById(10013012);
                    break;
                case EPropertyType.BaseCritDam:
                    name = Language.GetLanguageById(10013013);
                    break;
                case EPropertyType.HpRecover:
                    name = Language.GetLanguageById(10013014);
                    break;
                case EPropertyType.AngerRecover:
                    name = Language.GetLanguageById(10013015);
                    break;
                case EPropertyType.AngerBase:
                    name = Language.GetLanguageById(10013016);
                    break;
                case EPropertyType.CureAtk:
                    name = Language.GetLanguageById(10013017);
                    break;
                case EPropertyType.CureDef:
                    name = Language.GetLanguageById(10013018);
                    break;
                case EPropertyType.AtkSpeed:
                    name = Language.GetLanguageById(10013019);
                    break;
                case EPropertyType.SkillLv:
                    name = Language.GetLanguageById(10013020);
                    break;
                case EPropertyType.EatHpLv:
                    name = Language.GetLanguageById(10013021);
                    break;
                case EPropertyType.Fatal:
                    name = Language.GetLanguageById(10013101);
                    break;
                case EPropertyType.PhyReduce:
                    name = Language.GetLanguageById(10013102);
                    break;
                case EPropertyType.MagReduce:
                    name = Language.GetLanguageById(10013103);
                    break;
                case EPropertyType.TakeoffEquip:
                    name = Language.GetLanguageById(10013104);
                    break;
                case EPropertyType.AtkHurtPVP:
                    name = Language.GetLanguageById(10013105);
                    break;
                case EPropertyType.DefHurtPVP:
                    name = Language.GetLanguageById(10013106);
                    break;
                case EPropertyType.AtkHurtWei:
                    name = Language.GetLanguageById(10013107);
                    break;
                case EPropertyType.AtkHurtShu:
                    name = Language.GetLanguageById(10013108);
                    break;
                case EPropertyType.AtkHurtWu:
                    name = Language.GetLanguageById(10013109);
                    break;
                case EPropertyType.AtkHurtQunxiong:
                    name = Language.GetLanguageById(10013110);
                    break;
                case EPropertyType.DefHurtWei:
                    name = Language.GetLanguageById(10013111);
                    break;
                case EPropertyType.DefHurtShu:
                    name = Language.GetLanguageById(10013112);
                    break;
                case EPropertyType.DefHurtWu:
                    name = Language.GetLanguageById(10013113);
                    break;
                case EPropertyType.DefHurtQunxiong:
                    name = Language.GetLanguageById(10013114);
                    break;
                case EPropertyType.AngerAdd:
                    name = Language.GetLanguageById(10013115);
                    break;
                default:
                    break;
            }

            return name;
        }

        /// <summary>
        /// Only Hot has its own sprite. Normal, Latest, Maintain and any unlisted status share one
        /// sprite name.
        /// </summary>
        public static string GetStatusSpriteName(EServerStatus eServerStatus)
        {
            switch (eServerStatus)
            {
                case EServerStatus.Normal:
                    return "fuwuqi_zhengchang";
                case EServerStatus.Latest:
                    return "fuwuqi_zhengchang";
                case EServerStatus.Hot:
                    return "fuwuqi_huobao";
                case EServerStatus.Maintain:
                    return "fuwuqi_zhengchang";
                default:
                    return "fuwuqi_zhengchang";
            }
        }

        /// <summary>
        /// An unlisted status gives an empty sprite name rather than a fallback.
        /// </summary>
        public static string GetStatusSpriteName(StatusType statusType)
        {
            switch (statusType)
            {
                case StatusType.Useable:
                    return "fuwuqi_hong";
                case StatusType.Enable:
                    return "daxiejiao_lv";
                case StatusType.Disable:
                    return "daxiejiao_huang";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same two sprite names as StatusType.Enable and StatusType.Disable.
        /// </summary>
        public static string GetStatusSpriteName(bool active)
        {
            return active ? "daxiejiao_lv" : "daxiejiao_huang";
        }

        public static string GetTipsBackgroundSpriteName()
        {
            return "skill_icon_des_bg";
        }

        public static string GetSoulSpriteName()
        {
            return "soul";
        }

        /// <summary>
        /// Chip and stuff-equip icons return the same sprite name as GetSoulSpriteName.
        /// </summary>
        public static string GetChipSpriteName()
        {
            return "soul";
        }

        public static string GetStuffEquipSpriteName()
        {
            return "soul";
        }

        public static string GetBattleSolderHPBar(bool isEnemy)
        {
            return isEnemy ? "fight_monster_hpbar" : "fight_hero_hpbar";
        }

        public static void ShowChapterInfoEft(bool bShow)
        {
            if (null != m_ChapterInfoView)
            {
                m_ChapterInfoView.ShowEft(bShow);
            }
        }

        public static string GetMapBtnBGSpriteName(bool bLock)
        {
            if (bLock)
            {
                return "main_diban_12";
            }

            return "main_diban_1";
        }

        /// <summary>
        /// Stars 1 to 6 each map to their own border. 0, or any star above 6, falls back to the
        /// one-star border.
        /// </summary>
        public static string GetHeroBorderNameByStar(ushort starLevel)
        {
            switch (starLevel)
            {
                case 1:
                    return "hero_quality_bai";
                case 2:
                    return "hero_quality_lv";
                case 3:
                    return "hero_quality_lan";
                case 4:
                    return "hero_quality_zi";
                case 5:
                    return "hero_quality_huang";
                case 6:
                    return "hero_quality_hong";
                default:
                    return "hero_quality_bai";
            }
        }

        public static string GetHeroType(EHeroType type)
        {
            switch (type)
            {
                case EHeroType.Null:
                    return string.Empty;
                case EHeroType.PhysicalAttack:
                    return Language.GetLanguageById(10100600);
                case EHeroType.MagicAttack:
                    return Language.GetLanguageById(10100601);
                case EHeroType.Defense:
                    return Language.GetLanguageById(10100602);
                case EHeroType.Assist:
                    return Language.GetLanguageById(10100603);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Default colours used by the overloads that take no colour arguments. Enough is opaque
        /// white; not enough is red.
        /// </summary>
        private static Color ENOUGH_RES_COLOR = new Color(1, 1, 1, 1);
        private static Color NOT_ENOUGH_RES_COLOR = Color.red;

        /// <summary>
        /// A need equal to what is held counts as enough. For example, need 100 with 100 held gives
        /// the enough colour; need 101 gives the not-enough colour.
        /// </summary>
        public static void ChangeResUILabelColor(UILabel uiLabel, uint needValue, uint hasValue, Color enough_res_color, Color not_enough_res_color)
        {
            uiLabel.color = needValue <= hasValue ? enough_res_color : not_enough_res_color;
        }
        public static void ChangeResUILabelColor(UILabel uiLabel, uint needValue, uint hasValue)
        {
            ChangeResUILabelColor(uiLabel, needValue, hasValue, ENOUGH_RES_COLOR, NOT_ENOUGH_RES_COLOR);
        }
        /// <summary>
        /// Takes the held amount from the player's current base resource of the given type, then
        /// applies the same comparison.
        /// </summary>
        public static void ChangeResUILabelColor(UILabel uiLabel, uint needValue, EBaseResType eBaseResType, Color enough_res_color, Color not_enough_res_color)
        {
            ChangeResUILabelColor(uiLabel, needValue, GameProxy.instance.GetBaseRes(eBaseResType), enough_res_color, not_enough_res_color);
        }
        public static void ChangeResUILabelColor(UILabel uiLabel, uint needValue, EBaseResType eBaseResType)
        {
            ChangeResUILabelColor(uiLabel, needValue, GameProxy.instance.GetBaseRes(eBaseResType));
        }

        public enum EViewAniType
        {
            Null,
            FullScreenView,
            NormalView
        }

        /// <summary>
        /// Extension method. FullScreenView tweens from zero to the object's current scale over 0.2
        /// seconds. NormalView tweens toward 1.2 times the current scale, but its curve is 0 at the
        /// start, 1 at the middle and 0 at the end, so it swells and returns to the starting scale.
        /// For example, scale 1 reaches 1.2 at 0.1 seconds and is back at 1 at 0.2 seconds. Null
        /// plays nothing.
        /// </summary>
        public static void PlayOpenViewAni(this GameObject aniTarget, EViewAniType eViewAniType = EViewAniType.NormalView)
        {
            switch (eViewAniType)
            {
                case EViewAniType.FullScreenView:
                    {
                        // The target is read before from is set, so the tween grows back to the
                        // scale the object already had.
                        TweenScale ts = TweenScale.Begin(aniTarget, 0.2f, aniTarget.transform.localScale);
                        ts.from = Vector3.zero;
                        break;
                    }
                case EViewAniType.NormalView:
                    {
                        TweenScale ts = TweenScale.Begin(aniTarget, 0.2f, aniTarget.transform.localScale * 1.2f);
                        ts.from = aniTarget.transform.localScale;
                        ts.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
                        break;
                    }
                default:
                    break;
            }
        }
        /// <summary>
        /// State shared by all PlayCloseViewAni calls. ts1 holds the last full-screen close tween,
        /// ts the last normal close tween, and _aniTarget the object of whichever close ran last.
        /// </summary>
        private static TweenScale ts1;
        private static TweenScale ts;
        private static GameObject _aniTarget;
        /// <summary>
        /// Starts a close tween that, when it finishes, sends callWhenFinished as a message to
        /// eventReceiver. A repeat request for the same target is dropped while the stored tween's
        /// value is not zero. The guard lets a new close through only when that value is zero or a
        /// different object is passed.
        /// </summary>
        public static void PlayCloseViewAni(this GameObject aniTarget, GameObject eventReceiver, string callWhenFinished, EViewAniType eViewAniType = EViewAniType.NormalView)
        {
            switch (eViewAniType)
            {
                case EViewAniType.FullScreenView:
                    {
                        // A full-screen close tweens to zero, so once it ends its value is zero
                        // and the same target may be closed again.
                        if (null != ts1 && ts1.value != Vector3.zero && _aniTarget == aniTarget) return;
                        _aniTarget = aniTarget;
                        ts1 = TweenScale.Begin(aniTarget, 0.2f, Vector3.zero);
                        ts1.from = aniTarget.transform.localScale;
                        ts1.eventReceiver = eventReceiver;
                        ts1.callWhenFinished = callWhenFinished;
                        break;
                    }
                case EViewAniType.NormalView:
                    {
                        // A normal close ends back at its starting scale, so its value stays
                        // non-zero after it finishes. Only a call with a different target resets
                        // the guard for this path.
                        if (null != ts && ts.value != Vector3.zero && _aniTarget == aniTarget) return;
                        _aniTarget = aniTarget;
                        ts = TweenScale.Begin(aniTarget, 0.2f, aniTarget.transform.localScale * 1.2f);
                        ts.from = aniTarget.transform.localScale;
                        ts.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
                        ts.eventReceiver = eventReceiver;
                        ts.callWhenFinished = callWhenFinished;
                        break;
                    }
                // With no animation type, the close message is sent at once. DontRequireReceiver
                // means a receiver without that method is not an error.
                default:
                    {
                        // 直接发消息关闭界面
                        eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
                        break;
                    }
            }
        }
        /// <summary>
        /// The PlayerPrefs key is the enum member's name, so renaming a member changes the key, and
        /// values saved under the old name are no longer read.
        /// </summary>
        public static void SaveLocalData(ELocalSave key, int value)
        {
            string keyStr = System.Enum.GetName(typeof(ELocalSave), key);
            PlayerPrefs.SetInt(keyStr, value);
        }

        /// <summary>
        /// Shares its key name with the int overload, so the int and string values for the same
        /// ELocalSave member use the same PlayerPrefs key.
        /// </summary>
        public static void SaveLocalData(ELocalSave key, string value)
        {
            string keyStr = System.Enum.GetName(typeof(ELocalSave), key);
            PlayerPrefs.SetString(keyStr, value);
        }

        /// <summary>
        /// Reads only the string form. PlayerPrefs.GetString returns an empty string when the key
        /// is absent.
        /// </summary>
        public static string LoadLocalData(ELocalSave key)
        {
            string keyStr = System.Enum.GetName(typeof(ELocalSave), key);
            return PlayerPrefs.GetString(keyStr);
        }

        /// <summary>
        /// Covers only the digits 0 to 9; any other number gives an empty string. SetVIPLevelSprite
        /// calls it one digit at a time.
        /// </summary>
        public static string GetBaseVipResIcon(uint number)
        {
            switch (number)
            {
                case 0:
                    return "vip_0";
                case 1:
                    return "vip_1";
                case 2:
                    return "vip_2";
                case 3:
                    return "vip_3";
                case 4:
                    return "vip_4";
                case 5:
                    return "vip_5";
                case 6:
                    return "vip_6";
                case 7:
                    return "vip_7";
                case 8:
                    return "vip_8";
                case 9:
                    return "vip_9";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The prefix table is read with level - 1, so level 1 uses the first entry and the table
        /// length the last. Levels of 0 or less, and levels above the table length, return an
        /// empty string.
        /// </summary>
        public static string GetHeroPrefixByStrengthenLevel(int level)
        {
            uint[] arrPrefix = GameData.GetGameData().heroNamePrefixArr;
            if (level <= 0 || level > arrPrefix.Length)
            {
                return string.Empty;
            }
            else
            {
                return Language.GetLanguageById(arrPrefix[level - 1]);
            }
        }

        public static string GetFightRecordTag(bool bWin)
        {
            if (bWin)
            {
                return "jjc_win";
            }
            return "jjc_lose";
        }

        public static string GetFightRecordArrow(bool bWin)
        {
            if (bWin)
            {
                return "jjc_win_arrow";
            }
            return "jjc_lose_arrow";
        }

        /// <summary>
        /// Uses a limit of 1,000,000 and a divisor of 10,000. For example, 2,345,678 is shown as
        /// 234 inside the localized format, while 999,999 stays "999999".
        /// </summary>
        public static string ParseResCount(long number)
        {
            return ParseResCount(number, 1000000, 10000);
        }

        /// <summary>
        /// Below the limit the plain number is returned. At or above it, number / unit is integer
        /// division, so the remainder is dropped. For example, with limit 1,000,000 and unit
        /// 10,000, 1,009,999 becomes 100.
        /// </summary>
        public static string ParseResCount(long number, uint limit, uint unit)
        {
            string count = number.ToString();
            if (number >= limit)
            {
                count = string.Format(Language.GetLanguageById(100100301), (number / unit).ToString());
            }
            return count;
        }

        /// <summary>
        /// Produces one decimal place. Dividing by unit, adding 0.5 and casting to uint rounds half
        /// up; dividing by 10 then shifts the decimal. For example, 123,456 with unit 1000 gives
        /// 123.456 + 0.5 → 123 → 12.3, inserted into the format. Numbers below limit are returned
        /// with float.ToString.
        /// </summary>
        public static string ParsePropertyValue(float number, uint limit, uint unit = 1000)
        {
            string count = number.ToString();
            if (number >= limit)
            {
                uint v = (uint)(number / (unit * 1.0f) + 0.5f);
                count = string.Format(Language.GetLanguageById(100100301), (v * 1.0f / 10.0f).ToString());
            }
            return count;
        }

        /// <summary>
        /// Builds one line per fate of the hero's template. Each fate is checked for activation
        /// against formationHero, and its description is wrapped in either the active text or the
        /// inactive text. Lines are joined with "\n", with no trailing newline. A hero with no
        /// fates gives an empty string.
        /// </summary>
        public static string GetHeroFateShowDetail(HeroInfo hero, List<uint> formationHero)
        {
            string result = string.Empty;
            List<uint> fateIDArr = new System.Collections.Generic.List<uint>(hero.data.fateIDArr);
            bool activateFate = false;

            for (int i = 0, imax = fateIDArr.Count; i < imax; i++)
            {
                FateData data = FateData.GetFateData(fateIDArr[i]);

                activateFate = HeroUtil.CheckActivateFate(data, hero, formationHero);

                string propertyDes = GetFateDescribe(data);

                if (activateFate)
                {
                    result += Language.GetLanguageById(10100563, propertyDes);
                }
                else
                {
                    result += Language.GetLanguageById(10100562, propertyDes);
                }                

                // Adds a newline between entries only, so the last fate line has none.
                if (i < imax - 1)
                {
                    result += "\n";
                }
            }

            return result;
        }

        /// <summary>
        /// Looks only at equipment-type fates and stops at the first one whose equipment list
        /// contains this equip's ID, whether or not that fate is active. Activation is tested with
        /// this single equip ID. The add and percent lists therefore hold at most one entry each,
        /// and the text holds at most one prompt.
        /// </summary>
        public static string GetFataDetailByEquip(HeroInfo hero, EquipNewData equip, out List<PropertyData> add, out List<PropertyData> percent)
        {
            add = new List<PropertyData>();
            percent = new List<PropertyData>();
            string result = string.Empty;
            List<uint> fateIDArr = new System.Collections.Generic.List<uint>(hero.data.fateIDArr);
            bool activateFate = false;

            List<uint> equipIDs = new List<uint>();
            equipIDs.Add(equip.newEquipID);
            for (int i = 0, imax = fateIDArr.Count; i < imax; i++)
            {
                FateData data = FateData.GetFateData(fateIDArr[i]);
                if (data.fateType == EFateType.EquipFateType)
                {
                    List<uint> fateEquipIDs = new System.Collections.Generic.List<uint>(data.fateHeroEquipArr);
                    if (fateEquipIDs.Contains(equip.newEquipID))
                    {
                        activateFate = HeroUtil.CheckActivateFate(data, hero, null, equipIDs, null);

                        if (activateFate)
                        {
                            add.Add(data._propertyFateAdd);
                            percent.Add(data._propertyFatePercent);
                            result += GetFatePrompt(data, hero.data);
                        }

                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Formats a fate by its type. Equipment fates name the first ID in fateHeroEquipArr as the
        /// equipment. Hero fates join all hero names with a separator text. Awake fates use the
        /// star description and no property text. Any other type gives an empty string. The
        /// property text is built for every type, but awake fates do not use it.
        /// </summary>
        public static string GetFateDescribe(FateData fate)
        {
            string propertyDes = GetPropertyDataDescribe(fate._propertyFateAdd, fate._propertyFatePercent, true, true);
            string result = string.Empty;
            if (fate.fateType == EFateType.EquipFateType)
            {
                EquipNewData data = EquipNewData.GetEquipNewData(fate.fateHeroEquipArr[0]);
                result = Language.GetLanguageById(10100560, Language.GetLanguageById(fate.desUIWordID), Language.GetLanguageById(data.equipName), propertyDes);
            }
            else if (fate.fateType == EFateType.HeroFate)
            {
                string heroString = string.Empty;
                List<uint> heros = new System.Collections.Generic.List<uint>(fate.fateHeroEquipArr);
                // For IDs [A, B, C], heroString becomes nameA + separator + nameB + separator +
                // nameC. The list copy sets the count, but names are read from the original array
                // by the same index.
                for (int i = 0, imax = heros.Count; i < imax; i++)
                {
                    HeroData hero = HeroData.GetHeroData(fate.fateHeroEquipArr[i]);
                    if (i == 0)
                    {
                        heroString = Language.GetLanguageById(hero.heroNameWordsId);
                    }
                    else if (i > 0)
                    {
                        heroString = heroString + Language.GetLanguageById(10100561) + Language.GetLanguageById(hero.heroNameWordsId);
                    }
                }
                result += Language.GetLanguageById(10100559, Language.GetLanguageById(fate.desUIWordID), heroString, propertyDes);
            }
            else if (fate.fateType == EFateType.EquipNewAwake)
            {
                result = Language.GetLanguageById(10100596, Language.GetLanguageById(fate.desUIWordID), Language.GetLanguageById(fate.descStarUIWordsId));
            }
            return result;
        }

        /// <summary>
        /// Always ends with a newline, so successive prompts appended by GetFataDetailByEquip stay
        /// on separate lines.
        /// </summary>
        public static string GetFatePrompt(FateData fate, HeroData heroData)
        {
            return Language.GetLanguageById(10100565, Language.GetLanguageById(heroData.heroNameWordsId), Language.GetLanguageById(fate.desUIWordID)) + "\n";
        }

        /// <summary>
        /// Formats each non-zero property as a localized name-value pair. When isUI is false, every
        /// pair, including the last, is followed by "\n". When isUI and isFate are both true, pairs
        /// are separated by commas; when only isUI is true, they are concatenated directly. For
        /// example, two pairs with both flags set give "p1,p2".
        /// </summary>
        public static string GetPropertyDataDescribe(PropertyData add, PropertyData percent, bool isUI = false, bool isFate = false)
        {
            string value = string.Empty;
            Dictionary<EPropertyType, float> propertyAddValue = add.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> propertyPercentValue = percent.GetPropertiesNotZero();
            List<string> namelist;
            List<string> valuelist;
            GetPropertyValue(propertyAddValue, propertyPercentValue, null, null,out namelist,out valuelist);
            for (int i = 0, imax = namelist.Count; i < imax; i++)
            {
                value = value + Language.GetLanguageById(10100556, namelist[i], valuelist[i]) + (isUI ? string.Empty : "\n");
                // imax > 0 always holds inside the loop; the check that matters is i < imax - 1,
                // which keeps a comma off the last pair.
                if (imax > 0 && i < imax - 1)
                {
                    if (isUI)
                    {
                        if (isFate)
                        {
                            value +=  ",";
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Adds the fashion's content and collect bonuses together, starting from empty
        /// PropertyData values. Flat values go to add and percentages to percent, each computed
        /// with CalProperty and third argument 1. hi.data.fashionID selects the FashionData row.
        /// </summary>
        public static void PromptFashion(HeroInfo hi, out PropertyData add, out PropertyData percent)
        {
            add = new PropertyData();
            percent = new PropertyData();
            FashionData data = FashionData.GetFashionData(hi.data.fashionID);
            add = add + PropertyData.CalProperty(data.contentBaseValue, data.contentAddValue, 1);
            add = add + PropertyData.CalProperty(data.collectBaseValue, data.collectAddValue, 1);
            percent = percent + PropertyData.CalProperty(data.contentBasePercent, data.contentAddPercent, 1);
            percent = percent + PropertyData.CalProperty(data.collectBasePercent, data.collectAddPercent, 1);
        }

        /// <summary>
        /// Gives the change in wing bonuses as current minus old, using PropertyData subtraction. A
        /// property that grew is positive, one that shrank is negative, and one that did not change
        /// is zero.
        /// </summary>
        public static void PromptWings(HeroInfo curr, HeroInfo old, out PropertyData add, out PropertyData percent)
        {
            add = new PropertyData();
            percent = new PropertyData();
            PropertyData _add, _percent;
            HeroUtil.GetWingsProperData(curr, out _add, out _percent);

            PropertyData add_, percent_;
            HeroUtil.GetWingsProperData(old, out add_, out percent_);
            add = _add - add_;
            percent = _percent - percent_;
        }

        /// <summary>
        /// Sums the list with PropertyData addition. An empty list gives a new, empty PropertyData.
        /// </summary>
        public static PropertyData TidyPropertyAddtionList(List<PropertyData> pvList)
        {
            PropertyData result = new PropertyData();
            for (int i = 0, imax = pvList.Count; i < imax; i++)
            {
                result += pvList[i];
            }
            return result;
        }

        /// <summary>
        /// Checks four master goals in a fixed order: equipment strengthen, equipment refine,
        /// treasure strengthen, treasure refine. When a goal exists and the hero's stored master
        /// level differs from its goal level, a hint is appended without a separator and the
        /// property bonus is read. UpdateMasterLevel then changes heroInfo, so this method changes
        /// the hero it reads.
        /// </summary>
        public static void PromptMaster(HeroInfo heroInfo, out List<PropertyData> add, out List<PropertyData> percent, out string tempHint)
        {
            add = new List<PropertyData>();
            percent = new List<PropertyData>();
            tempHint = string.Empty;
            EquipNewGoalData data = heroInfo.GetMasterData(EEquipNewGoalType.EquipStrengthen);
            if (data != null && heroInfo.EquipMasterStrengLevel != data.goalLevel)
            {
                tempHint += Language.GetLanguageById(10410053, data.goalLevel.ToString());
                EquipNewUtil.GetMastersPropertyAddtion(data, out add, out percent);
                // The stored level is compared before it is updated, so the hint is added before
                // this call changes it.
                heroInfo.UpdateMasterLevel(EEquipNewGoalType.EquipStrengthen);
            }
            data = heroInfo.GetMasterData(EEquipNewGoalType.EquipRefine);
            if (data != null && heroInfo.EquipMasterRefineLevel != data.goalLevel)
            {
                tempHint += Language.GetLanguageById(10410054, data.goalLevel.ToString());
                EquipNewUtil.GetMastersPropertyAddtion(data, out add, out percent);
                heroInfo.UpdateMasterLevel(EEquipNewGoalType.EquipRefine);
            }
            data = heroInfo.GetMasterData(EEquipNewGoalType.TreasureStrengthen);
            if (data != null && heroInfo.GemMasterStrengLevel != data.goalLevel)
            {
                tempHint += Language.GetLanguageById(10410055, data.goalLevel.ToString());
                EquipNewUtil.GetMastersPropertyAddtion(data, out add, out percent);
                heroInfo.UpdateMasterLevel(EEquipNewGoalType.TreasureStrengthen);
            }
            data = heroInfo.GetMasterData(EEquipNewGoalType.TreasureRefine);
            if (data != null && heroInfo.GemMasterRefineLevel != data.goalLevel)
            {
                tempHint += Language.GetLanguageById(10410056, data.goalLevel.ToString());
                EquipNewUtil.GetMastersPropertyAddtion(data, out add, out percent);
                heroInfo.UpdateMasterLevel(EEquipNewGoalType.TreasureRefine);
            }
        }

        /// <summary>
        /// Compares the old hero's stored master levels with the new hero's goal levels and only
        /// builds text. Neither hero is changed. Hints are separated by "\n" only when one is
        /// already present, so there is no leading or trailing newline.
        /// </summary>
        public static void PromptMasterByCloseUI(HeroInfo oldHeroInfo, HeroInfo heroInfo, out string tempHint)
        {
            tempHint = string.Empty;
            EquipNewGoalData data = heroInfo.GetMasterData(EEquipNewGoalType.EquipStrengthen);
            if (data != null && oldHeroInfo.EquipMasterStrengLevel != data.goalLevel)
            {
                tempHint += Language.GetLanguageById(10410053, data.goalLevel.ToString());
            }
            data = heroInfo.GetMasterData(EEquipNewGoalType.EquipRefine);
            if (data != null && oldHeroInfo.EquipMasterRefineLevel != data.goalLevel)
            {
                if (!string.IsNullOrEmpty(tempHint))
                {
                    tempHint += "\n";
                }
                tempHint += Language.GetLanguageById(10410054, data.goalLevel.ToString());
            }
            data = heroInfo.GetMasterData(EEquipNewGoalType.TreasureStrengthen);
            if (data != null && oldHeroInfo.GemMasterStrengLevel != data.goalLevel)
            {
                if (!string.IsNullOrEmpty(tempHint))
                {
                    tempHint += "\n";
                }
                tempHint += Language.GetLanguageById(10410055, data.goalLevel.ToString());
            }
            data = heroInfo.GetMasterData(EEquipNewGoalType.TreasureRefine);
            if (data != null && oldHeroInfo.GemMasterRefineLevel != data.goalLevel)
            {
                if (!string.IsNullOrEmpty(tempHint))
                {
                    tempHint += "\n";
                }
                tempHint += Language.GetLanguageById(10410056, data.goalLevel.ToString());
            }
        }

        /// <summary>
        /// HeroUtil.GetNewActivateSuitList compares prevSuit with the hero's current suits. Each
        /// returned key and value is turned into property data, added to the parallel add and
        /// percent lists, and described by a hint that uses the value. The loop runs Count times,
        /// and MoveNext guards every read.
        /// </summary>
        public static void GetSuitPrompt(Dictionary<uint, uint> prevSuit, HeroInfo hi, out List<PropertyData> add, out List<PropertyData> percent, out string tempHint)
        {
            add = new List<PropertyData>();
            percent = new List<PropertyData>();
            tempHint = string.Empty;
            Dictionary<uint, uint> curSuit = HeroUtil.GetNewActivateSuitList(prevSuit, hi);//返回当前,你激活的新套装
            var suitEnu = curSuit.GetEnumerator();
            PropertyData addData = new PropertyData();
            PropertyData percentData = new PropertyData();
            for (int i = 0, imax = curSuit.Count; i < imax; i++)
            {
                if (suitEnu.MoveNext())
                {
                    HeroUtil.GetSuitPropertyData(suitEnu.Current.Key, suitEnu.Current.Value, out addData, out percentData);
                    add.Add(addData);
                    percent.Add(percentData);
                    tempHint += Language.GetLanguageById(10410080, suitEnu.Current.Value.ToString());
                }
            }
        }

        /// <summary>
        /// Wrapper that takes the non-zero properties of both PropertyData values and returns
        /// aligned name and value lists with no growth data.
        /// </summary>
        public static void ReadPropertyValue(out List<string> nameList, out List<string> valueList, PropertyData addProp, PropertyData percentProp)
        {
            Dictionary<EPropertyType, float> propertyAddValue = addProp.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> propertyPercentValue = percentProp.GetPropertiesNotZero();
            GetPropertyValue(propertyAddValue, propertyPercentValue, null, null, out nameList, out valueList);
        }

        /// <summary>
        /// Fills two lists aligned by index: name i goes with value i. The loop runs add.Count +
        /// percent.Count times, reading all add entries before any percent entries, in dictionary
        /// order. Values are cut to one decimal by (uint)(v * 10) / 10, so 12.37 becomes 12.3. add
        /// and percent must not be null, because their enumerators are taken at once.
        /// </summary>
        public static void GetPropertyValue(Dictionary<EPropertyType, float> add, Dictionary<EPropertyType, float> percent, Dictionary<EPropertyType, float> growAdd, Dictionary<EPropertyType, float> growPrecent, out List<string> proNameList, out List<string> proValueList,bool isShowWan =false, uint limit =100000)
        {
            proNameList = new List<string>();
            proValueList = new List<string>();
            var addPro_enu = add.GetEnumerator();
            var percentPro_enu = percent.GetEnumerator();
            // When a growth dictionary is null, its enumerator stays default. Every MoveNext on it
            // is guarded by a null check, so it is never advanced.
            var growAdd_enu = default(Dictionary<EPropertyType, float>.Enumerator);
            if (growAdd != null)
            {
                growAdd_enu = growAdd.GetEnumerator();
            }
            var growPrecent_enu = default(Dictionary<EPropertyType, float>.Enumerator);
            if (growPrecent != null)
            {
                growPrecent_enu = growPrecent.GetEnumerator();
            }
            if (add.Count != 0 || percent.Count != 0)
            {
                for (int i = 0, imax = add.Count + percent.Count; i < imax; i++)
                {
                    if (addPro_enu.MoveNext())
                    {
                        proNameList.Add(GetPropertyNameByType(addPro_enu.Current.Key));
                        // Flat properties listed in propertyPercentShowList are wrapped in the
                        // same localized text used for percentage entries. Other flat properties
                        // are shown as bare numbers.
                        if (GameData.GetGameData().propertyPercentShowList.Contains((uint)addPro_enu.Current.Key))
                        {
                            if (!isShowWan)
                            {
                                proValueList.Add(Language.GetLanguageById(10100590, (float)(uint)(addPro_enu.Current.Value * 10) / 10.0f));
                            }
                            else
                            {
                                // With isShowWan, the truncated value also passes through
                                // ParsePropertyValue with unit 1000. For example, 150,000 with
                                // limit 100,000 becomes 150 → 15, inserted into the format.
                                float v = (float)(uint)(addPro_enu.Current.Value * 10) / 10.0f;
                                proValueList.Add(Language.GetLanguageById(10100590, ParsePropertyValue(v, limit, 1000)));
                            }
                        }
                        else
                        {
                            if (!isShowWan)
                            {
                                proValueList.Add(((float)(uint)(addPro_enu.Current.Value * 10) / 10.0f).ToString());
                            }
                            else
                            {
                                float v = (float)(uint)(addPro_enu.Current.Value * 10) / 10.0f;
                                proValueList.Add(ParsePropertyValue(v, limit, 1000));
                            }
                        }
                    }
                    else if (percentPro_enu.MoveNext())
                    {
                        proNameList.Add(GetPropertyNameByType(percentPro_enu.Current.Key));
                        // Percentage entries are always wrapped in the percentage text. isShowWan
                        // only decides whether ParsePropertyValue shortens the number.
                        if (!isShowWan)
                        {
                            proValueList.Add(Language.GetLanguageById(10100590, (float)(uint)(percentPro_enu.Current.Value * 10) / 10.0f));
                        }
                        else
                        {
                            float v = (float)(uint)(percentPro_enu.Current.Value * 10) / 10.0f;
                            proValueList.Add(Language.GetLanguageById(10100590, ParsePropertyValue(v, limit, 1000)));
                        }
                    }
                }
            }
            else if ((growAdd != null && growAdd.Count != 0) || (growPrecent != null && growPrecent.Count != 0))
            {
                for (int i = 0, imax = (growAdd != null ? growAdd.Count : 0) + (growPrecent != null ? growPrecent.Count : 0); i < imax; i++)
                {
                    if (growAdd != null && growAdd_enu.MoveNext())
                    {
                        proNameList.Add(GetPropertyNameByType(growAdd_enu.Current.Key));
                    }
                    else if (growPrecent != null && growPrecent_enu.MoveNext())
                    {
                        proNameList.Add(GetPropertyNameByType(growPrecent_enu.Current.Key));
                    }
                }
            }
            // With no add or percent entries, each collected name, whether from growth data or
            // none at all, gets the value "0", so both lists stay the same length.
            if (add.Count == 0 && percent.Count == 0)
            {
                for (int i = 0, imax = proNameList.Count; i < imax; i++)
                {
                    proValueList.Add(0.ToString());
                }
            }
        }

        /// <summary>
        /// Pairs are concatenated with no separator. An empty result comes from dictionaries with
        /// no entries.
        /// </summary>
        public static string GetSuitDetail(Dictionary<EPropertyType, float> add, Dictionary<EPropertyType, float> percent)
        {
            string suitDetail = string.Empty;
            List<string> nameList;
            List<string> valueList;
            GetPropertyValue(add, percent, null, null, out nameList, out valueList);
            if (nameList.Count > 0)
            {
                for (int i = 0, imax = nameList.Count; i < imax; i++)
                {
                    suitDetail = suitDetail + Language.GetLanguageById(10100556, nameList[i], valueList[i]);
                }
            }
            return suitDetail;
        }

        /// <summary>
        /// Only Break skills produce text; every other skill gives an empty string. The flat and
        /// percentage bonuses use CalProperty with third argument 1, then are formatted pair by
        /// pair with no separator.
        /// </summary>
        public static string BreakSkillDesc(SkillData skillData)
        {
            string desc = string.Empty;

            if (skillData.uiSkillType == UiSkillType.Break)
            {
                PropertyData add = PropertyData.CalProperty(skillData.pdBaseValue, skillData.pdAddValue, 1);
                PropertyData Percent = PropertyData.CalProperty(skillData.pdBasePercent, skillData.pdAddPercent, 1);

                List<string> nameList;
                List<string> valueList;
                Dictionary<EPropertyType, float> propertyAddValue = add.GetPropertiesNotZero();
                Dictionary<EPropertyType, float> propertyPercentValue = Percent.GetPropertiesNotZero();
                GetPropertyValue(propertyAddValue, propertyPercentValue, null, null, out nameList, out valueList);

                for (int i = 0, imax = nameList.Count; i < imax; i++)
                {
                    desc = desc + Language.GetLanguageById(10100556, nameList[i], valueList[i]);
                }
            }

            return desc;
        }

        /// <summary>
        /// Returns false and shows the lack-of-resource tip when the held amount is below
        /// res.count. An equal amount passes without a tip.
        /// </summary>
        public static bool CheckNeedBaseRes(GameResData res, EBaseResType type)
        {
            uint hasValue = GameProxy.instance.GetBaseRes(type);
            if (hasValue < res.count)
            {
                ResSystemTips.ResSystemTips.ShowResTips(res, ResTipsType.Lack);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns how many of the resource the player holds. Items come from ItemProxy, giving 0
        /// when there is no ItemInfo. Equipment is counted by type. Base resources use subId cast
        /// to EBaseResType. Any other resource type gives 0.
        /// </summary>
        public static uint CheckGameResDataCount(GameResData res)
        {
            uint count = 0;
            if (res.eGameResType == EGameResType.ITEM)
            {
                ItemInfo info = ItemProxy.instance.GetItemInfo(res.subId);
                // Any value held in m_uiCount passes through int before uint, so the result is the
                // same bit pattern as the stored count.
                count = (uint)(info != null ? (int)info.m_uiCount : 0);
            }
            else if (res.eGameResType == EGameResType.EQUIP)
            {
                count = EquipNewProxy.instance.GetEquipCountByType(res.subId);
            }
            else if (res.eGameResType == EGameResType.RES)
            {
                count = GameProxy.instance.GetBaseRes((EBaseResType)res.subId);
            }
            return count;
        }

        /// <summary>
        /// Uses the hero's 100-size atlas and icon name. An unknown hero ID logs an error and
        /// leaves the sprite unchanged.
        /// </summary>
        public static void SetHeroPhoto(UISprite spr, uint heroid)
        {
            HeroData data = HeroData.GetHeroData(heroid);
            if (data == null)
            {
                MDebug.LogError("heroid not exist,heroid=" + heroid);
                return;
            }
            spr.atlas = UIMgr.instance.GetAtlas(data.iconAtlas100);
            spr.spriteName = data.iconName;
        }

        /// <summary>
        /// Reads the player's avatar as a hero ID from the AvatarId base resource. It checks that
        /// ID before calling SetHeroPhoto and logs a separate error when it is missing.
        /// </summary>
        public static void SetMyselfPhoto(UISprite spr)
        {
            PlayerInfo userInfo = GameProxy.instance.PlayerInfo;
            uint photoId = userInfo.GetBaseRes(EBaseResType.AvatarId);
            if (HeroData.GetHeroData(photoId) != null)
            {
                SetHeroPhoto(spr, photoId);
            }
            else
            {
                MDebug.LogError("myself photo id not exist,photoId=" + photoId);
            }
        }
        /// <summary>
        /// 排布格子深度
        /// </summary>
        internal static int ArrangeIconDepthByAtlas(string strAtlas, int fromDepth = 21)
        {
            // Offsets depth by atlas: hero_2 adds 1, monster_1 adds 2, and hero_1 or any other
            // atlas adds 0. For example, with the default start of 21, monster_1 gives 23.
            switch (strAtlas)
            {
                case "hero_1":
                    return fromDepth;
                case "hero_2":
                    return fromDepth + 1;
                case "monster_1":
                    return fromDepth + 2;
                default:
                    return fromDepth;
            }
        }

        /// <summary>
        /// Levels below 10 hide the tens sprite and show the level itself. From 10 up, the tens
        /// sprite is set to the digit-1 icon and the unit sprite to level % 10. For example, 13
        /// shows the icons for 1 and 3, and 7 shows only the icon for 7.
        /// </summary>
        internal static void SetVIPLevelSprite(uint level, UISprite decadeSprite, UISprite unitSprite)
        {
            if (level < 10)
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
        }

        /// <summary>
        /// Builds one notice line. The player name is coloured by star level through
        /// FormatBBCodeString, and a non-zero reason is resolved to a localized source name. Each
        /// notice type then picks the arguments for the wordsid format. None, Max and unlisted
        /// types give an empty string.
        /// </summary>
        public static string GetNoticeDesc(ClientNoticeInfo clientNoticeInfo)
        {
            string desc = string.Empty;
            string reason = string.Empty;
            string playername = FormatBBCodeString(Zenlavio.Game.GameUtil.GetColorByHeroStar((ushort)clientNoticeInfo.playerstar), clientNoticeInfo.playername);
            if (clientNoticeInfo.reason != 0)
            {
                reason = Language.GetLanguageById(SourceData.GetSourceData((int)clientNoticeInfo.reason).sourceName);
            }
            switch (clientNoticeInfo.type)
            {
                case eNoticeType.eNoticeType_None:
                    break;
                case eNoticeType.eNoticeType_EquipQuality:
                case eNoticeType.eNoticeType_TreasureQuality:
                    {
                        EquipNewData equipData = EquipNewData.GetEquipNewData(clientNoticeInfo.templateid);
                        string equipString = string.Empty;
                        if (equipData != null)
                        {
                            equipString = equipData.NameWithColor;
                        }
                        // Both equipment-quality and treasure-quality notices resolve templateid
                        // as equipment. An unknown ID passes an empty name instead of failing.
                        desc = Language.GetLanguageById(clientNoticeInfo.wordsid, playername, reason, equipString);
                        break;
                    }
                case eNoticeType.eNoticeType_HeroStar:
                    {
                        HeroData heroData = HeroData.GetHeroData(clientNoticeInfo.templateid);
                        string heroString = string.Empty;
                        if (heroData != null)
                        {
                            heroString = heroData.NameWithColor;
                        }
                        desc = Language.GetLanguageById(clientNoticeInfo.wordsid, playername, reason, heroString);
                        break;
                    }
                case eNoticeType.eNoticeType_HeroForce:
                case eNoticeType.eNoticeType_HeroEvolution:
                    {
                        HeroData heroData = HeroData.GetHeroData(clientNoticeInfo.templateid);
                        string heroName = string.Empty;
                        if (heroData != null)
                        {
                            heroName = Language.GetLanguageById(heroData.heroNameWordsId);
                        }
                        // Unlike the star notice, these use the plain localized hero name and pass
                        // value as the third argument, with no reason.
                        desc = Language.GetLanguageById(clientNoticeInfo.wordsid, playername, heroName, clientNoticeInfo.value);
                        break;
                    }
                case eNoticeType.eNoticeType_RebelArmyBoss:
                    {
                        desc = Language.GetLanguageById(clientNoticeInfo.wordsid, playername, Zenlavio.Game.GameUtil.GetColorNameByQuality((EQuality)clientNoticeInfo.value));
                        break;
                    }
                case eNoticeType.eNoticeType_Recharge:
                    {
                        desc = Language.GetLanguageById(clientNoticeInfo.wordsid, playername, clientNoticeInfo.value);
                        break;
                    }
                case eNoticeType.eNoticeType_UseItem:
                    {
                        // value is the item ID. If no item has it, the notice text stays empty.
                        ItemData itemData = ItemData.GetItemData(clientNoticeInfo.value);
                        if (itemData == null)
                        {
                            break;
                        }
                        string useItemString = string.Empty;
                        ItemData useItemData = ItemData.GetItemData(clientNoticeInfo.templateid);
                        if (useItemData != null)
                        {
                            useItemString = useItemData.NameWithColor;
                        }
                        EquipNewData equipData = EquipNewData.GetEquipNewData(clientNoticeInfo.templateid);
                        if (equipData != null)
                        {
                            useItemString = equipData.NameWithColor;
                        }
                        // templateid is tried as an item, then as equipment, then as a hero. Each
                        // later match overwrites the earlier one, so a hero match wins.
                        HeroData heroData = HeroData.GetHeroData(clientNoticeInfo.templateid);
                        if (heroData != null)
                        {
                            useItemString = heroData.NameWithColor;
                        }
                        desc = Language.GetLanguageById(clientNoticeInfo.wordsid, playername, itemData.NameWithColor, useItemString);
                        break;
                    }
                case eNoticeType.eNoticeType_CreateGuild:
                    {
                        string guildName = string.Empty;
                        if (clientNoticeInfo.str != null && clientNoticeInfo.str.Count > 0)
                        {
                            guildName = clientNoticeInfo.str[0];
                        }
                        desc = Language.GetLanguageById(clientNoticeInfo.wordsid, playername, guildName);
                        break;
                    }
                case eNoticeType.eNoticeType_Custom:
                    {
                        // A custom notice shows its first string unchanged, and only when the list
                        // exists and has at least one entry.
                        if (clientNoticeInfo.str != null && clientNoticeInfo.str.Count > 0)
                        {
                            desc = clientNoticeInfo.str[0];
                        }
                        break;
                    }
                case eNoticeType.eNoticeType_OpenBox:
                    {
                        string useItemString = string.Empty;
                        ItemData useItemData = ItemData.GetItemData(clientNoticeInfo.templateid);
                        if (useItemData != null)
                        {
                            useItemString = useItemData.NameWithColor;
                        }
                        EquipNewData equipData = EquipNewData.GetEquipNewData(clientNoticeInfo.templateid);
                        if (equipData != null)
                        {
                            useItemString = equipData.NameWithColor;
                        }
                        HeroData heroData = HeroData.GetHeroData(clientNoticeInfo.templateid);
                        if (heroData != null)
                        {
                            useItemString = heroData.NameWithColor;
                        }
                        // When templateid matches no item, equipment or hero, the base-resource
                        // name for that ID is used instead.
                        if (string.IsNullOrEmpty(useItemString))
                        {
                            useItemString = GameResUtil.GetBaseResName(clientNoticeInfo.templateid);
                        }
                        desc = Language.GetLanguageById(clientNoticeInfo.wordsid, playername, reason, useItemString, clientNoticeInfo.value);
                        break;
                    }
                case eNoticeType.eNoticeType_Max:
                    break;
                default:
                    break;
            }

            return desc;
        }

        /// <summary>
        /// Sets default, pressed and hover to the same colour, so the button shows no colour change
        /// on press or hover in either state.
        /// </summary>
        public static void ChangeButtonColor(bool enable, UIButton button)
        {
            if (enable)
            {
                button.defaultColor = UIUtil.BTN_ENABLE_COLOR;
                button.pressed = UIUtil.BTN_ENABLE_COLOR;
                button.hover = UIUtil.BTN_ENABLE_COLOR;
            }
            else
            {
                button.defaultColor = UIUtil.BTN_DISABLE_COLOR;
                button.pressed = UIUtil.BTN_DISABLE_COLOR;
                button.hover = UIUtil.BTN_DISABLE_COLOR;
            }
        }
        /// <summary>
        /// Extension method. A null transform or an empty text is ignored. Every UILabel under t,
        /// including labels on inactive children, gets the same text.
        /// </summary>
        public static void SetText(this Transform t, string text)
        {
            if (t == null || string.IsNullOrEmpty(text))
            {
                return;
            }
            UILabel[] labels = t.GetComponentsInChildren<UILabel>(true);
            for (int i = 0, imax = labels.Length; i < imax; i++)
            {
                labels[i].text = text;
            }
        }

        /// <summary>
        /// Always uses the "buff" atlas, so iconName must be a sprite in that atlas.
        /// </summary>
        public static void SetBuffIcon(UISprite spIcon, string iconName)
        {
            spIcon.atlas = UIMgr.instance.GetAtlas("buff");
            spIcon.spriteName = iconName;
        }

        /// <summary>
        /// The text ID is 10015000 plus the shop type's numeric value. For example, a type whose
        /// value is 3 reads ID 10015003.
        /// </summary>
        public static string GetShopName(EShopType eShopType)
        {
            return Language.GetLanguageById((uint)(10015000 + (uint)eShopType));
        }
    }
}
