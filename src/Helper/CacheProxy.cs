/*
 * Parks NPC and hero models under cacheRoot so they can be reused rather than rebuilt. It is a
 * scene singleton set in Awake, and its dictionaries exist only after Start, so lookups must come
 * after that. Models are cached by id only on devices reporting at least 1000 MB of system memory.
 * Otherwise created models are handed out without being kept, and the recall methods drop
 * references instead of reparenting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Zenlavio.Battle.Soldier;
using Zenlavio.Hero.Model;
using Zenlavio.Home.Model;

namespace Zenlavio.Helper
{
	public class CacheProxy : MonoBehaviour
	{
		public static CacheProxy instance;

		public Transform cacheRoot;

		private const byte CACHE_TYPE = 0;

		private bool _memoryEnough;
		private Dictionary<uint, SoldierInstance> _npcDic;
		private Dictionary<uint, SoldierInstance> _heroDic;
		/// <summary>
		/// Holds heroes built for a non-zero formation type or on low memory. GetHero never reads
		/// from it; RemoveHeroModel can still find and destroy them.
		/// </summary>
		private Dictionary<uint, SoldierInstance> _tempHeroDic;

		private void Awake()
		{
			if (instance != null)
			{
				throw new Exception("CacheProxy must be singleton");
			}
			CacheProxy.instance = this;
		}

		private void Start()
		{
			this._memoryEnough = SystemInfo.systemMemorySize >= 1000;
			this._npcDic = new Dictionary<uint, SoldierInstance>();
			this._heroDic = new Dictionary<uint, SoldierInstance>();
			this._tempHeroDic = new Dictionary<uint, SoldierInstance>();
		}

		/// <summary>
		/// No GameObject is destroyed here. With enough memory, cached NPCs move back under
		/// cacheRoot; otherwise the dictionary only forgets them. It returns true in both cases.
		/// </summary>
		public bool DestroyNpcs()
		{
			if (!this._memoryEnough)
			{
				this._npcDic.Clear();
			}
			else
			{
				foreach (var pair in this._npcDic)
				{
					pair.Value.transform.SetParent(this.cacheRoot, false);
				}
			}
			return true;
		}

		public bool RecallAllHeros()
		{
			this._tempHeroDic.Clear();
			if (!this._memoryEnough)
			{
				this._heroDic.Clear();
			}
			else
			{
				foreach (var pair in this._heroDic)
				{
					pair.Value.transform.SetParent(this.cacheRoot, false);
				}
			}
			return true;
		}

		public SoldierInstance GetNpc(uint npcId)
		{
			SoldierInstance soldierInstance;
			if (this._npcDic.ContainsKey(npcId))
			{
				soldierInstance = this._npcDic[npcId];
				return soldierInstance;
			}
			NpcData npcData = NpcData.GetNpcData(npcId);
			SoldierInstance newSoldierInstance = SoldierInstance.CreateSoldierInstance(npcData, "idle");
			newSoldierInstance.ShowFootShadow(true);
			Util.TransformUtil.SetLayerRecursion(newSoldierInstance.SoldierHeadView.transform, LayerMask.NameToLayer("Default"));
			newSoldierInstance.transform.SetParent(this.cacheRoot, false);
			if (this._memoryEnough)
			{
				this._npcDic[npcId] = newSoldierInstance;
			}
			return newSoldierInstance;
		}

		/// <summary>
		/// A cached hero is refreshed from current HeroProxy data and put back on the NGUI layer. A
		/// new hero gets particles scaled to 0.3 and a head view showing only its name.
		/// formationType is unsigned, so &lt;= 0 means exactly 0, and only then, with enough
		/// memory, is the hero kept for reuse.
		/// </summary>
		public SoldierInstance GetHero(uint heroId, uint formationType)
		{
			SoldierInstance soldierInstance;
			if (this._heroDic.ContainsKey(heroId))
			{
				soldierInstance = this._heroDic[heroId];
				soldierInstance.RefreshModel(HeroProxy.instance.GetHero(heroId), "idle");
				soldierInstance.RefreshHeroInfo(HeroProxy.instance.GetHero(heroId));
				Util.TransformUtil.SetLayerRecursion(soldierInstance.transform, LayerMask.NameToLayer("NGUI"));
				return soldierInstance;
			}
			HeroInfo heroInfo = HeroProxy.instance.GetHero(heroId);
			SoldierInstance newSoldierInstance = SoldierInstance.CreateSoldierInstance(heroInfo, "idle");
			ParticleSystemScaler.SetParticleSystemScale(newSoldierInstance.gameObject, 0.3F);
			newSoldierInstance.SoldierHeadView.ShowLevelLabel(false);
			newSoldierInstance.SoldierHeadView.SoldierName = heroInfo.FullName;
			newSoldierInstance.SoldierHeadView.ShowNameLabel(true);
			newSoldierInstance.SoldierHeadView.ShowStarView(false);
			Util.TransformUtil.SetLayerRecursion(newSoldierInstance.transform, LayerMask.NameToLayer("NGUI"));
			newSoldierInstance.transform.SetParent(this.cacheRoot, false);
			if (this._memoryEnough && formationType <= 0)
			{
				this._heroDic[heroId] = newSoldierInstance;
			}
			else
			{
				this._tempHeroDic[heroId] = newSoldierInstance;
			}
			return newSoldierInstance;
		}

		/// <summary>
		/// Destroys the model immediately and forgets it, checking the reusable cache before the
		/// temporary one; an unknown id does nothing.
		/// </summary>
		public void RemoveHeroModel(uint heroId)
		{
			if (this._heroDic.ContainsKey(heroId))
			{
				UnityEngine.Object.DestroyImmediate(this._heroDic[heroId].gameObject);
				this._heroDic.Remove(heroId);
			}
			else if (this._tempHeroDic.ContainsKey(heroId))
			{
				UnityEngine.Object.DestroyImmediate(this._tempHeroDic[heroId].gameObject);
				this._tempHeroDic.Remove(heroId);
			}
		}
	}
}
