/*
 * Describes one player robot from config: CSV-mapped fields, six hero robot ids and names per
 * language. Rows are loaded by id under config/playerrobot with the same optional static cache as
 * the hero robot table. The name column is parsed on assignment into a list that GetRobotName
 * searches.
 */
using GameBase.Language;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Arena.Model
{
    public class PlayerRobotData : ScriptableObject
    {
        [CSVElement("PlayerRobotID")]
        public int id;

        [CSVElement("NameUIWordsID")]
        public int nameUIWordsID;

        [CSVElement("PlayerPhotoID")]
        public int playerPhotoID;

        [CSVElement("PlayerRobotLv")]
        public int playerRobotLv;

        [CSVElement("HeroRobotID_1")]
        public int heroRobotID_1;
        [CSVElement("HeroRobotID_2")]
        public int heroRobotID_2;

        [CSVElement("HeroRobotID_3")]
        public int heroRobotID_3;

        [CSVElement("HeroRobotID_4")]
        public int heroRobotID_4;

        [CSVElement("HeroRobotID_5")]
        public int heroRobotID_5;

        [CSVElement("HeroRobotID_6")]
        public int heroRobotID_6;

        /// <summary>
        /// Setting this column replaces nameLangugageList with the parsed entries. There is no
        /// getter.
        /// </summary>
        [CSVElement("PlayerNameStr")]
        public string PlayerNameStr
        {
            set
            {
                nameLangugageList = GetRobotNameForLanguage(value);
            }
        }

        public List<RobotNameForLanguage> nameLangugageList;


        [CSVElement("PlayerMapID")]
        public int playerMapID;

        [CSVElement("PlayerVip")]
        public int playerVip;

        private static Dictionary<int, PlayerRobotData> _arenaPlayerRobotDic;
        /// <summary>
        /// Uses the same cache rule as the hero robot lookup. With cache false the asset is always
        /// loaded and never stored, and null results are never cached.
        /// </summary>
        public static PlayerRobotData GetArenaPlayerRobotData(int id,bool cache)
        {
            if(cache && null != _arenaPlayerRobotDic && _arenaPlayerRobotDic.ContainsKey(id))
            {
                return _arenaPlayerRobotDic[id];
            }
            PlayerRobotData playerRobotData = GameBase.ResMgr.ResMgr.instance.Load<PlayerRobotData>("config/playerrobot/" + id);
            if (cache && null != playerRobotData)
            {
                if(null == _arenaPlayerRobotDic)
                {
                    _arenaPlayerRobotDic = new Dictionary<int, PlayerRobotData>();
                }
                _arenaPlayerRobotDic.Add(id, playerRobotData);
            }
            return playerRobotData;
        }


        /// <summary>
        /// Returns the six hero robot ids in slot order, as stored.
        /// </summary>
        public List<int> GetHeroRobotIDList()
        {
            List<int> list = new List<int>();
            list.Add(heroRobotID_1);
            list.Add(heroRobotID_2);
            list.Add(heroRobotID_3);
            list.Add(heroRobotID_4);
            list.Add(heroRobotID_5);
            list.Add(heroRobotID_6);
            return list;
        }

        public static void Clear()
        {
            _arenaPlayerRobotDic = null;
        }

        /// <summary>
        /// The text is split by SYMBOL_FIRST into entries, and each entry by SYMBOL_SECOND into a
        /// language number and a name. A non-numeric language part makes int.Parse throw, and an
        /// entry with no second part throws when index 1 is read.
        /// </summary>
        private List<RobotNameForLanguage> GetRobotNameForLanguage(string value)
        {
            List<RobotNameForLanguage> lst = new List<RobotNameForLanguage>();
            string[] arrNames = value.Split(CSVUtil.SYMBOL_FIRST);
            for (int i = 0, iMax = arrNames.Length; i < iMax; ++i)
            {
                RobotNameForLanguage roboForLanguage = new RobotNameForLanguage();
                string[] arrName = arrNames[i].Split(CSVUtil.SYMBOL_SECOND);
                roboForLanguage.language = (ELanguageType)(int.Parse(arrName[0]));
                roboForLanguage.robotName = arrName[1];
                lst.Add(roboForLanguage);
            }
            return lst;
        }

        /// <summary>
        /// Returns the first name whose language matches, or an empty string when none does.
        /// </summary>
        public string GetRobotName(ELanguageType languageType)
        {
            for (int i = 0, iMax = nameLangugageList.Count; i < iMax; ++i)
            {
                if (nameLangugageList[i].language == languageType)
                {
                    return nameLangugageList[i].robotName;
                }
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Serializable so Unity can store the parsed name list with the asset.
    /// </summary>
    [System.Serializable]
    public class RobotNameForLanguage
    {
        public ELanguageType language;
        public string robotName;
    }
}
