/*
 * Holds one row of the hero awakening table, loaded lazily from config/heroawake keyed by id and
 * cached in a static dictionary until Clear drops it. Two text columns are parsed by write-only
 * properties when CSVUtil assigns them: limit becomes a restriction-to-number map, and AwakeLimit
 * becomes a list of hero id and strengthen-limit pairs. Both split entries on CSVUtil.SYMBOL_FIRST
 * and the parts of an entry on CSVUtil.SYMBOL_SECOND.
 */
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.HeroAwake.Model
{
	public class HeroAwakeData
	{
		private static Dictionary<uint, HeroAwakeData> _heroAwakeDataDic;
		[CSVElement("id")]
		public uint id;
		[CSVElement("AwakeHeroId")]
		public uint awakeHeroID;
		[CSVElement("WordsID")]
		public uint wordsID;
		public Dictionary<EItemUseRestrict, uint> restrictDic;
		public List<HeroStrengLimit> heroStrengLimitList;

		public static Dictionary<uint,HeroAwakeData> GetHeroAwakeDataDic()
		{
			if(_heroAwakeDataDic == null)
			{
				_heroAwakeDataDic = CSVUtil.Parse<uint, HeroAwakeData>("config/heroawake", "id");
			}
			return _heroAwakeDataDic;
		}

		/// <summary>
		/// The first call triggers the load; an unknown id returns null rather than throwing.
		/// </summary>
		public static HeroAwakeData GetHeroAwakeData(uint id)
		{
			GetHeroAwakeDataDic();
			if(_heroAwakeDataDic.ContainsKey(id))
			{
				return _heroAwakeDataDic[id];
			}
			return null;
		}
		
		/// <summary>
		/// The next lookup re-reads the table file.
		/// </summary>
		public static void Clear()
		{
			_heroAwakeDataDic = null;
		}

		[CSVElement("limit")] public string limit
		{
			set
			{
				restrictDic = ParseRestricData(value);
			}
		}

		[CSVElement("AwakeLimit")]
		public string awakeLimit
		{
			set
			{
				heroStrengLimitList = ParseHeroStrengData(value);
			}
		}

		/// <summary>
		/// Each entry needs at least two unsigned integer parts: the first is cast to
		/// EItemUseRestrict and the second is its number. Parts 3 and 10, for example, give key
		/// (EItemUseRestrict)3 with value 10. A repeated restriction makes Dictionary.Add throw,
		/// and a non-numeric part makes uint.Parse throw.
		/// </summary>
		private Dictionary<EItemUseRestrict,uint> ParseRestricData(string value)
		{
			string[] fragments = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);
			int len = fragments.Length;
			var dic = new Dictionary<EItemUseRestrict, uint>();
			for(int i = 0; i < len; i++)
			{
				string[] prop = fragments[i].Split(CSVUtil.SYMBOL_SECOND, System.StringSplitOptions.RemoveEmptyEntries);

				EItemUseRestrict tempItemUseRestrict = (EItemUseRestrict)uint.Parse(prop[0]);
				uint num = uint.Parse(prop[1]);
				dic.Add(tempItemUseRestrict, num);
			}
			
			return dic;
		}

		/// <summary>
		/// Each entry becomes one HeroStrengLimit in input order, and repeated hero ids are all
		/// kept. An empty string gives an empty list because empty entries are removed.
		/// </summary>
		private List<HeroStrengLimit> ParseHeroStrengData(string value)
		{
			List<HeroStrengLimit> list = new List<HeroStrengLimit>();
			string[] fragments = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);
			int fragLen = fragments.Length;
			for(int i = 0; i < fragLen; i++)
			{
				HeroStrengLimit hsl = new HeroStrengLimit();

				string[] prop = fragments[i].Split(CSVUtil.SYMBOL_SECOND, System.StringSplitOptions.RemoveEmptyEntries);
				hsl.heroID = uint.Parse(prop[0]);
				hsl.strengLimit = uint.Parse(prop[1]);
				list.Add(hsl);
			}

			return list;
		}
	}
}
