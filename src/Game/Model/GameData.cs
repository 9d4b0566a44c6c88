/*
 * Holds the game's global tuning values, built once from "config/global" by CSVUtil.ParseClass and
 * cached in a static field that GetGameData returns and Clear drops. Most members are plain fields
 * tagged with a CSVElement key. Others are write-only string properties whose setters split a raw
 * cell with CSVUtil separators or helpers and store the result in a public field, array, list or
 * dictionary. The query methods near the end read those stored collections, so each one depends on
 * its matching setter having run first. GetHomeRandomPos also keeps a cursor that advances on
 * every call, so this object holds mutable state as well as configuration.
 */
using Zenlavio.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenlavio.Game.Model
{
    /// <summary>
    /// Callers normally reach the shared instance through GetGameData. The public constructor still
    /// allows separate instances, which do not share the cached one or its home-position cursor.
    /// </summary>
    public class GameData
    {

        /// <summary>
        /// A compile-time constant, so it stays the same whatever the configuration holds.
        /// </summary>
        public const byte MAX_ON_BATTLE_HERO_COUNT = 6;

        /// <summary>
        /// Cache behind GetGameData. It is null until the first call and again after Clear, and
        /// each null state makes the next GetGameData call parse the configuration again.
        /// </summary>
        private static GameData _gameData;


        /// <summary>
        /// Has no CSVElement of its own. It is filled by the TrainingItemListString setter through
        /// CSVUtil.ParseGameResData.
        /// </summary>
        public GameResData[] TrainingItemList;

        [CSVElement("SystemResetTime")]
        public uint resetTime;

        [CSVElement("CopperBoxFree")]
        public uint easyLotteryNum;

        [CSVElement("CopperBoxFreeCD")]
        public uint easyLotteryCd;

        [CSVElement("DiamonsBoxFree")]
        public uint normalLotteryNum;

        [CSVElement("DiamonsBoxFreeCD")]
        public uint normalLotteryCd;

        [CSVElement("CopperBoxOne")]
        public uint easyLotteryOnePrice;

        [CSVElement("CopperBoxTen")]
        public uint easyLotteryTenPrice;

        [CSVElement("DiamonsBoxOne")]
        public uint normalLotteryOnePrice;

        [CSVElement("DiamonsBoxTen")]
        public uint normalLotteryTenPrice;

        [CSVElement("VipBoxOne")]
        public uint hardLotteryOnePrice;

        /// <summary>
        /// Filled by the createPlayerID property setter, not read directly by the parser under this
        /// name.
        /// </summary>
        public uint[] createPlayerId;

        [CSVElement("ChatFreeTimes")]
        public uint chatFreeTimes;

        [CSVElement("ChatCost")]
        public uint chatCost;

        [CSVElement("ChatSpaceTime")]
        public uint chatSpaceTime;

        [CSVElement("ChatVoiceSpaceTime")]
        public uint chatVoiceSpaceTime;

        [CSVElement("ChatOnlineTime")]
        public uint chatOnlineTime;

        [CSVElement("MaxStorageNumber")]
        public uint maxStorageNumber;

        /// <summary>
        /// Assigned by the EquipRefineStr setter from the "EquipRefine" cell.
        /// </summary>
        public GameResData[] refineResData;

        [CSVElement("RageLimit")]
        public uint angerMax;

        [CSVElement("HitAddKillSp")]
        public uint hitAddAnger;

        [CSVElement("FightDeadEffect")]
        public string soldierDeadEff;

        [CSVElement("SoundBgLogin")]
        public string soundBgLogin;

        [CSVElement("SoundBgHome")]
        public string soundBgHome;

        [CSVElement("SoundBgServerTeamBattle")]
        public string soundBgServerTeamBattle;

        [CSVElement("SoundUIclickon")]
        public string soundUIClickOn;

        [CSVElement("SoundUIclickoff")]
        public string soundUIClickOff;

        [CSVElement("SoundUIhero")]
        public string soundUIhero;

        [CSVElement("SoundUIfight")]
        public string soundUIfight;

        [CSVElement("SoundUIbtfight")]
        public string soundUIbtfight;

        [CSVElement("SoundUIfightpanjun")]
        public string SoundUIfightpanjun;


        [CSVElement("SoundUIpower")]
        public string soundUIpower;

        [CSVElement("SoundUIlevelup")]
        public string soundUIlevelup;

        [CSVElement("SoundUIpvp")]
        public string soundUIpvp;

        [CSVElement("SoundUIfightwin")]
        public string soundUIfightwin;

        [CSVElement("SoundUIServerTeamBattle")]
        public string soundUIServerTeamBattle;

        [CSVElement("BattleFindWeightX")]
        public float BattleFindWeightX;

        [CSVElement("PhysicalImmunity")]
        public float battlePhyReduceParam;//物理免疫减免

        [CSVElement("MagicImmunity")]
        public float battleMagReduceParam;//魔法免疫减免

        [CSVElement("PlayerLvLimit")]
        public uint playerLvLimit;//限制

        [CSVElement("BattleSoldierMoveSpeed")]
        public float battleSoldierMoveSpeed;

        [CSVElement("BattleSoldierReadyDelayTime")]
        public float battleSoldierReadyDelayTime;

        [CSVElement("BattleSoldierHitSpanTime")]
        public float battleSoldierHitSpanTime;

        [CSVElement("BattleStageIntervalTime")]
        public float battleStageIntervalTime;

        [CSVElement("BattleCameraFieldOfViewMax")]
        public float battleCameraFieldOfViewMax;

        [CSVElement("BattleCameraFieldOfViewMin")]
        public float battleCameraFieldOfViewMin;

        [CSVElement("HomeCameraFieldOfViewMax")]
        public float homeCameraFieldOfViewMax;

        [CSVElement("HomeCameraFieldOfViewDefault")]
        public float homeCameraFieldOfViewDefault;

        [CSVElement("HomeCameraFieldOfViewMin")]
        public float homeCameraFieldOfViewMin;

        [CSVElement("BattleCameraRotationXMax")]
        public float battleCameraRotationXMax;

        [CSVElement("BattleCameraRotationXMin")]
        public float battleCameraRotationXMin;

        [CSVElement("BattleCameraRotationYMax")]
        public float battleCameraRotationYMax;

        [CSVElement("BattleCameraRotationYMin")]
        public float battleCameraRotationYMin;

        [CSVElement("BattleLastDeadEffTime")]
        public float battleLastDeadEffTime;

        [CSVElement("SuckBlood")]
        public int battleHpStealRatio;

        /// <summary>
        /// Stored in seconds, unlike its source cell. tiLiRecoveryTimeString multiplies the
        /// configured minutes by 60 before writing it here, and the next two fields are converted
        /// the same way by their own setters.
        /// </summary>
        public uint tiLiRecoveryTimeSec;

        public uint jinLiRecoveryTimeSec;

        public uint skillPointRecoverTimeSec;

        /// <summary>
        /// 播放动画的时候点击界面的音效
        /// </summary>
        [CSVElement("SoundUIerror")]
        public string soundUIErr;

        [CSVElement("DefaultSpeed")]
        public ushort StoryDefaultSpeed;

        [CSVElement("UpSpeed")]
        public ushort StoryUpSpeed;

        [CSVElement("SpaceTime")]
        public float StorySpaceTime;

        [CSVElement("EndTime")]
        public float StoryEndTime;

        /// <summary>
        /// Filled by the miningItemID setter from the "Orepicks" cell.
        /// </summary>
        public uint[] miningItem;

        [CSVElement("CopperMineOne")]
        public uint copperMineOne;

        [CSVElement("CopperMineTen")]
        public uint copperMineTen;

        [CSVElement("SilverMineOne")]
        public uint silverMineOne;

        [CSVElement("SilverMineTen")]
        public uint silverMineTen;

        [CSVElement("GoldMineOne")]
        public uint goldMineOne;

        [CSVElement("GoldMineTen")]
        public uint goldMineTen;



        /// <summary>
        /// Written by the equipLimitLv setter further down.
        /// </summary>
        public uint[] equipLimitArr;

        [CSVElement("SoundUIsoldout")]
        public string soundUIsoldout;

        [CSVElement("SoundUIgacharesult")]
        public string soundUIgacharesult;

        /// <summary>
        /// Written by the propertyShow setter further down.
        /// </summary>
        public uint[] propertyArr;

        [CSVElement("SoundUIstarup")]
        public string soundUIstarup;

        [CSVElement("SoundUIstrengthup")]
        public string soundUIstrengthup;

        [CSVElement("SoundUIequipup")]
        public string soundUIequipup;

        [CSVElement("SoundUIeaten")]
        public string soundUIeaten;

        [CSVElement("SoundUIlogo1")]
        public string SoundUIlogo1;

        [CSVElement("SoundUIlogo2")]
        public string SoundUIlogo2;


        /// <summary>
        /// 突进
        /// </summary>
        [CSVElement("RandomSndAtk")]
        public byte randomSndAtk;
        /// <summary>
        /// 舞台展示
        /// </summary>
        [CSVElement("RandomSndSkill")]
        public byte randomSndSkill;
        /// <summary>
        /// 打击
        /// </summary>
        [CSVElement("RandomSndHit")]
        public byte randomSndHit;
        /// <summary>
        /// 受击
        /// </summary>
        [CSVElement("RandomSndHurt")]
        public byte randomSndHurt;
        /// <summary>
        /// 死亡
        /// </summary>
        [CSVElement("RandomSndDeath")]
        public byte randomSndDeath;


        [CSVElement("SoundUIupboom")]
        public string soundUIupboom;


        [CSVElement("SoundUIupwin")]
        public string soundUIupwin;

        [CSVElement("SoundUIgacha")]
        public string soundUIgacha;

        [CSVElement("SoundUImapwin")]
        public string soundUImapwin;

        [CSVElement("SoundUImapfail")]
        public string soundUImapfail;

        [CSVElement("SoundUIstar")]
        public string soundUIstar;

        [CSVElement("SoundUILoginAnim")]
        public string soundUILoginAnim;

        [CSVElement("PVPRewardVal")]
        public float pvpRewardVal;

        [CSVElement("PVPJoinTimes")]
        public uint pvpJoinTimes;

        [CSVElement("PVPJoinCD")]
        public uint pvpJoinCD;

        [CSVElement("PVPMapID")]
        public uint pvpMapID;

        [CSVElement("PKMapID")]
        public uint pkMapID;

        [CSVElement("EquipNewLimitLvmul")]
        public uint equipNewLimit;

        [CSVElement("energymax")]
        public uint jinliMax;


        /// <summary>
        /// 每天能够收取的精力上限
        /// </summary>
        [CSVElement("DayFriendRecvEnergyLimit")]
        public uint recvJinliLimit;


        [CSVElement("BossHalo")]
        public string bossHaloPath;

        [CSVElement("PVPEnergy")]
        public uint pvpConsumeJingLi;

        /// <summary>
        /// 装备相关的音效
        /// </summary>
        [CSVElement("SoundUIequip")]
        public string soundUIequip;

        [CSVElement("KillSpRec")]
        public uint killAnger;

        /// <summary>
        /// This array and the next one are filled by the heroNamePrefix and equipnewList setters.
        /// </summary>
        public uint[] heroNamePrefixArr;
        public uint[] defaultEquipNewIdArr;

        [CSVElement("FirstMap")]
        public uint firstMapId; //第一次进入的地图

        [CSVElement("SoundUIgetItem")]
        public string soundUIgetItem;

        [CSVElement("HeroSoulEdgeCount")]
        public uint heroSoulEdgeCount; //每份英雄碎片的数量

        [CSVElement("ItemZhaomu")]
        public uint itemZhaomuId;//vip物品中抽奖道具的id


        [CSVElement("EquipmentStrengthening")]
        public uint equipmentStrengthening;

        [CSVElement("EquipCrystalStrengthening")]
        public uint equipCrystalStrengthening;

        /// <summary>
        /// Built by the helpAdd setter through the two-type CSVUtil.GetArrayByString overload,
        /// which yields ordered pairs rather than a dictionary, so repeated keys can coexist.
        /// </summary>
        public List<KeyValuePair<uint, float>> supportFateAdditionList;

        [CSVElement("RebirthConsumption")]
        public uint rebirthConsumption;

        [CSVElement("RebirthEquipDiamonds")]
        public uint rebirthEquipDiamonds;

        [CSVElement("SplitConsumption")]
        public uint splitConsumption;

        [CSVElement("rebateDiamonds")]
        public uint rebateDiamonds;

        [CSVElement("BornEffect")]
        public string heroBornEff;

        [CSVElement("SoundUIBorn")]
        public string heroBornSnd;

        /// <summary>
        /// Both resources hold only the first entry parsed by their setters,
        /// BossnormalAttackResourceStr and BossToBlowResourceStr.
        /// </summary>
        public GameResData bossNormalAttackResource;
        public GameResData bossToBlowResource;
        /// <summary>
        /// The start and end values come from one cell split on '-' in BossPlayTime, so they are
        /// always written together.
        /// </summary>
        public uint bossPlayStartTime;
        public uint bossPlayEndTime;

        /// <summary>
        /// Filled together by the BossDoubleTime setter, the same way as the play-time pair above.
        /// </summary>
        public uint bossDoubleStartTime;
        public uint bossDoubleEndTime;

        /// <summary>
        /// 鼍龙boss免费挑战最大次数
        /// </summary>
        [CSVElement("BossFreeMaxCount")]
        public uint bossFreeMaxCount;

        /// <summary>
        /// 鼍龙boss免费挑战最大次数的恢复时间(分钟)
        /// </summary>
        [CSVElement("BossFreeCountRecoverTime")]
        public uint bossFreeMaxCountRecoverTime;

        /**
         * 分享相关文字
         * */
        [CSVElement("ShareTitleWordsId")]
        public uint shareTitleWordsId;

        /// <summary>
        /// Filled by shareWordsIdArrString.
        /// </summary>
        public uint[] shareWordsIdArr;

        /// <summary>
        /// 七天活动 剩余多长时间
        /// </summary>
        [CSVElement("SevenDayActiveTime")]
        public uint sevenDayActiveTime;

        /// <summary>
        /// 七天活动,开启后多长时间
        /// </summary>
        [CSVElement("SevenDayActiveOpenTime")]
        public uint sevenDayActiveOpenTime;

        /// <summary>
        /// 基地随机人数
        /// </summary>
        [CSVElement("HomePlayerNum")]
        public short homePlayerNum;
        [CSVElement("HomePlayerModelNum")]
        public short homePlayerModelNum;

        [CSVElement("SoldierFootShadowFriend")]
        public string soldierFootShadowFriend;
        [CSVElement("SoldierFootShadowEnemy")]
        public string soldierFootShadowEnemy;
        [CSVElement("SoldierFootShadowNormal")]
        public string soldierFootShadowNormal;
        /// <summary>
        /// Cursor into homeRandomPosArr for GetHomeRandomPos. It is reset to 0 when it reaches
        /// _homeRandomPosMax, which the homeRandomPosString setter sets to the list's count.
        /// </summary>
        int _homeRandomPos;
        int _homeRandomPosMax;
        List<Vector3> homeRandomPosArr;

        [CSVElement("PvpHPRatioD")]
        public float baoDiHPMaxPercent;

        /// <summary>
        /// Read by IsPvp. It stays null until the pvpMapSubType setter runs.
        /// </summary>
        uint[] pvpMapSubTypeArr;

        [CSVElement("ForcePressBegin")]
        public float baoDiForcePressBegin;

        [CSVElement("SoundUIfightjingji")]
        public string soundUIFightArena;

        /** 玩家更换头像所需消耗的钶晶 */
        [CSVElement("ChangePhotoConsume")]
        public uint changePhotoConsume;

        /** 竞技场挑战CD */
        [CSVElement("ArenaChallengeDelatTime")]
        public float arenaChallengeDelatTime;


        [CSVElement("CrusadeHeroLevelLimit")]
        public uint crusadeHeroLevelLimit;

        [CSVElement("ComboAniSwitcherLevel")]
        public uint comboAniSwitcherLevel;



        [CSVElement("SoundUIfightxuezhan")]
        public string soundUIfightxuezhan;

        [CSVElement("SoundUIjinglian")]
        public string soundUIjinglian;

        [CSVElement("SoundUITurnTable")]
        public string soundUITurnTable;

        /// <summary>
        /// 两个或者两个以上的用分号;
        /// 假如:mineMoveEff\ntargetMoveEff
        /// </summary>
        [CSVElement("MoveTargetEffString")]
        public string moveTargetEffString;

        [CSVElement("CreateGuildCost")]
        public uint createGuildCost;

        [CSVElement("GuildBoxRateMax")]
        public uint guildRitualMax;


        [CSVElement("Guild7DayDevote")]
        public uint guildSevenDayReward;


        /// <summary>
        /// Write-only, so the parsed value is read through normalRobAvoidItem.
        /// </summary>
        [CSVElement("NormalRobAvoidItem")]
        public string NormalRobAvoidItemStr
        {
            set
            {
                // Only the first parsed entry is kept. Any further entries in the cell are
                // dropped, and an empty parse result makes the [0] index throw
                // IndexOutOfRangeException.
                normalRobAvoidItem = CSVUtil.ParseGameResData(value)[0];
            }
        }

        /// <summary>
        /// Set only by NormalRobAvoidItemStr.
        /// </summary>
        public GameResData normalRobAvoidItem;


        /// <summary>
        /// Same shape as NormalRobAvoidItemStr: only element [0] of the parse result is stored,
        /// into highRobAvoidItem.
        /// </summary>
        [CSVElement("HighRobAvoidItem")]
        public string HighRobAvoidItemStr
        {
            set
            {
                highRobAvoidItem = CSVUtil.ParseGameResData(value)[0];
            }
        }

        public GameResData highRobAvoidItem;


        /// <summary>
        /// Backing list for the read-only GuildRitualData property. It is replaced, not appended
        /// to, each time the guildRitualOptions setter runs.
        /// </summary>
        List<GuildRitualData> guildRitualData;
        public List<GuildRitualData> GuildRitualData
        {
            get { return guildRitualData; }
        }

        /// <summary>
        /// Each row becomes one GuildRitualData. Rows are split on SYMBOL_FOURTH, and within a row
        /// the cost part and the gain part are separated by SYMBOL_FIRST.
        /// </summary>
        [CSVElement("GuildRitual")]
        public string guildRitualOptions
        {
            set
            {
                // RemoveEmptyEntries drops blank rows, so the list's length equals the number of
                // non-empty rows. An all-empty cell gives an empty list rather than null.
                string[] row = value.Split(CSVUtil.SYMBOL_FOURTH, StringSplitOptions.RemoveEmptyEntries);
                int rowLen = row.Length;

                //实例化data
                guildRitualData = new List<GuildRitualData>(rowLen);
                GuildRitualData tData;

                // Row order is kept, so index i of GuildRitualData matches the i-th row of the
                // cell.
                for (int i = 0; i < rowLen; i++)
                {
                    string rowStr = row[i];
                    //5_3|5:1000:23:6
                    tData = new GuildRitualData();

                    // A row must contain both parts. A row without the SYMBOL_FIRST separator
                    // leaves cols with one element, and reading cols[1] then throws
                    // IndexOutOfRangeException.
                    string[] cols = rowStr.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
                    string[] costCols = cols[0].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                    string[] getCols = cols[1].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                    // The cost part needs at least three SYMBOL_SECOND pieces. Piece 0 is not
                    // read, piece 1 is cast to EBaseResType and piece 2 is the amount.
                    tData.costType = (EBaseResType)uint.Parse(costCols[1]);
                    tData.cost = uint.Parse(costCols[2]);

                    // The gain part must have at least three pieces, taken in order as
                    // contribution, guild experience and ritual progress. Any further pieces are
                    // ignored.
                    tData.contribution = uint.Parse(getCols[0]);
                    tData.guildExp = uint.Parse(getCols[1]);
                    tData.ritualProgress = uint.Parse(getCols[2]);

                    guildRitualData.Add(tData);
                }
            }
        }


        //寻龙
        public uint[] guildRitualChestRateArr;      //武帝密室宝箱掉率-配置
        /// <summary>
        /// Exposed through GuildRitualReward. The outer index is the row order in the
        /// "GuildBoxReward" cell, and each inner list holds that row's parsed resources.
        /// </summary>
        List<List<GameResData>> guildRitualReward;  //武帝密室宝箱掉率-结果

        public List<List<GameResData>> GuildRitualReward
        {
            get { return guildRitualReward; }
        }

        /// <summary>
        /// Replaces the whole rate array on each assignment and leaves guildRitualReward untouched.
        /// The two are parsed from separate cells.
        /// </summary>
        [CSVElement("GuildBoxRate")]
        public string guildBoxRate
        {
            set
            {
                guildRitualChestRateArr = CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_SECOND);
            }
        }

        /// <summary>
        /// Rows are split on SYMBOL_FOURTH, with blank rows dropped. Each remaining row goes
        /// through CSVUtil.ParseGameResData as its own cell.
        /// </summary>
        [CSVElement("GuildBoxReward")]
        public string GuildBoxReward
        {
            set
            {
                // Because empty rows are removed, a trailing separator does not add an empty
                // reward group.
                string[] rows = value.Split(CSVUtil.SYMBOL_FOURTH, StringSplitOptions.RemoveEmptyEntries);
                int rowLen = rows.Length;

                guildRitualReward = new List<List<GameResData>>(rowLen);
                List<GameResData> cols;

                for (int i = 0; i < rowLen; ++i)
                {
                    cols = new List<GameResData>();

                    // The parsed array is copied element by element into a fresh List, so later
                    // changes to one row's list do not touch another row.
                    GameResData[] cells = CSVUtil.ParseGameResData(rows[i]);

                    for (int j = 0, cellsLen = cells.Length; j < cellsLen; j++)
                    {
                        cols.Add(cells[j]);
                    }
                    guildRitualReward.Add(cols);
                }
            }
        }

        [CSVElement("GuildBattleTime")]
        public uint guildBattleDailyTimes;

        [CSVElement("GuildPatrolTime")]
        public uint guildPatrolTime;

        [CSVElement("GuildSuppressTimes")]
        public uint guildDailySuppressTimes;

        [CSVElement("GuildPatrolVIP")]
        public uint guildPatrolDoubleRewardVIP;

        [CSVElement("GuildPatrolApart")]
        public uint guildPatrolApart;

        [CSVElement("GuildPatrolEvent")]
        public uint guildPatrolEventWordIDFrom;

        [CSVElement("x1speed")]
        public float battleSpeedx1speed;

        [CSVElement("x2speed")]
        public float battleSpeedx2speed;

        [CSVElement("x2lv")]
        public int battleSpeedx2lv;

        [CSVElement("x2vip")]
        public int battleSpeedx2vip;

        [CSVElement("x3speed")]
        public float battleSpeedx3speed;

        [CSVElement("x3lv")]
        public int battleSpeedx3lv;

        [CSVElement("x3vip")]
        public int battleSpeedx3vip;

        [CSVElement("UseNewHand")]
        public bool useNewHand;

        [CSVElement("EnableLog")]
        public bool enableLog;

        [CSVElement("EnableFps")]
        public bool enableFps;


        /// <summary>
        /// Assigning replaces onlinePrizeRes with the full parse result. Unlike the single-item
        /// setters above, every entry is kept.
        /// </summary>
        [CSVElement("OnlinePrize")]
        public string onlinePrize
        {
            set { onlinePrizeRes = CSVUtil.ParseGameResData(value); }
        }
        /// <summary>
        /// 元宝不足领取在线奖励
        /// </summary>
        public GameResData[] onlinePrizeRes;
        [CSVElement("OnlineTime")]
        public int onlineTime;  //单位s  是一个常数，表示领取奖励显示在线多少秒，vip等级相服

        /// <summary>
        /// Keeps every parsed card entry in cardDatas, in cell order.
        /// </summary>
        [CSVElement("CardList")]
        public string CardList
        {
            set { cardDatas = CSVUtil.ParseGameResData(value); }
        }

        public GameResData[] cardDatas;

        /// <summary>
        /// Writes key 1 of monthlyCardDailyPrizes. The diamond setter writes key 2, and each
        /// creates the shared dictionary only if it is still null, so whichever runs first does not
        /// wipe the other's entry.
        /// </summary>
        [CSVElement("monthCardNormalPrize")]
        public string MonthCardNormalPrize
        {
            set
            {
                GameResData[] arr = CSVUtil.ParseGameResData(value);
                if (arr.Length > 0)
                {
                    // The ?? keeps any entry already stored by MonthCardDiamondPrize.
                    monthlyCardDailyPrizes = monthlyCardDailyPrizes ?? new Dictionary<uint, GameResData>();
                    // Only the first parsed resource is stored. An empty parse result leaves the
                    // dictionary untouched and may leave it null.
                    monthlyCardDailyPrizes[1] = arr[0];
                }
            }
        }


        /// <summary>
        /// Key 2 counterpart of MonthCardNormalPrize, with the same lazy creation and the same rule
        /// of keeping only the first entry.
        /// </summary>
        [CSVElement("monthCardDiamondPrize")]
        public string MonthCardDiamondPrize
        {
            set
            {
                GameResData[] arr = CSVUtil.ParseGameResData(value);
                if (arr.Length > 0)
                {
                    monthlyCardDailyPrizes = monthlyCardDailyPrizes ?? new Dictionary<uint, GameResData>();
                    monthlyCardDailyPrizes[2] = arr[0];
                }
            }
        }


        /// <summary>
        /// Keyed by 1 and 2 as written by the two month-card prize setters. It can stay null if
        /// both cells parse to nothing.
        /// </summary>
        public Dictionary<uint, GameResData> monthlyCardDailyPrizes;  //vip卡、月卡每日奖励


        /// <summary>
        /// Writes key 1 of cardEffectDays. MonthCardDiamondDay writes key 2 into the same
        /// dictionary, created on first use.
        /// </summary>
        [CSVElement("monthCardNormalDay")]
        public uint MonthCardNormalDay
        {
            set
            {
                // Lazy creation lets either day setter run first without dropping the other's
                // value.
                cardEffectDays = cardEffectDays ?? new Dictionary<uint, uint>();
                cardEffectDays[1] = value;
            }
        }

        [CSVElement("monthCardDiamondDay")]
        public uint MonthCardDiamondDay
        {
            set
            {
                cardEffectDays = cardEffectDays ?? new Dictionary<uint, uint>();
                cardEffectDays[2] = value;
            }
        }

        /// <summary>
        /// Holds only keys 1 and 2, filled by the two day setters above.
        /// </summary>
        public Dictionary<uint, uint> cardEffectDays; //卡持续的时间

        /// <summary>
        /// Each SYMBOL_FIRST entry is a pair split on SYMBOL_SECOND: a refresh type number and a
        /// free count.
        /// </summary>
        [CSVElement("ShopFreeRefresh")]
        public string ShopFreeRefresh
        {
            set
            {
                // A new dictionary is built on every assignment, so earlier values never carry
                // over.
                shopFreeRefreshTimes = new Dictionary<ERefershType, uint>();
                string[] splitArr = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0, max = splitArr.Length; i < max; ++i)
                {
                    string[] finalSplitArr = splitArr[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                    // Indexer assignment means a repeated refresh type keeps its last count
                    // instead of throwing. An entry with fewer than two pieces throws
                    // IndexOutOfRangeException.
                    shopFreeRefreshTimes[(ERefershType)(uint.Parse(finalSplitArr[0]))] = uint.Parse(finalSplitArr[1]);
                }
            }
        }
        public Dictionary<ERefershType, uint> shopFreeRefreshTimes;

        /// <summary>
        /// Uses the one-argument GetArrayByString overload, so the separator is whatever that
        /// overload applies, unlike the SYMBOL_FIRST setters that follow.
        /// </summary>
        [CSVElement("ActilityShow")]
        public string actilityShow
        {
            set { actilityShowArr = CSVUtil.GetArrayByString(value); }
        }
        public uint[] actilityShowArr;

        [CSVElement("NoticeLimit")]
        public uint noticeLimit;

        [CSVElement("ChapterMaxLimit")]
        public uint maxChapterID;

        /// <summary>
        /// This setter and the other SYMBOL_FIRST array setters below all replace their array
        /// wholesale.
        /// </summary>
        [CSVElement("FirstCharge")]
        public string FirstCharge
        {
            set { firstCharge = CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_FIRST); }
        }
        public uint[] firstCharge;

        [CSVElement("FirstPaySum")]
        public string FirstPaySum
        {
            set { firstPaySums = CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_FIRST); }
        }
        public uint[] firstPaySums;

        [CSVElement("FirstChargeBox")]
        public string FirstChargeBox
        {
            set { firstChargeBox = CSVUtil.ParseGameResData(value); }
        }
        public GameResData[] firstChargeBox;

        [CSVElement("ShowXinDongIDs")]
        public string ShowXinDongIDs
        {
            set { showXinDongIDs = CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_FIRST); }
        }
        public uint[] showXinDongIDs;

        [CSVElement("ShowVStarIDs")]
        public string ShowVStarIDs
        {
            set { showVStarIDs = CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_FIRST); }
        }
        public uint[] showVStarIDs;

        [CSVElement("ShowSohaIDs")]
        public string ShowSohaIDs
        {
            set { showSohaIDs = CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_FIRST); }
        }
        public uint[] showSohaIDs;

        [CSVElement("ShowFaceBook")]
        public string ShowFaceBook
        {
            set { showFaceBooks = CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_FIRST); }
        }
        public uint[] showFaceBooks;

        [CSVElement("HeartBeatErrorInterval")]
        public float heartBeatErrorInterval;

        [CSVElement("WarOpenLevel")]
        public byte guildWarOpenLevel;

        [CSVElement("TechnologyOpenLevel")]
        public byte guildTechOpenLevel;

        /// <summary>
        /// Adds one pair per SYMBOL_FIRST entry, each split on SYMBOL_SECOND into a float key and a
        /// float value, into speedDic.
        /// </summary>
        [CSVElement("LevelUpSpeed")]
        public string LevelUpSpeed
        {
            set
            {
                // No RemoveEmptyEntries here, so a trailing SYMBOL_FIRST gives an empty entry.
                // float.Parse then throws FormatException on it.
                string[] splitArr = value.Split(CSVUtil.SYMBOL_FIRST);
                for (int i = 0, max = splitArr.Length; i < max; ++i)
                {
                    string[] splitEqualArr = splitArr[i].Split(CSVUtil.SYMBOL_SECOND);
                    // Dictionary.Add throws ArgumentException on a repeated key. That happens if
                    // two entries share the same first number, or if the setter runs twice, since
                    // speedDic is never cleared.
                    speedDic.Add(float.Parse(splitEqualArr[0]), float.Parse(splitEqualArr[1]));
                }
            }
        }

        /// <summary>
        /// Created by the field initializer, so it is empty but never null before LevelUpSpeed
        /// runs.
        /// </summary>
        Dictionary<float, float> speedDic = new Dictionary<float, float>();

        /// <summary>
        /// Returns the live dictionary, not a copy. A caller that changes it changes what every
        /// other caller sees.
        /// </summary>
        public Dictionary<float, float> GetLevelUpSpeed()
        {
            return speedDic;
        }

        uint[] skipBattleMapSubTypeArr;

        /// <summary>
        /// Replaces the array read by CanSkipBattle, using the one-argument GetArrayByString
        /// overload.
        /// </summary>
        [CSVElement("SkipBattleMapSubType")]
        public string skipBattleMapSubTypeString
        {
            set
            {
                skipBattleMapSubTypeArr = CSVUtil.GetArrayByString(value);
            }
        }

        /// <summary>
        /// Linear search through the configured sub-type numbers after casting the enum to uint.
        /// Enumerable.Contains throws ArgumentNullException if the setter never ran and the array
        /// is still null.
        /// </summary>
        public bool CanSkipBattle(EMapSubType eMapSubType)
        {
            return skipBattleMapSubTypeArr.Contains((uint)eMapSubType);
        }

        [CSVElement("Mem1000ResCount")]
        public byte mem1000ResCount;

        [CSVElement("Mem1500ResCount")]
        public byte mem1500ResCount;

        [CSVElement("Mem2000ResCount")]
        public byte mem2000ResCount;

        [CSVElement("Mem2500ResCount")]
        public byte mem2500ResCount;


        [CSVElement("BattleLastDeadEff")]
        public string battleLastDeadEff;

        [CSVElement("ChargeDisableTime")]
        public float chargeDisableTime;

        /// <summary>
        /// Stays null until chargeDisableSdkSignString runs. needChargeDisable then throws
        /// NullReferenceException.
        /// </summary>
        List<uint> chargeDisableSdkSignList;

        /// <summary>
        /// The int is cast to uint, so in the default unchecked context a negative sign such as -1
        /// is compared as 4294967295 and matches nothing that a small configured value would.
        /// </summary>
        public bool needChargeDisable(int sdkSign)
        {
            return chargeDisableSdkSignList.Contains((uint)sdkSign);
        }

        /// <summary>
        /// Wraps the parsed array in a new List, replacing the previous list.
        /// </summary>
        [CSVElement("ChargeDisableSdkSign")]
        public string chargeDisableSdkSignString
        {
            set
            {
                chargeDisableSdkSignList = new List<uint>(CSVUtil.GetArrayByString(value));
            }
        }
        [CSVElement("JifenDayOfWeekStart")]
        public int jifenDayOfWeekStart;
        [CSVElement("JifenHourStart")]
        public int jifenHourStart;

        [CSVElement("JifenDayOfWeekEnd")]
        public int jifenDayOfWeekEnd;
        [CSVElement("JifenHourEnd")]
        public int jifenHourEnd;

        [CSVElement("ZhengbaDayOfWeekStart")]
        public int zhengbaDayOfWeekStart;
        [CSVElement("ZhengbaHourStart")]
        public int zhengbaHourStart;

        [CSVElement("ZhengbaDayOfWeekEnd")]
        public int zhengbaDayOfWeekEnd;
        [CSVElement("ZhengbaHourEnd")]
        public int zhengbaHourEnd;

        [CSVElement("JifenRefreshOpponentCost")]
        public int jifenRefreshOpponentCost;

        [CSVElement("JifenRankDataValidSecond")]
        public int jifenRankDataValidSecond;
        [CSVElement("ZhengbaRankDataValidSecond")]
        public int zhengbaRankDataValidSecond;

        /// <summary>
        /// Initialized at declaration and only ever added to. The setter never clears it, so a
        /// second assignment with a repeated key throws.
        /// </summary>
        Dictionary<int, List<int>> singleSevenDayTime = new Dictionary<int, List<int>>();

        /// <summary>
        /// Each SYMBOL_FIRST entry is split on SYMBOL_SECOND into a key and two values. For
        /// example, pieces 3, 10 and 20 store key 3 with the list [10, 20].
        /// </summary>
        [CSVElement("SingleSevenDayActiveTime")]
        public string singleSevenDayActiveTime
        {
            set
            {
                // Empty entries are not removed here, but they split into a single piece and are
                // skipped by the check below.
                string[] splits = value.Split(CSVUtil.SYMBOL_FIRST);
                for (int i = 0, max = splits.Length; i < max; ++i)
                {
                    string[] splitOne = splits[i].Split(CSVUtil.SYMBOL_SECOND);
                    // Entries without a SYMBOL_SECOND, blank ones included, are ignored rather
                    // than parsed.
                    if (splitOne.Length == 1)
                    {
                        continue;
                    }
                    List<int> temp = new List<int>();
                    // Needs at least three pieces. Two pieces throw IndexOutOfRangeException, and
                    // pieces after the third are ignored.
                    temp.Add(int.Parse(splitOne[1]));
                    temp.Add(int.Parse(splitOne[2]));
                    singleSevenDayTime.Add(int.Parse(splitOne[0]), temp);
                }
            }
        }

        /// <summary>
        /// Exposes the live dictionary filled by the setter above, not a copy.
        /// </summary>
        public Dictionary<int, List<int>> SingleSevenDayActiveTime
        {
            get { return singleSevenDayTime; }
        }

        List<uint> sevenDayWords;

        public List<uint> SevenDayWords
        {
            get { return sevenDayWords; }
        }

        /// <summary>
        /// Replaces sevenDayWords with a new list each time. The property stays null until this
        /// runs.
        /// </summary>
        [CSVElement("SingleSevenDayWords")]
        public string singleSevenDayWords
        {
            set { sevenDayWords = new List<uint>(CSVUtil.GetArrayByString(value)); }
        }
        public List<uint> propertyPercentShowList;

        [CSVElement("PropertyPercentShow")]
        public string propertyPercentShow
        {
            set { propertyPercentShowList = new List<uint>(CSVUtil.GetArrayByString(value)); }
        }

        [CSVElement("HuaShenLevel")]
        public uint huaShenLevel;

        [CSVElement("HuaShenStrengthenLevel")]
        public uint huaShenStrengthenLevel;

        /// <summary>
        /// Set together with serverTeamWarCloseTime by serverTeamWarOpenTimeString and read only
        /// through the two getters.
        /// </summary>
        int serverTeamWarOpenTime;

        public int ServerTeamWarOpenTime
        {
            get { return serverTeamWarOpenTime; }
        }

        int serverTeamWarCloseTime;

        public int ServerTeamWarCloseTime
        {
            get { return serverTeamWarCloseTime; }
        }

        /// <summary>
        /// Expects exactly two SYMBOL_SECOND pieces: an opening value and a closing value.
        /// </summary>
        [CSVElement("TeamOpenTime")]
        public string serverTeamWarOpenTimeString
        {
            set
            {
                string[] split = value.Split(CSVUtil.SYMBOL_SECOND);
                // Any other piece count, an empty cell included, falls back to the full 0-to-24
                // range instead of throwing. A cell with three pieces is also treated as invalid.
                if (split.Length == 2)
                {
                    serverTeamWarOpenTime = int.Parse(split[0]);
                    serverTeamWarCloseTime = int.Parse(split[1]);
                }
                else
                {
                    serverTeamWarOpenTime = 0;  //0点开始
                    serverTeamWarCloseTime = 24; //24点结束
                }
            }
        }

        [CSVElement("TeamCountDownAfterAllReady")]
        public int ServerTeamWarCountDownAfterAllReady;

        /// <summary>
        /// Holds display text, not numbers: ranges joined by commas, built by
        /// serverTeamWarHonorDoubleTimeString.
        /// </summary>
        string serverTeamWarHonorDoubleTime;

        public string ServerTeamWarHonorDoubleTimeDisp
        {
            get { return serverTeamWarHonorDoubleTime; }
        }

        /// <summary>
        /// Turns each start/end pair into "HH:MM-HH:MM" text. For example, pieces "1200" and "1400"
        /// become "12:00-14:00", and a second pair is appended after a comma.
        /// </summary>
        [CSVElement("TeamHonorDoubleTime")]
        public string serverTeamWarHonorDoubleTimeString
        {
            set
            {
                // Reset first because the loop appends with +=, so a second assignment does not
                // pile onto the old text.
                serverTeamWarHonorDoubleTime = string.Empty;
                string[] split = value.Split(CSVUtil.SYMBOL_FIRST);
                for (int i = 0, max = split.Length; i < max; ++i)
                {
                    string[] inSplit = split[i].Split(CSVUtil.SYMBOL_SECOND);
                    // Entries with a single piece, blank ones included, are skipped and add no
                    // range.
                    if (inSplit.Length == 1)
                    {
                        continue;
                    }
                    // The comma depends on the entry's position i, not on whether text has already
                    // been written.
                    if (i > 0)
                    {
                        // Insert(2, ":") splits a four-digit value into hours and minutes, as in
                        // "0930" to "09:30". A piece shorter than two characters makes Insert
                        // throw ArgumentOutOfRangeException.
                        serverTeamWarHonorDoubleTime += string.Format(",{0}-{1}", inSplit[0].Insert(2, ":"), inSplit[1].Insert(2, ":"));
                    }
                    else
                    {
                        serverTeamWarHonorDoubleTime += string.Format("{0}-{1}", inSplit[0].Insert(2, ":"), inSplit[1].Insert(2, ":"));
                    }
                }
            }
        }

        [CSVElement("TombMovePoint")]
        public uint tombMovePoint;

        [CSVElement("TombFightPoint")]
        public uint tombFightPoint;

        [CSVElement("TeamSourceTimes")]
        public uint serverTeamWarSourceTimes;

        public List<GameResData> wingsNeedResList;

        [CSVElement("WingsActiveItem")]
        public string wingsNeedItemString
        {
            set { wingsNeedResList = new List<GameResData>(CSVUtil.ParseGameResData(value)); }
        }

        /// <summary>
        /// Set only by serverTeamSourceBonusString.
        /// </summary>
        public int serverTeamSourceBonusPerMember;

        /// <summary>
        /// Only the first of exactly two SYMBOL_SECOND pieces is used. For pieces 5 and 8 the bonus
        /// becomes 5 and the 8 is not stored. Any other piece count gives 0.
        /// </summary>
        [CSVElement("TeamScoreAddPer")]
        public string serverTeamSourceBonusString
        {
            set
            {
                string[] split = value.Split(CSVUtil.SYMBOL_SECOND);
                if (split.Length == 2)
                {
                    serverTeamSourceBonusPerMember = int.Parse(split[0]);
                }
                else
                {
                    serverTeamSourceBonusPerMember = 0;
                }
            }
        }

        [CSVElement("EnableEatChiken21")]
        public bool enableEatChiken21;

        [CSVElement("SoundXunLongNext")]
        public string nextSound;

        [CSVElement("SecretHoleAttackFree")]
        public byte unchartedFreeBattleTimes;
        [CSVElement("SecretHoleOpenBoxFree")]
        public byte unchartedFreeOpenBoxTimes;
        [CSVElement("SecretHoleOpenBoxMax")]
        public byte unchartedOpenBoxMaxTimes;

        [CSVElement("IsNewGame")]
        public bool isNewGame;

        [CSVElement("FirstRechargeProbility")]
        public uint firstRechargeProbility;

        /// <summary>
        /// 银币转盘的配置
        /// </summary>
        [CSVElement("CopperBoxItem")]
        public string lotteryGameResDataString
        {
            set
            {
                // Only the first parsed resource is kept. An empty parse result makes the [0]
                // index throw IndexOutOfRangeException.
                lotteryGameResData = CSVUtil.ParseGameResData(value)[0];
            }
        }

        public GameResData lotteryGameResData;

        /// <summary>
        /// 服务器的通知游戏显示操作手势的时间
        /// </summary>
        [CSVElement("ShowHandTime", "15")]
        public byte showGuideFingerWaitTime;

        /// <summary>
        /// 小于或等于这个关卡才播放指引,单位是0-based int
        /// </summary>
        [CSVElement("ShowHandChapter", "15")]
        public byte showBattleGuideFingerBeforeStageClearIndex;

        /// <summary>
        /// 充值过程中,超时后显示手指的时间
        /// </summary>
        [CSVElement("ShowHandRechargeTime", "5")]
        public byte showRechargeFingerWatiTime;

        /// <summary>
        /// 邮件图标
        /// </summary>
        [CSVElement("EmailIcon")]
        public string emaliIcon;

        /// <summary>
        /// Has no CSVElement, so it keeps this initializer value unless other code assigns it.
        /// </summary>
        public uint heroBagMaxSize = 9999;

        public uint[] bagTypeArr;
        [CSVElement("BagTypeShow")]
        public string BagTypeShow
        {
            set { bagTypeArr = CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_SECOND); }
        }

        public uint[] bagEquipTypeArr;
        [CSVElement("BagEquipTypeShow")]
        public string BagEquipTypeShow
        {
            set { bagEquipTypeArr = CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_SECOND); }
        }

        /// <summary>
        /// The initializer runs at construction, so 15 remains whenever the parser leaves this
        /// field unassigned.
        /// </summary>
        [CSVElement("BattleBulletSpeed")]
        public float battleBulletSpeed = 15;

        /// <summary>
        /// A comparison that ignores both vectors and returns -1 or 1 at random, since
        /// UnityEngine.Random.Range(0, 2) yields 0 or 1. Passing it to List.Sort gives a random
        /// order on each load, and because it never returns 0 no two positions are treated as
        /// equal.
        /// </summary>
        static int SortHomeRandomPos(Vector3 a, Vector3 b)
        {
            return UnityEngine.Random.Range(0, 2) <= 0 ? -1 : 1;
        }

        public GameData()
        {
        }

        /// <summary>
        /// Lazy single instance. The first call parses "config/global" and every later call returns
        /// the same object until Clear resets the cache.
        /// </summary>
        public static GameData GetGameData()
        {
            if (_gameData == null)
            {
                // Whatever ParseClass returns is cached. If that is null, the next call simply
                // tries to parse again.
                _gameData = CSVUtil.ParseClass<GameData>("config/global");
            }
            return _gameData;
        }
        //清空数据
        public static void Clear()
        {
            // Drops only the cache. Callers that still hold the old instance keep using it, and
            // the next GetGameData call builds a new one.
            _gameData = null;
        }

        /// <summary>
        /// The getter always returns an empty string, so reading this property never gives back the
        /// stored list. The data is read through TrainingItemList.
        /// </summary>
        [CSVElement("TrainingItemList")]
        public string TrainingItemListString
        {
            get    { return string.Empty;      }
            set    { TrainingItemList = CSVUtil.ParseGameResData(value); }
        }

        [CSVElement("CreatPlayerID")]
        public string createPlayerID
        {
            // Like the other getters that return string.Empty, this getter gives no view of the
            // parsed array in createPlayerId.
            get { return string.Empty; }
            set { createPlayerId = CSVUtil.GetArrayByString(value); }
        }

        [CSVElement("EquipRefine")]
        public string EquipRefineStr
        {
            set { refineResData = CSVUtil.ParseGameResData(value); }
        }

        /// <summary>
        /// The cell is in minutes and is stored as seconds. For example, "6" becomes 360 in
        /// tiLiRecoveryTimeSec.
        /// </summary>
        [CSVElement("TiLiRecoverTime")]
        public string tiLiRecoveryTimeString
        {
            get { return string.Empty; }
            set
            {
                // uint.Parse throws FormatException on an empty or non-numeric cell and
                // OverflowException on a negative one.
                uint minuteToRecover = uint.Parse(value);
                // In the default unchecked context, values above 71582788 minutes wrap around when
                // multiplied by 60, because the product passes uint.MaxValue.
                tiLiRecoveryTimeSec = minuteToRecover * 60;
            }
        }

        /// <summary>
        /// Same minutes-to-seconds conversion as tiLiRecoveryTimeString, written to
        /// jinLiRecoveryTimeSec. For example, "10" becomes 600.
        /// </summary>
        [CSVElement("EnergyRecoverTime")]
        public string jinLiRecoveryTimeString
        {
            get { return string.Empty; }
            set
            {
                uint minuteToRecover = uint.Parse(value);
                jinLiRecoveryTimeSec = minuteToRecover * 60;
            }
        }

        /// <summary>
        /// Same conversion again, written to skillPointRecoverTimeSec.
        /// </summary>
        [CSVElement("SkillPointRecovery")]
        public string skillPointRecoverTimeString
        {
            get { return string.Empty; }
            set
            {
                uint minuteToRecover = uint.Parse(value);
                skillPointRecoverTimeSec = minuteToRecover * 60;
            }
        }

        /// <summary>
        /// Stores into miningItem. Its getter returns an empty string, not the array.
        /// </summary>
        [CSVElement("Orepicks")]
        public string miningItemID
        {
            get { return string.Empty; }
            set { miningItem = CSVUtil.GetArrayByString(value); }
        }

        [CSVElement("EquipLimitLv")]
        public string equipLimitLv
        {
            set
            {
                equipLimitArr = CSVUtil.GetArrayByString(value);
            }
        }

        [CSVElement("PropertyShow")]
        public string propertyShow
        {
            set
            {
                propertyArr = CSVUtil.GetArrayByString(value);
            }
        }

        [CSVElement("HeroNamePrefix")]
        public string heroNamePrefix
        {
            set
            {
                heroNamePrefixArr = CSVUtil.GetArrayByString(value);
            }
        }

        [CSVElement("EquipnewList")]
        public string equipnewList
        {
            set { defaultEquipNewIdArr = CSVUtil.GetArrayByString(value); }
        }

        /// <summary>
        /// Produces an ordered list of key/value pairs rather than a dictionary, so lookups on
        /// supportFateAdditionList have to scan it.
        /// </summary>
        [CSVElement("HelpAdd")]
        public string helpAdd
        {
            set { supportFateAdditionList = CSVUtil.GetArrayByString<uint, float>(value); }
        }

        //目前只支持配置一种类型的奖励
        [CSVElement("BossNormalAttackResource")]
        public string BossnormalAttackResourceStr
        {
            // Keeps only the first parsed resource, which is why the comment above allows a single
            // reward type. An empty cell's parse result makes [0] throw.
            set { bossNormalAttackResource = CSVUtil.ParseGameResData(value)[0]; }
        }
        //目前只支持配置一种类型的奖励
        [CSVElement("BossToBlowResource")]
        public string BossToBlowResourceStr
        {
            set { bossToBlowResource = CSVUtil.ParseGameResData(value)[0]; }
        }

        /// <summary>
        /// Splits on a literal '-' instead of a CSVUtil symbol. "10-12" gives a start of 10 and an
        /// end of 12, and a value without '-' throws IndexOutOfRangeException at split[1].
        /// </summary>
        [CSVElement("BossPlayTime")]
        public string BossPlayTime
        {
            set
            {
                // Only the first two pieces are read, so a value such as "1-2-3" ignores the 3.
                string[] split = value.Split(new char[] { '-' });
                bossPlayStartTime = uint.Parse(split[0]);
                bossPlayEndTime = uint.Parse(split[1]);
            }
        }

        /// <summary>
        /// Same '-' format and the same failure cases as BossPlayTime, written to the double-time
        /// pair.
        /// </summary>
        [CSVElement("BossDoubleTime")]
        public string BossDoubleTime
        {
            set
            {
                string[] split = value.Split(new char[] { '-' });
                bossDoubleStartTime = uint.Parse(split[0]);
                bossDoubleEndTime = uint.Parse(split[1]);
            }
        }

        [CSVElement("ShareWordsIdArr")]
        public string shareWordsIdArrString
        {
            set { shareWordsIdArr = CSVUtil.GetArrayByString(value); }
        }

        /// <summary>
        /// Returns the positions in their shuffled order, wrapping round. With three positions,
        /// successive calls return indices 0, 1, 2, 0, 1 and so on.
        /// </summary>
        public Vector3 GetHomeRandomPos()
        {
            // An empty list makes this index throw ArgumentOutOfRangeException, and a null list,
            // before the setter runs, throws NullReferenceException.
            Vector3 tempVec = homeRandomPosArr[_homeRandomPos];
            ++_homeRandomPos;
            // The wrap uses _homeRandomPosMax, so the cursor stays below the count taken when the
            // list was built.
            if (_homeRandomPos >= _homeRandomPosMax)
            {
                _homeRandomPos = 0;
            }
            return tempVec;
        }

        /// <summary>
        /// Each SYMBOL_FIRST entry is an x and z pair split on SYMBOL_SECOND, and y is fixed at 0.
        /// For example, pieces 3.5 and -2 become (3.5, 0, -2).
        /// </summary>
        [CSVElement("HomeRandomPos")]
        public string homeRandomPosString
        {
            set
            {
                // Blank entries are dropped before parsing, so a trailing separator does not add
                // an extra position.
                string[] split = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
                int rowLen = split.Length;
                homeRandomPosArr = new List<Vector3>();
                for (int i = 0; i < rowLen; ++i)
                {
                    Vector3 tVec;
                    string[] innerSplit = split[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                    // The fields are assigned one by one, and all three must be set before tVec is
                    // used. An entry with only one piece throws IndexOutOfRangeException at
                    // innerSplit[1].
                    tVec.x = float.Parse(innerSplit[0]);
                    tVec.y = 0;
                    tVec.z = float.Parse(innerSplit[1]);
                    homeRandomPosArr.Add(tVec);
                }
                // The count is taken before the shuffle. Sorting does not change it, so the cursor
                // bound matches the list.
                _homeRandomPosMax = homeRandomPosArr.Count;
                // Shuffles the list with the random comparison, so the order GetHomeRandomPos
                // walks differs from the order in the cell. The cursor itself is not reset here.
                homeRandomPosArr.Sort(SortHomeRandomPos);
            }
        }

        /// <summary>
        /// True when the sub-type's number is in the configured list. Enumerable.Contains throws
        /// ArgumentNullException if pvpMapSubType was never assigned.
        /// </summary>
        public bool IsPvp(EMapSubType eMapSubType)
        {
            return pvpMapSubTypeArr.Contains((uint)eMapSubType);
        }

        /// <summary>
        /// Replaces the array read by IsPvp, using the one-argument GetArrayByString overload.
        /// </summary>
        [CSVElement("PvpMapSubType")]
        public string pvpMapSubType
        {
            set
            {
                pvpMapSubTypeArr = CSVUtil.GetArrayByString(value);
            }
        }
    }
}
