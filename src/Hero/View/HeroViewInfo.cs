/*
 * Builds a hero's info page by cloning templates under parent: a base-info block, a break block
 * built from the hero's skill ids, and a fate block when isShowFate is set. After the table lays
 * them out, the base block's offset child is aligned and its skill info is filled, with every
 * description popup hidden. Each click handler hides all popups on the base block, then shows one
 * by a fixed index. OnEnable reassigns HeroInfo to itself, so the page rebuilds each time it
 * becomes active.
 */
using System.Collections.Generic;
using Zenlavio.Hero.Model;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using UnityEngine;
using MDebug;

namespace Zenlavio.Hero.View
{
	public class HeroViewInfo : AbstractHeroView
	{
		private HeroInfo _heroInfo;
		public override HeroInfo HeroInfo {
			set {
				_heroInfo = value;
				if (_heroInfo != null) {
					SetInfo ();
				}
			}
			get {
				return _heroInfo;
			}
		}
		/// <summary>
		/// Read only while building, so a change takes effect at the next rebuild.
		/// </summary>
		public bool isShowFate;//突破界面显示命运信息
		
		public Transform parent;
		public UITable table;
		public PropertyTemplateView ptv;
		public BaseInfoTemplateView bitv;
		public FateView fvTemplate;
		public SkillTemplateView stv;
		public BreakTemplateView btv;
		
		public UIScrollView scrollView;
		
		BaseInfoTemplateView baseView;
		List<TemplateView> tempList = new List<TemplateView> ();
		
		void SetInfo ()
		{
			// Removes the previous clones and their tracking, so repeated rebuilds do not stack
			// blocks.
			TransformUtil.ClearChildren (parent);
			tempList.Clear ();
			
			//base
			GameObject baseGo = CreateTemplate (bitv.gameObject, parent);
			baseView = baseGo.GetComponent<BaseInfoTemplateView> ();
			baseView.SetInfo (HeroInfo);
			tempList.Add (baseView);

			//突破
			List<uint> list = new List<uint> (_heroInfo.data.skillIdArr);
			GameObject breakGo = CreateTemplate (btv.gameObject, parent);
			BreakTemplateView brView = breakGo.GetComponent<BreakTemplateView> ();
			brView.SetInfo (list, _heroInfo);
			tempList.Add (brView);
			
			//fate
			if (isShowFate) {
				GameObject fvGo = CreateTemplate (fvTemplate.gameObject, parent);
				FateView fv = fvGo.GetComponent<FateView> ();
				fv.SetInfo (_heroInfo);
				tempList.Add (fv);
			}
			
			table.Reposition ();
			// Runs after Reposition, which moves the base block. The offset child gets the
			// negative of the block's x: a block placed at x=120 puts it at -120.
			baseView.offset.transform.localPosition = new Vector3 (-baseView.transform.localPosition.x, 0, 0);
			
			baseView.SetSkillInfo (_heroInfo);
			baseView.HideSkillDesc ();
			baseView.HidePropertyDesc ();
			
		}
		
		void OnEnable ()
		{
			// On the first enable _heroInfo may still be null, and the setter then does nothing.
			HeroInfo = _heroInfo;
		}
		
		/// <summary>
		/// The clone is activated in case the template is inactive. Its local scale, position and
		/// rotation are reset after parenting so it starts at the parent's origin before the table
		/// lays it out.
		/// </summary>
		private GameObject CreateTemplate (GameObject template, Transform parent)
		{
			GameObject go = Instantiate (template) as GameObject;
			go.SetActive (true);
			go.transform.parent = parent;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.Euler (Vector3.zero);
			return go;
		}
		
		/// <summary>
		/// Every click handler needs baseView, which exists only after the first SetInfo. The
		/// indices are fixed: skills 0 to 2, properties 0 to 3.
		/// </summary>
		public void ClickNormalSkillDesc ()
		{
			baseView.HideSkillDesc ();
			baseView.HidePropertyDesc ();
			baseView.skillDescList [0].gameObject.SetActive (true);
		}
		
		public void ClickUniqueSkillDesc ()
		{
			baseView.HideSkillDesc ();
			baseView.HidePropertyDesc ();
			baseView.skillDescList [1].gameObject.SetActive (true);
		}

		public void ClickComboSkillDesc ()
		{
			baseView.HideSkillDesc ();
			baseView.HidePropertyDesc ();
			baseView.skillDescList [2].gameObject.SetActive (true);
		}
		
		public void ClickHPDesc ()
		{
			baseView.HideSkillDesc ();
			baseView.HidePropertyDesc ();
			baseView.propertyDescList [0].gameObject.SetActive (true);
		}
		
		public void ClickPADesc ()
		{
			baseView.HideSkillDesc ();
			baseView.HidePropertyDesc ();
			baseView.propertyDescList [1].gameObject.SetActive (true);
		}
		
		public void ClickPDDesc ()
		{
			baseView.HideSkillDesc ();
			baseView.HidePropertyDesc ();
			baseView.propertyDescList [2].gameObject.SetActive (true);
		}
		
		public void ClickMDDesc ()
		{
			baseView.HideSkillDesc ();
			baseView.HidePropertyDesc ();
			baseView.propertyDescList [3].gameObject.SetActive (true);
		}
		
		public void HideSkillDesc ()
		{
			baseView.HideSkillDesc ();
			baseView.HidePropertyDesc ();
		}
	}
}
