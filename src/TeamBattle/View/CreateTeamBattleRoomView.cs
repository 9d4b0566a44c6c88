/*
 * Shows one team battle stage at a time, chosen by currentBattleIndex, with its name, description,
 * level requirement, up to four rewards, a hero model and the remaining raid count. Left and right
 * step the index only when stage data exists there, and each step rebuilds the display through
 * UpdateUI. Create asks the server for a room for the shown stage. When the proxy raises
 * createRoomHandler, this view closes and the room view opens. Start subscribes to the room and
 * chip-combine events, and OnDestroy removes both.
 */
#region using

using System.Collections.Generic;
using Zenlavio.Battle.Soldier;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Helper;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Protocol;
using Zenlavio.TeamBattle.Controller;
using Zenlavio.TeamBattle.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using Language = GameBase.Language;
#endregion

namespace Zenlavio.TeamBattle.View
{
    public class CreateTeamBattleRoomView : MonoBehaviour
    {
        public GameObject core;
        public const string PrefabPath = "ui/team_battle/create_team_battle_room_view";
        public UILabel m_lbTargetTitle;
        public UILabel m_lbBattleName;
        public UILabel m_lbDescription;
        public UILabel m_lbRewardTitle;
        public UILabel m_lbNeedLevel;
        public UILabel m_lbResidueTimes;
        public UILabel m_lbSureBtn;


        public Transform m_heroModelRoot;
        public UIButton m_btnLeft;
        public UIButton m_btnRight;
        public UIButton m_btnSure;
        public UIButton m_btnBack;
        public UIScrollView m_scrollView;
        public UIGrid m_grid;
        public const string HERO_LIGHT = "wujiang_light";
        public const string TEXTURE_BG = "panjun_bg";

        public UITexture heroLight; 
        public UITexture texture_bg;

        void Start()
        {
            heroLight.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + HERO_LIGHT);
            texture_bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);

            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            TeamBattleProxy.instance.createRoomHandler += CreateRoomView;
            ItemProxy.instance.Event_CombineChipHandler += SetCombineInfo;
            UpdateUI(currentBattleIndex);
            SetCombineInfo();
        }

        void OnDestroy()
        {
            TeamBattleProxy.instance.createRoomHandler -= CreateRoomView;
            ItemProxy.instance.Event_CombineChipHandler -= SetCombineInfo;
        }

        /// <summary>
        /// Index into the stage data. It starts at 0 and is changed only by the left and right
        /// handlers.
        /// </summary>
        uint currentBattleIndex = 0;

        /// <summary>
        /// Rebuilds all labels, rewards and the hero model for the stage at battleIndex. The
        /// stage's name field must parse as a uint language id.
        /// </summary>
        void UpdateUI(uint battleIndex)
        {
            // language
            m_lbTargetTitle.text = Language.Language.GetLanguageById(14500201);
            m_lbRewardTitle.text = Language.Language.GetLanguageById(14500204);
            m_lbSureBtn.text = Language.Language.GetLanguageById(14500206);
            TeamBattleData TBdata = TeamBattleData.GetTeamBattleDataByIndex(battleIndex);
            uint playerLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level);
            uint needLevel = TBdata.needlv;
            // The text id depends on whether the player meets the level. For example, level 20
            // against a requirement of 30 picks 14500203, and level 30 or more picks 14500202.
            uint languageIndex = playerLevel < needLevel ? 14500203u : 14500202u;
            m_lbNeedLevel.text = Language.Language.GetLanguageById(languageIndex,TBdata.needlv);
            m_lbBattleName.text = Language.Language.GetLanguageById(uint.Parse(TBdata.name));
            m_lbDescription.text = Language.Language.GetLanguageById(TBdata.explain);
            CreateItems(TBdata);
            CreateHeroSoldier(TBdata);
        }

        /// <summary>
        /// Refreshes the remaining raid-team count label. It runs in Start and again on each
        /// chip-combine event.
        /// </summary>
        void SetCombineInfo()
        {
            uint combineCount = Zenlavio.Game.Model.GameProxy.instance.GetBaseRes(Zenlavio.Game.EBaseResType.RaidTeamCount);
            m_lbResidueTimes.text = Language.Language.GetLanguageById(14500101,combineCount);
        }

        /// <summary>
        /// Replaces the previous model with an idle hero built from the stage icon. It is moved to
        /// the NGUI layer and its particles are scaled to 0.3 to fit the UI.
        /// </summary>
        void CreateHeroSoldier(TeamBattleData teamBattleData)
        {
            TransformUtil.ClearChildren(m_heroModelRoot, true);

            var heroInfo = HeroInfo.GetMockInitHeroInfo(teamBattleData.icon);
            var heroInstance = SoldierInstance.CreateSoldierInstance(heroInfo, "idle");
            heroInstance.transform.SetParent(m_heroModelRoot, false);
            heroInstance.ShowCapsuleCollider(true);

            TransformUtil.SetLayerRecursion(heroInstance.transform, LayerMask.NameToLayer("NGUI"));
            ParticleSystemScaler.SetParticleSystemScale(heroInstance.gameObject, 0.3f);
        }

        void CreateItems(TeamBattleData teamBattleData)
        {
            DestroyAwardItems();

            int i = 0;
            // Shows at most four rewards. A stage with six rewards gives four views, and one with
            // two gives two.
            for (int l = teamBattleData.reward.Length;
                 i < l && i < 4;i++)
            {
                var goldView = GameResUtil.GetBaseResBigView(m_grid.transform, false);
                goldView.isEnabledCollider = true;
                goldView.isShowCount = true;
                goldView.isShowResDrop = true;
                goldView.GameResData = teamBattleData.reward[i];
            }

            m_grid.Reposition();
            m_scrollView.ResetPosition();
        }

        void DestroyAwardItems()
        {
            TransformUtil.ClearChildren(m_grid.transform, true);
        }

        /// <summary>
        /// Check if the team can be created with team battle index.
        /// </summary>
        public bool CanCreateTeamRoom(uint currentBattleIndex)
        {
            var TBdata = TeamBattleData.GetTeamBattleDataByIndex(currentBattleIndex);
            if (TBdata != null) return true;
            return false;
        }

        /// <summary>
        /// The member dictionary is not read. The event only triggers the switch from this view to
        /// the room view.
        /// </summary>
        void CreateRoomView(Dictionary<ulong, TeamBattlePlayerInfo> MemberInfoDic)
        {
            UIMgr.instance.Close(PrefabPath);
            UIMgr.instance.Open(TeamBattleRoomView.PrefabPath);
        }

        public void ClickBackHandler()
        {
            // Plays the close animation, which then calls CloseHandler to return to the team
            // battle main view.
            UIUtil.PlayCloseViewAni(core, gameObject, "CloseHandler", UIUtil.EViewAniType.NormalView);
        }

        void CloseHandler()
        {
            UIMgr.instance.Close(PrefabPath);
            UIMgr.instance.Open("ui/team_battle/team_battle_main_view");
        }

        /// <summary>
        /// Sends the create request with the data id of the stage now shown, not its index.
        /// </summary>
        public void ClickCreateHandler()
        {
            var curTeamData = TeamBattleData.GetTeamBattleDataByIndex(currentBattleIndex);
            TeamBattleController.instance.C2SCreateRaidTeam(curTeamData.id);
        }

        public void ClickLeftHandler()
        {
            if (CanCreateTeamRoom(currentBattleIndex - 1))
            {
                currentBattleIndex--;
                UpdateUI(currentBattleIndex);
            }
        }

        public void ClickRightHandler()
        {
            if (CanCreateTeamRoom(currentBattleIndex + 1))
            {
                currentBattleIndex++;
                UpdateUI(currentBattleIndex);
            }
        }

        public void ClickGameResBigView(Zenlavio.UI.Component.GameResBigView resView)
        {
            ResSystemTips.ResSystemTips.ShowResTips(resView.GameResData.eGameResType, resView.GameResData.subId, ResTipsType.Normal);
        }
    }
}
