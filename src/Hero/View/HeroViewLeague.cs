/*
 * Lists a hero's combo skills and then its fates, each group under a title, by cloning templates
 * under parent. Assigning a non-null HeroInfo destroys the clones tracked in tempList and builds
 * new ones. Table layout is deferred through Invoke so it happens later rather than inside the
 * same call.
 */
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using Zenlavio.Game;
using UnityEngine;
using MDebug;

namespace Zenlavio.Hero.View
{
	public class HeroViewLeague : AbstractHeroView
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
		
		public UIPanel root;
		public Transform parent;
		public UITable table;
		public CombSkillView combTemplate;
		public FateView fateTemplate;
		public TitleView titleTemplate;
		
		List<TemplateView> tempList = new List<TemplateView> ();
		
		private void SetInfo ()
		{
			SetFateAndCombosInfo ();
		}
		
		private void SetFateAndCombosInfo ()
		{
			// Clears only clones tracked in tempList. Unity's Destroy takes effect after the
			// current update, so the old objects still exist while the new ones are created.
			for (int i = 0, length = tempList.Count; i < length; i++) {
				Destroy (tempList [i].gameObject);
			}
			tempList.Clear ();
			
			CombinSkillInfo ();
			FataInfo ();
			// A zero-delay Invoke runs SetReposition on a later frame, after the destroyed clones
			// are removed, so the table does not lay them out.
			Invoke ("SetReposition", 0);
		}

		private void SetReposition ()
		{
			table.Reposition ();
			// The table is set to a fixed position after every layout.
			table.transform.localPosition = new Vector3 (150, 10, 0);
		}

		private void FataInfo ()
		{
			List<uint> fateList = new List<uint> (_heroInfo.data.fateIDArr);
			
			// A hero with no fates gets no fate title either; the same rule holds for combo
			// skills.
			if (fateList.Count == 0) {
				return;
			}

			GameObject titleGo = CreateTemplate (titleTemplate.gameObject, parent);
			TitleView titleView = titleGo.GetComponent<TitleView> ();
			titleView.SetInfo (10100006, _heroInfo);
			tempList.Add (titleView);

			for (int i = 0, length = fateList.Count; i < length; i++) {
				GameObject fvGo = CreateTemplate (fateTemplate.gameObject, parent);
				FateView fateView = fvGo.GetComponent<FateView> ();
				fateView.SetInfo (fateList [i], _heroInfo);
				tempList.Add (fateView);
			}
		}
		
		private void CombinSkillInfo ()
		{
			List<uint> skillList = new List<uint> (_heroInfo.data.combosSkillIDArr);
			
			if (skillList.Count == 0) {
				return;
			}

			GameObject titleGo = CreateTemplate (titleTemplate.gameObject, parent);
			TitleView titleView = titleGo.GetComponent<TitleView> ();
			titleView.SetInfo (10170018, _heroInfo);
			tempList.Add (titleView);
			
			// One clone per combo skill id, in array order, after its title.
			int length = skillList.Count;
			
			for (int i = 0; i < length; i++) {
				GameObject fvGo = CreateTemplate (combTemplate.gameObject, parent);
				CombSkillView fateView = fvGo.GetComponent<CombSkillView> ();
				fateView.SetInfo (skillList [i], _heroInfo);
				tempList.Add (fateView);
			}
		}


		private void ResetPanel ()
		{
			root.transform.localPosition = new Vector3 (-150, 208, 0);
			root.clipOffset = Vector3.zero;
		}
		
		/// <summary>
		/// Same construction as in the info view: the clone is activated, parented, and its local
		/// transform is reset before layout.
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
	}
}
