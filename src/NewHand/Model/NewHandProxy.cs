/*
 * Tracks beginner-guide progress as a uint step number and maps each step number to the class that
 * implements that step. Start builds an ordered list of step numbers and two dictionaries, one
 * from number to type and one from type to number. GetNextStepIndex, GetStepType, GetStepIndex and
 * setting CurrentStep to zero therefore only work after Start has run. The value
 * (uint)int.MaxValue marks the guide as finished: InNewHand is false only for it, GetNextStepIndex
 * returns it after the last step, and CurrentStep is forced to it when game data turns the guide
 * off.
 */
using Zenlavio.Game.Model;
using Zenlavio.NewHand.Controller;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.NewHand.Model
{
    /// <summary>
    /// 新手引导获取数据
    /// </summary>
    public class NewHandProxy : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; a second instance's Awake throws instead of replacing it.
        /// </summary>
        public static NewHandProxy instance = null;

        private Dictionary<uint, Type> _stepDic;
        private Dictionary<Type, uint> _stepDicReverse;
        private List<uint> _stepList;

        /// <summary>
        /// Starts at 0, which InNewHand counts as still in the guide, because only
        /// (uint)int.MaxValue means finished.
        /// </summary>
        private uint _currentStep = 0;
        private string _currentFunctionOpenName = string.Empty;

        public bool isFirstNewHandBattle;
        public bool newHandMustComboSkill = false;

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("NewHandProxy must be singleton");
            }
            instance = this;
        }

        void Start()
        {
            InitSteps();
        }

        /// <summary>
        /// 获取下一个阶段Index
        /// </summary>
        /// <returns></returns>
        public uint GetNextStepIndex(uint stepIndex)
        {
            // Zero means no step has been reached yet, so the first listed step (100) is returned.
            if (stepIndex == 0)
            {
                return _stepList[0];
            }

            int len = _stepList.IndexOf(stepIndex);
            // A number that is not in _stepList gives 0, and passing that 0 back in on the next
            // call restarts from the first step.
            if (len < 0)
            {
                return 0;
            }

            len++;
            // After the last step, e.g. 1700, the finished marker 2147483647 is returned;
            // otherwise the following entry is returned, e.g. 300 gives 400.
            if (len >= _stepList.Count)
            {
                return (uint)int.MaxValue;
            }

            return _stepList[len];
        }

        public bool InFunctionOpenStep
        {
            get
            {
                // False when no function-open name is set or when the name is the one excluded
                // below; in every other case the answer comes from NewHandController's
                // parallel-open flag.
                if (string.IsNullOrEmpty(_currentFunctionOpenName))
                {
                    return false;
                }
                if ("FUNCTION_OPEN_REBEL_ARMY" == _currentFunctionOpenName)
                    return false;
                return NewHandController.instance._IsParallelOpenStep;
            }
        }

        public string CurrentFunctionOpenName
        {
            get
            {
                return _currentFunctionOpenName;
            }
            set
            {
                _currentFunctionOpenName = value;
            }
        }

        /// <summary>
        /// 检查是否是新手引导阶段
        /// </summary>
        public bool InNewHand
        {
            get
            {
                return _currentStep != (uint)int.MaxValue;
            }
        }

        public uint CurrentStep
        {
            get
            {
                return _currentStep;
            }
            set
            {
                // When game data has the guide turned off, any assigned value is replaced by the
                // finished marker, so InNewHand becomes false.
                if (!GameData.GetGameData().useNewHand)
                {
                    _currentStep = (uint)int.MaxValue;
                }
                else
                {
                    // Zero is mapped to the first step, 100, so callers can restart the guide
                    // without knowing the step numbers.
                    if (value == 0)
                    {
                        _currentStep = _stepList[0];
                    }
                    else
                    {
                        _currentStep = value;
                    }
                }
            }
        }

        public Type GetStepType(uint stepIndex)
        {
            if (_stepDic.ContainsKey(stepIndex))
            {
                return _stepDic[stepIndex];
            }
            return null;
        }

        public uint GetStepIndex(Type type)
        {
            if (_stepDicReverse.ContainsKey(type))
            {
                return _stepDicReverse[type];
            }
            // Unknown types give 0, which GetNextStepIndex treats as "before the first step".
            return 0;
        }

        private void InitSteps()
        {
            // The order of this list defines the step sequence used by GetNextStepIndex; each
            // number here needs a matching entry in _stepDic.
            _stepList = new List<uint>()
            {
                100,
                200,
                300,
                400,
                500,
                600,
                700,
                800,
                900,
                1000,
                1100,
                1200,
                1300,
                1400,
                1500,
                1600,
                1700
            };

            _stepDic = new Dictionary<uint, Type>();
            _stepDic.Add(100, typeof(Step00100));
            _stepDic.Add(200, typeof(Step00200));
            _stepDic.Add(300, typeof(Step00300));
            _stepDic.Add(400, typeof(Step00400));
            _stepDic.Add(500, typeof(Step00500));
            _stepDic.Add(600, typeof(Step00600));
            _stepDic.Add(700, typeof(Step00700));
            _stepDic.Add(800, typeof(Step00800));
            _stepDic.Add(900, typeof(Step00900));
            _stepDic.Add(1000, typeof(Step01000));
            _stepDic.Add(1100, typeof(Step01100));
            _stepDic.Add(1200, typeof(Step01200));
            _stepDic.Add(1300, typeof(Step01300));
            _stepDic.Add(1400, typeof(Step01400));
            _stepDic.Add(1500, typeof(Step01500));
            _stepDic.Add(1600, typeof(Step01600));
            _stepDic.Add(1700, typeof(Step01700));

            // Built from _stepDic so the two maps stay inverse of each other; Add throws if two
            // step numbers share one type.
            _stepDicReverse = new Dictionary<Type, uint>();
            foreach (var kv in _stepDic)
            {
                _stepDicReverse.Add(kv.Value, kv.Key);
            }
        }
    }
}
