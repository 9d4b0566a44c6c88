/*
 * Holds one weapon's current level together with the display fields and stat bonuses copied from
 * that level's table row. UpdateLevel does the lookup and copying, and the constructor runs it, so
 * a new instance is filled at once. It has to be called again whenever the level changes.
 * Next-level checks look up level + 1 in the same table instead of storing the next row.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;

using Language = GameBase.Language.Language;

namespace Zenlavio.GodWeapon.Model
{
    public class GodWeaponInfo
    {
        private uint weaponId;

        private byte level = 0;
        private string atlasName;
        private string iconName;
        private uint nameId;
        private byte quality;
        private uint descId;
        private string basePropDesc;
        private byte site;
        private GameResData promoteItemCost; // 升级道具
        private GameResData promoteBaseCost; // 升级消费
        private PropertyData pdBaseValue;
        private PropertyData pdBasePercent;

        public GodWeaponInfo(uint weaponId, byte level)
        {
            this.weaponId = weaponId;
            UpdateLevel(level);
        }

        /// <summary>
        /// A level with no row, above the table's top, falls back to the highest-level row and
        /// clears both costs; level 0 takes the lowest row, as GetWeaponDataByIdAndLevel maps it.
        /// </summary>
        public void UpdateLevel(byte level)
        {
            this.level = level;

            GodWeaponData data = GodWeaponData.GetWeaponDataByIdAndLevel(this.weaponId, this.level);
            if (data == null)
            {
                data = GodWeaponData.GetWeaponDataByIdAndMaxLevel(this.weaponId); // assume max level
                promoteItemCost = null;
                promoteBaseCost = null;
            }
            else
            {
                // Only the first entry of each cost array is kept; when an array is null or empty,
                // the field keeps the value it already had.
                if (data != null && data.promoteItemCost != null && data.promoteItemCost.Length > 0)
                {
                    promoteItemCost = data.promoteItemCost[0];
                }
                if (data != null && data.promoteBaseCost != null && data.promoteBaseCost.Length > 0)
                {
                    promoteBaseCost = data.promoteBaseCost[0];
                }
            }

            this.atlasName = data.atlasName;
            this.iconName = data.iconName;
            this.nameId = data.nameWordId;
            this.quality = data.quality;
            this.descId = data.descWordId;

            this.pdBaseValue = data.pdBaseValue;
            this.pdBasePercent = data.pdBasePercent;

            this.site = data.site;

            // Only a level-0 weapon gets the row's text here; for every other level it is null,
            // and the list entry uses that null to choose between this text and the formatted
            // bonuses.
            if (level == 0)
            {
                basePropDesc = Language.GetLanguageById(data.basePropDescWordId);
            }
            else
            {
                basePropDesc = null;
            }

            data = null;
        }

        public bool HasReachedMaxLevel()
        {
            // level + 1 is cast back to byte. Example: a weapon with rows for levels 1 to 3 at
            // level 3 looks up level 4, finds no row and reports max level; at level 0 it looks up
            // level 1.
            GodWeaponData data = GodWeaponData.GetWeaponDataByIdAndLevel(this.weaponId, (byte)(this.level + 1));

            return (data == null);
        }

        /// <summary>
        /// Returns null at the top level; callers read the next row's costs and bonuses from it.
        /// </summary>
        public GodWeaponData GetNextLevelData()
        {
            GodWeaponData data = GodWeaponData.GetWeaponDataByIdAndLevel(this.weaponId, (byte)(this.level + 1));

            return data;
        }

        #region getter

        public uint WeaponId
        {
            get { return this.weaponId; }
        }

        public byte Level
        {
            get { return this.level; }
        }

        public string AtlasName
        {
            get { return this.atlasName; }
        }

        public string IconName
        {
            get { return this.iconName; }
        }

        /// <summary>
        /// Resolved through Language on every read, not cached.
        /// </summary>
        public string ItemName
        {
            get { return Language.GetLanguageById(this.nameId); }
        }

        public byte Quality
        {
            get { return this.quality; }
        }

        public string ItemDesc
        {
            // Resolved through Language on every read, like ItemName.
            get { return Language.GetLanguageById(this.descId); }
        }

        public byte Site
        {
            get { return this.site; }
        }

        public PropertyData PropBaseValue
        {
            get { return pdBaseValue; }
        }

        public PropertyData PropBasePercent
        {
            get { return pdBasePercent; }
        }

        public GameResData PromoteItemCost
        {
            get { return this.promoteItemCost; }
        }

        public GameResData PromoteBaseCost
        {
            get { return this.promoteBaseCost; }
        }

        public string BasePropDesc
        {
            get { return this.basePropDesc; }
        }

        #endregion
    }
}
