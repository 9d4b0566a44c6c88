/*
 * Builds the spending-reward panel. SetData sorts the activity's reward tiers by state and creates
 * one template row per tier through ActivityConsumeGiftTemplate.SetData. Claimable tiers come
 * first, then unreached ones, then claimed ones. Afterwards the grid is repositioned and its
 * scroll view is reset.
 */
using System.Collections.Generic;

using UnityEngine;

using GameBase.Language;

using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.Hero;
using Zenlavio.Protocol;
using Zenlavio.Util;

namespace Zenlavio.Activity.View
{
	public class ActivityConsumeGiftView : ActivityBaseView
	{
		public const string m_strPrefabPath = "ui/activity/consumegift_view";

		private const string TEXTURE_BG = "huodongbeijing";

		public GameObject m_Template;
		public Transform m_transform;
		public UIGrid m_grid;

		public UILabel m_labelConsume;

		public UITexture texture_character;
		public UITexture texture_bg;

		private void Start()
		{
			// The template is only a source for copies, so it stays hidden.
			m_Template.gameObject.SetActive(false);

			texture_character.material = HeroUtil.LoadHeroBodyMat("body_simayi");
		}

		public override void SetData(ClientActivity data)
		{
			base.SetData(data);

			texture_bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/"+TEXTURE_BG);
			m_labelConsume.text = Language.GetLanguageById(137000069u, data.value);

			List<ClientData> listNotGot = new List<ClientData>();
			List<ClientData> listGot = new List<ClientData>();
			TransformUtil.ClearChildren(m_grid.transform, true);
			for (int i = 0, j = data.values.Count; i < j; i++)
			{
				// A missing rewardGot entry counts as 0, meaning not claimed.
				uint rewardGot = i >= data.rewardGot.Count ? 0 : data.rewardGot[i];
				uint currentTimes = i >= data.values.Count ? 0 : data.values[i];

				ClientData clientData = new ClientData(data, i);

				// Example: thresholds 100, 200, 300, value 250, rewardGot [1, 0]. Tier 0 is
				// claimed and goes to listGot. Tier 1 is reached and unclaimed, so it goes to the
				// front. Tier 2 has no flag, reads 0, is not reached, and is appended. Final
				// order: 1, 2, 0. Several claimable tiers end up in reverse index order, since
				// each one is inserted at position 0.
				if (data.value >= currentTimes && rewardGot == 0)
				{
					listNotGot.Insert(0, clientData);
				}
				else if (rewardGot == 1)
				{
					listGot.Add(clientData);
				}
				else
				{
					listNotGot.Add(clientData);
				}
			}
			listNotGot.AddRange(listGot);

			for (int i = 0, j = listNotGot.Count; i < j; i++)
			{
				ClientData item = listNotGot[i];
				GameObject obj = Instantiate(m_Template.gameObject) as GameObject;
				obj.SetActive(true);
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				// Passing false keeps the local position and scale set above, now relative to the
				// new parent.
				obj.transform.SetParent(m_transform, false);
				ActivityConsumeGiftTemplate template = obj.GetComponent<ActivityConsumeGiftTemplate>();
				template.SetData(item.id, item.value, item.rewardGot, item.maxValue, item.childdesc, item.sources, item.i);
			}
			m_grid.Reposition();
			// Once the rows are laid out, the enclosing scroll view is moved back to its start.
			m_grid.GetComponentInParent<UIScrollView>().ResetPosition();
		}
	}
}
