/*
 * Describes one map as a row of the map config table, with each public field filled from the CSV
 * column named in its CSVElement attribute. All rows are parsed once into a static dictionary
 * keyed by MapID on the first lookup, and the dictionary is kept until Clear drops it. Three
 * string properties take values only: their setters parse the MysteryShop, Story and Comboskill
 * columns into private structures read through lookup methods, and their getters return an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Map.Model
{
	public class MapData
	{
		/// <summary>
		/// Null until the first GetMapDataDic call and again after Clear.
		/// </summary>
		private static Dictionary<uint, MapData> _mapDataDic;

		[CSVElement("MapID", null)]
		public uint mapID;

		[CSVElement("IsBossMap", null)]
		public bool isBossMap;

		[CSVElement("BossType", null)]
		public ESoldierType bossType;

		[CSVElement("BossID", null)]
		public uint bossID;

		[CSVElement("NameWordsID", null)]
		public uint nameWordsID;

		[CSVElement("DesWordsID", null)]
		public uint desWordsID;

		[CSVElement("ChapterID", null)]
		public uint chapterID;

		[CSVElement("MapSubType", null)]
		public EMapSubType mapSubType;

		[CSVElement("MapIcon", null)]
		public string mapIcon;

		[CSVElement("MapRes", null)]
		public string mapRes;

		[CSVElement("BgmResName", null)]
		public string bgmResName;

		[CSVElement("EnterCount", null)]
		public uint enterCount;

		[CSVElement("QualificationTime", null)]
		public uint qualificationTime;

		[CSVElement("TokenCost", null)]
		public uint tokenCost;

		[CSVElement("NodeIndex", null)]
		public int nodeIndex;

		[CSVElement("EnterPlayerLv", null)]
		public uint enterPlayerLv;

		[CSVElement("NoticeWordsID", null)]
		public uint noticeWordsID;

		[CSVElement("VipLv", null)]
		public uint vipLv;

		[CSVElement("EnterHeroLv", null)]
		public uint enterHeroLv;

		[CSVElement("EnterHeroSex", null)]
		public EGender heroSex;

		[CSVElement("EnterCountryPower", null)]
		public ECountry country;

		[CSVElement("MapMana", null)]
		public ushort addAngerMy;

		[CSVElement("EnemyMana", null)]
		public ushort addAngerEnemy;

		[CSVElement("MapReward", null)]
		public uint mapRewardID;

		[CSVElement("ManaVal", null)]
		public float angerParam;

		[CSVElement("CameraTrack", null)]
		public string animationController;

		[CSVElement("FightFit", null)]
		public uint recommendFightCapacity;

		[CSVElement("BossName", null)]
		public uint bossNameUIWord;

		[CSVElement("CollectiveDrawings", null)]
		public string mapMarkAtlas;

		private MysteryShop[] _getMysteryShopArr;

		private Dictionary<string, uint> _storyDic;

		private Dictionary<byte, MonsterComboSkillData> _monsterComboSkillData;

		/// <summary>
		/// The raw text is not kept; MapUtil.ParseMysteryShop turns it into the array that the
		/// index lookups read.
		/// </summary>
		[CSVElement("MysteryShop", null)]
		public string mysteryShop
		{
			get
			{
				return string.Empty;
			}
			set
			{
				_getMysteryShopArr = MapUtil.ParseMysteryShop(value);
			}
		}

		[CSVElement("Story", null)]
		public string stroyDicString
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// Each assignment replaces the whole dictionary.
				_storyDic = new Dictionary<string, uint>();
				string[] array = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
				int i = 0;
				int num = array.Length;
				for (; i < num; i++)
				{
					string[] array2 = array[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
					// Each entry holds stage, position and story id, and the key joins the first
					// two as "stage_pos". For example, stage 2 at position 1 gives key "2_1". A
					// repeated key makes Add throw.
					_storyDic.Add(string.Format("{0}_{1}", byte.Parse(array2[0]), int.Parse(array2[1])), uint.Parse(array2[2]));
				}
			}
		}

		[CSVElement("Comboskill", null)]
		public string monsterComboSkillDataString
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// An empty column leaves the dictionary null, and the stage lookup then returns
				// null.
				if (!string.IsNullOrEmpty(value))
				{
					_monsterComboSkillData = new Dictionary<byte, MonsterComboSkillData>();
					string[] array = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
					int i = 0;
					int num = array.Length;
					for (; i < num; i++)
					{
						MonsterComboSkillData monsterComboSkillData = new MonsterComboSkillData();
						string[] array2 = array[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
						monsterComboSkillData.stageIndex = byte.Parse(array2[0]);
						monsterComboSkillData.comboSkillId = uint.Parse(array2[1]);
						monsterComboSkillData.skillLevel = ushort.Parse(array2[2]);
						string[] array3 = array2[3].Split(CSVUtil.SYMBOL_THIRD, StringSplitOptions.RemoveEmptyEntries);
						int num2 = array3.Length;
						monsterComboSkillData.monsterPosArr = new byte[num2];
						for (int j = 0; j < num2; j++)
						{
							// Positions in the column count from 1 and are stored counting from 0,
							// so 3 becomes 2.
							monsterComboSkillData.monsterPosArr[j] = (byte)(byte.Parse(array3[j]) - 1);
						}
						// A second entry for the same stage index makes Add throw.
						_monsterComboSkillData.Add(monsterComboSkillData.stageIndex, monsterComboSkillData);
					}
				}
			}
		}

		public static Dictionary<uint, MapData> GetMapDataDic()
		{
			if (_mapDataDic == null)
			{
				// Parses the config/map table on first use, keyed by the MapID column.
				_mapDataDic = CSVUtil.Parse<uint, MapData>("config/map", "MapID");
			}
			return _mapDataDic;
		}

		/// <summary>
		/// Returns null when the table did not load or has no row for the id.
		/// </summary>
		public static MapData GetMapData(uint uiMapID)
		{
			if (GetMapDataDic() == null)
			{
				return null;
			}
			if (_mapDataDic.ContainsKey(uiMapID))
			{
				return _mapDataDic[uiMapID];
			}
			return null;
		}

		/// <summary>
		/// The next lookup parses the table again.
		/// </summary>
		public static void Clear()
		{
			_mapDataDic = null;
		}

		/// <summary>
		/// A negative or out-of-range index, or a column that was never parsed, gives null instead
		/// of throwing.
		/// </summary>
		public MysteryShop GetMysteryShopByIdx(int idx)
		{
			if (_getMysteryShopArr == null || idx < 0 || idx >= _getMysteryShopArr.Length)
			{
				return null;
			}
			return _getMysteryShopArr[idx];
		}

		/// <summary>
		/// Unlike GetMysteryShopByIdx, this relies on the MysteryShop column having been parsed.
		/// </summary>
		public int GetMysteryShopCount()
		{
			return _getMysteryShopArr.Length;
		}

		/// <summary>
		/// True for RES entries with either of two listed sub ids, and for any ITEM or EQUIP entry.
		/// </summary>
		private bool IsRewardGoods(GameResData gameResData)
		{
			if (gameResData.eGameResType == EGameResType.RES && (gameResData.subId == 104 || gameResData.subId == 127))
			{
				return true;
			}
			if (gameResData.eGameResType == EGameResType.ITEM || gameResData.eGameResType == EGameResType.EQUIP)
			{
				return true;
			}
			return false;
		}

		public uint GetStoryId(byte stageIndex, EStoryPos pos)
		{
			// Builds the same "stage_pos" key as the Story setter, using pos's int value. A
			// missing key gives 0.
			string text = string.Format("{0}_{1}", stageIndex, (int)pos);
			if (_storyDic.ContainsKey(text))
			{
				return _storyDic[text];
			}
			return 0u;
		}

		public MonsterComboSkillData GetMonsterComboSkillDataByStageIndex(byte stageIndex)
		{
			if (_monsterComboSkillData == null || !_monsterComboSkillData.ContainsKey(stageIndex))
			{
				return null;
			}
			return _monsterComboSkillData[stageIndex];
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("MapData[id:");
			stringBuilder.Append(mapID);
			stringBuilder.Append(",chapterID:");
			stringBuilder.Append(chapterID);
			stringBuilder.Append(",subType:");
			stringBuilder.Append(mapSubType);
			stringBuilder.Append(",mapResName:");
			stringBuilder.Append(mapRes);
			stringBuilder.Append("]");
			return stringBuilder.ToString();
		}
	}
}
