/*
 * Keeps the player's state on the client: identifiers and counters, base resource amounts and
 * their recovery times, hero id lists for the sortie and support formations of each formation
 * type, and per-action counts. The constructor creates an empty list for formation types 1 to 4.
 * The getters hand out those same list objects, and the setters clear and refill them in place, so
 * a caller holding a list sees later changes. For the maze type, changing either formation makes
 * HeroProxy reapply property data for the sortie heroes. The display names come from the main hero
 * through HeroProxy.
 */
using System.Collections.Generic;
using Zenlavio.Arena.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Game.Model
{
    // 游戏人物数据模型
    public class PlayerInfo
    {
        public ulong playerssid;
        public ulong charId;
        public string playerName;
        public ulong createTime;
        public uint rebelArmyFreeCount;
        public uint heroMapShareCount;
        public uint heroMapBuyCount;
        private long _playerEffect;
        private Dictionary<EBaseResType, uint> _baseResDic = new Dictionary<EBaseResType, uint>();
        private Dictionary<EBaseResRecoveTimerType, uint> _baseResRecoverTimeDic = new Dictionary<EBaseResRecoveTimerType, uint>();
        private Dictionary<ESortieHeroType, List<uint>> _SortieDic = new Dictionary<ESortieHeroType, List<uint>>();
        private Dictionary<ESortieHeroType, List<uint>> _supportFormationDic = new Dictionary<ESortieHeroType, List<uint>>();
        private Dictionary<eActionType, uint> _actionRecordTimes = new Dictionary<eActionType, uint>();


        /// <summary>
        /// 添加上阵队伍空列表
        /// </summary>
        public PlayerInfo()
        {
            // Only enum values 1 to 4 get lists. For any other type, GetSortie and
            // GetSupportFormation return null and both setters return false.
            for (int i = 1, length = 4; i <= length; i++)
            {
                List<uint> hero = new List<uint>();
                this._SortieDic.Add((ESortieHeroType)i, hero);

                List<uint> Supporthero = new List<uint>();
                this._supportFormationDic.Add((ESortieHeroType)i, Supporthero);
            }
        }

        public ulong shareID
        {
            get
            {
                return charId;
            }
        }

        public string ColorName
        {
            get
            {
                // Returns an empty string when HeroProxy has no hero for the main hero id.
                HeroInfo mainHero = HeroProxy.instance.GetHero(GameUtil.GetMainHeroId());
                if (mainHero == null)
                    return string.Empty;
                return mainHero.ColorName;
            }
        }
        public string FullName
        {
            get
            {
                // Same lookup as ColorName, but returns the main hero's FullName.
                HeroInfo mainHero = HeroProxy.instance.GetHero(GameUtil.GetMainHeroId());
                if (mainHero == null)
                    return string.Empty;
                return mainHero.FullName;
            }
        }

        public long PlayerEffect
        {
            get { return this._playerEffect; }
            set { this._playerEffect = value; }
        }

        internal void SetBaseRes(EBaseResType eBaseResType, uint value)
        {
            // Overwrites or adds the amount, so repeated updates keep only the latest value.
            _baseResDic[eBaseResType] = value;
        }

        // 得到基础资源
        public uint GetBaseRes(EBaseResType eBaseResType)
        {
            uint value = 0;
            if (_baseResDic.ContainsKey(eBaseResType))
            {
                if (_baseResDic.TryGetValue(eBaseResType, out value))
                {
                    return value;
                }
            }
            // A type that was never set logs an error and reads as 0, which a caller cannot tell
            // apart from a real zero amount.
            GameBase.MDebug.LogError("not exist eBaseResType=" + eBaseResType);
            return value;
        }

        internal void SetBaseResRecoverTime(EBaseResRecoveTimerType eBaseResType, uint value)
        {
            _baseResRecoverTimeDic[eBaseResType] = value;
        }

        public uint GetBaseResRecoverTime(EBaseResRecoveTimerType eBaseResType)
        {
            uint value = 0;
            if (_baseResRecoverTimeDic.ContainsKey(eBaseResType))
            {
                if (_baseResRecoverTimeDic.TryGetValue(eBaseResType, out value))
                {
                    return value;
                }
            }
            // Same fallback as GetBaseRes: a timer type that was never set logs an error and reads
            // as 0.
            GameBase.MDebug.LogError("not exist eBaseResType=" + eBaseResType);
            return value;
        }

        //获取上阵武将
        public List<uint> GetSortie(ESortieHeroType type)
        {
            if (_SortieDic.ContainsKey(type))
            {
                // Returns the stored list itself, not a copy, so changes the caller makes alter
                // the formation.
                return _SortieDic[type];
            }

            return null;
        }


        public List<uint> GetSupportFormation(ESortieHeroType type)
        {
            if (_supportFormationDic.ContainsKey(type))
            {
                return _supportFormationDic[type];
            }

            return null;
        }



        /// <summary>
        /// Replaces the heroes of one formation type in place, keeping the order of listHeroId.
        /// Returns false and changes nothing when the type has no list; the default type is maze.
        /// </summary>
        public bool SetSortie(List<uint> listHeroId, ESortieHeroType type = ESortieHeroType.maze)
        {

            if (_SortieDic.ContainsKey(type))
            {
                List<uint> oldHeroArray = _SortieDic[type];
                List<uint> newHeroArray = new List<uint>();
                _SortieDic[type].Clear();

                for (int i = 0, length = listHeroId.Count; i < length; i++)
                {
                    _SortieDic[type].Add(listHeroId[i]);
                    if (!oldHeroArray.Contains(listHeroId[i]))
                    {
                        newHeroArray.Add(listHeroId[i]);
                    }
                }

                if (type == ESortieHeroType.maze)
                {
                    //应用新设置的上阵武将属性
                    for (int i = 0, length = newHeroArray.Count; i < length; i++)
                    {
                        HeroProxy.instance.SetHeroPropertyData(newHeroArray[i]);
                    }
                    //应用需要转身的位置
                    for (int i = 0, length = _SortieDic[type].Count; i < length; i++)
                    {
                        // For the maze formation, each hero id now in the refilled list is passed
                        // to HeroProxy.SetHeroPropertyData.
                        HeroProxy.instance.SetHeroPropertyData(_SortieDic[type][i]);
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置上阵英雄
        /// </summary>
        /// <param name="formation"></param>
        /// <returns></returns>
        public bool SetSupportFormation(List<uint> formation, ESortieHeroType sortieHeroType)
        {
            if (_supportFormationDic.ContainsKey(sortieHeroType))
            {
                _supportFormationDic[sortieHeroType].Clear();
                int length = formation.Count;
                for (int i = 0; i < length; i++)
                {
                    // Copies the ids into the existing list, keeping their order, so references
                    // from GetSupportFormation stay valid.
                    _supportFormationDic[sortieHeroType].Add(formation[i]);
                }
                //应用需要转身的位置
                if (sortieHeroType == ESortieHeroType.maze)
                {
                    // Only the maze sortie heroes are reapplied here, not the support ids just
                    // stored. _SortieDic always has a maze entry whenever _supportFormationDic
                    // does, because the constructor fills both with the same keys.
                    for (int i = 0, length2 = _SortieDic[sortieHeroType].Count; i < length2; i++)
                    {
                        HeroProxy.instance.SetHeroPropertyData(_SortieDic[sortieHeroType][i]);
                    }
                }
                return true;
            }
            return false;
        }


        #region 动作记录
        internal bool TryGetActionRecord(eActionType type, out uint oldValue)
        {
            // Returns false, with oldValue set to 0, when the action type has never been recorded.
            return _actionRecordTimes.TryGetValue(type, out oldValue);
        }
        internal void SetActionRecordTimes(eActionType type, uint value)
        {
            // Inserts the count or overwrites it, so each type keeps one value.
            if (_actionRecordTimes.ContainsKey(type))
            {
                _actionRecordTimes[type] = value;
            }
            else
            {
                _actionRecordTimes.Add(type, value);
            }
        }
        internal void TryInitEmptyActionRecordTimes()
        {
            // Adds RebelArmy with 0 only when it is absent, so an existing count is never reset.
            if (!_actionRecordTimes.ContainsKey(eActionType.RebelArmy))
            {
                _actionRecordTimes.Add(eActionType.RebelArmy, 0);
            }
        }
        #endregion
    }
}
