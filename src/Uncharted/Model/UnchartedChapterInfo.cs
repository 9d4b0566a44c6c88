/*
 * Tracks a player's progress in one chapter: best stars per stage and their running total, the
 * current stage, opened box count, spendable stars and robot battle power, next to the chapter's
 * config row. RefreshStageStar and RefreshStageStarByInfo keep the stars list and the total in
 * step, and IsChapterCleared compares the list length with the configured stage count. A robot
 * power lookup goes from stage and difficulty to a robot id in the config, then to a power stored
 * by SetRobotPowers, which has to run first.
 */
using System.Collections.Generic;

namespace Zenlavio.Uncharted.Model
{
    public class UnchartedChapterInfo
    {
        UnchartedChapterData _data;

        // 通过每一关的0~3星得分情况
        List<byte> _stars;

        // 历史上获得的星星总数
        int _totalStarCount;

        // 该章节含有的机器人怪及其战斗力
        Dictionary<uint, uint> _robotPowerDic;
        // 正在进行的关卡索引
        int _currentStageIndex;

        // 已经开取的宝箱次数
        int _boxTimes;

        int _remainStarCount;

        public UnchartedChapterInfo(uint chapterId, int HistoryStarCount)
        {
            // Looks up the config row, so an unknown chapter id throws here.
            _data = UnchartedChapterData.GetDataById((int)chapterId);

            _stars = new List<byte>();

            _robotPowerDic = new Dictionary<uint, uint>();

            _totalStarCount = HistoryStarCount;
            _currentStageIndex = 0;
            _boxTimes = 0;
            _remainStarCount = 0;
        }

        /// <summary>
        /// Rebuilds the stars from server data, and a null record gives an empty chapter with zero
        /// stars. This constructor leaves the robot power map unset; SetRobotPowers creates it
        /// later.
        /// </summary>
        public UnchartedChapterInfo(uint chapterId, Protocol.SecretHole sh)
        {
            _data = UnchartedChapterData.GetDataById((int)chapterId);

            _stars = new List<byte>();

            _totalStarCount = 0;

            if (sh != null)
            {
                for (int i = 0, imax = sh.star.Count; i < imax; i++)
                {
                    _stars.Add((byte)sh.star[i]);
                    _totalStarCount += _stars[i];
                }
            }
        }

        #region property
        public List<byte> GotStars
        {
            get
            {
                return _stars;
            }
        }

        #endregion

        #region methods

        // 刷新机器人的战斗力
        internal void SetRobotPowers(List<Protocol.RobotEffect> list)
        {
            // Replaces every stored power by clearing or creating the map first. When an id
            // appears twice in the list, the later entry wins.
            if (_robotPowerDic != null)
            {
                _robotPowerDic.Clear();
            }
            else
            {
                _robotPowerDic = new Dictionary<uint, uint>();
            }

            if (list != null)
            {
                for (int i = 0, imax = list.Count; i < imax; i++)
                {
                    _robotPowerDic[list[i].id] = list[i].effect;
                }
            }
        }

        // 刷新第几关
        internal void RefreshCurrentStage(uint stageIndex)
        {
            _currentStageIndex = (int)stageIndex;
        }

        // 刷新开启的宝箱次数
        internal void RefreshCurrentBoxes(uint boxTimes)
        {
            _boxTimes = (int)boxTimes;
        }

        // 刷新某一关的星数、总得星数
        public void RefreshStageStar(int stageIndex, byte star)
        {
            // If the stage is already recorded, only a better score is kept. For example, stars
            // [2,1] with total 3 and RefreshStageStar(1,3) raise entry 1 to 3 and the total to 5,
            // and a later 2 for that stage changes nothing. A new stage's star is appended at the
            // end of the list.
            if (_stars.Count > stageIndex)
            {
                int oldCount = _stars[stageIndex];
                if (oldCount < star)
                {
                    _totalStarCount += (star - oldCount);
                    _stars[stageIndex] = star;
                }
            }
            else
            {
                _stars.Add(star);
                _totalStarCount += star;
            }
        }
        #endregion

        public UnchartedChapterData Data
        {
            get
            {
                return _data;
            }
        }

        public int TotalStarCount
        {
            get
            {
                return _totalStarCount;
            }
        }

        public int CurrentStageIndex
        {
            get
            {
                return _currentStageIndex;
            }
        }

        public int CurrentOpenedBoxTimes
        {
            get
            {
                return _boxTimes;
            }
        }

        public int RemainStarCount
        {
            get
            {
                return _remainStarCount;
            }
        }

        // 读取当前第几关的机器人战斗力
        internal uint GetCurrentRobotPowerByDiff(int diffIndex)
        {
            uint robotId = GetRobotId(CurrentStageIndex, diffIndex);
            // Needs SetRobotPowers to have stored this robot's power, because a missing id throws
            // KeyNotFoundException.
            return _robotPowerDic[robotId];
        }

        internal uint GetRobotId(int stageIndex, int diffIndex)
        {
            return Data.GetRobotIdAt(stageIndex, diffIndex);
        }

        // 通关
        public bool IsChapterCleared()
        {
            // A chapter counts as cleared once a star entry exists for every configured stage,
            // whatever the star values are. For example, 5 entries with stageCount 5 is cleared.
            return _stars.Count >= Data.stageCount;
        }

        // 刷新可用的星数
        internal void RefreshRemainStars(uint currentRemainStarCount)
        {
            _remainStarCount = (int)currentRemainStarCount;
        }

        // 重置当前关卡
        internal void ResetChapter()
        {
            _currentStageIndex = 0;
        }

        // 仅仅刷新星的数量
        internal void RefreshStageStarByInfo(UnchartedChapterInfo info)
        {
            // Copies only the stars from the other info and recomputes the total from zero, so any
            // earlier total is dropped. The current stage, box count and remaining stars stay as
            // they were.
            if (_stars == null)
            {
                _stars = new List<byte>();
            }
            else
            {
                _stars.Clear();
            }

            _totalStarCount = 0;

            if (info != null && info.GotStars != null)
            {
                for (int i = 0, imax = info.GotStars.Count; i < imax; i++)
                {
                    _stars.Add(info.GotStars[i]);
                    _totalStarCount += _stars[i];
                }
            }
        }
    }
}
