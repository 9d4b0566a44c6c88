/*
 * Holds one wing configuration row and a lazily built table of all rows, loaded from
 * "config/wings" and keyed by WingsID. The packed UpNeed and RewardPro cells become a resource
 * list and four PropertyData sets. NameWithColor builds the shown name from the language table,
 * the level and the quality.
 */
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using GameBase;
using Language = GameBase.Language;

namespace Zenlavio.Hero.Model
{
    public class WingsData
    {
        private static Dictionary<uint, WingsData> _wingsDataDic;

        [CSVElement("WingsID")]
        public uint wingsID;

        [CSVElement("WingsName")]
        public uint wingsNameWordID;

        [CSVElement("WingsLv")]
        public uint wingsLv;

        public List<GameResData> upNeedResList;

        public PropertyData wingsBaseValue;
        public PropertyData wingsAddValue;
        public PropertyData wingsBasePercent;
        public PropertyData wingsAddPercent;

        [CSVElement("WingMod")]
        public string wingMod;

        [CSVElement("UpMax")]
        public uint luckyMax;

        [CSVElement("Quality")]
        public EQuality quality;

        [CSVElement("UpNeed")]
        public string upNeed
        {
            set
            {
                // The resources that CSVUtil.ParseGameResData returns are copied into a new list.
                upNeedResList = new List<GameResData>(CSVUtil.ParseGameResData(value));
            }
        }

        [CSVElement("RewardPro")]
        public string RewardPro
        {
            set
            {
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out wingsBaseValue, out wingsAddValue, out wingsBasePercent, out wingsAddPercent);
            }
        }

        public string NameWithColor
        {
            get
            {
                // Language entry 10110708 is formatted with the localized wing name and wingsLv.
                // The result is colored by the quality, cast to ushort and passed to the hero-star
                // color lookup.
                return UIUtil.FormatBBCodeString(GameUtil.GetColorByHeroStar((ushort)quality), Language.Language.GetLanguageById(10110708u, Language.Language.GetLanguageById(wingsNameWordID), wingsLv));
            }
        }

        public static Dictionary<uint, WingsData> GetWingsDataDic()
        {
            if (_wingsDataDic == null)
            {
                _wingsDataDic = CSVUtil.Parse<uint, WingsData>("config/wings", "WingsID");
            }
            return _wingsDataDic;
        }

        public static WingsData GetWingsData(uint wingsID)
        {
            GetWingsDataDic();
            if (_wingsDataDic.ContainsKey(wingsID))
            {
                return _wingsDataDic[wingsID];
            }
            // Unlike SkillData, an unknown id returns null without logging.
            return null;
        }

        public static void Clear()
        {
            WingsData._wingsDataDic = null;
        }
    }
}
