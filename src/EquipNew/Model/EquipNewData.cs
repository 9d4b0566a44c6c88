/*
 * Holds one row of the equipment config table. The table is loaded once from config/equipnew into
 * a static dictionary keyed by NewEquipID, and loaded again after Clear. Plain fields are filled
 * from their CSVElement columns. Write-only string properties receive composite columns and parse
 * them into the arrays, lists and property bonuses that the rest of the code reads. Getters turn
 * numeric flags into booleans and combine the quality colour with the localized name.
 */
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.Game;
using MDebug;
using GameBase.Language;

namespace Zenlavio.EquipNew.Model { 

    public class EquipNewData {
        private static Dictionary<uint, EquipNewData> _equipNewDataDic;
        [CSVElement("NewEquipID")]
        public uint newEquipID;

        [CSVElement("EquipName")]
        public uint equipName;
        [CSVElement("EquipDes")]
        public uint equipDes;
        [CSVElement("EquipIcon")]
        public string icon;
        [CSVElement("CollectiveDrawings")]
        public string atlas;
        [CSVElement("EquipQuality")]
        public EQuality quality;
        [CSVElement("EquipPart")]
        public EEquipNewType partType;

        #region 强化
        //强化值
        public PropertyData strengBaseValue;
        public PropertyData strengAddValue;
        public PropertyData strengBasePercent;
        public PropertyData strengAddPercent;
       
        [CSVElement("StrengProperty")]
        public string strengPropertyString {
            set {
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out strengBaseValue, out strengAddValue, out strengBasePercent, out strengAddPercent);
            }
        }
        //消耗ID
        [CSVElement("StrengCostID")]
        public uint costID;

        public uint[] critArr;
        [CSVElement("StrengCrit")]
        public string strengCrit {
            set {
                critArr = CSVUtil.GetArrayByString(value);
            }
        }
        #endregion

        #region 精炼
        //精炼配置
        public PropertyData refineBaseValue;
        public PropertyData refineAddValue;
        public PropertyData refineBasePercent;
        public PropertyData refineAddPercent;
        [CSVElement("RefineProperty")]
        public string refinePropertyString {
            set {
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out refineBaseValue, out refineAddValue, out refineBasePercent, out refineAddPercent);
            }
        }
        [CSVElement("RefineLim")]
        public uint refineLim;

        /// <summary>
        /// The initializer keeps the list non-null until the RefineLv setter replaces it. Entries
        /// are split on SYMBOL_SECOND.
        /// </summary>
        public List<uint> refineLvList = new List<uint>();
        [CSVElement("RefineLv")]
        public string refineLv {
            set {
                refineLvList = new List<uint>(CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_SECOND));
            }
        }

        public List<uint> refineSkillList = new List<uint>();
        [CSVElement("RefineSkill")]
        public string refineSkill {
            set {
                refineSkillList = new List<uint>(CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_SECOND));
            }
        }


        //精炼消耗
        public Dictionary<uint, GameResData[]> _refineResDataDic;
        [CSVElement("RefineCost")]
        public string refineCost {
            set {
                // Refine costs are keyed by 1-based group position; see ParseRefineCostData.
                _refineResDataDic = ParseRefineCostData(value);
            }
        }
        #endregion

        #region 物品-装备
        [CSVElement("EquipSuitID")]
        public uint suitID;

        //获取方式
        public DropData[] _dropData;
        [CSVElement("DropMap")]
        public string dropMap {
            set {
                _dropData = Item.ItemUtil.ParseGameResData(value);
            }
        }
        //合成
        public GameResData[] _composeCost;
        [CSVElement("ComposeCostEquipNew")]
        public string composeCostEquipNew {
            set {
                _composeCost = CSVUtil.ParseGameResData(value);
               
            }
        }
        //分解
        public GameResData[] _recyclingReward;
        [CSVElement("RecyclingReward")]
        public string recyclingReward {
            set {
                _recyclingReward = CSVUtil.ParseGameResData(value);
            }
        }

        [CSVElement("CanUse")]
        public uint canUse;
        [CSVElement("CanReclaim")]
        public uint canReclaim;
        [CSVElement("CanCom")]
        public uint canCombine;
        #endregion

        //装备标签
        [CSVElement("PageSign")]
        public uint pageSign;
        //装备组
        [CSVElement("EquipmentId")]
        public uint equipmentId;

        //装备宿命
        public EquipFateData[] equipFateArray;
        [CSVElement("Equipfate")]
        public string equipFate {
            set {
                equipFateArray = ParseGameResData(value);
            }
        }
        [CSVElement("EquipUp")]
        public uint equipUp;

        //开启状态
        [CSVElement("isopen")]
        public int isOpen;

        //进阶ID
        [CSVElement("Evoid")]
        public uint evoid;
        //进阶消耗
        public GameResData[] _evoCostArr;
        [CSVElement("EvoCost")]
        public string evoCost {
            set {
                _evoCostArr = CSVUtil.ParseGameResData(value);
            }
        }

        [CSVElement("Rstarid")]
        public uint rstarid;
        //是否显示NEW(配置表)
        [CSVElement("isnew")]
        public uint isNew;
		
        /// <summary>
        /// Builds the dictionary on the first call and returns the cached one afterwards.
        /// </summary>
        public static Dictionary<uint, EquipNewData> GetEquipNewDataDic() {
            if (_equipNewDataDic == null) {
                _equipNewDataDic = CSVUtil.Parse<uint, EquipNewData>("config/equipnew", "NewEquipID");
            }
            return _equipNewDataDic;
        }

        /// <summary>
        /// Loads the table if needed and returns null for an unknown ID rather than throwing.
        /// </summary>
        public static EquipNewData GetEquipNewData(uint newEquipID) {
            GetEquipNewDataDic();
            if (_equipNewDataDic.ContainsKey(newEquipID)) {
                return _equipNewDataDic[newEquipID];
            }
            return null;
        }

        /// <summary>
        /// 获取带颜色的装备名称
        /// </summary>
        /// <value>The name with color.</value>
        public string NameWithColor {
            // Wraps the localized name in a BBCode colour tag chosen from this row's quality.
            get { return UIUtil.FormatBBCodeString(GameUtil.GetColorByQuality(quality), Language.GetLanguageById(equipName)); }
        }

        /// <summary>
        /// Drops the cache so the next lookup parses the table again.
        /// </summary>
        public static void Clear() {
            _equipNewDataDic = null;
        }
          
        //精炼COST解析
       private Dictionary<uint, GameResData[]> ParseRefineCostData(string value) {
            string[] lvGroup = value.Split(new char[1] { '|' },System.StringSplitOptions.RemoveEmptyEntries);
            int count = lvGroup.Length;
            Dictionary<uint, GameResData[]> dic = new Dictionary<uint, GameResData[]>();
            for (int i = 0; i < count; i++) {
                dic.Add((uint)(i + 1), CSVUtil.ParseGameResData(lvGroup[i]));
            }
            return dic;
        }

        /// <summary>
        /// CanUse, CanReclaim and CanCombine treat any nonzero flag as true, whereas IsNew below is
        /// true only for exactly 1.
        /// </summary>
        public bool CanUse {
            get { return canUse != 0; }
        }

        public bool CanReclaim {
            get { return canReclaim != 0; }
        }

        public bool CanCombine {
            get { return canCombine != 0; }
        }
        //解析 宿命
        public static EquipFateData[] ParseGameResData(string value) {
            string[] array = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);
            int count = array.Length;
            EquipFateData[] fateInfo = new EquipFateData[count];
            for (int i = 0; i < count; i++) {
                string[] vale = array[i].Split(CSVUtil.SYMBOL_SECOND, System.StringSplitOptions.RemoveEmptyEntries);
                EquipFateData data = new EquipFateData();
                data.heroID = uint.Parse(vale[0]);
                data.fateID = uint.Parse(vale[1]);
                fateInfo[i] = data;
            }
            return fateInfo;
        }
        public bool IsNew {
            get { return isNew == 1; }
            }
    }

   
    /// <summary>
    /// Pairs one hero ID with a fate ID for a config row.
    /// </summary>
    public class EquipFateData {
        public uint heroID;
        public uint fateID;
    }

}
