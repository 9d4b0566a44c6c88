/*
 * Loads buff definitions from the "config/buff" CSV into a static cache keyed by BuffID, the first
 * time any lookup runs. Property setters tagged with CSVElement parse composite columns into four
 * PropertyData values and a BuffResult list. BuffEffect turns a BuffResult list into per-type
 * totals scaled by skill level, and it can add or subtract other effects so a running sum can be
 * kept. Clear drops the cache so the next lookup reloads it.
 */
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Battle.Model
{
	/// <summary>
	/// Buff数据结构
	/// </summary>
	[System.Serializable]
	public class BuffData
	{
		/// <summary>
		/// Stays null until GetBuffDataDic first runs, and Clear sets it back to null.
		/// </summary>
		private static Dictionary<uint, BuffData> _buffDataDic;		
		
		[CSVElement("BuffID")]
		public uint id;
		[CSVElement("BuffIcon")]
		public string icon;
		[CSVElement("BuffDrawings")]
		public string iconAtlas;
		[CSVElement("PriorityLv")]
		public short priorityLv;
		[CSVElement("PriorityNum")]
		public short priorityNum;
		[CSVElement("EffectRes")]
		public string effectRes;
		[CSVElement("EffectResUI")]
		public string effectResUI;
		[CSVElement("EffectDummy")]
		public EModelPos effectDummy;
		[CSVElement("BuffTime")]
		public float totalTime;
		[CSVElement("SpaceTime")]
		public float intervalTime;
		[CSVElement("ISBuffAdd")]
		public bool isBuffAdd;
		[CSVElement("AddBuffLim")]
		public byte addBuffLim;
		[CSVElement("BuffWords")]
		public uint flyWordsId;
		[CSVElement("IsDeBuff")]
		public bool isDeBuff;
        [CSVElement("IsToBoss")]
        public bool isToBoss;
        [CSVElement("BuffSound")]
        public string buffSound;


		[CSVElement("BuffAddPro")]
		public string propertyDataBaseString
		{
			set
			{
                // One BuffAddPro cell is split into base and add values and base and add
                // percentages at once.
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out pdBaseValue, out pdAddValue, out pdBasePercent, out pdAddPercent);
			}
		}

		
		public PropertyData pdBaseValue;		
		public PropertyData pdAddValue;		
		public PropertyData pdBasePercent;		
		public PropertyData pdAddPercent;

		
		/// <summary>
		/// Buff结果值
		/// </summary>
		public List<BuffResult> buffResultList;
		[CSVElement("BuffResult")]
		public string buffResultListString
		{
			// The getter always returns an empty string; only the setter matters, and it rebuilds
			// buffResultList.
			get
			{
				return string.Empty;
			}
			set
			{
				buffResultList = new List<BuffResult>();
				// Entries are split by SYMBOL_FIRST with empty entries dropped, then each entry by
				// SYMBOL_SECOND with empties kept. Each entry needs at least three integer fields
				// (result type, base, grow); fewer fields or a non-integer field throws.
				string[] buffEffectArray = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);
				int effectCnt = buffEffectArray.Length;
				for (int i = 0; i < effectCnt; i++)
				{
					BuffResult buffResult = new BuffResult();
					string[] eachEffectArray = buffEffectArray[i].Split(CSVUtil.SYMBOL_SECOND, System.StringSplitOptions.None);
					buffResult.eBuffResultType = (EBuffResultType)int.Parse(eachEffectArray[0]);
					buffResult.baseValue = int.Parse(eachEffectArray[1]);
					buffResult.growValue = int.Parse(eachEffectArray[2]);
					buffResultList.Add(buffResult);
				}
			}
		}

		public static Dictionary<uint, BuffData> GetBuffDataDic()
		{
			if (_buffDataDic == null)
			{
				_buffDataDic = CSVUtil.Parse<uint, BuffData>("config/buff", "BuffID");
			}

			return _buffDataDic;
		}

        public static BuffData GetBuffData(uint buffId)
		{
			// Forces the lazy load first; an unknown id returns null.
			GetBuffDataDic();
			if (_buffDataDic.ContainsKey(buffId))
			{
				return _buffDataDic[buffId];
			}
			return null;
		}

		public static void Clear()
		{
			_buffDataDic = null;
		}

	}

	/// <summary>
	/// 数值效果
	/// </summary>
	public class BuffResult
	{
		public EBuffResultType eBuffResultType;
		public int baseValue;
		public int growValue;
	}

	public class BuffEffect
	{
		private Dictionary<EBuffResultType, int> _buffResultDic;

		/// <summary>
		/// Results of the same type are summed after level scaling; a null list yields an empty
		/// effect.
		/// </summary>
		public BuffEffect(List<BuffResult> buffResultList, ushort skillLevel)
		{
			_buffResultDic = new Dictionary<EBuffResultType, int>();
			if (buffResultList != null)
			{
				for (int i = 0, cnt = buffResultList.Count; i < cnt; i++)
				{
					int value = 0;
					BuffResult buffResult = buffResultList[i];
					if (_buffResultDic.TryGetValue(buffResult.eBuffResultType, out value))
					{
						_buffResultDic[buffResult.eBuffResultType] = value + BattleUtil.CalBuffResult(buffResult.baseValue, buffResult.growValue, skillLevel);
					}
					else
					{
						_buffResultDic.Add(buffResult.eBuffResultType, BattleUtil.CalBuffResult(buffResult.baseValue, buffResult.growValue, skillLevel));
					}
				}
			}
		}

		public BuffEffect()
			: this(null, 0)
		{
		}

		public int GetBuffResultByType(EBuffResultType eBuffResultType)
		{
			int buffValue = 0;
			// A type that is absent reads as 0.
			_buffResultDic.TryGetValue(eBuffResultType, out buffValue);
			return buffValue;
		}

		public void AddBuffEffect(BuffEffect buffEffect)
		{
			// Merges another effect into this one, adding per type.
			foreach (KeyValuePair<EBuffResultType, int> entry in buffEffect._buffResultDic)
			{
				int value = 0;
				if (_buffResultDic.TryGetValue(entry.Key, out value))
				{
					_buffResultDic[entry.Key] = value + entry.Value;
				}
				else
				{
					_buffResultDic.Add(entry.Key, entry.Value);
				}
			}
		}

		public void RemoveBuffEffect(BuffEffect buffEffect)
		{
			foreach (KeyValuePair<EBuffResultType, int> entry in buffEffect._buffResultDic)
			{
				int value = 0;
				if (_buffResultDic.TryGetValue(entry.Key, out value))
				{
					int newValue = value - entry.Value;
					// A type that reaches exactly 0 is removed, so it still reads as 0. For
					// example, 30 minus 30 removes the key, while 30 minus 10 leaves 20. Types
					// missing here are ignored rather than stored as negative values.
					if (newValue == 0)
					{
						_buffResultDic.Remove(entry.Key);
					}
					else
					{
						_buffResultDic[entry.Key] = newValue;
					}
				}
			}
		}

		public void Clear()
		{
			_buffResultDic.Clear();
		}
	}
}
