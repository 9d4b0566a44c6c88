/*
 * Describes a game reward or resource as a type, a sub id and a count, filled either from a server
 * ClientSource or from an sReward. GameResDataForSorting adds display and ordering data to it.
 * Each of its constructors first sets the base fields, then SetSortingValues runs a per-type
 * lookup that fills the icon, the name and description ids, a star value and a type weight.
 * CustomSortResDataList orders lists by star descending and then by weight ascending, and
 * NameWithColor wraps the localized name in a quality color.
 */
using Zenlavio.EquipNew.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Lottery.View;
using Zenlavio.Protocol;
using UnityEngine;
namespace Zenlavio.Game.Model
{
    /// <summary>
    /// 游戏资源数据类型，在抽奖与发奖礼包中用到
    /// </summary>
    public class GameResData
    {
        public EGameResType eGameResType;
        public uint subId;
        public uint count;
        /// <summary>
        /// No constructor or setter shown here assigns this, so it stays null unless code outside
        /// this class sets it.
        /// </summary>
        public string critMark;

        public GameResData()
        {
           
        }

        public GameResData(ClientSource source)
        {
            SetGameResData(source);
        }

        // 构造根据服务器数据
        public void SetGameResData(ClientSource source)
        {
            // The server's sourceType is cast straight to EGameResType, so it must use the same
            // numbering as that enum.
            eGameResType = (EGameResType)source.sourceType;
            subId = source.sourceId;
            count = source.sourceNum;
        }

        /// <summary>
        /// 构造根据reward
        /// </summary>
        /// <param name="reward"></param>
        public void SetGameResData(sReward reward)
        {
            eGameResType = reward.eReward;
            subId = reward.id;
            count = reward.count;
        }
    }

    /// <summary>
    /// 游戏资源数据类型，在抽奖与发奖礼包中用到
    /// </summary>
   
    public class GameResDataForSorting : GameResData
    {
        // 基本星级(0~7)
        public byte baseStar;
        // 物品种类排序权重
        public byte itemTypeSortingWeight;
        // 图集
        public string iconAtlas;
        // 图标名称,如果是图标名称就不为空
        public string iconName;
        // 资源名称的ID,如果获取名称的时候有特殊要求需要通过排序权重判断
        public uint nameID;
        // 描述信息的ID
        public uint descID;
        // 索要的碎片个数，只针对武将有效
        public uint requireChipsCount;

        /// <summary>
        /// 构造根据服务器数据
        /// </summary>
        /// <param name="source"></param>
        public GameResDataForSorting(ClientSource source)
        {
            SetGameResData(source);
            SetSortingValues();
        }

        /// <summary>
        /// Copies the base type, id and count together with every field that the sorting lookups
        /// fill, so no table lookup runs again.
        /// </summary>
        public GameResDataForSorting(GameResDataForSorting res)
        {
            eGameResType = res.eGameResType;
            subId = res.subId;
            this.count = res.count;
            baseStar = res.baseStar;
            itemTypeSortingWeight = res.itemTypeSortingWeight;
            iconAtlas = res.iconAtlas;
            iconName = res.iconName;
            nameID = res.nameID;
            descID = res.descID;
            requireChipsCount = res.requireChipsCount;
        }

        /// <summary>
        /// Builds an entry from a raw type number, a template id and a count, then runs the same
        /// per-type lookup as the other constructors.
        /// </summary>
        public GameResDataForSorting(uint itemType, uint templateID, uint count)
        {
            this.eGameResType = (EGameResType)itemType;
            this.subId = templateID;
            this.count = count;
            //沒有碎片
            this.requireChipsCount = 0;
            SetSortingValues();
        }

        /// <summary>
        /// 奖励数据
        /// </summary>
        /// <param name="reward"></param>
        public GameResDataForSorting(sReward reward)
        {
            SetGameResData(reward);
            SetSortingValues();
        }

        public bool IsChip
        {
            // Only SetItemData assigns weights above 90 (91 for hero souls, 92 for chips, 93 for
            // treasures), so heroes, equipment, base resources, unhandled types and missing items
            // all report false.
            get { return itemTypeSortingWeight > 90; }
        }

        // 设置各种排序相关数值
        private void SetSortingValues()
        {
            // Each branch fills the display fields and the weight for one resource type. An
            // unhandled type is only logged, which leaves the icon, names, star and weight at null
            // or zero.
            switch (eGameResType)
            {
                case EGameResType.RES:
                    SetResData();
                    break;
                case EGameResType.ITEM:
                    SetItemData();
                    break;
                case EGameResType.HERO:
                    SetHeroData();
                    break;
                case EGameResType.EQUIP:
                    SetEquipData();
                    break;
                default:
                    GameBase.MDebug.LogError("type is not process type=" + eGameResType);
                    break;
            }
        }

        ///<summary>
        /// 设置物品的图标、名称和基本信息
        ///</summary>
        private void SetItemData()
        {
            ItemData item = ItemData.GetItemData(subId);
            // When the item id has no table row, every display field and the weight keep their
            // defaults, so the entry has weight 0 and sorts ahead of all others with the same
            // star.
            if (item != null)
            {
                this.iconAtlas = item.iconAtlas;
                this.iconName = item.itemIcon;
                // Hero souls, chips and treasures get weights above 90. This puts them after
                // heroes (1), equipment (2), other items (3) and base resources (4) of equal star,
                // and lets IsChip detect them.
                if (item.itemType == EItemType.HeroSoul)
                {
                    itemTypeSortingWeight = 91;
                }
                else if (item.itemType == EItemType.Chip)
                {
                    itemTypeSortingWeight = 92;
                }
                else if (item.itemType == EItemType.Treasure)
                {
                    itemTypeSortingWeight = 93;
                }
                else
                {
                    itemTypeSortingWeight = 3;
                }
                this.baseStar = (byte)item.quality;
                this.nameID = item.nameUiWordsId;
                this.descID = item.desUiWordsId;
                requireChipsCount = item.pointComItemVal;
            }
        }


        /// <summary>
        /// 设置基础资源的图标和名称
        /// </summary>
        private void SetResData()
        {
            // Base resources use no table row. The atlas and star are fixed, and the name and
            // description ids are offsets from fixed bases: for example, subId 3 gives nameID
            // 10010003 and descID 10180003.
            this.iconAtlas = "item_6";
            this.iconName = GameResUtil.GetBaseResIcon(subId, true);
            this.nameID = 10010000 + subId;
            this.baseStar = (byte)1;
            itemTypeSortingWeight = 4;
            descID = 10180000 + subId;
        }


        /// <summary>
        /// 设置英雄的头像和名称
        /// </summary>
        private void SetHeroData()
        {
            HeroData hero = HeroData.GetHeroData(subId);
            if (hero != null)
            {
                this.iconAtlas = hero.iconAtlas100;
                this.iconName = hero.iconName;
                this.nameID = hero.heroNameWordsId;
                this.baseStar = (byte)hero.baseStar;
                itemTypeSortingWeight = 1;
                descID = hero.heroDescWordsId;
            }
        }

        /// <summary>
        /// 设置装备的图标和名称
        /// </summary>
        private void SetEquipData()
        {
            var equip = EquipNewData.GetEquipNewData(subId);
            if (equip != null)
            {
                this.iconAtlas = equip.atlas;
                this.iconName = equip.icon;
                this.nameID = equip.equipName;
                this.baseStar = (byte)equip.quality;
                this.itemTypeSortingWeight = 2;
                this.descID = equip.equipDes;
            }
        }


        /// <summary>
        /// 得到与品质相关的名称
        /// </summary>
        public string NameWithColor
        {
            get
            {
                // The color prefix is looked up from baseStar cast to EQuality, and the trailing
                // [-] closes that color after the localized name.
                string colorName = string.Format("{0}{1}[-]",
                    GameUtil.GetColorBBCodeByQuality((Zenlavio.Game.EQuality)baseStar), GameBase.Language.Language.GetLanguageById(nameID));
                return colorName;
            }
        }

        /// <summary>
        /// 自定义排序
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        static public int CustomSortResDataList(GameResDataForSorting a, GameResDataForSorting b)
        {
            // 全是Null
            if (a == b) { return 0; }

            // 基础星级，越大越排在前面
            if (a.baseStar != b.baseStar) { return b.baseStar - a.baseStar; }

            // 第二排序
            int equal = a.itemTypeSortingWeight - b.itemTypeSortingWeight;
            // Serves as a Comparison for List.Sort. A star 5 entry against a star 3 entry returns
            // 3 - 5 = -2, so the star 5 entry comes first. With equal stars, a hero (1) against
            // equipment (2) gives 1 - 2 = -1, so the hero comes first. The byte operands are
            // promoted to int, so the differences cannot wrap.
            return equal;
        }

    }
}
