/*
 * Holds rows of the source config table, read through CSVUtil from config/source and keyed by the
 * id column, with the column mapping given by the CSVElement attributes. The table is parsed on
 * the first lookup and cached in a static dictionary until Clear drops it.
 */
using System.Collections.Generic;
using Zenlavio.Util;

namespace Zenlavio.Notice.Model
{
	/// <summary>
	/// 公告资源来源source，用于GetAward的模块id，用于显示提示源名字
	/// </summary>
	public class SourceData 
	{		
		private static Dictionary<int, SourceData> _sourceDataDic;

        [CSVElement("id")]
        public int sourceID;

        [CSVElement("name")]
        public uint sourceName;

		public static Dictionary<int, SourceData> GetSourceDataDic()
		{
			if(_sourceDataDic==null) {
            _sourceDataDic = CSVUtil.Parse<int,SourceData>("config/source", "id");
            }
			return _sourceDataDic;
		}
		
        /// <summary>
        /// 根据ID获取公告所关联的模块名称
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
		public static SourceData GetSourceData(int id) 
		{
			// Loads the table if it is not cached; an unknown id returns null.
			GetSourceDataDic();
			if (_sourceDataDic.ContainsKey (id)) {
				return _sourceDataDic[id];
			} else {
				return null;
			}
		}

		public static void Clear()
		{
			// After this, the next lookup parses the file again.
			_sourceDataDic = null;
		}
	}
}
