/*
 * Holds a list of quality effects for a suit icon, of which Show turns on at most one, while Awake
 * first scales each effect's particle size to the target's x scale.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Util;

namespace Zenlavio.EquipNew.View
{
	public class EquipNewSuitEffect : MonoBehaviour
	{
		public List<GameObject> effectList;
		
		public Transform target;
		
		/// <summary>
		/// Each effect is switched on briefly because GetComponentInChildren without
		/// includeInactive skips inactive objects; startSize is multiplied by the target's x scale,
		/// or by 1 when no target is set.
		/// </summary>
		void Awake()
		{
			if (effectList != null)
			{
				for (int i = 0, count = effectList.Count; i < count; i++)
				{
					if (effectList[i] == null)
					{
						continue;
					}
					effectList[i].SetActive(true);
					ParticleSystem ps = effectList[i].GetComponentInChildren<ParticleSystem>();
					if(ps != null)
					{
						ps.startSize *= target == null ? 1 : target.localScale.x;
					}
					effectList[i].SetActive(false);
				}
			}
		}
		public void Init()
		{
			if (effectList != null)
			{
				for (int i = 0, count = effectList.Count; i < count; i++)
				{
					if (effectList[i] == null)
					{
						continue;
					}
					effectList[i].SetActive(false);
				}
			}
			
		}
		
		public void Show(EQuality quality)
		{
			Init();
			if (effectList != null)
			{
				// Quality is clamped so values below 2 become Green and above 6 become Golden; the
				// element used is the value minus 2, so quality 4 selects effectList[2].
				if ((int)quality < 2)
				{
					quality = EQuality.Green;
				}
				if ((int)quality > 6)
				{
					quality = EQuality.Golden;
				}

				if (effectList[(int)quality - 2] == null)
				{
					return;
				}
				effectList[(int)quality - 2].SetActive(true);
			}
		}
	}
}
