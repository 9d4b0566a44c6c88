/*
 * Wraps one equipment instance: its template data, guid, strengthen, refine and awake levels, a
 * fate count, and whether a hero wears it. Property bonuses are computed on each read from the
 * template's base and per-level values and the current level. Setters only overwrite fields;
 * EquipNewProxy handles hero refresh and events around them.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;

namespace Zenlavio.EquipNew.Model
{
    public class EquipNewInfo
    {
        private EquipNewData data;
        private ulong guid;
        private uint equipRefine;
        private uint equipStrengthenLevel;
        private uint fateCount;
        private uint awakeLevel;
        private bool isFitOut;

        /// <summary>
        /// Built from a server record; worn state starts false and is set when the item is linked
        /// to a hero.
        /// </summary>
        public EquipNewInfo(HeroEquipNew heroEquip)
        {
            data = EquipNewData.GetEquipNewData(heroEquip.templateId);
            guid = heroEquip.instanceId;
            equipRefine = heroEquip.refineLevel;
            equipStrengthenLevel = heroEquip.strengLevel;
            awakeLevel = heroEquip.starLevel;
            isFitOut = false;
        }

        /// <summary>
        /// Template only: guid and all levels stay 0 and the item is not worn.
        /// </summary>
        public EquipNewInfo(uint equipXmlId)
        {
            data = EquipNewData.GetEquipNewData(equipXmlId);
        }

        /// <summary>
        /// Guid and awake level stay 0, and the item counts as worn.
        /// </summary>
        public EquipNewInfo(uint equipXmlId, uint strengLevel, uint refineLevel)
        {
            data = EquipNewData.GetEquipNewData(equipXmlId);
            equipRefine = refineLevel;
            equipStrengthenLevel = strengLevel;
            isFitOut = true;
        }

        public EquipNewData Data
        {
            get { return data; }
        }

        public ulong Guid
        {
            get { return guid; }
        }

        public uint EquipRefine
        {
            get { return equipRefine; }
        }

        public uint EquipStrengthenLevel
        {
            get { return equipStrengthenLevel; }
        }

        public uint FateCount
        {
            get { return fateCount; }
        }

        public uint AwakeLevel
        {
            get { return awakeLevel; }
        }

        public PropertyData ProperStrengAdd
        {
            // The level is cast to ushort, so values above 65535 wrap; the result is recomputed on
            // every read.
            get { return PropertyData.CalProperty(data.strengBaseValue, data.strengAddValue, (ushort)equipStrengthenLevel); }
        }

        public PropertyData ProperStrengPercent
        {
            get { return PropertyData.CalProperty(data.strengBasePercent, data.strengAddPercent, (ushort)equipStrengthenLevel); }
        }

        public PropertyData ProperRefineAdd
        {
            get { return PropertyData.CalProperty(data.refineBaseValue, data.refineAddValue, (ushort)equipRefine); }
        }

        public PropertyData ProperRefinePercent
        {
            get { return PropertyData.CalProperty(data.refineBasePercent, data.refineAddPercent, (ushort)equipRefine); }
        }

        public bool IsFitOut
        {
            get { return isFitOut; }
            set { isFitOut = value; }
        }

        public void SetStrengLevel(uint newLevel)
        {
            equipStrengthenLevel = newLevel;
        }

        public void SetRefineLevel(uint newLevel)
        {
            equipRefine = newLevel;
        }

        public void SetFateCount(HeroInfo hero)
        {
            // fateCount stays 0 until this runs; it uses the current template ID, so after
            // SetNewData it reflects the old template until called again.
            fateCount = HeroUtil.GetFateCountByEquip(hero, data.newEquipID);
        }

        public void SetNewData(EquipNewData newData)
        {
            // Replaces the template but keeps guid and levels.
            data = newData;
        }

        public void SetAwakerStar(uint star)
        {
            awakeLevel = star;
        }
    }
}
