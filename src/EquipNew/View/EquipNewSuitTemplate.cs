/*
 * Shows one slot of an equipment suit: Init binds the slot's equipment data and shows its icon
 * grayed as not owned, and SetInfo later marks it owned with a real item. Init must run before
 * SetInfo, since SetInfo reads equipNewData and the icon view that Init creates.
 */
using System;
using UnityEngine;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using GameBase;
using Zenlavio.Util;

namespace Zenlavio.EquipNew.View
{
	public class EquipNewSuitTemplate : MonoBehaviour
	{
		
		public EquipNewInfo equip;
		public bool isHave = false;
		
		public EquipNewSuitEffect effect;
		
		public uint equipID = 0;

		public EquipNewData equipNewData;
		
		private GameResBigView resBigView;
		
		public Transform iconRoot;
		
		public void Init(EquipNewData data)
		{
			equipNewData = data;
			equipID = data.newEquipID;
			LoadGameResBigView();
			isHave = false;
			resBigView.SetGray();
			effect.Init();
		}
		
		/// <summary>
		/// The icon data now carries the item's guid, and the quality effect is shown but then
		/// scaled to zero, so it stays active without being visible.
		/// </summary>
		public void SetInfo(EquipNewInfo equipNewInfo)
		{
			isHave = true;
			equip = equipNewInfo;
			RecycleResData tempData = new RecycleResData();
			tempData.count = 1;
			tempData.eGameResType = EGameResType.EQUIP;
			tempData.subId = equipNewData.newEquipID;
			tempData.guid = equip.Guid;
			resBigView.GameResData = tempData;
			effect.Show(equip.Data.quality);
			effect.transform.localScale = new Vector3(0, 0);
			resBigView.SetNormal();
		}
		
		/// <summary>
		/// The icon view is created only once, under iconRoot after clearing its children, at a
		/// display scale of 64; every call then resets its data with count 1 and guid 0.
		/// </summary>
		private void LoadGameResBigView()
		{
			if (resBigView == null)
			{
				TransformUtil.ClearChildren(iconRoot);
				resBigView = GameResUtil.GetGameResBigView();
				resBigView.transform.parent = iconRoot;
				resBigView.transform.localPosition = Vector3.zero;
				resBigView.transform.localRotation = Quaternion.identity;
				resBigView.transform.localScale = Vector3.one;
				resBigView.Scale = 64;
			}
			RecycleResData tempData = new RecycleResData();
			tempData.count = 1;
			tempData.eGameResType = EGameResType.EQUIP;
			tempData.subId = equipNewData.newEquipID;
			tempData.guid = 0;
			resBigView.GameResData = tempData;
		}
	}
}
