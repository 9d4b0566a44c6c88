/*
 * Holds one fashion row from "config/fashion", cached in a static dictionary keyed by FashionID.
 * GetFashionData fills the cache on first use and returns null for unknown IDs, and Clear discards
 * the cache. The ContentAdd and CollectAdd columns are write-only properties, and each parse fills
 * four PropertyData fields.
 */
using System.Collections.Generic;
using System;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Hero.Model {
  public class FashionData {
    //key:fashionID
    static Dictionary<UInt32, FashionData> _fashionDataDic;

    [CSVElement("FashionID")]
    public UInt32 fashionID;

    [CSVElement("ItemID")]
    public UInt32 itemID;

    [CSVElement("ContentAdd")]
    public string contentAddString {
      set {
        PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out contentBaseValue, out contentAddValue, out contentBasePercent, out contentAddPercent);
      }
    }
    public PropertyData contentBaseValue;
    public PropertyData contentAddValue;
    public PropertyData contentBasePercent;
    public PropertyData contentAddPercent;

    [CSVElement("CollectAdd")]
    public string collectAddString {
      set {
        PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out collectBaseValue, out collectAddValue, out collectBasePercent, out collectAddPercent);
      }
    }
    public PropertyData collectBaseValue;
    public PropertyData collectAddValue;
    public PropertyData collectBasePercent;
    public PropertyData collectAddPercent;

    [CSVElement("effect")]
    public UInt32 effect;

    [CSVElement("teameffect")]
    public UInt32 teamEffect;

    public static Dictionary<uint, FashionData> GetFashionDataDic() {
      if (_fashionDataDic == null) {
        _fashionDataDic = CSVUtil.Parse<uint, FashionData>("config/fashion", "FashionID");
      }
      return _fashionDataDic;
    }

    public static FashionData GetFashionData(uint fashionID) {
      GetFashionDataDic();
      if (_fashionDataDic.ContainsKey(fashionID)) {
        return _fashionDataDic[fashionID];
      }
      return null;
    }

    public static void Clear() {
      _fashionDataDic = null;
    }

  }
}
