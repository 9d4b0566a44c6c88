/*
 * Builds a read-only view of an expedition enemy hero from an arena hero robot row: its hero
 * config, levels and equipment lists.
 */
using System.Collections.Generic;
using Zenlavio.Hero.Model;
using Zenlavio.Equip.Model;
using Zenlavio.Arena.Model;
using Zenlavio.EquipNew.Model;

namespace Zenlavio.Crusade.Model {
    public class CrusadeHeroInfo {

        private HeroData data;

        private ArenaHeroRobotData _arenaHeroRobotData;

        //在阵型布局中的位置
        public int formationIndex;

        private uint level;
        private uint starLevel;
        private uint strengLevel;
        private uint huaShenLevel;

        public readonly string heroName;

        public uint heroGuid;

        private List<EquipInfo> equipList = new List<EquipInfo>();
        private List<EquipNewInfo> equipNewList = new List<EquipNewInfo>();

        public CrusadeHeroInfo(uint heroRobotId) {

            this.heroGuid = heroRobotId;

            // An id of 0 gives an empty entry: only heroGuid is set, data and heroName stay null,
            // and the lists stay empty, so spriteName cannot be read on it.
            if (heroRobotId == 0) {
                return;
            }

            // A nonzero id needs a matching robot row, because its fields are read with no null
            // check.
            this._arenaHeroRobotData = ArenaHeroRobotData.GetArenaHeroRobotData((int)heroRobotId, false);

            data = HeroData.GetHeroData((uint)_arenaHeroRobotData.heroId);

            this.level = (uint)_arenaHeroRobotData.heroLv;

            this.starLevel = (uint)_arenaHeroRobotData.star;

            this.strengLevel = (uint)_arenaHeroRobotData.intensifyLv;

            List<int> idList = _arenaHeroRobotData.GetHeroEquipIDList();
            for (int i = 0, length = idList.Count; i < length; i++) {
                // An equipment id of 0 is an empty slot, as for the equipNew ids below.
                if (idList[i] == 0) {
                    continue;
                }
                equipList.Add(new EquipInfo((uint)idList[i]));
            }

            // Every new-style equipment piece gets the robot's single strengthen level and refine
            // level.
            List<int> equipNewIdList = new List<int>(_arenaHeroRobotData.equipNewIDArr);
            uint equipNewStrengLv = (uint)_arenaHeroRobotData.equipNewStrengLv;
            uint equipNewRefineLv = (uint)_arenaHeroRobotData.equipNewRefineLv;
            for (int i = 0, length = equipNewIdList.Count; i < length; i++) {
                if (equipNewIdList[i] == 0) {
                    continue;
                }
                equipNewList.Add(new EquipNewInfo((uint)equipNewIdList[i], equipNewStrengLv, equipNewRefineLv));
            }

            // The display name is the hero config's coloured name.
            heroName = data.NameWithColor;
        }

        public HeroData Data {
            get {
                return data;
            }
        }

        public uint Level {
            get {
                return level;
            }
        }

        public uint StarLevel {
            get {
                return starLevel;
            }
        }

        public uint StrengLevel {
            get {
                return strengLevel;
            }
        }

        public List<EquipInfo> EquipList {
            get {
                return equipList;
            }
        }

        public List<EquipNewInfo> EquipNewList {
            get {
                return equipNewList;
            }
        }

        /// <summary>
        /// Nothing in this class assigns huaShenLevel, so this always returns 0.
        /// </summary>
        public uint HuaShenLevel { get { return huaShenLevel; } }

        /// <summary>
        /// Only the main hero gets a star suffix, and only above 4 stars: icon "x" becomes "x_6" at
        /// 6 stars but stays "x" at 4 stars.
        /// </summary>
        public string spriteName {
            get {
                if (data.id == Game.GameUtil.GetMainHeroId()) {
                    if (StarLevel > 4) {
                        return data.iconName + "_" + StarLevel;
                    } else {
                        return data.iconName; 
                    }
                } else {
                    return data.iconName;
                }
            }
        }
    }
}
