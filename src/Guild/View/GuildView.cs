/*
 * Runs the main guild screen: seven tab buttons with localized labels and icons, a background
 * texture, and reminder badges whose visibility follows flags on GuildProxy, plus the guild-shop
 * badge. Awake sets each badge once. The handlers added in RegisterDelegates then update the
 * badges as guild or shop controller events fire, and UnregisterDelegates removes the same
 * handlers. CheckButtonStat greys out or relabels the tech and war tabs, and runs again when the
 * guild level or experience changes. Start launches a coroutine that, one frame later, requests a
 * member's territory if OpenMemberTerritory stored a character id beforehand.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.Protocol;
using Zenlavio.Shop.Controller;
using Zenlavio.Shop.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Guild.View
{
    public class GuildView : BaseView
    {
        /// <summary>
        /// Passed to UIMgr.instance.Close by RealClose and LeftGuildProcess, so both close this
        /// view by its prefab path.
        /// </summary>
        public const string PrefabPath = "ui/guild/guild_view";

        /// <summary>
        /// Hidden from the inspector, so it is set from code; when true, OnDestroy calls LoadHome
        /// unless GameController is waiting to enter battle.
        /// </summary>
        [HideInInspector]
        public bool whenExitLoadHome = false;

        /// <summary>
        /// Indexed 0 to 6 by InitFixedObjects, so it needs at least seven entries; entries 5 and 6
        /// are rewritten by CheckButtonStat, which also tints the sprites under their parents.
        /// </summary>
        public List<UILabel> tab1btnLabel;
        /// <summary>
        /// Paired by index with tab1btnLabel; all seven entries get the "guild_buttons" atlas.
        /// </summary>
        public List<UISprite> tab1BtnSprite;
        /// <summary>
        /// Badge objects are shown or hidden with SetActive from GuildProxy flags; shopReminder
        /// instead takes its flag from ShopProxy in Awake or from the shop controller event.
        /// </summary>
        public GameObject ritualReminder;
        public GameObject approvalReminder;
        public GameObject mapTabReminder;
        public GameObject territoryTabReminder;
        public GameObject guildWarReminder;
        /// <summary>
        /// Its texture is loaded in Start, before base.Start runs.
        /// </summary>
        public UITexture m_textureBg;
        public GameObject shopReminder;

        /// <summary>
        /// Character id queued by OpenMemberTerritory; 0 means nothing is queued.
        /// AutoSwitchTabCoroutine sends one request for it and resets it to 0.
        /// </summary>
        ulong _autoInviteMemberTerritoryCharId = 0;

        const string BACKGROUND = "guanka_putong_bg";

        /// <summary>
        /// Every badge gets its first state here, after base.Awake, because the handlers added in
        /// RegisterDelegates run only when their events fire. The shop badge reads
        /// ShopProxy.CheckReminder directly, since RefreshShopReminder otherwise receives its flag
        /// from the shop event.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RefreshApprovalReminder();
            RefreshRitualReminder();
            RefreshMapTabReminder();
            RefreshTerritoryTabReminder();
            RefreshGuildWarReminder();
            RefreshShopReminder((uint)FunctionType.GuildShop, ShopProxy.instance.CheckReminder(FunctionType.GuildShop));
        }

        protected override void Start()
        {
            // The background comes from a fixed texture path and is assigned before base.Start.
            this.m_textureBg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/guanka_putong_bg");
            base.Start();
            StartCoroutine(AutoSwitchTabCoroutine());
        }

        /// <summary>
        /// Waits until the end of the first frame, so an id that OpenMemberTerritory stored during
        /// that frame is already in place. An id stored after this check is never sent by this
        /// view.
        /// </summary>
        IEnumerator AutoSwitchTabCoroutine()
        {
            yield return new WaitForEndOfFrame();
            if (_autoInviteMemberTerritoryCharId != 0)
            {
                GuildController.instance.SendRetrieveGuildMemberTerritoryRequest(_autoInviteMemberTerritoryCharId);
                // Cleared after sending, so the same id does not trigger a second request.
                _autoInviteMemberTerritoryCharId = 0;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // LoadHome is skipped while WaitingEnterBattle is true, so leaving this screen to
            // start a battle does not also load home.
            if (whenExitLoadHome && !GameController.instance.WaitingEnterBattle)
            {
                GameController.instance.LoadHome();
            }
        }

        /// <summary>
        /// Fills all seven labels and icons, then calls CheckButtonStat, which overwrites labels 5
        /// and 6 depending on whether those features are open.
        /// </summary>
        protected sealed override void InitFixedObjects()
        {
            tab1btnLabel[0].text = GameBase.Language.Language.GetLanguageById(14401003);
            tab1btnLabel[1].text = GameBase.Language.Language.GetLanguageById(14401004);
            tab1btnLabel[2].text = GameBase.Language.Language.GetLanguageById(14401005);
            tab1btnLabel[3].text = GameBase.Language.Language.GetLanguageById(14401001);
            tab1btnLabel[4].text = GameBase.Language.Language.GetLanguageById(14401002);
            tab1btnLabel[5].text = GameBase.Language.Language.GetLanguageById(14401006);
            tab1btnLabel[6].text = GameBase.Language.Language.GetLanguageById(14401007);

            tab1BtnSprite[0].atlas = UIMgr.instance.GetAtlas("guild_buttons");
            tab1BtnSprite[0].spriteName = "juntuan_xinxi";
            tab1BtnSprite[1].atlas = UIMgr.instance.GetAtlas("guild_buttons");
            tab1BtnSprite[1].spriteName = "juntuan_jitan";
            tab1BtnSprite[2].atlas = UIMgr.instance.GetAtlas("guild_buttons");
            tab1BtnSprite[2].spriteName = "juntuan_shangdian";
            tab1BtnSprite[3].atlas = UIMgr.instance.GetAtlas("guild_buttons");
            tab1BtnSprite[3].spriteName = "juntuan_gongcheng";
            tab1BtnSprite[4].atlas = UIMgr.instance.GetAtlas("guild_buttons");
            tab1BtnSprite[4].spriteName = "juntuan_lingdi";
            tab1BtnSprite[5].atlas = UIMgr.instance.GetAtlas("guild_buttons");
            tab1BtnSprite[5].spriteName = "juntuan_keji";
            tab1BtnSprite[6].atlas = UIMgr.instance.GetAtlas("guild_buttons");
            tab1BtnSprite[6].spriteName = "juntuan_zhanzheng";

            CheckButtonStat();
        }

        /// <summary>
        /// Applies one three-way rule to the tech tab (index 5) and the war tab (index 6). A
        /// missing or hidden function entry gets the default label and the disabled colour. If an
        /// open level is set and the guild is below it, the tab gets the level-locked text and the
        /// disabled colour. Otherwise it gets the default label and the enabled colour. Example:
        /// guildTechOpenLevel 5 with guild level 3 shows text 14439004 with 5; an open level of 0
        /// skips the level check, so the tab is enabled.
        /// </summary>
        void CheckButtonStat()
        {
            GameData gameData = GameData.GetGameData();

            //科技
            UISprite[] sprites;
            FunctionData fd = FunctionData.GetFunctionData((uint)FunctionType.GuildTech);
            if (fd == null || !fd.isShow)
            {
                tab1btnLabel[5].text = GameBase.Language.Language.GetLanguageById(14401006);
                // Tints every UISprite found on the label's parent and its children; this overload
                // skips inactive children.
                sprites = tab1btnLabel[5].transform.parent.GetComponentsInChildren<UISprite>();
                for (int i = 0, l = sprites.Length; i < l; i++)
                {
                    sprites[i].color = UIUtil.BTN_DISABLE_COLOR;
                }
            }
            else if (gameData.guildTechOpenLevel > 0 && GuildProxy.instance.MyGuildInfo.level < gameData.guildTechOpenLevel)
            {
                // Reached only when the function is shown but the guild level is below a nonzero
                // open level; that level is inserted into the text.
                tab1btnLabel[5].text = GameBase.Language.Language.GetLanguageById(14439004, gameData.guildTechOpenLevel);
                sprites = tab1btnLabel[5].transform.parent.GetComponentsInChildren<UISprite>();
                for (int i = 0, l = sprites.Length; i < l; i++)
                {
                    sprites[i].color = UIUtil.BTN_DISABLE_COLOR;
                }
            }
            else
            {
                tab1btnLabel[5].text = GameBase.Language.Language.GetLanguageById(14401006);
                sprites = tab1btnLabel[5].transform.parent.GetComponentsInChildren<UISprite>();
                for (int i = 0, l = sprites.Length; i < l; i++)
                {
                    sprites[i].color = UIUtil.BTN_ENABLE_COLOR;
                }
            }

            //公会战
            fd = FunctionData.GetFunctionData((uint)FunctionType.GuildWar);
            // Same three cases as the tech tab, using guildWarOpenLevel and index 6.
            if (fd == null || !fd.isShow)
            {
                tab1btnLabel[6].text = GameBase.Language.Language.GetLanguageById(14401007);
                sprites = tab1btnLabel[6].transform.parent.GetComponentsInChildren<UISprite>();
                for (int i = 0, l = sprites.Length; i < l; i++)
                {
                    sprites[i].color = UIUtil.BTN_DISABLE_COLOR;
                }
            }
            else if (gameData.guildWarOpenLevel > 0 && GuildProxy.instance.MyGuildInfo.level < gameData.guildWarOpenLevel)
            {
                tab1btnLabel[6].text = GameBase.Language.Language.GetLanguageById(14439004, gameData.guildWarOpenLevel);
                sprites = tab1btnLabel[6].transform.parent.GetComponentsInChildren<UISprite>();
                for (int i = 0, l = sprites.Length; i < l; i++)
                {
                    sprites[i].color = UIUtil.BTN_DISABLE_COLOR;
                }
            }
            else
            {
                tab1btnLabel[6].text = GameBase.Language.Language.GetLanguageById(14401007);
                sprites = tab1btnLabel[6].transform.parent.GetComponentsInChildren<UISprite>();
                for (int i = 0, l = sprites.Length; i < l; i++)
                {
                    sprites[i].color = UIUtil.BTN_ENABLE_COLOR;
                }
            }
        }

        /// <summary>
        /// Every handler added here has a matching removal in UnregisterDelegates; without it, the
        /// singleton controllers would keep referencing this view after it closes.
        /// </summary>
        protected sealed override void RegisterDelegates()
        {
            GuildController.instance.leftGuildHandler += LeftGuildProcess;
            GuildController.instance.refreshMyRitualProgressHandler += RefreshRitualReminder;
            GuildController.instance.dailyRefreshHandler += DailyRefresh;
            GuildController.instance.refreshMyPositionHandler += RefreshApprovalReminder;
            GuildController.instance.refreshGuildApprovalHandler += RefreshApprovalReminder;
            GuildController.instance.approvalSuccessHandler += RefreshApprovalReminder;
            GuildController.instance.refreshMapInfoHandler += RefreshMapTabReminder;
            GuildController.instance.receivedClearRewardHandler += RefreshMapTabReminder;
            GuildController.instance.refreshTerritoryReminderHandler += RefreshTerritoryTabReminder;
            GuildController.instance.refreshGuildWarReminderHandler += RefreshGuildWarReminder;

            // This event carries a function type and a flag; RefreshShopReminder ignores every
            // type other than GuildShop.
            ShopController.instance.refreshShopsInFuncReminder += RefreshShopReminder;

            // Reruns CheckButtonStat on guild level or experience updates, so the tech and war
            // tabs unlock without reopening the view.
            GuildController.instance.refreshGuildLvExpHandler += CheckButtonStat;
        }

        protected sealed override void UnregisterDelegates()
        {
            GuildController.instance.leftGuildHandler -= LeftGuildProcess;
            GuildController.instance.refreshMyRitualProgressHandler -= RefreshRitualReminder;
            GuildController.instance.dailyRefreshHandler -= DailyRefresh;
            GuildController.instance.refreshMyPositionHandler -= RefreshApprovalReminder;
            GuildController.instance.refreshGuildApprovalHandler -= RefreshApprovalReminder;
            GuildController.instance.approvalSuccessHandler -= RefreshApprovalReminder;
            GuildController.instance.refreshMapInfoHandler -= RefreshMapTabReminder;
            GuildController.instance.receivedClearRewardHandler -= RefreshMapTabReminder;
            GuildController.instance.refreshTerritoryReminderHandler -= RefreshTerritoryTabReminder;
            GuildController.instance.refreshGuildWarReminderHandler -= RefreshGuildWarReminder;

            ShopController.instance.refreshShopsInFuncReminder -= RefreshShopReminder;

            GuildController.instance.refreshGuildLvExpHandler -= CheckButtonStat;
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// Each Click method forwards to a controller to open the matching screen; OpenGuildStage
        /// and OpenGuildTerritory below reuse two of them.
        /// </summary>
        public void ClickGuildInfo()
        {
            GuildController.instance.OpenGuildInfo();
        }

        public void ClickGuildRitual()
        {
            GuildController.instance.OpenGuildRitual();
        }

        public void ClickGuildShop()
        {
            // The shop opens through the static ShopController.OpenShopViewDirect, not through
            // GuildController.
            ShopController.OpenShopViewDirect(FunctionType.GuildShop);
        }

        public void ClickGuildStage()
        {
            GuildController.instance.OpenGuildStage();
        }

        public void ClickTerritory()
        {
            GuildController.instance.OpenGuildTerritory();
        }

        public void ClickTech()
        {
            GuildController.instance.OpenGuildTech();
        }

        public void ClickWar()
        {
            GuildController.instance.OpenGuildWar();
        }

        /// <summary>
        /// Closes this view when the player leaves the guild.
        /// </summary>
        void LeftGuildProcess()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        void RefreshRitualReminder()
        {
            ritualReminder.SetActive(GuildProxy.instance.ShowRitualReminder);
        }

        void RefreshApprovalReminder()
        {
            approvalReminder.SetActive(GuildProxy.instance.ShowApprovalReminder);
        }

        void RefreshMapTabReminder()
        {
            mapTabReminder.SetActive(GuildProxy.instance.ShowMapReminder);
        }

        void RefreshTerritoryTabReminder()
        {
            territoryTabReminder.SetActive(GuildProxy.instance.ShowTerritoryReminder);
        }

        void RefreshGuildWarReminder()
        {
            guildWarReminder.SetActive(GuildProxy.instance.ShowGuildWarReminder);
        }

        /// <summary>
        /// The daily reset refreshes only the ritual and map badges.
        /// </summary>
        void DailyRefresh()
        {
            RefreshRitualReminder();
            RefreshMapTabReminder();
        }

        void RefreshShopReminder(uint funcType, bool show)
        {
            // The shop event can report any function's shop, so only the guild-shop type changes
            // this badge.
            if (funcType == (uint)FunctionType.GuildShop)
            {
                this.shopReminder.SetActive(show);
            }
        }

        /// <summary>
        /// Only stores the id. AutoSwitchTabCoroutine sends the request at the end of the first
        /// frame, so this call has an effect only before that point.
        /// </summary>
        internal void OpenMemberTerritory(ulong charId)
        {
            this._autoInviteMemberTerritoryCharId = charId;            
        }

        /// <summary>
        /// Lets other code open the stage and territory screens through the same path as the
        /// buttons.
        /// </summary>
        internal void OpenGuildStage()
        {
            ClickGuildStage();
        }

        internal void OpenGuildTerritory()
        {
            ClickTerritory();
        }
    }
}
