/*
 * Holds config rows for huashen levels. They are loaded on first use from config/herohuashen into
 * a static table keyed by HuaShenID and kept until Clear. Write-only CSV properties turn text
 * columns into parsed values: a property string into four PropertyData parts, and a cost string
 * into a resource list. Rows are found by HuaShenID, or by scanning for a hero id and huashen
 * level.
 */
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Game.Model;

namespace Zenlavio.Hero.Model
{
public class HuaShenData
{
    private static Dictionary<uint, HuaShenData> _huaShenDataDic = null;

    [CSVElement("HuaShenID")]
    public uint huaShenID;

    [CSVElement("HeroId")]
    public uint heroID;

    [CSVElement("HeroStar")]
    public uint heroStar;

    [CSVElement("HuaShenLevel")]
    public uint huaShenLevel;

    [CSVElement("HuaShenJieShu")]
    public uint huaShenJieShu;

    public PropertyData huaShenBaseValue;
    public PropertyData huaShenAddValue;
    public PropertyData huaShenBasePercent;
    public PropertyData huaShenAddPercent;


    [CSVElement("HuaShenShuXing")]
    public string huaShenProperty
    {
        set
        {
            // One column fills all four fields (base value, added value, base percent, added
            // percent) in a single parse.
            PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out huaShenBaseValue, out huaShenAddValue, out huaShenBasePercent, out huaShenAddPercent);
        }
    }

    public List<GameResData> useResList;
    [CSVElement("HuaShenXiaoHao")]
    public string huaShenUse
    {
        set
        {
            useResList = new List<GameResData>(CSVUtil.ParseGameResData(value));
        }
    }
    

    [CSVElement("HuaShenLevel2")]
    public uint huaShenLevel2;

    public static Dictionary<uint, HuaShenData> GetHuaShenDataDic()
    {
        if (_huaShenDataDic == null)
        {
            _huaShenDataDic = CSVUtil.Parse<uint, HuaShenData>("config/herohuashen", "HuaShenID");
        }

        return _huaShenDataDic;
    }

    public static HuaShenData GetHuaShenData(uint huaShenID)
    {
        GetHuaShenDataDic();

        if (_huaShenDataDic.ContainsKey(huaShenID))
        {
            return _huaShenDataDic[huaShenID];
        }

        return null;
    }

    public static HuaShenData GetHuaShenData(uint heroID, uint huaShenLevel)
    {
        // Returns the first row whose hero and huashen level both match, or null. heroStar plays
        // no part in the match.
        GetHuaShenDataDic();

        foreach (var item in _huaShenDataDic)
        {
            if (item.Value.heroID == heroID && item.Value.huaShenLevel == huaShenLevel)
            {
                return item.Value;
            }
        }
        
        return null;
    }

    /// <summary>
    /// Drops the cached table, so the next lookup parses the file again.
    /// </summary>
    public static void Clear() { _huaShenDataDic = null; }
}
}
