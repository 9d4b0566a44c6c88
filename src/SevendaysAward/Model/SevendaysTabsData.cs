/*
 * Loads the rows of the "config/seven" table into a static cache once and provides linear lookups
 * by day, tab and type id. The CSVElement attributes map table columns to fields. Each lookup
 * first calls GetSevendaysTabsData to fill the cache, and Clear drops the cache so the next call
 * parses the table again.
 */
using System.Collections.Generic;
using Zenlavio.Util;

namespace Zenlavio.SevendaysAward.Model
{
	public class SevendaysTabsData
	{
		private static List<SevendaysTabsData> _sevendaysTabsDataList;

		[CSVElement("TabId", null)]
		public uint tabId;
		[CSVElement("Day", null)]
		public uint dayId;
		[CSVElement("TabName", null)]
		public uint tabNameUIWord;
		[CSVElement("TypeID", null)]
		public uint typeID;

		public static List<SevendaysTabsData> GetSevendaysTabsData()
		{
			if (_sevendaysTabsDataList == null)
			{
				// Parsed only on first use; later calls return the same list.
				_sevendaysTabsDataList = CSVUtil.Parse<SevendaysTabsData>("config/seven");
			}
			return _sevendaysTabsDataList;
		}

		/// <summary>
		/// Returns the first row that matches all three keys, or null.
		/// </summary>
		public static SevendaysTabsData GetSevendaysTabsData(uint dayID, uint tabId, uint typeId)
		{
			GetSevendaysTabsData();
			SevendaysTabsData tabsData = null;
			for (int i = 0, imax = _sevendaysTabsDataList.Count; i < imax; i++)
			{
				tabsData = _sevendaysTabsDataList[i];
				if (tabsData.dayId == dayID && tabsData.tabId == tabId && tabsData.typeID == typeId)
				{
					return tabsData;
				}
			}
			return null;
		}

		/// <summary>
		/// Ignores the day, so the first matching row from any day is returned.
		/// </summary>
		public static SevendaysTabsData GetSevendaysTabsDataByTabId(uint tabId, uint typeId)
		{
			GetSevendaysTabsData();
			SevendaysTabsData tabsData = null;
			for (int i = 0, imax = _sevendaysTabsDataList.Count; i < imax; i++)
			{
				tabsData = _sevendaysTabsDataList[i];
				if (tabsData.tabId == tabId && tabsData.typeID == typeId)
				{
					return tabsData;
				}
			}
			return null;
		}

		/// <summary>
		/// Always returns a new list, which is empty when nothing matches.
		/// </summary>
		public static List<SevendaysTabsData> GetSevendaysDataByDay(uint dayID, uint typeId)
		{
			GetSevendaysTabsData();
			List<SevendaysTabsData> result = new List<SevendaysTabsData>();
			SevendaysTabsData tabsData = null;
			for (int i = 0, imax = _sevendaysTabsDataList.Count; i < imax; i++)
			{
				tabsData = _sevendaysTabsDataList[i];
				if (tabsData.dayId == dayID && tabsData.typeID == typeId)
				{
					result.Add(tabsData);
				}
			}
			return result;
		}

		public static void Clear()
		{
			_sevendaysTabsDataList = null;
		}
	}
}
