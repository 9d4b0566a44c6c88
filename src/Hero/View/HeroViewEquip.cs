/*
 * Lists a hero's equipment as one cloned entry per item in a grid. Assigning HeroInfo with a
 * non-null value fetches that hero's equipment list from EquipProxy.HeroEquipDic by guid, then
 * Init rebuilds the grid. Init clones the hidden template once for each non-null entry. Awake
 * subscribes to EquipProxy.setStrengthen and OnDestroy unsubscribes. When the event names this
 * hero, the view assigns HeroInfo to itself, which reloads the list and rebuilds the grid.
 */
using System.Collections.Generic;
using Zenlavio.Equip.Model;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.Game;
using Zenlavio.Item.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using UnityEngine;
using MDebug;
using GameBase.Language;

namespace Zenlavio.Hero.View
{
	public class HeroViewEquip : AbstractHeroView
	{
		/// <summary>
		/// 默认图集
		/// </summary>
		private const string DEFAULT_ATLAS = "Main";

		/// <summary>
		/// 锁定图片，默认为节日装备
		/// </summary>
		private const string LOCK_SPRITE_NAME = "nozhuangbei";
		private HeroInfo _heroInfo;
		public override HeroInfo HeroInfo {
			set {
				_heroInfo = value;
				if (value != null) {
					// The list is keyed by guid, but SetEquipChange matches events against
					// data.id.
					equipDataList = EquipProxy.instance.HeroEquipDic [_heroInfo.guid];
				}
				// Init runs on every assignment; a null value keeps the list loaded last.
				Init ();
			}
			get {
				return _heroInfo;
			}
		}
		
		#region 2014/11/13 策划新需求修改ui变为只有装备
		public List<HeroEquipInfoView> equipList;
		List<EquipInfo> equipDataList = new List<EquipInfo> ();

		/// <summary>
		/// 选中装备模板
		/// </summary>
		public HeroEquipInfoView heroEquipInfoVIew;
		public UIGrid equipInfoGrid;
		#endregion

		void Awake ()
		{
            RegisterHeroEquipChange ();
		}
		
		void OnDestroy ()
		{
            UnRegisterHeroEquipChange ();
		}

		private void Init ()
		{
			// Clears old clones first, so repeated rebuilds do not stack entries in the grid.
			TransformUtil.ClearChildren (equipInfoGrid.transform);

			#region 2014/11/13 策划新需求修改ui变为只有装备
			// The template is switched on before cloning so each clone starts active, and switched
			// off again at the end so the template itself stays hidden.
			heroEquipInfoVIew.gameObject.SetActive (true);
			for (int i = 0, length = equipDataList.Count; i < length; i++) {
				uint level = HeroInfo.level;
				if (equipDataList [i] == null) {
					continue;
				}
				EquipInfo equipInfo = equipDataList [i];
				GameObject equipGo = Instantiate (heroEquipInfoVIew.gameObject) as GameObject;
				equipGo.transform.SetParent (equipInfoGrid.transform, false);
				HeroEquipInfoView equipInfoView = equipGo.GetComponent<HeroEquipInfoView> ();
				equipList.Add (equipInfoView);
				// The slot passed is the list index, so null entries leave gaps: for [a, null, b],
				// the views get slots 0 and 2.
				equipInfoView.OpenUI (HeroInfo, (uint)i, level, equipInfo);
			}
			heroEquipInfoVIew.gameObject.SetActive (false);
			// Lays out the new clones once all of them are parented.
			equipInfoGrid.Reposition ();

			#endregion
		}
		#region 2014/11/13 策划新需求修改ui变为只有装备
		private void RegisterHeroEquipChange ()
		{
			EquipProxy.instance.setStrengthen += SetEquipChange;
		}

		private void UnRegisterHeroEquipChange ()
		{
			EquipProxy.instance.setStrengthen -= SetEquipChange;
		}

		private void SetEquipChange (ulong heroID, EquipInfo equip)
		{
			if (heroID != HeroInfo.data.id) {
				return;
			}
			// Self-assignment reruns the setter, which fetches the list again and rebuilds every
			// entry.
			HeroInfo = HeroInfo;
		}
		#endregion
	}
}
