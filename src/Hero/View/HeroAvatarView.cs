/*
 * Shows one hero as a large resource icon and keeps its red-point marker current. Setting HeroInfo
 * builds the icon under root the first time, then gives it a HERO resource record keyed by the
 * hero's data id and recomputes the red point. Start subscribes to hero, equipment, item and
 * base-resource events from the proxies, and OnDestroy removes the same handlers. Each handler
 * ends in the same rule: the red point can show only when the hero's data id is in the maze
 * formation. The handlers read _heroInfo and resView, so they expect HeroInfo to have been set
 * first.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Battle.Soldier;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.Item.Model;
using Zenlavio.Game.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew;
using Zenlavio.Game;
using Zenlavio.UI.Component;
using Zenlavio.Equip.Model;

namespace Zenlavio.Hero.View
{
    public class HeroAvatarView : MonoBehaviour , IHeroView
    {
        private HeroInfo _heroInfo;
        public HeroInfo HeroInfo
        {
            get
            {
                return _heroInfo;
            }
            set
            {
                _heroInfo = value;
                // The icon is created once and reused, so assigning HeroInfo again updates it in
                // place and does not stack new icons under root.
                if (resView == null)
                {
                    resView = GameResUtil.GetBaseResBigView(root,true);
                    resView.IsShowDetail = true;
                    resView.heroRes.IsShowFormation = true;
                    resView.heroRes.IsShowSupport = true;
                }
                // A new record on every set makes the icon refresh from the current hero even when
                // the same HeroInfo object is assigned again.
                GameResData resData = new GameResData();
                resData.eGameResType = EGameResType.HERO;
                resData.count = 1;
                resData.subId = _heroInfo.data.id;
                resView.IsShowDetail = true;
                resView.GameResData = resData;

                // Heroes outside the maze formation never show the red point, whatever HeroUtil
                // would report for them.
                if (GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains(_heroInfo.data.id))
                {
                    resView.IsShowRedPoint = HeroUtil.CheckHeroRedPoint(_heroInfo);
                }
                else
                {
                    resView.IsShowRedPoint = false;
                }
                resView.Scale = 120;
            }
        }

		public Transform root;

        private GameResBigView resView;

		void Start()
		{
			// Every subscription here has a matching removal in OnDestroy, so the proxies hold no
			// handler for a destroyed view.
			HeroProxy.instance.setStarLevelHandler += SetStarLevelHandler;
			HeroProxy.instance.setLevelHandler += SetLevelHandler;
			EquipNewProxy.instance.addEquipHandle += AddEquipHandler;
			EquipNewProxy.instance.setEquipFitOutHandler += FitOutEquipHandler;
			EquipNewProxy.instance.setUnEquipHandler += UnEquipHandler;
			HeroProxy.instance.setStrengthenLevelHandler += SetStrengthenLevelHandler;
			ItemProxy.instance.Event_AddItemHandler += Proc_AddItem;
			ItemProxy.instance.Event_RemoveItemHandler += Proc_RemoveItem;
			GameProxy.instance.setBaseResHandler += SetBaseResHandler;
            EquipProxy.instance.setStrengthen += SetEquipChange;
		}

		void OnDestroy()
		{
			HeroProxy.instance.setStarLevelHandler -= SetStarLevelHandler;
			HeroProxy.instance.setLevelHandler -= SetLevelHandler;
			EquipNewProxy.instance.addEquipHandle -= AddEquipHandler;
			EquipNewProxy.instance.setEquipFitOutHandler -= FitOutEquipHandler;
			EquipNewProxy.instance.setUnEquipHandler -= UnEquipHandler;
			HeroProxy.instance.setStrengthenLevelHandler -= SetStrengthenLevelHandler;
			ItemProxy.instance.Event_AddItemHandler -= Proc_AddItem;
			ItemProxy.instance.Event_RemoveItemHandler -= Proc_RemoveItem;
			GameProxy.instance.setBaseResHandler -= SetBaseResHandler;
			EquipProxy.instance.setStrengthen -= SetEquipChange;
		}

		private void AddEquipHandler(EquipNewInfo equip)
		{
			CheckFormationRedPoint();
		}

		/// <summary>
		/// Applies the same formation test as the HeroInfo setter, without rebuilding the icon's
		/// resource data.
		/// </summary>
		private void CheckFormationRedPoint()
		{
			if (!GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains(_heroInfo.data.id))
			{
				resView.IsShowRedPoint = false;
				return;
			}
			resView.IsShowRedPoint = HeroUtil.CheckHeroRedPoint(_heroInfo);
		}

		private void FitOutEquipHandler(ulong heroID,EquipNewInfo equip)
		{
			CheckFormationRedPoint();
		}

		private void UnEquipHandler(ulong heroID,EquipNewInfo equip)
		{
			CheckFormationRedPoint();
		}

		private void SetStarLevelHandler(ulong guid, byte oldStarLevel, byte newStarLevel,HeroInfo oldHeroInfo)
		{
			// Events for other heroes are ignored by guid, and a view with no hero yet is skipped.
			if (HeroInfo == null || HeroInfo.guid != guid) return;

			// Assigning the property to itself reruns the setter, which rebuilds the resource
			// record so a new star level shows on the icon.
			HeroInfo = HeroInfo;
		}

		private void SetLevelHandler(ulong guid,uint oldLevel,uint newLevel, HeroInfo oldHeroInfo)
		{
			if (HeroInfo == null || HeroInfo.guid != guid) return;

			HeroInfo = HeroInfo;
		}

		/// <summary>
		/// This handler does not compare the guid, so a strengthen-level change on any hero
		/// recomputes this view's red point.
		/// </summary>
		private void SetStrengthenLevelHandler(ulong guid, ushort oldStrengthenLevel, ushort newStrengthenLevel, HeroInfo oldHeroInfo)
		{
			CheckFormationRedPoint();
		}

		void Proc_AddItem(List<Zenlavio.Protocol.ItemInfo> listItemInfo)
		{
			CheckFormationRedPoint();
		}

		void Proc_RemoveItem(List<Zenlavio.Protocol.ItemInfo> listItemInfo)
		{
			CheckFormationRedPoint();
		}

		/// <summary>
		/// Only Gold and Level changes are handled; every other resource type is ignored.
		/// </summary>
		private void SetBaseResHandler(EBaseResType eBaseResType,uint oldValue,uint newValue)
		{
			switch (eBaseResType)
			{
				case EBaseResType.Gold:
				case EBaseResType.Level:
					CheckFormationRedPoint();
					break;
			}
		}

        private void SetEquipChange(ulong heroID, EquipInfo equip)
        {
            // Unlike the star and level handlers, this one matches on the hero's data id rather
            // than its guid.
            if (HeroInfo == null || heroID != HeroInfo.data.id) return;
            CheckFormationRedPoint();
        }
    }
}
