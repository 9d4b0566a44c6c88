/*
 * Loads the player name table from the config/playername CSV once, keyed by its NameID column, and
 * builds random player names from its rows. GetRandomName picks by the current language. For
 * simplified or traditional Chinese it flips a coin between joining parts taken from random rows
 * and taking one row's full name. Every other language takes a full name. Each lookup first calls
 * GetRandomNameDic, so the table is parsed on first use, and Clear drops the cache so the next
 * call parses the file again.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Util;

namespace Zenlavio.Game.Model {
	public class RandomNameData
	{
	    #region - const -
	    #endregion : const

	    #region - static -
	    /// <summary>
	    /// Cache shared by every static method here; it stays null until the first GetRandomNameDic
	    /// call and again after Clear.
	    /// </summary>
	    private static Dictionary<uint, RandomNameData> _RandomNameDataDic;
	    #endregion : static

	    #region - data -
		[CSVElement("NameID")]
		public uint id;

		[CSVElement("Name_1")]
		public string name1;

		[CSVElement("Name_2")]
		public string name2;

		[CSVElement("MaleName")]
		public string maleName;

		[CSVElement("FemaleName")]
		public string femalName;

		[CSVElement("zh")]
		public string fullNamezh_cn;

		[CSVElement("tw")]
		public string fullNamezh_tw;

		//男女通用英文姓名
		[CSVElement("en")]
        public string fullNameen_us;

		[CSVElement("tai")]
		public string fullNameth_th;

		[CSVElement("yue")]
		public string fullNamevi_vn;
	    #endregion : data

	    #region - function -
	    /// <summary>
	    /// Parses lazily, so later calls return the same dictionary instance without reading the
	    /// file again.
	    /// </summary>
	    public static Dictionary<uint, RandomNameData> GetRandomNameDic()
	    {
	        if (_RandomNameDataDic == null)
	        {
	            _RandomNameDataDic = CSVUtil.Parse<uint, RandomNameData>("config/playername", "NameID");
	        }

	        return _RandomNameDataDic;
	    }

	    /// <summary>
	    /// Returns null for an unknown id instead of throwing.
	    /// </summary>
	    public static RandomNameData GetRandomData(uint nameId)
	    {
	        GetRandomNameDic();

	        if (_RandomNameDataDic.ContainsKey(nameId))
	        {
	            return _RandomNameDataDic[nameId];
	        }

	        return null;
	    }

	    public static int GetRandomDataSize()
	    {
	        GetRandomNameDic();

	        // Covers a parse that returned null, in which case the size reported is 0.
	        if (_RandomNameDataDic != null)
	        {
	            return _RandomNameDataDic.Count;
	        }
	        return 0;
	    }

	    public static string GetRandomName(EGender sex)
	    {
	        string randomName = string.Empty;
	        var curLanguageType = GameBase.Language.Language.instance.CurrentLanguage;

	        switch (curLanguageType)
	        {
	            // Integer Random.Range excludes its upper bound, so Range(0, 2) yields 0 or 1 and
	            // each Chinese branch is taken about half the time.
	            case ELanguageType.zh_cn:
	            case ELanguageType.zh_tw:
	                //简体中文和繁体中文,随机选择是全名还是随机加名
	                if (UnityEngine.Random.Range(0, 2) > 0)
	                {
	                    randomName = GetJointName(sex);
	                }
	                else
	                {
	                    randomName = GetFullName(curLanguageType);
	                }
	                break;
	            default:
	                randomName = GetFullName(curLanguageType);
	                break;
	        }

	        return randomName;
	    }

	    //拼接名
	    static string GetJointName(EGender sex)
	    {
	        GetRandomNameDic();
	        string tempName = string.Empty;
	        // Row keys are drawn from 0 to Count-1, so the NameID values must fill that range; a
	        // missing key makes the indexer throw. Each part comes from its own random row, for
	        // example name1 of row 4 followed by name2 of row 0.
	        int len = _RandomNameDataDic.Count;
	        tempName = _RandomNameDataDic[(uint)UnityEngine.Random.Range(0, len)].name1 +
	                   _RandomNameDataDic[(uint)UnityEngine.Random.Range(0, len)].name2;
	        // Genders other than Male and Female get only the two shared parts.
	        switch (sex)
	        {
	            case EGender.Male:
	                tempName += _RandomNameDataDic[(uint)UnityEngine.Random.Range(0, len)].maleName;
	                break;
	            case EGender.Female:
	                tempName += _RandomNameDataDic[(uint)UnityEngine.Random.Range(0, len)].femalName;
	                break;
	        }
	        return tempName;
	    }

	    private static string GetFullName(ELanguageType languageType)
	    {
	        GetRandomNameDic();
	        string tempName = string.Empty;
	        // One row supplies the whole name; only the en, zh and tw columns are read, and any
	        // other language gets the en column.
	        var tempRandomNameData = _RandomNameDataDic[(uint)UnityEngine.Random.Range(0, _RandomNameDataDic.Count)];
	        switch (languageType)
	        {
	            case ELanguageType.en_us:
	                tempName = tempRandomNameData.fullNameen_us;
	                break;
	            case ELanguageType.zh_cn:
	                tempName = tempRandomNameData.fullNamezh_cn;
	                break;
	            case ELanguageType.zh_tw:
	                tempName = tempRandomNameData.fullNamezh_tw;
	                break;
	            default:
	                tempName = tempRandomNameData.fullNameen_us;
	                break;
	        }
	        return tempName;
	    }

	    public static void Clear()
	    {
	        _RandomNameDataDic = null;
	    }

	    #endregion : function

	}
}
