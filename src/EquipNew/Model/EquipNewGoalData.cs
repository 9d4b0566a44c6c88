/*
 * Loads equipment goal rows from the config/equipgoal CSV on first use, keyed by the GoalID
 * column, and caches them in static fields. GetGoalDataList groups the same rows by goal type once
 * and serves later calls from that grouping. Clear resets the row cache so the next lookup
 * reparses the file.
 */
using System.Collections.Generic;
using GameBase;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;

namespace Zenlavio.EquipNew.Model
{
    public class EquipNewGoalData
    {
        private static Dictionary<uint, EquipNewGoalData> _equipNewGoalDataDic;

        public static Dictionary<uint, EquipNewGoalData> GetEquipNewGoalDataDic()
        {
            if (_equipNewGoalDataDic == null)
            {
                _equipNewGoalDataDic = CSVUtil.Parse<uint, EquipNewGoalData>("config/equipgoal", "GoalID");
            }

            return _equipNewGoalDataDic;
        }

        public static EquipNewGoalData GetEquipNewGoalDataDicByID(uint goalID)
        {
            // Triggers the lazy load first; an unknown goalID returns null.
            GetEquipNewGoalDataDic();

            if (_equipNewGoalDataDic.ContainsKey(goalID))
            {
               return _equipNewGoalDataDic[goalID];
            }

            return null;
        }

        private static Dictionary<EEquipNewGoalType, List<EquipNewGoalData>> goalTypeDic;
        public static List<EquipNewGoalData> GetGoalDataList(EEquipNewGoalType type)
        {
            // Built once: every row is appended to the list for its goalType, in dictionary
            // enumeration order. A type with no rows logs an error and returns null rather than an
            // empty list.
            if (goalTypeDic == null)
            {
                goalTypeDic = new Dictionary<EEquipNewGoalType, List<EquipNewGoalData>>();
                GetEquipNewGoalDataDic();
                foreach (var item in _equipNewGoalDataDic)
                {
                    if (!goalTypeDic.ContainsKey(item.Value.goalType))
                    {
                        List<EquipNewGoalData> newType = new List<EquipNewGoalData>();
                        newType.Add(item.Value);
                        goalTypeDic.Add(item.Value.goalType, newType);
                    }
                    else
                    {
                        goalTypeDic[item.Value.goalType].Add(item.Value);
                    }
                }
            }

            if (goalTypeDic.ContainsKey(type))
            {
                return goalTypeDic[type];
            }
            else
            {
                MDebug.LogError("不存在对应的类型");
                return null;
            }
        }

        public static void Clear()
        {
            _equipNewGoalDataDic = null;
        }

        [CSVElement("GoalID")]
        public uint goalID;

        [CSVElement("GoalType")]
        public EEquipNewGoalType goalType;

        [CSVElement("GoalLevel")]
        public uint goalLevel;

        [CSVElement("GoalVal")]
        public uint goalVal;

        [CSVElement("GoalproVal")]
        public string GoalPropertyAdd
        {
            set
            {
                // The literal "0" means no bonus and yields an empty PropertyData; any other text
                // is parsed as a compound property string into _goalPropertyAdd.
                if (value != "0")
                {
                    _goalPropertyAdd = PropertyData.PaseCompoundPropertyDataFromString(value);
                }
                else
                {
                    _goalPropertyAdd = new PropertyData();
                }
            }
        }

        [CSVElement("GoalproPer")]
        public string GoalPropertyPercent
        {
            set
            {
                // Same "0" rule as GoalPropertyAdd, stored in _goalPropertyPercent.
                if (value != "0")
                {
                    _goalPropertyPercent = PropertyData.PaseCompoundPropertyDataFromString(value);
                }
                else
                {
                    _goalPropertyPercent = new PropertyData();
                }
            }
        }
        
        /// <summary>
        /// Written only by the two column setters above.
        /// </summary>
        public PropertyData _goalPropertyAdd;
        public PropertyData _goalPropertyPercent;
    }
}
