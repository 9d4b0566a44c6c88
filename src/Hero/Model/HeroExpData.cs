/*
 * Maps each hero level to its experience value from "config/heroexp", held in a static cache keyed
 * by HeroLv that loads on first use and that Clear resets.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Util;

namespace Zenlavio.Hero.Model {
    public class HeroExpData {
        static Dictionary<UInt32, HeroExpData> _heroExpDataDic;

        [CSVElement("HeroLv")]
        public UInt32 heroLevel;

        [CSVElement("HeroExp")]
        public UInt32 heroExp;

        //key:heroLevel
        public static Dictionary<UInt32, HeroExpData> GetHeroExpDataDic() {
            if(_heroExpDataDic == null) {
                _heroExpDataDic = CSVUtil.Parse<uint, HeroExpData>("config/heroexp", "HeroLv");
                
            }
            return _heroExpDataDic;
        }

        /// <summary>
        /// A level with no row returns UInt32.MaxValue, not 0.
        /// </summary>
        public static UInt32 GetHeroExp(UInt32 heroLevel) {
            GetHeroExpDataDic();
            if(_heroExpDataDic.ContainsKey(heroLevel)) {
                return _heroExpDataDic[heroLevel].heroExp;
            }
            return UInt32.MaxValue;
        }

        public static void Clear() {
            _heroExpDataDic = null;
        }
    }
}
