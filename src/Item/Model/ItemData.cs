/*
 * Holds one row of the item configuration table, plus a lazily built static lookup of all rows
 * keyed by ItemID. Fields and properties carry CSVElement column names of the config/item table
 * that CSVUtil.Parse reads. Several properties parse their column text when assigned, storing the
 * result in private arrays or a dictionary. Accessor methods then expose that parsed data with
 * null and bounds checks. Clear drops the cached lookup so the next GetItemDataDic call parses the
 * table again. DropData is the type-and-id pair that ItemUtil.ParseGameResData produces for the
 * DropMap column.
 */
using System.Collections.Generic;
using System.Text;

using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Item.Model
{
    /// <summary>
    /// 物品配置结构
    /// </summary>
    public class ItemData
    {
        #region 静态访问

        /// <summary>暂定不做主键唯一判断</summary>
        private static Dictionary<uint, ItemData> _itemDataDic;

        /// <summary>
        /// Parses the table on the first call and caches it, so later calls return the same
        /// dictionary until Clear runs. A null result is not cached, so the next call tries again.
        /// </summary>
        public static Dictionary<uint, ItemData> GetItemDataDic()
        {
            if (_itemDataDic == null)
            {
                _itemDataDic = CSVUtil.Parse<uint, ItemData>("config/item", "ItemID");
            }
            return _itemDataDic;
        }

        /// <summary>
        /// An unknown id returns null without logging. The error log is written only when the whole
        /// table failed to load. Once GetItemDataDic returns non-null, _itemDataDic is filled, so
        /// reading it directly below is consistent.
        /// </summary>
        public static ItemData GetItemData(uint itemId)
        {
            if (GetItemDataDic() == null)
            {
                GameBase.MDebug.LogError("item not exist" + itemId);
                return null;
            }
            if (_itemDataDic.ContainsKey(itemId))
            {
                return _itemDataDic[itemId];
            }
            else
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// The next lookup after this reparses the table. ItemData objects already handed out keep
        /// their values.
        /// </summary>
        public static void Clear()
        {
            _itemDataDic = null;
        }

        #region 读取字段
        /// <summary>
        /// 物品ID
        /// </summary>
        [CSVElement("ItemID")]
        public uint itemId;

        /// <summary>
        /// 名字显示文字
        /// </summary>
        [CSVElement("NameUIWordsID")]
        public uint nameUiWordsId;

        /// <summary>
        /// 带品质颜色的名字显示文字
        /// </summary>
        public string NameWithColor
        {
            // Built on every read from the name text id and the quality colour; nothing is cached.
            get
            {
                return UIUtil.FormatBBCodeString(GameUtil.GetColorByQuality(this.quality), GameBase.Language.Language.GetLanguageById(nameUiWordsId));
            }
        }

        /// <summary>
        /// 描述显示文字
        /// </summary>
        [CSVElement("DesUIWordsID")]
        public uint desUiWordsId;

        /// <summary>
        /// 描述显示文字
        /// </summary>
        [CSVElement("JokeUIWordsID")]
        public uint jokeUiWordsId;

        /// <summary>
        /// 占位图标
        /// </summary>
        [CSVElement("ItemIcon")]
        public string itemIcon;

        /// <summary>
        /// 图集名
        /// </summary>
        [CSVElement("CollectiveDrawings")]
        public string iconAtlas;

        /// <summary>
        /// 物品类型
        /// </summary>
        [CSVElement("ItemType")]
        public EItemType itemType;

        /// <summary>
        /// 物品品质
        /// </summary>
        [CSVElement("ItemQuality")]
        public EQuality quality;

        /// <summary>
        /// 转换成元宝
        /// </summary>
        [CSVElement("SellGolds")]
        public uint sellGolds;

        /// <summary>
        /// 获取合成所需物品
        /// </summary>
        [CSVElement("ComposeCost")]
        public string composeCost
        {
            // Always returns an empty string. The column's content lives only in the parsed array
            // read through GetComposeCostByIdx and GetComposeCostCount.
            get { return string.Empty; }
            set
            {
                this._getComposeCostArr = CSVUtil.ParseGameResData(value);
            }
        }
        private GameResData[] _getComposeCostArr;

        /// <summary>
        /// 掉落数据
        /// </summary>
        [CSVElement("DropMap")]
        public string dropMap
        {
            get { return string.Empty; }
            set
            {
                // Parsed by ItemUtil.ParseGameResData into DropData pairs, whereas ComposeCost
                // goes through CSVUtil.ParseGameResData into GameResData.
                this._getDropData = ItemUtil.ParseGameResData(value);
            }
        }
        private DropData[] _getDropData;

        public GameResData[] _pointComItemIDArr;

        #region 自合成

        /// <summary>
        /// PointComItemVal below is the held count ItemProxy's red-dot checks compare against.
        /// </summary>
        [CSVElement("PointComItemID")]
        public string pointComItemID
        {
            set
            {
                // A value of exactly "0" means no self-compose entry. It leaves _pointComItemIDArr
                // null, so readers must check for null.
                if (value != "0")
                {
                    this._pointComItemIDArr = CSVUtil.ParseGameResData(value);
                }
            }
        }

        /// <summary>
        /// 开启
        /// </summary>
        [CSVElement("PointComItemVal")]
        public uint pointComItemVal;

        #endregion
        /// <summary>
        /// 持有上限
        /// </summary>
        [CSVElement("HoldLimit")]
        public uint holeLimit;

        /// <summary>
        /// 物品子类型
        /// </summary>
        [CSVElement("SubType")]
        public EItemSubType subType;

        public GameResData[] _reclaimSoul;
        /// <summary>
        /// 是否可以回收
        /// </summary>
        [CSVElement("ReclaimSoul")]
        public string reclaimSoul
        {
            set
            {
                // Same "0" rule as PointComItemID: _reclaimSoul stays null when the column is "0".
                if (value != "0")
                {
                    this._reclaimSoul = CSVUtil.ParseGameResData(value);
                }
            }
        }

        /// <summary>
        /// 能否使用
        /// </summary>
        [CSVElement("CanUse")]
        public uint canUse;

        /// <summary>
        /// Any non-zero CanUse value counts as true; the same applies to CanReclaim and CanCombine.
        /// </summary>
        public bool CanUse
        {
            get
            {
                return this.canUse == 0u ? false : true;
            }
        }

        /// <summary>
        /// 是否能回收
        /// </summary>
        [CSVElement("CanReclaim")]
        public uint canReclaim;

        public bool CanReclaim
        {
            get
            {
                return this.canReclaim == 0u ? false : true;
            }
        }

        //能否出售
        public bool CanSell
        {
            get
            {
                // Sellable exactly when SellGolds is non-zero; no separate column exists for it.
                return sellGolds == 0u ? false : true;
            }
        }

        /// <summary>
        /// 是否能合成
        /// </summary>
        [CSVElement("CanCom")]
        public uint canCombine;

        public bool CanCombine
        {
            get
            {
                return this.canCombine == 0u ? false : true;
            }
        }


        /// <summary>
        /// 标签页类型（该道具出现在背包中的那个页签）： 
        /// PageSign&amp;PageSignValue
        /// </summary>
        [CSVElement("PageSign")]
        public uint pageSign;

        /// <summary>
        /// 使用限制  0:无限制1:等级限制2:战力限制3:VIP等级限制4:性别限制
        /// </summary>
        [CSVElement("Restrict")]
        public string Restrict
        {
            set
            {
                // Replaces restrictDic with a new dictionary on each assignment. An empty string
                // gives an empty dictionary, which ItemUtil treats as no restriction.
                this.restrictDic = this.ParseRestricData(value);
            }
        }

        public Dictionary<EItemUseRestrict, uint> restrictDic = null;

        /// <summary>
        /// Splits each entry into a restriction type and its required value. For example, fields 1
        /// and 30 give (EItemUseRestrict)1 with value 30, which ItemUtil compares against the
        /// player. A repeated type makes Dictionary.Add throw ArgumentException, and an entry with
        /// fewer than two fields throws IndexOutOfRangeException.
        /// </summary>
        private Dictionary<EItemUseRestrict, uint> ParseRestricData(string value)
        {
            string[] valueArray = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);
            int count = valueArray.Length;
            Dictionary<EItemUseRestrict, uint> restrictDic = new Dictionary<EItemUseRestrict, uint>();
            for (int i = 0; i < count; i++)
            {
                string[] splitArray = valueArray[i].Split(CSVUtil.SYMBOL_SECOND, System.StringSplitOptions.RemoveEmptyEntries);
                EItemUseRestrict restrict = (EItemUseRestrict)uint.Parse(splitArray[0]);
                uint index = uint.Parse(splitArray[1]);
                restrictDic.Add(restrict, index);
            }
            return restrictDic;
        }

        /// <summary>
        /// 物品图标
        /// </summary>
        [CSVElement("IconlDrawings")]
        public string iconlDrawings;

        /// <summary>
        /// ItemIcon图标标签
        /// </summary>
        [CSVElement("Iconlayer")]
        public string iconlayer;


        public List<GameResData> multiResData;//  A=B-C-D  A=复合物品,B=ItemType,C=ItemSubType,D=ItemID
        /// <summary>
        /// 4选1
        /// </summary>
        [CSVElement("4select1")]
        public string multiSelect
        {
            set
            {
                // A null or empty value leaves multiResData null rather than an empty list.
                if (!string.IsNullOrEmpty(value))
                {
                    multiResData = new List<GameResData>(CSVUtil.ParseGameResData(value));
                }
            }
        }

        /// <summary>
        /// 是否提示返回元宝
        /// </summary>
        [CSVElement("IsNotice")]
        public uint isNotice = 0;
        #endregion

        #region 应用
        /// <summary>
        /// Debug text showing only id, atlas, icon, type and quality.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("ItemData[id:");
            builder.Append(itemId);
            builder.Append(",atlas:");
            builder.Append(iconAtlas);
            builder.Append(",icon:");
            builder.Append(itemIcon);
            builder.Append(",type:");
            builder.Append(itemType);
            builder.Append(",quality:");
            builder.Append(quality);
            builder.Append("]");
            return builder.ToString();
        }

        /// <summary>
        /// 获取合成物品条目
        /// </summary>
        public GameResData GetComposeCostByIdx(int idx)
        {
            // Returns null when no compose cost was parsed or idx lies outside 0..Length-1; for
            // example, idx 2 on a two-entry array returns null.
            if (_getComposeCostArr == null || idx < 0 || idx >= this._getComposeCostArr.Length)
            {
                return null;
            }
            return this._getComposeCostArr[idx];
        }

        /// <summary>
        /// Gives 0 when ComposeCost produced no array, so looping up to this count with
        /// GetComposeCostByIdx stays in range.
        /// </summary>
        public int GetComposeCostCount()
        {
            if (_getComposeCostArr == null)
            {
                return 0;
            }
            return this._getComposeCostArr.Length;
        }


        /// <summary>
        /// Same null-when-out-of-range rule as GetComposeCostByIdx.
        /// </summary>
        public DropData GetDropDataByIdx(int idx)
        {
            if (_getDropData == null || idx < 0 || idx >= this._getDropData.Length)
            {
                return null;
            }
            return this._getDropData[idx];
        }

        public int GetDropDataCount()
        {
            return this._getDropData.Length;
        }

        /// <summary>
        /// Copies the array into a new list, so changing the list leaves the stored drop data
        /// unchanged.
        /// </summary>
        public List<DropData> GetDropData()
        {
            return new List<DropData>(this._getDropData);
        }
        #endregion
    }

    /// <summary>
    /// One parsed drop entry: the drop type and the id within that type.
    /// </summary>
    public class DropData
    {
        public EDropType type;

        public uint subID;
    }
}
