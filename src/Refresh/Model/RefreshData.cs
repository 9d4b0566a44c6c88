/*
 * Rows of the refresh config table, loaded lazily from "config/refresh" keyed by RefreshType and
 * cached in a static dictionary until Clear drops it. Assigning the RefreshValue column parses it
 * into a uint array, and that property's getter returns an empty string.
 */
using System.Collections.Generic;
using GameBase;
using Zenlavio.Util;

namespace Zenlavio.Refresh.Model
{
	public class RefreshData
	{
		[CSVElement("RefreshType")]
		public uint 	refreshType;
		
		[CSVElement("RefreshValue")]
		public string 	refreshValueString {
			get{return string.Empty;}
			set{refreshValueArr = CSVUtil.GetArrayByString(value);}
		}
		private uint[] refreshValueArr;
		
		private static Dictionary<uint, RefreshData> _refreshDataDic;
		
		public static Dictionary<uint, RefreshData> GetRefreshDataDic()
		{
			if(_refreshDataDic == null)
			{
				_refreshDataDic = CSVUtil.Parse<uint, RefreshData>("config/refresh","RefreshType");
			}
			
			return _refreshDataDic;
		}
		
		/// <summary>
		/// 获取单个 RefreshData
		/// </summary>
		/// <returns>The refreshdata.</returns>
		/// <param name="refreshType">Refreshtype.</param>
		public static RefreshData GetRefreshData(uint refreshType)
		{
			// Loads the cache if needed. An unknown type is logged and returns null.
			GetRefreshDataDic();
			if(_refreshDataDic.ContainsKey(refreshType))
			{
				return _refreshDataDic[refreshType];
			}
			else 
			{
				MDebug.Log("can not find id:"+refreshType);
				return null;
			}
		}
		
		public static void Clear()
		{
			_refreshDataDic = null;
		}
		
		/// <summary>
		/// An index past the end returns the last element. Example: for values {5,10,20}, index 1
		/// gives 10 and index 7 gives 20.
		/// </summary>
		public uint GetrefreshValueArrByIndex(uint Index)
		{
			if(Index < 0)
			{
				return 0;
			}
			else if(Index>= refreshValueArr.Length)
			{
				return refreshValueArr[refreshValueArr.Length-1];
			}
			else
			{
				return refreshValueArr[Index];
			}
		}
	}
}
