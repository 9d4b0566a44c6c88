/*
 * Holds the static battle math. It covers sector hit tests and formation centres, comparison
 * functions for sorting soldier lists, and the physical, magical, healing and lifesteal formulas.
 * It also covers the hero property and fighting-power pipeline, passive-skill distribution, and
 * the mapping of server player snapshots into BattleStartInfo. Most methods work only on their
 * arguments, but the damage formulas, SoldierCompareRandom and the passive helpers read shared
 * singletons: BattleProxy.instance for the battle's Random, soldier lists and BattleStartInfo,
 * plus GameData, GameProxy and HeroProxy. ParseClientBattlePlayer writes the fighting capacities
 * and god-challenge fields that CalPhyHurt and CalMagHurt later read, so it has to run before
 * those terms can apply.
 */
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Map;
using Zenlavio.Map.Model;
using Zenlavio.Protocol;
using Zenlavio.Vip.Model;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Battle
{

    public static class BattleUtil
    {
        #region 计算函数

        /// <summary>
        /// Tests a 2D point against a circular sector centred at (cx, cy) that opens around the
        /// direction (ux, uy). angleDegree is the half-width on each side of that direction, so 45
        /// gives a 90° wedge. The direction vector only supplies an angle through Atan2, so it does
        /// not need to be normalised.
        /// </summary>
        public static bool IsPointInSector(Sector sector, Point point)
        {
            //范围处理
            if (sector.radius <= 0f)
            {
                // A radius of zero or less turns the test off, and every point is reported inside.
                return true;
            }
            if (sector.angleDegree < 0f || sector.angleDegree > 360f)
            {
                // An angle below 0 or above 360 also turns the test off and reports every point
                // inside, the same as a non-positive radius.
                return true;
            }

            //距离处理
            float x = point.x - sector.cx;
            // point.y is measured against cy and stored as z: the sector lies on the ground plane,
            // where the second 2D coordinate stands for world z.
            float z = point.y - sector.cy;
            float squareLength = x * x + z * z;
            // Squared lengths are compared so no square root is taken. A point exactly on the rim,
            // with squared distance equal to radius squared, still passes.
            if (squareLength > sector.radius * sector.radius)
            {
                return false;
            }

            //角度处理
            float pointAngle = Mathf.Atan2(z, x);
            float mainAngle = Mathf.Atan2(sector.uy, sector.ux);

            // The half-width is converted from degrees to radians so it can be compared with the
            // Atan2 results.
            float sectorAngle = sector.angleDegree * Mathf.PI / 180.0f; // angle to radian

            // The window [main − half, main + half] can run past ±π. For example, mainAngle π with
            // a 30° half-width gives [5π/6, 7π/6].
            float angleMin = mainAngle - sectorAngle;
            float angleMax = mainAngle + sectorAngle;

            float p = pointAngle;
            if (p <= angleMax && p >= angleMin)
            {
                return true;
            }
            // pointAngle never leaves (−π, π], but the window can, so the point's angle is also
            // tried shifted by −2π and then +2π. Example: direction (−1, 0) gives mainAngle π. A
            // point at −5π/6 fails the first test, but −5π/6 + 2π = 7π/6 falls in [5π/6, 7π/6] on
            // the +2π try.
            p = pointAngle - Mathf.PI * 2;
            if (p <= angleMax && p >= angleMin)
            {
                return true;
            }
            p = pointAngle + Mathf.PI * 2;
            if (p <= angleMax && p >= angleMin)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the centre of the axis-aligned bounding box of the positions on the XZ plane,
        /// with y forced to 0. This is the midpoint of the extremes, not the average: x values 0, 1
        /// and 10 give a centre x of 5, not 3.67. With an empty list the sentinels stay untouched,
        /// and float.MaxValue + float.MinValue is exactly 0, so the origin comes back.
        /// </summary>
        public static Vector3 GetCenterPos(List<Model.MTransform> mtList)
        {
            float minX = float.MaxValue;
            float maxX = float.MinValue;
            float minZ = float.MaxValue;
            float maxZ = float.MinValue;
            for (int i = 0, count = mtList.Count; i < count; i++)
            {
                Vector3 pos = mtList[i].position;
                if (pos.x < minX)
                {
                    minX = pos.x;
                }
                if (pos.x > maxX)
                {
                    maxX = pos.x;
                }
                if (pos.z < minZ)
                {
                    minZ = pos.z;
                }
                if (pos.z > maxZ)
                {
                    maxZ = pos.z;
                }
            }

            return new Vector3((minX + maxX) * 0.5f, 0f, (minZ + maxZ) * 0.5f);
        }

        /// <summary>
        /// Same bounding-box centre as GetCenterPos, but read from each soldier's
        /// transform.localPosition. The result is therefore in the soldiers' parent space, and an
        /// empty list likewise yields the origin.
        /// </summary>
        public static Vector3 GetSoldierCenterPos(List<SoldierInstance> soldierList)
        {
            float minX = float.MaxValue;
            float maxX = float.MinValue;
            float minZ = float.MaxValue;
            float maxZ = float.MinValue;
            for (int i = 0, count = soldierList.Count; i < count; i++)
            {
                Vector3 pos = soldierList[i].transform.localPosition;
                if (pos.x < minX)
                {
                    minX = pos.x;
                }
                if (pos.x > maxX)
                {
                    maxX = pos.x;
                }
                if (pos.z < minZ)
                {
                    minZ = pos.z;
                }
                if (pos.z > maxZ)
                {
                    maxZ = pos.z;
                }
            }

            return new Vector3((minX + maxX) * 0.5f, 0f, (minZ + maxZ) * 0.5f);
        }

        /// <summary>
        /// Returns the local position of the soldier with the greatest x. The strict comparison
        /// keeps the earlier soldier on ties. A y of −1 marks that nothing has been taken yet, so
        /// an empty list returns (0, −1, 0).
        /// </summary>
        public static Vector3 GetSoldierMaxXPos(List<SoldierInstance> soldierList)
        {
            Vector3 posMaxX = new Vector3(0f,-1f,0f);
            for (int i = 0, count = soldierList.Count; i < count; i++)
            {
                SoldierInstance si = soldierList[i];
                Vector3 posSold = si.transform.localPosition;
                if (posMaxX.y == -1f || posMaxX.x < posSold.x )
                {
                    posMaxX = posSold;
                }
            }

            return posMaxX;
        }

        /// <summary>
        /// A linear scan for the soldier nearest to si by 3D local-position distance. targetSi
        /// receives that soldier and the distance is returned. An empty list leaves targetSi null
        /// and returns float.MaxValue. si is not skipped, so if it is in soldierList it is its own
        /// nearest target at distance 0. Ties keep the first soldier in list order.
        /// </summary>
        public static float GetMinDistance(SoldierInstance si, List<SoldierInstance> soldierList, out SoldierInstance targetSi)
        {
            targetSi = null;
            float dis = float.MaxValue;
            for (int i = 0, count = soldierList.Count; i < count; i++)
            {
                SoldierInstance temp = soldierList[i];
                float tempDis = Vector3.Distance(temp.transform.localPosition, si.transform.localPosition);
                if (tempDis < dis)
                {
                    targetSi = temp;
                    dis = tempDis;
                }
            }

            return dis;
        }

        /// <summary>
        /// A comparison for List.Sort: higher Anger sorts first, and equal anger falls back to
        /// SoldierComparePos. The Hp, HpPercent, PhyAtk, PhyDef and MagDef comparers below share
        /// this shape: descending by the stat, then by position, then by formation slot.
        /// </summary>
        public static int SoldierCompareAnger(SoldierInstance a, SoldierInstance b)
        {
            if (a.BattleSoldierInfo.Anger > b.BattleSoldierInfo.Anger)
            {
                return -1;
            }
            else if (a.BattleSoldierInfo.Anger < b.BattleSoldierInfo.Anger)
            {
                return 1;
            }
            else
            {
                return SoldierComparePos(a, b);
            }
        }

        public static int SoldierComparePos(SoldierInstance a, SoldierInstance b)
        {
            // Squared distance from the origin using compareX and compareZ, with the smaller one
            // sorting first. Example: (3, 4) gives 25 and sorts before (0, 6), which gives 36.
            // Equal squares go on to SoldierCompareFormulaIndex.
            float xzA = a.compareX * a.compareX + a.compareZ * a.compareZ;
            float xzB = b.compareX * b.compareX + b.compareZ * b.compareZ;
            if (xzA < xzB)
            {
                return -1;
            }
            else if (xzA > xzB)
            {
                return 1;
            }
            else
            {
                return SoldierCompareFormulaIndex(a, b);
            }
        }

        /// <summary>
        /// Higher current Hp sorts first, with the same position and slot tie-breaks.
        /// </summary>
        public static int SoldierCompareHp(SoldierInstance a, SoldierInstance b)
        {
            if (a.BattleSoldierInfo.Hp > b.BattleSoldierInfo.Hp)
            {
                return -1;
            }
            else if (a.BattleSoldierInfo.Hp < b.BattleSoldierInfo.Hp)
            {
                return 1;
            }
            else
            {
                return SoldierComparePos(a, b);
            }
        }

        /// <summary>
        /// Higher HpPercent sorts first, so the least damaged soldiers lead the sorted list and the
        /// most damaged end it.
        /// </summary>
        public static int SoldierCompareHpPercent(SoldierInstance a, SoldierInstance b)
        {
            if (a.BattleSoldierInfo.HpPercent > b.BattleSoldierInfo.HpPercent)
            {
                return -1;
            }
            else if (a.BattleSoldierInfo.HpPercent < b.BattleSoldierInfo.HpPercent)
            {
                return 1;
            }
            else
            {
                return SoldierComparePos(a, b);
            }
        }

        /// <summary>
        /// Sorts by basePhyAtk, the attack stat that both damage formulas and the healing formula
        /// build on.
        /// </summary>
        public static int SoldierComparePhyAtk(SoldierInstance a, SoldierInstance b)
        {
            if (a.BattleSoldierInfo.propertyData.basePhyAtk > b.BattleSoldierInfo.propertyData.basePhyAtk)
            {
                return -1;
            }
            else if (a.BattleSoldierInfo.propertyData.basePhyAtk < b.BattleSoldierInfo.propertyData.basePhyAtk)
            {
                return 1;
            }
            else
            {
                return SoldierComparePos(a, b);
            }
        }

        /// <summary>
        /// Sorts by basePhyDef, the defence that CalPhyHurt subtracts.
        /// </summary>
        public static int SoldierComparePhyDef(SoldierInstance a, SoldierInstance b)
        {
            if (a.BattleSoldierInfo.propertyData.basePhyDef > b.BattleSoldierInfo.propertyData.basePhyDef)
            {
                return -1;
            }
            else if (a.BattleSoldierInfo.propertyData.basePhyDef < b.BattleSoldierInfo.propertyData.basePhyDef)
            {
                return 1;
            }
            else
            {
                return SoldierComparePos(a, b);
            }
        }

        /// <summary>
        /// Sorts by baseSkillDef, the defence that CalMagHurt subtracts.
        /// </summary>
        public static int SoldierCompareMagDef(SoldierInstance a, SoldierInstance b)
        {
            if (a.BattleSoldierInfo.propertyData.baseSkillDef > b.BattleSoldierInfo.propertyData.baseSkillDef)
            {
                return -1;
            }
            else if (a.BattleSoldierInfo.propertyData.baseSkillDef < b.BattleSoldierInfo.propertyData.baseSkillDef)
            {
                return 1;
            }
            else
            {
                return SoldierComparePos(a, b);
            }
        }

        /// <summary>
        /// Ignores both soldiers and draws Next(0, 2) from the battle's shared Random: 1 maps to −1
        /// and 0 maps to 1. Every call consumes one value from that stream, and the method never
        /// reports two soldiers as equal.
        /// </summary>
        public static int SoldierCompareRandom(SoldierInstance a, SoldierInstance b)
        {
            int r = BattleProxy.instance.Random.Next(0, 2);
            if (r > 0)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// The last tie-break: the lower formulaIndex sorts first. formulaIndex is the formation
        /// slot that ParseClientBattlePlayer copies from the server's position field. 0 comes back
        /// only when the slots match.
        /// </summary>
        public static int SoldierCompareFormulaIndex(SoldierInstance a, SoldierInstance b)
        {
            if (a.BattleSoldierInfo.formulaIndex < b.BattleSoldierInfo.formulaIndex)
            {
                return -1;
            }
            else if (a.BattleSoldierInfo.formulaIndex > b.BattleSoldierInfo.formulaIndex)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        public static int CalBuffResult(int baseValue, int growValue, ushort skillLevel)
        {
            // base + grow × level, computed in int. Example: base 100, grow 20, level 3 gives 160.
            return baseValue + growValue * skillLevel;
        }

        /// <summary>
        /// A skill's flat bonus is base + growRatio × skill level. DaZhao skills apply the same
        /// ratio once more for each point of the sender's baseDaZhaoLv. Example: base 50, ratio 10,
        /// level 4 gives 90, and a DaZhao with baseDaZhaoLv 3 gives 120.
        /// </summary>
        static float CalSkillAddValue(SkillData skillData, uint skillLevel, BattleSoldierInfo sender)
        {
            float skillIncrease = skillData.skillEffBaseValue + skillData.skillEffGrowRatio * skillLevel;
            if (skillData.eSkillType == ESkillType.DaZhao)
            {
                skillIncrease += skillData.skillEffGrowRatio * sender.propertyData.baseDaZhaoLv;
            }
            return skillIncrease;
        }

        public static int CalCrit(BattleSoldierInfo sender, BattleSoldierInfo receiver)
        {
            // Crit chance as an integer percent: the sender's crit minus the receiver's crit
            // resistance, truncated, floored at 0 and capped at 60. Example: 80 − 15 = 65, capped
            // to 60.
            int result = Mathf.Max(0, (int)(sender.propertyData.baseCrit - receiver.propertyData.baseCritDef));
            if (result > 60)
            {
                result = 60;
            }
            return result;
        }

        public static int CalDodge(BattleSoldierInfo sender, BattleSoldierInfo receiver)
        {
            // Dodge chance: the receiver's dodge minus the sender's hit, floored at 0 and capped
            // at 60. The receiver's stat comes first here, unlike CalCrit.
            int result = Mathf.Max(0, (int)(receiver.propertyData.baseDodge - sender.propertyData.baseHit));
            if (result > 60)
            {
                result = 60;
            }

            return result;
        }

        public static int CalFatal(BattleSoldierInfo sender, BattleSoldierInfo receiver)
        {
            // Fatal chance: the sender's fatal minus the receiver's, floored at 0 with no cap. The
            // subtraction happens in float before the truncating cast, so 12.7 − 3 = 9.7 becomes
            // 9.
            return (Mathf.Max(0, (int)(sender.propertyData.baseFatal - receiver.propertyData.baseFatal)));
        }

        public static int CalPhyReduce(BattleSoldierInfo sender, BattleSoldierInfo receiver)
        {
            // The receiver's basePhyReduce minus the sender's, floored at 0. A receiver's lead in
            // this stat is what produces a non-zero value.
            return (Mathf.Max(0, (int)(receiver.propertyData.basePhyReduce - sender.propertyData.basePhyReduce)));
        }

        public static int CalMagReduce(BattleSoldierInfo sender, BattleSoldierInfo receiver)
        {
            // The same receiver-minus-sender difference as CalPhyReduce, using baseMagReduce.
            return (Mathf.Max(0, (int)(receiver.propertyData.baseMagReduce - sender.propertyData.baseMagReduce)));
        }

        public static int CalTakeoffEquip(BattleSoldierInfo sender, BattleSoldierInfo receiver)
        {
            // Armour break: the sender's baseTakeoffEquip minus the receiver's, floored at 0.
            return (Mathf.Max(0, (int)(sender.propertyData.baseTakeoffEquip - receiver.propertyData.baseTakeoffEquip)));
        }

        /// <summary>
        /// Damage from one physical skill hit. The caller decides the five boolean rolls, and
        /// magReduce has no effect in this formula. After the base value, multipliers apply in a
        /// fixed order: crit, fatal, physical reduction, PvP stat, country matchup, four buff
        /// percentages, server-war bonus, PvP/PvE side params, power pressure and god-challenge
        /// scaling. Most floors clamp individual factors, so only the final god-challenge floor
        /// depends on its position in the chain.
        /// </summary>
        public static float CalPhyHurt(SkillData skillData, uint skillLv, BattleSoldierInfo sender,
            BattleSoldierInfo receiver, BuffEffect senderBuffEffect, BuffEffect receiverBuffEffect,
            bool crit, bool fatal, bool phyReduce, bool magReduce, bool takeoffEquip)
        {
            // A skill flagged as final returns its raw base value and skips defence, stars, crits,
            // buffs and every mode multiplier.
            if (skillData.skillEffBaseValueIsFinal)
            {
                return skillData.skillEffBaseValue;
            }

            float result = 0;
            // The attack term is basePhyAtk × skillEffAddRatio + CalSkillAddValue. Example: attack
            // 1000, ratio 1.2 and a flat bonus of 200 give 1400.
            float tempAtk = (sender.propertyData.basePhyAtk *
                skillData.skillEffAddRatio + CalSkillAddValue(skillData, skillLv, sender));
            // Defence can never push the value below 20% of the attack term: 1400 gives a floor of
            // 280.
            float minPhyHurt = tempAtk * 0.2f;
            // Armour break counts the receiver's basePhyDef at 65%, for this subtraction only.
            // Example: 1400 − 500 = 900, but with armour break 1400 − 325 = 1075.
            float temp = tempAtk - (takeoffEquip ? receiver.propertyData.basePhyDef * 0.65f : receiver.propertyData.basePhyDef);
            // Star factor: 10% per star that the sender is above the receiver, with the receiver
            // counted as at least 4 stars. Sender 5 against receiver 3 gives 1 + (5 − 4) × 0.1 =
            // 1.1, and sender 2 against receiver 6 gives 0.6.
            float starMutiply = 1f + (sender.starLevel - Mathf.Max(4, (int)receiver.starLevel)) * 0.1f;
            result = Mathf.Max(minPhyHurt, temp) * starMutiply;
            if (crit)
            {
                // Crit scales by 1.5 + baseCritDam/100, so a critDam of 20 gives ×1.7. Fatal then
                // doubles this, making ×3.4 when both hit.
                result *= (1.5f + sender.propertyData.baseCritDam / 100f);
            }
            if (fatal)
            {
                result *= 2f;
            }
            if (phyReduce)
            {
                // A physical reduction roll removes the fraction set globally by
                // GameData.battlePhyReduceParam.
                result *= (1f - GameData.GetGameData().battlePhyReduceParam);
            }

            if (GameData.GetGameData().IsPvp(BattleProxy.instance.BattleStartInfo.eMapSubType))
            {
                // PvP only: 1 + (the attacker's AtkHurtPVP − the defender's DefHurtPVP)/100,
                // floored at 0.01. Example: 15 against 5 gives ×1.1.
                result = result * Mathf.Max(0.01f, 1f + (sender.propertyData.baseAtkHurtPVP - receiver.propertyData.baseDefHurtPVP) * 0.01f);
            } 

            // Country matchup. temp1 is the sender's attack bonus against the receiver's country,
            // and temp2 is the receiver's defence bonus against the sender's country. NaN stays
            // when a country is outside Wei, Shu, Wu and QunXiong, so a WeiLai or Null soldier on
            // either side skips the factor. Example: a Shu sender hitting Wu with atkHurtWu 10
            // against defHurtShu 4 gives ×1.06.
            float temp1 = float.NaN, temp2 = float.NaN;
            switch (sender.eCountry)
            {
                case ECountry.Wei:
                    temp2 = receiver.propertyData.baseDefHurtWei;
                    break;
                case ECountry.Shu:
                    temp2 = receiver.propertyData.baseDefHurtShu;
                    break;
                case ECountry.Wu:
                    temp2 = receiver.propertyData.baseDefHurtWu;
                    break;
                case ECountry.QunXiong:
                    temp2 = receiver.propertyData .baseDefHurtQunxiong;
                    break;
            }
            switch (receiver.eCountry)
            {
                case ECountry.Wei:
                    temp1 = sender.propertyData.baseAtkHurtWei;
                    break;
                case ECountry.Shu:
                    temp1 = sender.propertyData.baseAtkHurtShu;
                    break;
                case ECountry.Wu:
                    temp1 = sender.propertyData.baseAtkHurtWu;
                    break;
                case ECountry.QunXiong:
                    temp1 = sender.propertyData.baseAtkHurtQunxiong;
                    break;
            }
            if (!float.IsNaN(temp1) && !float.IsNaN(temp2))
            {
                result = result * Mathf.Max(0.01f, 1f + (temp1 - temp2) * 0.01f);
            }

            // Buff results are integer percentages applied as 1 + v/100 and clamped at 0; a zero
            // result is skipped. For example, +30 gives ×1.3 and −40 gives ×0.6. −150 gives ×0,
            // which zeroes the hit for every later multiplier; only the god-challenge floor of 1
            // can lift it again.
            int modifyBuffResultInt = senderBuffEffect.GetBuffResultByType(EBuffResultType.phyAtkHurt);
            float buffParam;
            if (modifyBuffResultInt != 0)
            {
                buffParam = modifyBuffResultInt * 0.01f + 1f;
                if (buffParam < 0)
                {
                    buffParam = 0;
                }
                result *= buffParam;
            }
            // finalAtkHurt is read in both damage formulas, while phyAtkHurt only affects physical
            // hits.
            modifyBuffResultInt = senderBuffEffect.GetBuffResultByType(EBuffResultType.finalAtkHurt);
            if (modifyBuffResultInt != 0)
            {
                buffParam = modifyBuffResultInt * 0.01f + 1f;
                if (buffParam < 0)
                {
                    buffParam = 0;
                }
                result *= buffParam;
            }

            // These come from the receiver's buffs, so positive values raise the damage it takes.
            modifyBuffResultInt = receiverBuffEffect.GetBuffResultByType(EBuffResultType.phyDefHurt);
            if (modifyBuffResultInt != 0)
            {
                buffParam = modifyBuffResultInt * 0.01f + 1f;
                if (buffParam < 0)
                {
                    buffParam = 0;
                }
                result *= buffParam;
            }
            modifyBuffResultInt = receiverBuffEffect.GetBuffResultByType(EBuffResultType.finalDefHurt);
            if (modifyBuffResultInt != 0)
            {
                buffParam = modifyBuffResultInt * 0.01f + 1f;
                if (buffParam < 0)
                {
                    buffParam = 0;
                }
                result *= buffParam;
            }

            //服务器势力战攻防修正
            if (BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.ServerJiFenWar
                || BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.ServerZhengbaWar)
            {
                // Server faction wars give ×1.1 when the sender's country equals the country
                // ServerWarProxy records for the sender's side: myCountryInBattle for the own
                // side, enemyCountryInBattle for enemies.
                if (!sender.isEnemy)
                {
                    if (ServerWar.Model.ServerWarProxy.instance.myCountryInBattle == sender.eCountry)
                    {
                        result *= 1.1f;
                    }
                }
                else
                {
                    if (ServerWar.Model.ServerWarProxy.instance.enemyCountryInBattle == sender.eCountry)
                    {
                        result *= 1.1f;
                    }
                }
            }

            // Per-soldier tuning multipliers: PvP maps use pvpAtkParam and pvpDefParam, and every
            // other map uses the pve pair. NaN means unset and leaves the result unchanged.
            if (GameData.GetGameData().IsPvp(BattleProxy.instance.BattleStartInfo.eMapSubType))
            {
                if (!float.IsNaN(sender.pvpAtkParam))
                {
                    result *= sender.pvpAtkParam;
                }
                if (!float.IsNaN(receiver.pvpDefParam))
                {
                    result *= receiver.pvpDefParam;
                }
            }
            else
            {
                if (!float.IsNaN(sender.pveAtkParam))
                {
                    result *= sender.pveAtkParam;
                }
                if (!float.IsNaN(receiver.pveDefParam))
                {
                    result *= receiver.pveDefParam;
                }
            }

            // Power pressure applies only when both capacities are non-zero. Own-side attackers
            // are always scaled by my/enemy capacity, and enemies only in PvP by enemy/my. The
            // ratio is capped at 1, so the stronger side is untouched. It is then mapped so that
            // baoDiForcePressBegin gives 0 and 1 gives 1, floored at 0.01. Example: begin 0.5 and
            // ratio 0.75 give (0.75 − 0.5)/0.5 = 0.5, and ratio 0.4 gives 0.01.
            if (BattleProxy.instance.BattleStartInfo.enemyFightingCapacity != 0
                && BattleProxy.instance.BattleStartInfo.myFightingCapacity != 0)
            {
                float fightRatio = float.NaN;
                if (sender.isEnemy)
                {
                    if (GameData.GetGameData().IsPvp(BattleProxy.instance.BattleStartInfo.eMapSubType))
                    {
                        fightRatio = (float)BattleProxy.instance.BattleStartInfo.enemyFightingCapacity /
                            (float)BattleProxy.instance.BattleStartInfo.myFightingCapacity;
                    }
                }
                else
                {
                    fightRatio = (float)BattleProxy.instance.BattleStartInfo.myFightingCapacity /
                            (float)BattleProxy.instance.BattleStartInfo.enemyFightingCapacity;
                }

                if (!float.IsNaN(fightRatio))
                {
                    result *= Math.Max(0.01f, (Math.Min(1f, fightRatio) - GameData.GetGameData().baoDiForcePressBegin) / (1f - GameData.GetGameData().baoDiForcePressBegin));
                }
            }

            // God challenge, own side only: the specified hero's hits use
            // godChallengeIncreasingDmg, and every other hero's use godChallengeDecreasingDmg. The
            // physical formula matches by hero id alone. ParseClientBattlePlayer sets both
            // multipliers to 1 when no hero is specified.
            if (!sender.isEnemy)
            {
                if (BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.GodChallenge)
                {
                    if (sender.heroInfo.data.id == BattleProxy.instance.BattleStartInfo.godChallengeSpecificHeroId)
                    {
                        result *= BattleProxy.instance.BattleStartInfo.godChallengeIncreasingDmg;
                    }
                    else
                    {
                        result *= BattleProxy.instance.BattleStartInfo.godChallengeDecreasingDmg;

                        // Only the decreasing branch is floored at 1, so a reduced hero still
                        // deals at least 1 damage per hit.
                        result = Mathf.Max(result, 1f);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The magical counterpart of CalPhyHurt, with the same order of multipliers, and phyReduce
        /// has no effect here. It differs in subtracting baseSkillDef, in its reduction roll and
        /// buff types, and in its god-challenge test, which also accepts the specified hero's combo
        /// skill IDs. The attack term is still built from basePhyAtk, into which BCalPropertyData
        /// folds both strength and intelligence.
        /// </summary>
        public static float CalMagHurt(SkillData skillData, uint skillLv, BattleSoldierInfo sender,
            BattleSoldierInfo receiver, BuffEffect senderBuffEffect, BuffEffect receiverBuffEffect,
            bool crit, bool fatal, bool phyReduce, bool magReduce, bool takeoffEquip)
        {
            if (skillData.skillEffBaseValueIsFinal)
            {
                return skillData.skillEffBaseValue;
            }

            float result = 0;
            float tempAtk = (sender.propertyData.basePhyAtk *
                skillData.skillEffAddRatio + CalSkillAddValue(skillData, skillLv, sender));
            float minMagHurt = tempAtk * 0.2f;
            // Armour break counts the receiver's baseSkillDef at 65%, and the result is floored at
            // 20% of the attack term as in the physical formula.
            float temp = tempAtk - (takeoffEquip ? receiver.propertyData.baseSkillDef * 0.65f : receiver.propertyData.baseSkillDef);
            float starMutiply = 1f + (sender.starLevel - Mathf.Max(4, (int)receiver.starLevel)) * 0.1f;
            result = Mathf.Max(minMagHurt, temp) * starMutiply;

            if (crit)
            {
                result *= (1.5f + sender.propertyData.baseCritDam / 100f);
            }
            if (fatal)
            {
                result *= 2f;
            }
            if (magReduce)
            {
                // A magic reduction roll removes the fraction set by
                // GameData.battleMagReduceParam.
                result *= (1f - GameData.GetGameData().battleMagReduceParam);
            }

            if (GameData.GetGameData().IsPvp(BattleProxy.instance.BattleStartInfo.eMapSubType))
            {
                result = result * Mathf.Max(0.01f, 1f + (sender.propertyData.baseAtkHurtPVP - receiver.propertyData.baseDefHurtPVP) * 0.01f);
            }

            // The same country matchup as the physical formula: the sender's attack bonus against
            // the receiver's country minus the receiver's defence bonus against the sender's
            // country.
            float temp1 = float.NaN, temp2 = float.NaN;
            switch (sender.eCountry)
            {
                case ECountry.Wei:
                    temp2 = receiver.propertyData.baseDefHurtWei;
                    break;
                case ECountry.Shu:
                    temp2 = receiver.propertyData.baseDefHurtShu;
                    break;
                case ECountry.Wu:
                    temp2 = receiver.propertyData.baseDefHurtWu;
                    break;
                case ECountry.QunXiong:
                    temp2 = receiver.propertyData.baseDefHurtQunxiong;
                    break;
            }
            switch (receiver.eCountry)
            {
                case ECountry.Wei:
                    temp1 = sender.propertyData.baseAtkHurtWei;
                    break;
                case ECountry.Shu:
                    temp1 = sender.propertyData.baseAtkHurtShu;
                    break;
                case ECountry.Wu:
                    temp1 = sender.propertyData.baseAtkHurtWu;
                    break;
                case ECountry.QunXiong:
                    temp1 = sender.propertyData.baseAtkHurtQunxiong;
                    break;
            }
            if (!float.IsNaN(temp1) && !float.IsNaN(temp2))
            {
                result = result * Mathf.Max(0.01f, 1f + (temp1 - temp2) * 0.01f);
            }

            // magAtkHurt is the magic-only sender buff, and finalAtkHurt below is shared with
            // physical hits.
            int modifyBuffResultInt = senderBuffEffect.GetBuffResultByType(EBuffResultType.magAtkHurt);
            float buffParam;
            if (modifyBuffResultInt != 0)
            {
                buffParam = modifyBuffResultInt * 0.01f + 1f;
                if (buffParam < 0)
                {
                    buffParam = 0;
                }
                result *= buffParam;
            }

            modifyBuffResultInt = senderBuffEffect.GetBuffResultByType(EBuffResultType.finalAtkHurt);
            if (modifyBuffResultInt != 0)
            {
                buffParam = modifyBuffResultInt * 0.01f + 1f;
                if (buffParam < 0)
                {
                    buffParam = 0;
                }
                result *= buffParam;
            }

            // magDefHurt comes from the receiver's buffs, and finalDefHurt below is shared with
            // physical hits.
            modifyBuffResultInt = receiverBuffEffect.GetBuffResultByType(EBuffResultType.magDefHurt);
            if (modifyBuffResultInt != 0)
            {
                buffParam = modifyBuffResultInt * 0.01f + 1f;
                if (buffParam < 0)
                {
                    buffParam = 0;
                }
                result *= buffParam;
            }
            modifyBuffResultInt = receiverBuffEffect.GetBuffResultByType(EBuffResultType.finalDefHurt);
            if (modifyBuffResultInt != 0)
            {
                buffParam = modifyBuffResultInt * 0.01f + 1f;
                if (buffParam < 0)
                {
                    buffParam = 0;
                }
                result *= buffParam;
            }

            //服务器势力战攻防修正
            if (BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.ServerJiFenWar
                || BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.ServerZhengbaWar)
            {
                if (!sender.isEnemy)
                {
                    if (ServerWar.Model.ServerWarProxy.instance.myCountryInBattle == sender.eCountry)
                    {
                        result *= 1.1f;
                    }
                }
                else
                {
                    if (ServerWar.Model.ServerWarProxy.instance.enemyCountryInBattle == sender.eCountry)
                    {
                        result *= 1.1f;
                    }
                }
            }

            if (GameData.GetGameData().IsPvp(BattleProxy.instance.BattleStartInfo.eMapSubType))
            {
                if (!float.IsNaN(sender.pvpAtkParam))
                {
                    result *= sender.pvpAtkParam;
                }
                if (!float.IsNaN(receiver.pvpDefParam))
                {
                    result *= receiver.pvpDefParam;
                }
            }
            else
            {
                if (!float.IsNaN(sender.pveAtkParam))
                {
                    result *= sender.pveAtkParam;
                }
                if (!float.IsNaN(receiver.pveDefParam))
                {
                    result *= receiver.pveDefParam;
                }
            }

            if (BattleProxy.instance.BattleStartInfo.enemyFightingCapacity != 0
                && BattleProxy.instance.BattleStartInfo.myFightingCapacity != 0)
            {
                float fightRatio = float.NaN;
                if (sender.isEnemy)
                {
                    if (GameData.GetGameData().IsPvp(BattleProxy.instance.BattleStartInfo.eMapSubType))
                    {
                        fightRatio = (float)BattleProxy.instance.BattleStartInfo.enemyFightingCapacity /
                            (float)BattleProxy.instance.BattleStartInfo.myFightingCapacity;
                    }
                }
                else
                {
                    fightRatio = (float)BattleProxy.instance.BattleStartInfo.myFightingCapacity /
                            (float)BattleProxy.instance.BattleStartInfo.enemyFightingCapacity;
                }

                if (!float.IsNaN(fightRatio))
                {
                    result *= Math.Max(0.01f, (Math.Min(1f, fightRatio) - GameData.GetGameData().baoDiForcePressBegin) / (1f - GameData.GetGameData().baoDiForcePressBegin));
                }
            }

            if (!sender.isEnemy)
            {
                //大神挑战 指定技能增伤处理
                if (BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.GodChallenge)
                {
                    // A hit qualifies for the increase if its skill is one of the specified hero's
                    // combo skills or the sender is that hero, so other heroes using those skill
                    // IDs are boosted too.
                    if (BattleProxy.instance.BattleStartInfo.godChallengeSpecificSkillIds.Contains(skillData.id)
                        || sender.heroInfo.data.id == BattleProxy.instance.BattleStartInfo.godChallengeSpecificHeroId)
                    {
                        result *= BattleProxy.instance.BattleStartInfo.godChallengeIncreasingDmg;
                    }
                    else
                    {
                        result *= BattleProxy.instance.BattleStartInfo.godChallengeDecreasingDmg;

                        result = Mathf.Max(result, 1f);
                    }
                }
            }

            return result;
        }

        public static float CalHpRecovery(SkillData skillData, uint skillLv, BattleSoldierInfo sender, BattleSoldierInfo receiver, BuffEffect receiverBuffEffect)
        {
            // Healing: attack term × (1 + sender cureAtk/100 + receiver cureDef/100). Example: an
            // attack term of 1000 with cureAtk 20 and cureDef 10 gives 1300. No defence, star,
            // crit or final-value check applies here.
            float result = (sender.propertyData.basePhyAtk *
                skillData.skillEffAddRatio + CalSkillAddValue(skillData, skillLv, sender))
                * (1f + sender.propertyData.baseCureAtk / 100f + receiver.propertyData.baseCureDef / 100f);

            // The receiver's finalHPRecover buff scales the heal the same way buffs scale damage:
            // −50 turns 1300 into 650, and anything at −100 or below heals nothing.
            int resultInt = receiverBuffEffect.GetBuffResultByType(EBuffResultType.finalHPRecover);
            if (resultInt != 0)
            {
                float buffParam = resultInt * 0.01f + 1f;
                if (buffParam < 0)
                {
                    buffParam = 0;
                }
                result *= buffParam;
            }

            return result;
        }

        public static float CalAngerRecovery(SkillData skillData, uint skillLv, BattleSoldierInfo sender)
        {
            // Anger gain is just the skill's flat bonus. Example: base 20, ratio 5, level 2 gives
            // 30.
            return (CalSkillAddValue(skillData, skillLv, sender));
        }

        public static float CalHpSteal(float hp, BattleSoldierInfo sender, SkillData skillData)
        {
            float result = 0;
            // Range(0, 100) yields 0 to 99, so battleHpStealRatio works as a percent chance. This
            // roll uses UnityEngine.Random, not BattleProxy.instance.Random.
            int random = UnityEngine.Random.Range(0, 100);
            if (random < GameData.GetGameData().battleHpStealRatio)
            {
                // A successful roll heals hp × baseHpEat/100: 1000 damage with baseHpEat 15 gives
                // 150. A failed roll returns 0.
                result = hp * sender.propertyData.baseHpEat * 0.01f;
            }

            return result;
        }

        #endregion

        #region 计算角色属性

        /// <summary>
        /// 计算攻击间隔
        /// </summary>
        public static float CalAtkInterval(float baseAtkInterval, uint atkSpeed)
        {
            // Shrinks the interval as base × (1 − 50s/(10000 + 100s)). s = 0 keeps the base value,
            // and s = 100 gives 5000/20000 = 0.25, so 0.75 × base. As s grows the fraction
            // approaches 0.5, so the interval stays above half the base.
            return (baseAtkInterval * (1f - (atkSpeed * 50u) / (float)(10000f + (float)(atkSpeed * 100f))));
        }

        /// <summary>
        /// 计算强化系数
        /// </summary>
        private static float BCalStrengthenCof(ushort strengthenLevel)
        {
            // A cumulative piecewise-linear multiplier for the hero's table properties. Each level
            // adds 1, levels past 2 add 2 more, past 5 add 4, past 9 add 8 and past 14 add 16,
            // plus 1 overall. Level 0 gives 1, and level 10 gives 10 + 16 + 20 + 8 + 1 = 55.
            short sLevel = (short)strengthenLevel;
            float result = sLevel * 1f +
                (Mathf.Max(0, sLevel - 2) * 2f) +
                (Mathf.Max(0, sLevel - 5) * 4f) +
                (Mathf.Max(0, sLevel - 9) * 8f) +
                (Mathf.Max(0, sLevel - 14) * 16f) + 1;
            return result;
        }

        /// <summary>
        /// 计算武力
        /// </summary>
        private static float BCalStrength(HeroInfo hi, PropertyData add, PropertyData percent)
        {
            // Growth for the current star × effective level, where each star above 3 counts as 5
            // extra levels: level 60 at star 5 counts as 70. The result then goes through
            // GetHeroBaseValue with the system bonuses.
            float heroValueTemp = hi.data.GetstrengthGrowByStar(hi.StarLevel) * (hi.level + Mathf.Max(hi.StarLevel - 3, 0) * 5);
            return GetHeroBaseValue(hi, EPropertyType.Force, heroValueTemp, add, percent);
        }

        /// <summary>
        /// 计算智力
        /// </summary>
        private static float BCalIntelligence(HeroInfo hi, PropertyData add, PropertyData percent)
        {
            // Same shape as BCalStrength, using intelligence growth.
            float heroValueTemp = hi.data.GetIntelligenceGrowByStar(hi.StarLevel) * (hi.level + Mathf.Max(hi.StarLevel - 3, 0) * 5);
            return GetHeroBaseValue(hi, EPropertyType.Intelligence, heroValueTemp, add, percent);
        }

        /// <summary>
        /// 计算统帅
        /// </summary>
        private static float BCalCommand(HeroInfo hi, PropertyData add, PropertyData percent)
        {
            // Same shape as BCalStrength, using command growth.
            float heroValueTemp = hi.data.GetCommandGrowByStar(hi.StarLevel) * (hi.level + Mathf.Max(hi.StarLevel - 3, 0) * 5);
            return GetHeroBaseValue(hi, EPropertyType.Command, heroValueTemp, add, percent);
        }

        /// <summary>
        /// 获取英雄的基础+加法，汇总相应属性
        /// </summary>
        private static float GetHeroBaseValue(HeroInfo hi, EPropertyType type, float heroValue, PropertyData add, PropertyData percent)
        {
            float addAdd = 0;
            float addPercent = 0;
            HeroUtil.GetPropertyByType(type, add, percent, out addAdd, out addPercent);
            // (heroValue + flat bonus) × (1 + percent/100). Example: 700 + 50 with 10% gives 825.
            return (heroValue + addAdd) * (1 + addPercent / 100);
        }

        /// <summary>
        /// 计算属性
        /// </summary>
        public static PropertyData BCalPropertyData(HeroInfo hi, PropertyData addPdValue, PropertyData addPdPercent, bool isBattleEnemy)
        {
            // Builds a hero's battle properties. The table properties are scaled by the strengthen
            // coefficient, the system bonuses are gathered, and the three honour stats derived
            // from them are converted into attack and defence. Flat and percent bonuses are then
            // applied, and hpMax is rebuilt separately at the end.
            float strengthenCof = BCalStrengthenCof(hi.StrengthenLevel);

            PropertyData addPDBase = hi.data.propertyData * strengthenCof;
            PropertyData addPDTotalValue = new PropertyData();
            PropertyData addPDTotalPercent = new PropertyData();
            GetAllSystemPropertyData(hi, out addPDTotalValue, out addPDTotalPercent, isBattleEnemy);

            float honorStrength = BCalStrength(hi, addPDTotalValue, addPDTotalPercent);
            float honorIntelligence = BCalIntelligence(hi, addPDTotalValue, addPDTotalPercent);
            float honorCommand = BCalCommand(hi, addPDTotalValue, addPDTotalPercent);

            // Honour conversion: attack gains strength + intelligence, physical defence gains 10%
            // of strength + 30% of command, and skill defence gains 10% of intelligence + 30% of
            // command. Example: strength 500, intelligence 300 and command 400 add 800, 170 and
            // 150.
            addPDBase.basePhyAtk += honorStrength + honorIntelligence;
            addPDBase.basePhyDef += honorStrength * 0.10f + honorCommand * 0.30f;
            addPDBase.baseSkillDef += honorIntelligence * 0.10f + honorCommand * 0.30f;

            // Flat values from all sources are summed with the base, percents are summed, and
            // every field becomes final × (1 + percent/100), including the strengthened base part.
            PropertyData final = addPDBase + addPDTotalValue + addPdValue;
            PropertyData finalP = addPDTotalPercent + addPdPercent;

            PropertyData addition = final + final * finalP / 100f;

            // hpMax = (command × 18 + table hp × coefficient + flat hp bonuses) × (1 + hp
            // percent/100). Example: command 100, table hp 50 and coefficient 55 give 4550; a 500
            // hp bonus gives 5050, and 10% gives 5555.
            float hpCalHonor = honorCommand * 18 + hi.data.propertyData.baseHp * strengthenCof;
            //血量要减去英雄自身血量资质后在系统计算，防止主角等配表血量为0导致其他加成计算有误
            float hpValue = final.baseHp - hi.data.propertyData.baseHp * strengthenCof;
            addition.hpMax = (hpCalHonor + hpValue) * (1 + finalP.baseHp / 100f);

            return addition;
        }

        /// <summary>
        /// Monsters skip strengthening and honour stats: (table + flat) × (1 + percent/100), field
        /// by field.
        /// </summary>
        public static PropertyData BCalPropertyData(MonsterData md, PropertyData addPdValue, PropertyData addPdPercent)
        {
            PropertyData final = md.propertyData + addPdValue;
            PropertyData finalP = addPdPercent;

            return final + final * finalP / 100f;
        }

        /// <summary>
        /// 获取所有系统加成的属性加值
        /// </summary>
        private static void GetAllSystemPropertyData(HeroInfo hi, out PropertyData addPdTotalValue, out PropertyData addPdTotalPercent, bool isBattleEnemy)
        {
            // Both outputs are assigned again in full at the end. The soul pair stays an empty
            // PropertyData, so it adds nothing to the totals.
            addPdTotalValue = new PropertyData();
            addPdTotalPercent = new PropertyData();

            PropertyData addPDSoulValue = new PropertyData();
            PropertyData addPDSoulPercent = new PropertyData();

            PropertyData addPDTalentValue, addPDTalentPercent;
            HeroUtil.GetTotalTalentProperData(hi, out addPDTalentValue, out addPDTalentPercent);

            PropertyData addPDEquipValue, addPDEquipPercent;
            HeroUtil.GetTotalEquipProperData(hi, out addPDEquipValue, out addPDEquipPercent);

            PropertyData addPDSkillValue, addPDSkillPercent;
            HeroUtil.GetTotalSkillProperData(hi, out addPDSkillValue, out addPDSkillPercent);

            PropertyData addPDSuitValue, addPDSuitPercent;
            HeroUtil.GetTotalSuitProperData(hi, out addPDSuitValue, out addPDSuitPercent);

            PropertyData addPDMasterValue, addPDMasterPercent;
            HeroUtil.GetTotalStrengthenMasterProperData(hi, out addPDMasterValue, out addPDMasterPercent);

            PropertyData addPDFashionValue, addPDFashionPercent;
            HeroUtil.GetFashionContentProperData(hi, out addPDFashionValue, out addPDFashionPercent);

            PropertyData addPDHuaShenValue, addPDHuaShenPercent;
            HeroUtil.GetTotalHuaShenProperData(hi, out addPDHuaShenValue, out addPDHuaShenPercent);

            PropertyData addPDOffcialRankValue, addPDOffcialRankPercent;
            HeroUtil.GetOffcialRankProperData(hi, out addPDOffcialRankValue, out addPDOffcialRankPercent, isBattleEnemy);

            PropertyData addGuildTechValue, addGuildTechPercent;
            HeroUtil.GetGuildTechProperData(hi, out addGuildTechValue, out addGuildTechPercent, isBattleEnemy);

            PropertyData addGodWeaponValue, addGodWeaponPercent;
            HeroUtil.GetGodWeaponProperData(hi, out addGodWeaponValue, out addGodWeaponPercent, isBattleEnemy);

            PropertyData addPDRefineNewValue, addPDRefineNewPercent;
            HeroUtil.GetQquipNewRefineSkill(hi, out addPDRefineNewValue, out addPDRefineNewPercent);
            
            PropertyData addPDWingsValue, addPDWingsPercent;
            HeroUtil.GetWingsProperData(hi, out addPDWingsValue, out addPDWingsPercent);

            PropertyData addUnchartedValue, addUnchartedPercent;
            HeroUtil.GetUnchartedProperData(hi, out addUnchartedValue, out addUnchartedPercent, isBattleEnemy);

            // Flat and percent totals are summed field by field across the gathered sources.
            // isBattleEnemy only reaches the rank, guild tech, god weapon and uncharted lookups.
            addPdTotalValue = addPDTalentValue + addPDEquipValue + addPDSkillValue + addPDSuitValue + addPDMasterValue +
                addPDFashionValue + addPDOffcialRankValue + addPDSoulValue + addGuildTechValue + addGodWeaponValue + addPDRefineNewValue + addPDHuaShenValue + addPDWingsValue;
            addPdTotalPercent = addPDTalentPercent + addPDEquipPercent + addPDSkillPercent + addPDSuitPercent + addPDMasterPercent +
                addPDFashionPercent + addPDOffcialRankPercent + addPDSoulPercent + addGuildTechPercent + addGodWeaponPercent + addPDRefineNewPercent + addPDHuaShenPercent + addPDWingsPercent;
        }

        /// <summary>
        /// 使用传入的属性计算出战斗力
        /// </summary>
        public static int BCalFightingCapacity(HeroInfo hi, ESortieHeroType type, bool isSupport = false)
        {
            // Resolves the formation and support formation for the sortie type through
            // GetHeroPropertyData, then scores the resulting properties.
            PropertyData hiPD = GetHeroPropertyData(hi, type, isSupport);
            return (BCalFightingCapacity(hi, hiPD));
        }

        public static int BCalFightingCapacity(HeroInfo hi, List<uint> formation, List<uint> supportFormation, bool isSupport = false)
        {
            PropertyData hiPD = GetHeroPropertyData(hi, formation, supportFormation, isSupport);
            return (BCalFightingCapacity(hi, hiPD));
        }

        public static int BCalFightingCapacity(HeroInfo hi, PropertyData hiPD)
        {
            // Power = (hp + 3 × physical def + 3 × magic def + 10 × attack + 10 × anger) × (1 +
            // secondary stats, each divided by 50, 100 or 200). Example: hp 10000, defences 500
            // and 400, attack 2000 and anger 0 give 32700. With only crit 20 and hit 10 that
            // becomes × 1.3 = 42510, then it is truncated to int.
            float baseHp = hiPD.GetProperty(EPropertyType.HpMax);//血量
            float basePhyDef = hiPD.GetProperty(EPropertyType.PhyDef);//物防
            float baseMagDef = hiPD.GetProperty(EPropertyType.MagDef);//法防
            float basePhyAtk = hiPD.GetProperty(EPropertyType.PhyAtk);//物攻
            float anger = hiPD.GetProperty(EPropertyType.AngerBase);//怒气

            float baseDodge = hiPD.GetProperty(EPropertyType.DodgeLv);//闪避
            float baseCrit = hiPD.GetProperty(EPropertyType.BaseCrit);//暴击
            float baseHit = hiPD.GetProperty(EPropertyType.HitLv);//命中
            float baseCritDef = hiPD.GetProperty(EPropertyType.BaseCritDef);//暴抗
            float baseCritDam = hiPD.GetProperty(EPropertyType.BaseCritDam);//暴抗伤
            float baseAtksteal = hiPD.GetProperty(EPropertyType.EatHpLv);//吸血
            float fatal = hiPD.GetProperty(EPropertyType.Fatal);//致命
            float basePhyReduce = hiPD.GetProperty(EPropertyType.PhyReduce);//减免物攻
            float baseMagReduce = hiPD.GetProperty(EPropertyType.MagReduce);//法术减免
            float baseTakeoffEquip = hiPD.GetProperty(EPropertyType.TakeoffEquip);//破甲
            float atkHurtPVP = hiPD.GetProperty(EPropertyType.AtkHurtPVP);//攻方PVP伤害修正
            float defHurtPVP = hiPD.GetProperty(EPropertyType.DefHurtPVP);//守方PVP伤害修正

            float atkHurtWei = hiPD.GetProperty(EPropertyType.AtkHurtWei);//攻方魏伤害修正
            float atkHurtShu = hiPD.GetProperty(EPropertyType.AtkHurtShu);//攻方蜀伤害修正
            float atkHurtWu = hiPD.GetProperty(EPropertyType.AtkHurtWu);//攻方吴伤害修正
            float atkHurtQunxiong = hiPD.GetProperty(EPropertyType.AtkHurtQunxiong);//攻方群伤害修正
            float defHurtWei = hiPD.GetProperty(EPropertyType.DefHurtWei);//守方魏伤害修正
            float defHurtShu = hiPD.GetProperty(EPropertyType.DefHurtShu);//守方蜀伤害修正
            float defHurtWu = hiPD.GetProperty(EPropertyType.DefHurtWu);//守方吴伤害修正
            float defHurtQunxiong = hiPD.GetProperty(EPropertyType.DefHurtQunxiong);//守方群伤害修正

            float result =
                    (baseHp +
                            basePhyDef * 3f +
                            baseMagDef * 3f +
                            basePhyAtk * 10f +
                            anger * 10f)
                        *
                        (1f +
                        baseDodge / 100f + baseCrit / 100f + baseHit / 100f + baseCritDef / 100f +
                        baseCritDam / 100f + baseAtksteal / 50f + fatal / 50f + basePhyReduce / 100f + baseMagReduce / 100f + baseTakeoffEquip / 50f + atkHurtPVP / 100f + defHurtPVP / 100f + atkHurtWei / 200f + atkHurtShu / 100f +
                        atkHurtWu / 200f + atkHurtQunxiong / 200f + defHurtWei / 200f + defHurtShu / 200f + defHurtWu / 200f + defHurtQunxiong / 200f);

            return (int)result;
        }

        public static float BCalTotalFightCapacity(List<HeroInfo> formationHeroInfoList,
            List<HeroInfo> supportHeroInfoList, ESortieHeroType type)
        {
            float result = 0;

            // Team power is the fielded heroes' sum plus 20% of the support team's power: 100000
            // and 30000 give 106000.
            float totalSupportPower = ArrangeHeroUtil.GetSupportTeamPower(supportHeroInfoList, type);
            float totalHeroPower = 0;
            for (int i = 0, count = formationHeroInfoList.Count; i < count; i++)
            {
                totalHeroPower += BCalFightingCapacity(formationHeroInfoList[i], type);
            }

            result = totalHeroPower + totalSupportPower * 20f / 100f;
            return result;
        }

        /// <summary>
        /// Same total from id lists, except each fielded hero is scored against the formations
        /// passed in rather than the ones GameProxy holds.
        /// </summary>
        public static float BCalTotalFightCapacity(List<uint> formationHeroList,
            List<uint> supportHeroList, ESortieHeroType type)
        {
            float result = 0;

            float totalSupportPower = ArrangeHeroUtil.GetSupportTeamPower(HeroProxy.instance.GetHeroesList(supportHeroList), type);
            float totalHeroPower = 0;
            List<HeroInfo> temp = HeroProxy.instance.GetHeroesList(formationHeroList);
            for (int i = 0, count = temp.Count; i < count; i++)
            {
                totalHeroPower += BCalFightingCapacity(temp[i], formationHeroList, supportHeroList);
            }

            result = totalHeroPower + totalSupportPower * 20f / 100f;
            return result;
        }

        /// <summary>
        /// Scores the local player's saved formation and support formation for the given sortie
        /// type.
        /// </summary>
        public static float CalTotalFightCapacityByLocal(ESortieHeroType type)
        {
            List<HeroInfo> supportHeroInfoList = HeroProxy.instance.GetHeroesList(Game.Model.GameProxy.instance.GetSupportFormation(type));
            List<HeroInfo> formationHeroInfoList = HeroProxy.instance.GetHeroesList(Game.Model.GameProxy.instance.GetFormation(type));

            return BCalTotalFightCapacity(formationHeroInfoList, supportHeroInfoList, type);
        }

        /// <summary>
        /// Force, Intelligence and Command return the honour value with system bonuses only,
        /// without team skills or fates. Any other property is read from the full property data of
        /// GetHeroPropertyData.
        /// </summary>
        public static float GetHeroBaseAttributeCal(EPropertyType type, HeroInfo hi, ESortieHeroType sortieType)
        {
            float result = 0;
            switch (type)
            {
                case EPropertyType.Force:
                    PropertyData pAdd, pPercent;
                    GetAllSystemPropertyData(hi, out pAdd, out pPercent, false);
                    result = BCalStrength(hi, pAdd , pPercent);
                    break;
                case EPropertyType.Intelligence:
                    GetAllSystemPropertyData(hi, out pAdd, out pPercent, false);
                    result = BCalIntelligence(hi, pAdd, pPercent);
                    break;
                case EPropertyType.Command:
                    GetAllSystemPropertyData(hi, out pAdd, out pPercent, false);
                    result = BCalCommand(hi, pAdd, pPercent);
                    break;
                default:
                    result = GetHeroPropertyData(hi, sortieType, false).GetProperty(type);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Looks up the current formation and support formation for the sortie type, then computes
        /// as the list-based overload does.
        /// </summary>
        public static PropertyData GetHeroPropertyData(HeroInfo hi, ESortieHeroType type, bool isSupport = false)
        {
            List<uint> formation = Game.Model.GameProxy.instance.GetFormation(type);
            List<uint> supportFormation = Game.Model.GameProxy.instance.GetSupportFormation(type);
            return GetHeroPropertyData(hi, formation, supportFormation, isSupport);
        }

        public static PropertyData GetHeroPropertyData(HeroInfo hi, List<uint> formation,
            List<uint> supportFormation, bool isSupport = false)
        {
            // The accumulators start from the fashion collection bonus over every hero that
            // HeroProxy holds, not just the fielded ones. Team skills and fates are then added
            // into the same two sets.
            PropertyData totalFashionValue = new PropertyData();
            PropertyData totalFashionPercent = new PropertyData();
            HeroUtil.GetFashionTotalCollectProperData(HeroProxy.instance.GetHeroesList(), out totalFashionValue, out totalFashionPercent);

            //计算队伍技能
            Dictionary<ESkillReceiverFilter3, PropertyData> dicValue, dicPercent;
            // A fielded hero receives its formation's team-skill bonuses from the All bucket plus
            // the bucket that matches its own country.
            if (formation.Contains(hi.data.id))
            {
                HeroUtil.GetAllHeroTotalSkillProperData(HeroProxy.instance.GetHeroesList(formation), out dicValue, out dicPercent);

                if (dicValue.ContainsKey(ESkillReceiverFilter3.All))
                {
                    totalFashionValue += dicValue[ESkillReceiverFilter3.All];
                }
                if (dicPercent.ContainsKey(ESkillReceiverFilter3.All))
                {
                    totalFashionPercent += dicPercent[ESkillReceiverFilter3.All];
                }
                switch (hi.data.eCountry)
                {
                    // A hero with a Null country receives only the All bucket.
                    case ECountry.Null:
                        break;

                    case ECountry.Wei:
                        if (dicValue.ContainsKey(ESkillReceiverFilter3.WeiGuo))
                        {
                            totalFashionValue += dicValue[ESkillReceiverFilter3.WeiGuo];
                        }
                        if (dicPercent.ContainsKey(ESkillReceiverFilter3.WeiGuo))
                        {
                            totalFashionPercent += dicPercent[ESkillReceiverFilter3.WeiGuo];
                        }
                        break;
                    case ECountry.Shu:
                        if (dicValue.ContainsKey(ESkillReceiverFilter3.ShuGuo))
                        {
                            totalFashionValue += dicValue[ESkillReceiverFilter3.ShuGuo];
                        }
                        if (dicPercent.ContainsKey(ESkillReceiverFilter3.ShuGuo))
                        {
                            totalFashionPercent += dicPercent[ESkillReceiverFilter3.ShuGuo];
                        }
                        break;
                    case ECountry.Wu:
                        if (dicValue.ContainsKey(ESkillReceiverFilter3.WuGuo))
                        {
                            totalFashionValue += dicValue[ESkillReceiverFilter3.WuGuo];
                        }
                        if (dicPercent.ContainsKey(ESkillReceiverFilter3.WuGuo))
                        {
                            totalFashionPercent += dicPercent[ESkillReceiverFilter3.WuGuo];
                        }
                        break;
                    case ECountry.QunXiong:
                        if (dicValue.ContainsKey(ESkillReceiverFilter3.QunXiong))
                        {
                            totalFashionValue += dicValue[ESkillReceiverFilter3.QunXiong];
                        }
                        if (dicPercent.ContainsKey(ESkillReceiverFilter3.QunXiong))
                        {
                            totalFashionPercent += dicPercent[ESkillReceiverFilter3.QunXiong];
                        }
                        break;
                    case ECountry.WeiLai:
                        if (dicValue.ContainsKey(ESkillReceiverFilter3.WeiLai))
                        {
                            totalFashionValue += dicValue[ESkillReceiverFilter3.WeiLai];
                        }
                        if (dicPercent.ContainsKey(ESkillReceiverFilter3.WeiLai))
                        {
                            totalFashionPercent += dicPercent[ESkillReceiverFilter3.WeiLai];
                        }
                        break;
                }
            }
            else
            {
                // A hero outside the formation only counts its own skills, and every bucket is
                // added whatever its country filter.
                List<HeroInfo> tempHeroList = new List<HeroInfo>() { hi };
                HeroUtil.GetAllHeroTotalSkillProperData(tempHeroList, out dicValue, out dicPercent);
                foreach (KeyValuePair<ESkillReceiverFilter3, PropertyData> item in dicValue)
                {
                    totalFashionValue += item.Value;
                }

                foreach (KeyValuePair<ESkillReceiverFilter3, PropertyData> item in dicPercent)
                {
                    totalFashionPercent += item.Value;
                }
            }

            Dictionary<uint, PropertyData> dicFateAddPropertyValue, dicFateAddPropertyPercent;
            // Non-support heroes get fate bonuses. A fielded hero's fates are computed with the
            // whole formation and support list, and an unfielded hero's with itself alone and an
            // empty support list.
            if (!isSupport)
            {
                //单个英雄战力上需要现实羁绊加成后的属性
                List<FateData> tempFate;
                Dictionary<uint, List<FateData>> tempFateDic;
                List<FateData> tempFateShow;
                List<uint> tempFormation = new List<uint>();
                List<uint> tempSupportFormation = new List<uint>();
                List<HeroInfo> tempHeroFate = new List<HeroInfo>();
                List<HeroInfo> tempSupportHeroFate = new List<HeroInfo>();
                if (formation.Contains(hi.data.id))
                {
                    tempFormation.AddRange(formation);
                    tempHeroFate = HeroProxy.instance.GetHeroesList(tempFormation);
                    // Clear empties only the copy made by AddRange, so the caller's formation list
                    // is untouched. tempFormation then refers to supportFormation but is only
                    // read.
                    tempFormation.Clear();
                    tempFormation = supportFormation;
                    tempSupportHeroFate = HeroProxy.instance.GetHeroesList(tempFormation);
                }
                else
                {
                    tempFormation.Add(hi.data.id);
                    tempHeroFate = HeroProxy.instance.GetHeroesList(tempFormation);
                }

                HeroUtil.CalHeroFateDetail(tempHeroFate, tempSupportHeroFate,
                out dicFateAddPropertyValue, out dicFateAddPropertyPercent, out tempFate,
                out tempFateDic, out tempFateShow);
            }
            else
            {
                // Support heroes take their bonuses from GetEquipNewPropertyData over the support
                // formation, keyed by hero id, in place of fates.
                List<uint> formationTemp = supportFormation;
                List<HeroInfo> totalHeroInfo = HeroProxy.instance.GetHeroesList(formationTemp);

                HeroUtil.GetEquipNewPropertyData(totalHeroInfo, out dicFateAddPropertyValue, out dicFateAddPropertyPercent);
            }
            // A hero with no entry in either dictionary simply gets no fate or support bonus.
            if (dicFateAddPropertyValue.ContainsKey(hi.data.id))
            {
                totalFashionValue += dicFateAddPropertyValue[hi.data.id];
            }
            if (dicFateAddPropertyPercent.ContainsKey(hi.data.id))
            {
                totalFashionPercent += dicFateAddPropertyPercent[hi.data.id];
            }

            // isBattleEnemy is false, so rank, guild tech and god weapon bonuses come from the
            // local player's own data.
            return BCalPropertyData(hi, totalFashionValue, totalFashionPercent, false); ;
        }
        #endregion

        #region 计算被动技能
        /// <summary>
        /// Applies or withdraws one soldier's passive skills on their receivers, skipping skills
        /// whose level is 0 or less. Friend always resolves to BattleProxy's MySoldierList and
        /// Enemy to EnemySoldierList, whichever side soldierInstance is on; any other filter finds
        /// no one. Filter3 then narrows by country, and Self adds no receiver in this method. Each
        /// receiver gets the caster's current skill level.
        /// </summary>
        public static void CalPassiveSkill(SoldierInstance soldierInstance, bool isAdd)
        {
            List<SkillData> skillDataList = soldierInstance.BattleSoldierInfo.GetSkillDataListByESkillType(ESkillType.Passive);

            for (int i = 0, count = skillDataList.Count; i < count; i++)
            {
                SkillData sd = skillDataList[i];
                if (soldierInstance.BattleSoldierInfo.GetLevelBySkillId(sd.id) <= 0)
                    continue;

                List<SoldierInstance> tempTarget1 = null;
                // A fresh list is built for each skill, so the shared soldier lists from
                // BattleProxy are only read, never changed.
                List<SoldierInstance> siList = new List<SoldierInstance>();

                switch (sd.eSkillReceiverFilter1)
                {
                    case ESkillReceiverFilter1.Friend:
                        tempTarget1 = BattleProxy.instance.MySoldierList;
                        break;
                    case ESkillReceiverFilter1.Enemy:
                        tempTarget1 = BattleProxy.instance.EnemySoldierList;
                        break;
                    default:
                        tempTarget1 = new List<SoldierInstance>();
                        break;

                }
                switch (sd.eSkillReceiverFilter3)
                {
                    case ESkillReceiverFilter3.Self:
                        break;
                    case ESkillReceiverFilter3.All:
                        siList.AddRange(tempTarget1);
                        break;
                    case ESkillReceiverFilter3.ShuGuo:
                        for (int k = 0, count1 = tempTarget1.Count; k < count1; k++)
                        {
                            SoldierInstance si = tempTarget1[k];
                            if (si.BattleSoldierInfo.eCountry == ECountry.Shu)
                            {
                                siList.Add(si);
                            }
                        }
                        break;
                    case ESkillReceiverFilter3.WuGuo:
                        for (int k = 0, count1 = tempTarget1.Count; k < count1; k++)
                        {
                            SoldierInstance si = tempTarget1[k];
                            if (si.BattleSoldierInfo.eCountry == ECountry.Wu)
                            {
                                siList.Add(si);
                            }
                        }
                        break;
                    case ESkillReceiverFilter3.WeiGuo:
                        for (int k = 0, count1 = tempTarget1.Count; k < count1; k++)
                        {
                            SoldierInstance si = tempTarget1[k];
                            if (si.BattleSoldierInfo.eCountry == ECountry.Wei)
                            {
                                siList.Add(si);
                            }
                        }
                        break;
                    case ESkillReceiverFilter3.QunXiong:
                        for (int k = 0, count1 = tempTarget1.Count; k < count1; k++)
                        {
                            SoldierInstance si = tempTarget1[k];
                            if (si.BattleSoldierInfo.eCountry == ECountry.QunXiong)
                            {
                                siList.Add(si);
                            }
                        }
                        break;
                    case ESkillReceiverFilter3.WeiLai:
                        for (int k = 0, count1 = tempTarget1.Count; k < count1; k++)
                        {
                            SoldierInstance si = tempTarget1[k];
                            if (si.BattleSoldierInfo.eCountry == ECountry.WeiLai)
                            {
                                siList.Add(si);
                            }
                        }
                        break;
                }

                if (isAdd)
                {
                    for (int k = 0, count1 = siList.Count; k < count1; k++)
                    {
                        SoldierInstance si = siList[k];
                        si.AddPassiveSkill(sd, soldierInstance.BattleSoldierInfo.GetLevelBySkillId(sd.id));
                    }
                }
                else
                {
                    for (int k = 0, count1 = siList.Count; k < count1; k++)
                    {
                        SoldierInstance si = siList[k];
                        si.RemovePassiveSkill(sd, soldierInstance.BattleSoldierInfo.GetLevelBySkillId(sd.id));
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every passive from scratch: all soldiers are cleared first, and then each
        /// re-adds its own passives. Because a soldier can also receive other soldiers' passives,
        /// every clear is done before any passive is added. The own side comes before the
        /// enemy side.
        /// </summary>
        public static void CalPassiveSkill()
        {
            // A snapshot of both sides, so the clearing pass and the adding pass walk the same set
            // of soldiers.
            List<SoldierInstance> total = new List<SoldierInstance>();
            total.AddRange(BattleProxy.instance.MySoldierList);
            total.AddRange(BattleProxy.instance.EnemySoldierList);

            for (int i = 0, count = total.Count; i < count; i++)
            {
                total[i].ClearPassiveSkill();
            }
            for (int i = 0, count = total.Count; i < count; i++)
            {
                SoldierInstance si = total[i];
                CalPassiveSkill(si, true);
            }
        }
        #endregion

        #region 映射
        /// <summary>
        /// Fills bsi for each non-null side, own side first. Only the own-side pass sets the
        /// god-challenge fields and reads uncharted buffs, so a null myCbp leaves those fields as
        /// they were.
        /// </summary>
        public static void ParseClientBattlePlayer(ClientBattlePlayer myCbp, ClientBattlePlayer enemyCbp, ref BattleStartInfo bsi, EMapSubType eMapSubType, object paramsValue = null)
        {
            if (myCbp != null)
            {
                ParseClientBattlePlayer(myCbp, ref bsi, false, eMapSubType, paramsValue);
            }
            if (enemyCbp != null)
            {
                ParseClientBattlePlayer(enemyCbp, ref bsi, true, eMapSubType, paramsValue);
            }
        }

        /// <summary>
        /// For one side: copies header fields and rebuilds the rank, guild and god-weapon sets. It
        /// then creates six empty slots, computes fates, VIP or mode data and fashion, and places a
        /// BattleSoldierInfo for each hero at its server position.
        /// </summary>
        private static void ParseClientBattlePlayer(ClientBattlePlayer cbp, ref BattleStartInfo bsi, bool isEnemy, EMapSubType eMapSubType, object paramsValue)
        {
            //BattleSoldierInfo.effect 传过来就是战斗力无需计算 直接赋值给战斗力变量
            List<BattleSoldierInfo> biList;
            if (isEnemy)
            {
                // The server's effect value is stored as fighting capacity as is. The damage
                // formulas use it for the power-pressure ratio, which is skipped while either
                // side's capacity is 0.
                bsi.enemyFightingCapacity = cbp.effect;
                bsi.enemyPlayerName = cbp.charName;
                bsi.enemyServerName = cbp.server_name;
                bsi.enemyPhotoId = cbp.photo;

                // Fresh sets are created before the ref reads, so each parse starts empty rather
                // than adding to an earlier battle's values.
                bsi.enemyOfficialRankPDValue = new PropertyData();
                bsi.enemyOfficialRankPDPercent = new PropertyData();
                OfficialRank.Model.OfficialRankProxy.instance.ReadAllPropByRankId(cbp.position, ref bsi.enemyOfficialRankPDValue, ref bsi.enemyOfficialRankPDPercent);

                bsi.enemyGuildSkillPDValue = new PropertyData();
                bsi.enemyGuildSkillPDPercent = new PropertyData();
                Guild.Model.GuildProxy.instance.ReadAllPropBySkillLevels(cbp.guild_skill, ref bsi.enemyGuildSkillPDValue, ref bsi.enemyGuildSkillPDPercent);

                bsi.enemyGodWeaponPDValue = new PropertyData();
                bsi.enemyGodWeaponPDPercent = new PropertyData();
                GodWeapon.Model.GodWeaponProxy.instance.ReadTotalPropsByWeapons(cbp.handbook, ref bsi.enemyGodWeaponPDValue, ref bsi.enemyGodWeaponPDPercent);

                biList = bsi.enemySoldierInfoList = new List<BattleSoldierInfo>();
            }
            else
            {
                bsi.myFightingCapacity = cbp.effect;
                bsi.myPlayerName = cbp.charName;
                bsi.myServerName = cbp.server_name;
                bsi.myPhotoId = cbp.photo;

                bsi.myOfficialRankPDValue = new PropertyData();
                bsi.myOfficialRankPDPercent = new PropertyData();
                OfficialRank.Model.OfficialRankProxy.instance.ReadAllPropByRankId(cbp.position, ref bsi.myOfficialRankPDValue, ref bsi.myOfficialRankPDPercent);

                bsi.myGuildSkillPDValue = new PropertyData();
                bsi.myGuildSkillPDPercent = new PropertyData();
                Guild.Model.GuildProxy.instance.ReadAllPropBySkillLevels(cbp.guild_skill, ref bsi.myGuildSkillPDValue, ref bsi.myGuildSkillPDPercent);

                bsi.myGodWeaponPDValue = new PropertyData();
                bsi.myGodWeaponPDPercent = new PropertyData();
                Zenlavio.GodWeapon.Model.GodWeaponProxy.instance.ReadTotalPropsByWeapons(cbp.handbook, ref bsi.myGodWeaponPDValue, ref bsi.myGodWeaponPDPercent);

                if (eMapSubType == EMapSubType.Uncharted)
                {
                    // Uncharted buffs are read only for the own side on Uncharted maps. The target
                    // sets are passed by ref without being reset here.
                    Zenlavio.Uncharted.Model.UnchartedProxy.instance.ReadUnchartedBuffs(cbp.secrethole_buff, ref bsi.myUnchartedPDValue, ref bsi.myUnchartedPDPercent);
                }

                biList = bsi.mySoldierInfoList = new List<BattleSoldierInfo>();
            }

            // Six slots indexed by formation position. Positions without a hero stay null, and a
            // position of 6 or more throws ArgumentOutOfRangeException.
            for (byte i = 0; i < 6; i++)
            {
                biList.Add(null);
            }

            List<HeroInfo> heroList = new List<HeroInfo>();//英雄
            List<HeroInfo> assistHeroList = new List<HeroInfo>();//助阵武将

            for (int i = 0, count = cbp.hero.Count; i < count; i++)
            {
                // HeroInfo is built from the server's hero data, not from the local HeroProxy, so
                // enemy snapshots need no local copy.
                heroList.Add(new HeroInfo(cbp.hero[i]));
            }
            for (int i = 0, count = cbp.assist_hero.Count; i < count; i++)
            {
                assistHeroList.Add(new HeroInfo(cbp.assist_hero[i]));
            }

            Dictionary<uint, PropertyData> heroFateValue, heroFatePercent;
            List<FateData> allFateDataHave;//当前出战队伍激活的羁绊ID,默认服务器下发的
            Dictionary<uint, List<FateData>> allFateDataDic;
            List<FateData> allFateDataHaveWithTips;//已激活以及带tips的羁绊ID,
            // Fates are computed from the fielded and assist heroes. The two dictionaries are
            // later indexed directly by hero id, so each fielded hero needs an entry or
            // KeyNotFoundException is thrown.
            HeroUtil.CalHeroFateDetail(heroList, assistHeroList,
                out heroFateValue, out heroFatePercent, out allFateDataHave,
                out allFateDataDic, out allFateDataHaveWithTips);

            // VIP bonuses exist only for Expedition, Arena, WorldBoss and Guild_War, each using
            // that side's vipLevel with CalProperty(base, add, 1). Other map types leave both sets
            // null.
            PropertyData totalVipValue = null, totalVipPercent = null;
            switch (eMapSubType)
            {
                case EMapSubType.Expedition:
                    VipData vipDataBloodyBattle = VipData.GetVipData(cbp.vipLevel);
                    totalVipValue = PropertyData.CalProperty(vipDataBloodyBattle.bloodyBattleBaseValue, vipDataBloodyBattle.bloodyBattleAddValue, 1);
                    totalVipPercent = PropertyData.CalProperty(vipDataBloodyBattle.bloodyBattleBasePercent, vipDataBloodyBattle.bloodyBattleAddPercent, 1);
                    break;
                case EMapSubType.Arena:
                    VipData vipData = VipData.GetVipData(cbp.vipLevel);
                    totalVipValue = PropertyData.CalProperty(vipData.arenaBattleBaseValue, vipData.arenaBattleAddValue, 1);
                    totalVipPercent = PropertyData.CalProperty(vipData.arenaBattleBasePercent, vipData.arenaBattleAddPercent, 1);
                    break;
                case EMapSubType.WorldBoss:
                    VipData vipDataWorldBoss = VipData.GetVipData(cbp.vipLevel);
                    totalVipValue = PropertyData.CalProperty(vipDataWorldBoss.worldBossBattleBaseValue, vipDataWorldBoss.worldBossBattleAddValue, 1);
                    totalVipPercent = PropertyData.CalProperty(vipDataWorldBoss.worldBossBattleBasePercent, vipDataWorldBoss.worldBossBattleAddPercent, 1);
                    break;
                case EMapSubType.Guild_War:
                    VipData vipDataGuildWar = VipData.GetVipData(cbp.vipLevel);
                    totalVipValue = PropertyData.CalProperty(vipDataGuildWar.guildWarBaseValue, vipDataGuildWar.guildWarAddValue, 1);
                    totalVipPercent = PropertyData.CalProperty(vipDataGuildWar.guildWarBasePercent, vipDataGuildWar.guildWarAddPercent, 1);
                    break;
                case EMapSubType.GodChallenge:
                    if (!isEnemy)
                    {
                        // God-challenge settings come from the activity data for the map's
                        // chapter.
                        ActivityData ad = ActivityData.GetActivityData(bsi.mapData.chapterID);
                        bsi.godChallengeSpecificHeroId = ad.godChallengeSpecificHeroId;

                        // A specified hero id of 0 means no hero is singled out: the skill list is
                        // empty and both multipliers are 1, so the god-challenge step changes
                        // nothing.
                        if (bsi.godChallengeSpecificHeroId == 0)
                        {
                            bsi.godChallengeSpecificSkillIds = new List<uint>();
                            bsi.godChallengeIncreasingDmg = 1f;
                            bsi.godChallengeDecreasingDmg = 1f;
                        }
                        else
                        {
                            HeroData hd = HeroData.GetHeroData(bsi.godChallengeSpecificHeroId);
                            bsi.godChallengeSpecificSkillIds = new List<uint>();

                            ComboSkillData temp;
                            // Every combo skill of the specified hero adds its skill ID, which
                            // CalMagHurt checks for the damage increase.
                            for (int i = 0, count = hd.combosSkillIDArr.Length; i < count; i++)
                            {
                                temp = ComboSkillData.GetComboSkillData(hd.combosSkillIDArr[i]);
                                bsi.godChallengeSpecificSkillIds.Add(temp.skillID);
                            }

                            bsi.godChallengeIncreasingDmg = ad.godHeroFinalDamageBonus;
                            bsi.godChallengeDecreasingDmg = ad.notGodHeroFinalDamageBonus;
                        }
                    }
                    break;
            }

            PropertyData fashionTotalValue = null, fashionTotalPercent = null;
            // Each fashion hero is built with isActivateFashion set and the two extra arguments
            // set to 1, and only feeds the collection bonus. With no fashion heroes both sets stay
            // null.
            if (cbp.fashionHero.Count > 0)
            {
                List<HeroInfo> heroFashion = new List<HeroInfo>();
                for (int i = 0, count = cbp.fashionHero.Count; i < count; i++)
                {
                    HeroInfo hi = new HeroInfo(cbp.fashionHero[i], 1, 1);
                    hi.isActivateFashion = true;
                    heroFashion.Add(hi);
                }

                HeroUtil.GetFashionTotalCollectProperData(heroFashion, out fashionTotalValue, out fashionTotalPercent);
            }

            // assignAtk is declared outside the loop. It is set per hero only for the own side in
            // WorldBoss and stays NaN everywhere else.
            float assignAtk = float.NaN;
            PropertyData ptd = null, ptp = null;
            for (int i = 0, count = cbp.hero.Count; i < count; i++)
            {
                Protocol.ClientBattleHero cbh = cbp.hero[i];
                HeroInfo hi = new HeroInfo(cbh);
                if (!isEnemy)
                {
                    //我方攻击怪物战
                    if (eMapSubType == EMapSubType.WorldBoss)
                    {
                        // paramsValue must hold a boxed uint; a boxed value of any other type
                        // makes this unboxing throw InvalidCastException. Type 1 gives three times
                        // the hero's effect, and every other type gives the effect itself.
                        uint dmgType = (uint)paramsValue;
                        //paramsValue HurtType 伤害类型  无限伤害0  挥杖伤害1  指定伤害2
                        switch (dmgType)
                        {
                            case 0:
                                assignAtk = cbh.effect;
                                break;
                            case 1:
                                assignAtk = cbh.effect * 3f;
                                break;
                            default:assignAtk = cbh.effect;
                                break;
                        }
                    }
                }

                // The same VIP and fashion sets are passed to every hero on this side.
                ptd = totalVipValue + fashionTotalValue;
                ptp = totalVipPercent + fashionTotalPercent;

                // The loop index i is passed along with the hero, while fate lookups use the hero
                // id.
                var battleSoldierInfo = new BattleSoldierInfo(hi, heroFateValue[hi.data.id],
                    heroFatePercent[hi.data.id], ptd, ptp, i, isEnemy);
                // formulaIndex picks the slot in biList and also serves as the last tie-break in
                // the soldier comparers.
                battleSoldierInfo.formulaIndex = (int)cbh.postion;
                biList[battleSoldierInfo.formulaIndex] = battleSoldierInfo;

                PropertyData pdZero = new PropertyData(true);
                // Each of the five sets is reassigned to the result of adding a new
                // PropertyData(true) to itself.
                battleSoldierInfo.propertyData = pdZero + battleSoldierInfo.propertyData;
                battleSoldierInfo.fatePDValue = pdZero + battleSoldierInfo.fatePDValue;
                battleSoldierInfo.fatePDPercent = pdZero + battleSoldierInfo.fatePDPercent;
                battleSoldierInfo.elsePDValue = pdZero + battleSoldierInfo.elsePDValue;
                battleSoldierInfo.elsePDPercent = pdZero + battleSoldierInfo.elsePDPercent;

                // When an assigned attack exists, it replaces basePhyAtk and the attack entries of
                // the fate and else bonus sets are zeroed. The assigned value alone then sets the
                // attack term that the damage formulas use.
                if (!float.IsNaN(assignAtk))
                {
                    battleSoldierInfo.propertyData.basePhyAtk = assignAtk;
                    battleSoldierInfo.fatePDValue.basePhyAtk = 0;
                    battleSoldierInfo.fatePDPercent.basePhyAtk = 0;
                    battleSoldierInfo.elsePDValue.basePhyAtk = 0;
                    battleSoldierInfo.elsePDPercent.basePhyAtk = 0;
                }
            }
        }
        #endregion
    }
}
