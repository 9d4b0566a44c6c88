/*
 * Holds one hero robot's configuration, with each field filled from the CSV column named in its
 * attribute. Rows are loaded as assets by id under config/herorobot, with an optional static
 * cache. Callers choose on each call whether to read and fill the cache, and Clear drops all of
 * it.
 */
using System.Collections.Generic;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Arena.Model
{
    public class ArenaHeroRobotData : ScriptableObject
    {
        [CSVElement("RobotID")]
        public int id;
        /// <summary>
        /// Shared by every lookup that passes cache as true; null until the first cached load.
        /// </summary>
        private static Dictionary<int, ArenaHeroRobotData> _arenaHeroRobotDic;

        [CSVElement("HeroID")]
        public int heroId;

        [CSVElement("IntensifyLv")]
        public int intensifyLv;

        [CSVElement("Star")]
        public int star;

        [CSVElement("HeroLv")]
        public int heroLv;

        [CSVElement("SkillLv_1")]
        public int skillLv_1;

        [CSVElement("SkillLv_2")]
        public int skillLv_2;

        [CSVElement("SkillLv_3")]
        public int skillLv_3;

        [CSVElement("SkillLv_4")]
        public int skillLv_4;

        [CSVElement("SkillLv_5")]
        public int skillLv_5;

        [CSVElement("SkillLv_6")]
        public int skillLv_6;

        [CSVElement("EquipID_1")]
        public int equipID_1;

        [CSVElement("EquipID_2")]
        public int equipID_2;

        [CSVElement("EquipID_3")]
        public int equipID_3;
        [CSVElement("EquipID_4")]
        public int equipID_4;

        [CSVElement("EquipID_5")]
        public int equipID_5;

        [CSVElement("EquipID_6")]
        public int equipID_6;

        /// <summary>
        /// Setting this column's text parses it into equipNewIDArr. The property has no getter.
        /// </summary>
        [CSVElement("EquipNew")]
        public string equipNew { set { equipNewIDArr = CSVUtil.GetIntArrayByString(value); } }

        public int[] equipNewIDArr;

        [CSVElement("EquipLv")]
        public int equipNewStrengLv;

        [CSVElement("EquipRefineLv")]
        public int equipNewRefineLv;
       

        /// <summary>
        /// With cache true, a cached row is returned first and a newly loaded non-null row is
        /// stored. With cache false, the asset is always loaded and never stored. A failed load
        /// returns null and is not cached, so it is tried again next time.
        /// </summary>
        public static ArenaHeroRobotData GetArenaHeroRobotData(int id,bool cache)
        {
            if (cache && null != _arenaHeroRobotDic && _arenaHeroRobotDic.ContainsKey(id))
            {
                return _arenaHeroRobotDic[id];
            }
            ArenaHeroRobotData heroRobotData = GameBase.ResMgr.ResMgr.instance.Load<ArenaHeroRobotData>("config/herorobot/" + id);
            if (cache && null != heroRobotData)
            {
                if (null == _arenaHeroRobotDic)
                {
                    _arenaHeroRobotDic = new Dictionary<int, ArenaHeroRobotData>();
                }
                // Add cannot hit an existing key here, because a cached id returns before the
                // load.
                _arenaHeroRobotDic.Add(id, heroRobotData);
            }
            return heroRobotData;
        }

        public static void Clear()
        {
            _arenaHeroRobotDic = null;
        }

        /// <summary>
        /// Returns all six equip slot ids in slot order, as stored, without filtering.
        /// </summary>
        public List<int> GetHeroEquipIDList()
        {
            List<int> list = new List<int>();
            list.Add(equipID_1);
            list.Add(equipID_2);
            list.Add(equipID_3);
            list.Add(equipID_4);
            list.Add(equipID_5);
            list.Add(equipID_6);
            return list;

        }

        /// <summary>
        /// The values returned are the six skill level fields, in slot order.
        /// </summary>
        public List<int> GetHeroSkillIDList()
        {
            List<int> list = new List<int>();
            list.Add(skillLv_1);
            list.Add(skillLv_2);
            list.Add(skillLv_3);
            list.Add(skillLv_4);
            list.Add(skillLv_5);
            list.Add(skillLv_6);
            return list;
        }
    }
}
