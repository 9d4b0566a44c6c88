/*
 * Shows one world boss as a clickable map entry. SetInfo keeps the boss record, writes the
 * discoverer's name and rebuilds an idle soldier model under modelRootTran, with name, colour and
 * health bar. Click opens the detail view and passes it that same record, so SetInfo must have run
 * first.
 */
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.Hero.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.UI;
using Zenlavio.Helper;

namespace Zenlavio.WorldBoss.View
{
    public class WorldBossButtonView : MonoBehaviour
    {
        public UIPanel parentPanel;
        public Transform modelRootTran;
        public UILabel labelDiscovererName;
        private Zenlavio.WorldBoss.Model.WorldBossInfo _worldBossInfo;
        public Zenlavio.WorldBoss.Model.WorldBossInfo _WorldBossInfo
        {
            get { return _worldBossInfo; }
        }

        public void SetInfo(Zenlavio.WorldBoss.Model.WorldBossInfo worldBossInfo)
        {
            _worldBossInfo = worldBossInfo;
            labelDiscovererName.text = GameBase.Language.Language.GetLanguageById(14100225, _worldBossInfo.discovererName.ToString());
            var heroInfo = HeroInfo.GetMockInitHeroInfo(_worldBossInfo.worldBossData.heroID);
            // Clears the previous model first, so calling SetInfo again replaces the boss instead
            // of stacking a second one.
            TransformUtil.ClearChildren(modelRootTran, true);
            var soldier = SoldierInstance.CreateSoldierInstance(heroInfo, "idle");
            // Sets the model's sorting order one above the parent panel's.
            soldier.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(parentPanel.sortingOrder + 1);
            soldier.SoldierHeadView.ShowNameLabel(true);
            soldier.SoldierHeadView.nameLabel.text = WorldBossUtil.GetWorldBossFullName(_worldBossInfo.worldBossData);
            soldier.SoldierHeadView.nameLabel.color = WorldBossUtil.GetBossNameColor(_worldBossInfo.worldBossData.bossType);
            // Pushes the head view 80 units along local z before the health bar is shown.
            Vector3 pos = soldier.SoldierHeadView.transform.localPosition + new Vector3(0, 0, 80.0f);
            soldier.SoldierHeadView.transform.localPosition = pos;
            soldier.SoldierHeadView.ShowHpBar(true, true, true);
            // Float casts keep the fraction of health left, e.g. 300 of 1200 gives 0.25 instead of
            // the integer result 0.
            soldier.SoldierHeadView.hpBar.value = ((float)_worldBossInfo.curHealth / (float)_worldBossInfo.maxHealth);
            soldier.transform.SetParent(modelRootTran, false);
            ParticleSystemScaler.SetParticleSystemScale(modelRootTran.gameObject, 0.4f);
            // Puts the whole model hierarchy on the NGUI layer, after it has been parented.
            TransformUtil.SetLayerRecursion(soldier.transform, LayerMask.NameToLayer("NGUI"));
        }

        public void Click()
        {
            WorldBossDetailView worldBossDetailView = UIMgr.instance.Open<WorldBossDetailView>(WorldBossDetailView.PREFAB_PATH);
            worldBossDetailView.SetInfo(_worldBossInfo);
        }
    }
}
