/*
 * Connects the hero screens to the lobby server. The Do* and Request* methods check local
 * conditions first. If a check fails, they show a localized fly-word error and stop; otherwise
 * they build a request and send it through ProtocolProxy. Replies arrive as observer notifications
 * keyed by numeric message ids. Most handlers read the ret code, write the new values into
 * HeroProxy on L2C_SUCCESS, and otherwise show the error text looked up by that same code. The
 * single instance is set in Awake, handlers are registered in Start and removed in OnDestroy, and
 * CanTrainHero uses SetMaxLevelUp to predict the level and experience an item gives before the
 * server answers.
 */
#region using

using System;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Item.Model;
using Zenlavio.NewHand.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Observers.Interfaces;
using UnityEngine;

#endregion

namespace Zenlavio.Hero.Controller
{
    public sealed class HeroController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake so other code can reach the controller without a scene lookup.
        /// </summary>
        public static HeroController instance;

        #region method

        /// <summary>
        /// A second HeroController throws here because instance is already assigned, so the scene
        /// must hold exactly one.
        /// </summary>
        private void Awake()
        {
            if (instance != null)
                throw new Exception("HeroController must be singleton");
            instance = this;
        }

        private void Start()
        {
            RegisterProtocol();
        }

        private void OnDestroy()
        {
            UnregisterProtocol();
        }

        /// <summary>
        /// Each numeric message id is turned into a string, which is the key the observer facade
        /// uses to route a reply body to the paired handler.
        /// </summary>
        private void RegisterProtocol()
        {
            Observers.Facade.Instance.RegisterObserver(
                200107.ToString(),
                LOBBY2CLIENT_HEROSKILLUPGRADE_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(
                200011.ToString(),
                LOBBY2CLIENT_HEROINFO_UPDATE_Handler);
            Observers.Facade.Instance.RegisterObserver(
                200111.ToString(),
                LOBBY2CLIENT_USE_EXPITEM_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(
                200102.ToString(),
                LOBBY2CLIENT_HERO_FORCE_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(
                200101.ToString(),
                LOBBY2CLIENT_HERO_EVOLUTION_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(
                220670.ToString(),
                LOBBY2CLIENT_PUTFASHION_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(
                200020.ToString(),
                LOBBY2CLIENT_HERODELETE_NTF_Handler);
            Observers.Facade.Instance.RegisterObserver(
                200098.ToString(),
                LOBBY2CLIENT_HERO_DEIFICATION_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(
                100114.ToString(),
                LOBBY2CLIENT_HEROUPWINGS_RET_Handler);
        }

        /// <summary>
        /// The id and handler pairs must mirror RegisterProtocol exactly; any pair left out here
        /// stays registered after this component is destroyed.
        /// </summary>
        private void UnregisterProtocol()
        {
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(
                    200107.ToString(),
                    LOBBY2CLIENT_HEROSKILLUPGRADE_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(
                    200011.ToString(),
                    LOBBY2CLIENT_HEROINFO_UPDATE_Handler);
                Observers.Facade.Instance.RemoveObserver(
                    200111.ToString(),
                    LOBBY2CLIENT_USE_EXPITEM_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(
                    200102.ToString(),
                    LOBBY2CLIENT_HERO_FORCE_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(
                    200101.ToString(),
                    LOBBY2CLIENT_HERO_EVOLUTION_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(
                    220670.ToString(),
                    LOBBY2CLIENT_PUTFASHION_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(
                    200020.ToString(),
                    LOBBY2CLIENT_HERODELETE_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver(
                    200098.ToString(),
                    LOBBY2CLIENT_HERO_DEIFICATION_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(
                    100114.ToString(),
                    LOBBY2CLIENT_HEROUPWINGS_RET_Handler);
            }
        }

        public void OnDisposeHero(UInt64 guid)
        {
        }

        /// <summary>
        /// The skill may rise only while its level is below the hero level minus correctionLv. For
        /// example, hero level 20 with correctionLv 5 allows skill levels below 15. A skill already
        /// at 15 is refused, and the message is formatted with 5 + 15 + 1 = 21.
        /// </summary>
        public void DoUpgradeSkill(HeroInfo heroInfo, SkillInfo skillInfo)
        {
            var heroLevel = heroInfo.level - skillInfo.data.correctionLv;
            if (skillInfo.level >= heroLevel)
            {
                Alert.FlyWordErr(string.Format(
                    GameBase.Language.Language.GetLanguageById(10100501),
                    skillInfo.data.correctionLv + skillInfo.level + 1));
                return;
            }
            // Gold equal to LevelUpCost is enough; only a strictly larger cost is rejected.
            var gold = GameProxy.instance.GetBaseRes(EBaseResType.Gold);
            var needGold = skillInfo.LevelUpCost;

            if (needGold > gold)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10100502));
                return;
            }
            // The server identifies the hero by its template id and the skill by its heroPos slot,
            // not by the skill's own id.
            var req = new CLIENT2LOBBY_HeroSkillUpgrade_Req();
            req.templateId = heroInfo.data.id;
            req.skillIndex = (uint) skillInfo.heroPos;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// Removes every hero id listed in the notification, in order; no result code is checked
        /// here.
        /// </summary>
        public bool LOBBY2CLIENT_HERODELETE_NTF_Handler(INotification note)
        {
            var data = note.Body as LOBBY2CLIENT_HeroDelete_Ntf;
            for (int i = 0, max = data.id.Count; i < max; i++)
                HeroProxy.instance.RemoveHero(data.id[i]);

            return true;
        }

        private bool LOBBY2CLIENT_HEROSKILLUPGRADE_RET_Handler(INotification note)
        {
            var data = note.Body as LOBBY2CLIENT_HeroSkillUpgrade_Ret;

            // The raw ret value is used twice: cast to the enum for the switch, and passed
            // unchanged as the language id for the error text.
            var errorCode = (emLobby2ClientErr) data.ret;
            switch (errorCode)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    // The template id and new level come from the reply, so the local skill level
                    // follows the server rather than the value predicted before the request.
                    HeroProxy.instance.SetSkillLevel(data.templateId, (short) data.skillIndex,
                        (ushort) data.newLvl);

                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(data.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// Each entry in the update is wrapped in a new HeroInfo and passed to UpdateHero, one hero
        /// at a time.
        /// </summary>
        private bool LOBBY2CLIENT_HEROINFO_UPDATE_Handler(INotification note)
        {
            var data = note.Body as LOBBY2CLIENT_HeroInfoUpdate;
            for (int i = 0, max = data.heroInfo.Count; i < max; i++)
            {
                var update = new HeroInfo(data.heroInfo[i]);
                if (update != null)
                    HeroProxy.instance.UpdateHero(update);
            }

            return true;
        }

        /// <summary>
        /// Checks run in order: first the hero level cap, then whether the item exists. Either
        /// failure shows an error and returns false before any state changes.
        /// </summary>
        public bool CanTrainHero(HeroInfo heroInfo, UInt32 itemId, UInt32 exp, HeroViewTrainItem heroViewTrainItem, uint newCount)
        {
            if (heroInfo.level >= GameProxy.instance.HeroLevelMax)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10100504));
                return false;
            }

            var itemInfo = ItemProxy.instance.GetItemInfo(itemId);
            if (itemInfo == null)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10100505));
                return false;
            }

            // The view's item count is updated before the level prediction, so the display
            // reflects the new count on every path that passes both checks.
            heroViewTrainItem.ItemNum = newCount;

            uint updateLevel;
            uint updateExp;
            this.SetMaxLevelUp(heroInfo, exp, out updateLevel, out updateExp);

            // During the new-hand flow the predicted level and experience are not written. Outside
            // it they are written at once and later overwritten by the values in the use-exp-item
            // reply.
            if (!NewHandProxy.instance.InNewHand)
            {
                HeroProxy.instance.SetLevel(heroInfo.guid, (UInt16) updateLevel);
                HeroProxy.instance.SetExp(heroInfo.guid, updateExp);
            }
            return true;
        }

        /// <summary>
        /// Adds the gained experience and spends it level by level, with GetHeroExp(level) as the
        /// cost of leaving that level. For example, level 3 with 50 exp gains 200, giving 250. If
        /// leaving level 3 costs 100, the hero reaches level 4 with 150. If leaving level 4 costs
        /// 120, the hero reaches level 5 with 30. If leaving level 5 costs more than 30, the result
        /// is level 5 with 30 exp.
        /// </summary>
        private void SetMaxLevelUp(HeroInfo heroInfo, uint exp, out uint heroLevel, out uint newExp)
        {
            uint level = heroInfo.level;
            uint allExp = heroInfo.exp + exp;
            uint needExp = HeroExpData.GetHeroExp(heroInfo.level);

            while (allExp >= needExp)
            {
                level++;
                allExp -= needExp;
                needExp = HeroExpData.GetHeroExp(level);

                // Once the level reaches HeroLevelMax the loop stops, and any leftover experience
                // is kept as newExp instead of being spent further.
                if (GameProxy.instance.HeroLevelMax <= level)
                {
                    heroLevel = level;
                    newExp = allExp;
                    return;
                }
            }

            heroLevel = level;
            newExp = allExp;
        }

        /// <summary>
        /// Sends the hero template id, the item template id and the count. The server's reply
        /// decides the final level and experience.
        /// </summary>
        public bool RequestTrainHero(HeroInfo heroInfo, UInt32 itemId, UInt32 itemNum)
        {
            var req = new CLIENT2LOBBY_UseExpItem_Req();
            req.heroTemplateId = heroInfo.data.id;
            req.itemTemplateId = itemId;
            req.itemNum = itemNum;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);

            return true;
        }

        /// <summary>
        /// Whether the request succeeds or fails, the mask view is hidden after the switch.
        /// </summary>
        private bool LOBBY2CLIENT_USE_EXPITEM_RET_Handler(INotification note)
        {
            var data = note.Body as LOBBY2CLIENT_UseExpItemRet;

            var errorCode = (emLobby2ClientErr) data.ret;
            switch (errorCode)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    // Server values replace whatever CanTrainHero predicted for this hero.
                    HeroProxy.instance.SetLevel(data.heroId, (UInt16) data.newLevel);
                    HeroProxy.instance.SetExp(data.heroId, data.newExp);
                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(data.ret));
                    break;
            }

            Alert.HideMaskView();
            return true;

        }

        /// <summary>
        /// The mask view is hidden here only when the request fails; on success this handler leaves
        /// it as it is.
        /// </summary>
        private bool LOBBY2CLIENT_HERO_FORCE_RET_Handler(INotification note)
        {
            var data = note.Body as LOBBY2CLIENT_HeroForce_Ret;

            var errorCode = (emLobby2ClientErr) data.ret;
            switch (errorCode)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    HeroProxy.instance.SetStrengthenLevel(data.templateId, (UInt16) data.newLevel);
                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(data.ret));
                    Alert.HideMaskView();
                    break;
            }

            return true;

        }

        /// <summary>
        /// The flag from the reply is stored as sent by the server; DoActivateFashion encodes it as
        /// 1 for on and 0 for off.
        /// </summary>
        private bool LOBBY2CLIENT_PUTFASHION_RET_Handler(INotification note)
        {
            var data = note.Body as LOBBY2CLIENT_PutFashion_Ret;

            var errorCode = (emLobby2ClientErr) data.ret;
            switch (errorCode)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    HeroProxy.instance.SetFashion(data.heroId, data.flag);
                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(data.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// Like the force handler, this hides the mask view only on failure. Success stores the new
        /// level and the star count together.
        /// </summary>
        private bool LOBBY2CLIENT_HERO_DEIFICATION_RET_Handler(INotification note)
        {
            var data = note.Body as LOBBY2CLIENT_HeroDeification_Ret;

            var errorCode = (emLobby2ClientErr) data.ret;
            switch (errorCode)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    HeroProxy.instance.SetHeroHuaShen(data.templateId, data.newLevel, data.star);
                    break;
                default:
                    Alert.HideMaskView();
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(data.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// On success, the wing level and rate are stored together with the sources list, which is
        /// parsed into game resource data.
        /// </summary>
        private bool LOBBY2CLIENT_HEROUPWINGS_RET_Handler(INotification note)
        {
            var data = note.Body as LOBBY2CLIENT_HeroUpWings_Ret;

            var errorCode = (emLobby2ClientErr) data.ret;
            switch (errorCode)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    HeroProxy.instance.SetHeroWings(data.templateId, data.wingsLev, data.wingsRate,
                        Zenlavio.Game.GameResUtil.ParseGameResDataList(data.sources, null));
                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(data.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// The request is refused locally once StrengthenLevel has reached strengthenLevelMax;
        /// below the cap, one request is sent per call.
        /// </summary>
        public void DoStrengthenHero(HeroInfo heroInfo)
        {
            if (heroInfo.StrengthenLevel >= heroInfo.data.strengthenLevelMax)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10100506));
                return;
            }

            var req = new CLIENT2LOBBY_HeroForce_Req();
            // The guid is narrowed to uint and sent in the templateId field; the skill and
            // training requests use data.id there instead.
            req.templateId = (uint) heroInfo.guid;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// On success, the star level from the reply is narrowed to a byte before it is stored.
        /// </summary>
        public bool LOBBY2CLIENT_HERO_EVOLUTION_RET_Handler(INotification note)
        {
            var data = note.Body as LOBBY2CLIENT_HeroEvolution_Ret;

            var errorCode = (emLobby2ClientErr) data.ret;
            switch (errorCode)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    HeroProxy.instance.SetStarLevel(data.templateId, (byte) data.newLevel);
                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(data.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// The request is refused locally once StarLevel has reached starMax.
        /// </summary>
        public void DoStarHero(HeroInfo heroInfo)
        {
            if (heroInfo.StarLevel >= heroInfo.data.starMax)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10100515));
                return;
            }

            var req = new CLIENT2LOBBY_HeroEvolution_Req();
            req.templateId = (uint) heroInfo.guid;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// The bool is sent as 1 for on or 0 for off; HeroProxy is updated only when the
        /// put-fashion reply reports success.
        /// </summary>
        public void DoActivateFashion(uint heroID, bool flag)
        {
            var req = new CLIENT2LOBBY_PutFashion_Req();
            req.heroId = heroID;
            req.flag = (uint) (flag ? 1 : 0);
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// No local check is made before sending; any refusal comes back as an error code in the
        /// deification reply.
        /// </summary>
        public void DoHuaShen(uint heroID)
        {
            var req = new CLIENT2LOBBY_HeroDeification_Req();
            req.templateId = heroID;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// No local check is made before sending; the upgraded wing values arrive only in the
        /// up-wings reply.
        /// </summary>
        public void DoUpWings(uint heroID)
        {
            var req = new CLIENT2LOBBY_HeroUpWings_Req();
            req.templateId = heroID;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
        }

        #endregion
    }
}
