/*
 * Describes one expedition opponent for a chapter: the chapter row, the robot player that row
 * names, and that robot's heroes as HeroInfo. Its fight value stays 0 until a robot-effect reply
 * for the same robot is passed to SetFightValue.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Arena.Model;
using Zenlavio.Protocol;
using Zenlavio.Game;
using Zenlavio.Hero.Model;
using Zenlavio.Battle.Model;

namespace Zenlavio.Crusade.Model {
    public class CrusadeInfo {

        private CrusadeData data;

        private ulong playerID;

        private string playerName;

        private uint playerLevel;

        private uint playIcon;

        private List<HeroInfo> crusadeHeroList;

        private List<HeroInfo> supportHeroList;

        private uint vipLevel;

        private uint index;

        private uint _fightValue = 0;

        public CrusadeInfo(uint chapterId) {
            // The chapter id must exist in config/crusade and its robot id in the player robot
            // data, because both are used without null checks.
            data = CrusadeData.GetCrusadeData(chapterId);

            PlayerRobotData playerRobotData = PlayerRobotData.GetArenaPlayerRobotData((int)data.robotID, false);
            index = chapterId;
            // The opponent's player id is the robot id, and index holds the chapter id.
            playerID = data.robotID;

            playerName = playerRobotData.GetRobotName(GameBase.Language.Language.instance.CurrentLanguage);
            playerLevel = (uint)playerRobotData.playerRobotLv;
            playIcon = (uint)playerRobotData.playerPhotoID;

            vipLevel = (uint)playerRobotData.playerVip;

            List<int> heroIdList = playerRobotData.GetHeroRobotIDList();
            crusadeHeroList = new List<HeroInfo>();
            for (int j = 0, length2 = heroIdList.Count; j < length2; j++) {
                // Each hero robot id is wrapped twice, first in CrusadeHeroInfo and then in
                // HeroInfo; an id of 0 gives an empty CrusadeHeroInfo.
                CrusadeHeroInfo chi = new CrusadeHeroInfo((uint)heroIdList[j]);
                HeroInfo hi = new HeroInfo(chi);
                crusadeHeroList.Add(hi);
            }

            // Support heroes are never filled here, so SupportHeroList returns null.
            supportHeroList = null;
        }

        public CrusadeData Data {
            get {
                return data;
            }
        }

        public ulong PlayerID {
            get {
                return playerID;
            }
        }

        public string PlayerName {
            get {
                return playerName;
            }
        }

        public uint PlayerLevel {
            get {
                return playerLevel;
            }
        }

        public uint PlayIcon {
            get {
                return playIcon;
            }
        }

        public List<HeroInfo> CrusadeHeroList {
            get {
                return crusadeHeroList;
            }
        }

        public List<HeroInfo> SupportHeroList {
            get {
                return supportHeroList;
            }
        }

        public uint VipLevel {
            get {
                return vipLevel;
            }
        }

        public uint Index {
            get {
                return index;
            }
        }

        public uint FightValue {
            get {
                return _fightValue;
            }
        }

        /// <summary>
        /// 设置机器人的战力
        /// </summary>
        /// <param name="effect">Effect.</param>
        public void SetFightValue(RobotEffect effect) {
            // An effect whose id differs from this chapter's robot leaves the value unchanged.
            if (data.robotID == effect.id) {
                _fightValue = effect.effect;
            }
        }

    }
}
