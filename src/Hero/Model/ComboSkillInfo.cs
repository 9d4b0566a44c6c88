/*
 * Pairs a combo skill's table data with a level and the soldiers that send it; the sender list
 * starts empty, not null.
 */
using System.Collections.Generic;
using System;
using Zenlavio.Battle.Soldier;

namespace Zenlavio.Hero.Model {
    public class ComboSkillInfo {
        public UInt16 level;
        public ComboSkillData data;
        public List<SoldierInstance> senderSoldierList;

        public ComboSkillInfo() {
            senderSoldierList = new List<SoldierInstance>();
        }

    }
}
