/*
 * Holds monster config rows, loaded on first use from config/monster into a static table keyed by
 * MonsterID. CSV setters parse text columns into derived fields: properties, a skill list with
 * levels, and three routines. Each routine is stored as skill ids, found through indexes into that
 * skill list. GetMonsterData(BattleMonsterData) applies a battle's name, properties and skills on
 * top of a copy of the cached row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Battle.Model;
using Zenlavio.Game.Model;

namespace Zenlavio.Hero.Model
{
/// <summary>
/// 怪物数据类
/// </summary>
public class MonsterData
{
    /// <summary>
    /// Stays null until the first lookup fills it. Clear resets it to null.
    /// </summary>
    private static Dictionary<uint, MonsterData> _monsterDataDic = null;

    [CSVElement("MonsterID")]
    public uint id;

    [CSVElement("MonsterName")]
    public uint monsterNameWordId;
    public string monsterName
    {
        get
        {
            return Language.GetLanguageById(monsterNameWordId);
        }
    }
    public string monsterNameWithColor
    {
        get
        {
            // Shows the name in red when footHalo is above zero, and in white otherwise.
            return Zenlavio.Util.UIUtil.FormatBBCodeString(footHalo > 0 ? Color.red : Color.white, monsterName);
        }
    }
    [CSVElement("MonsterMod")]
    public string model;
    public bool UseHeroModel;
    public string weaponModel;
    [CSVElement("WeaponMod")]
    public string weaponModelStr
    {
        set
        {
            weaponModel = value;
            // UseHeroModel is true exactly when the WeaponMod column is non-empty.
            UseHeroModel = string.IsNullOrEmpty(value)?false:true;
        }
    }
    [CSVElement("MonsterLv")]
    public uint monsterLv;

    [CSVElement("MonsterType")]
    public EMonsterType monsterType;
    [CSVElement("PropertyDataValue")]
    public string propertyDataString
    {
        set
        {
            propertyData = PropertyData.PasePropertyDataFromString(value);
        }
    }
    public PropertyData propertyData;

    [CSVElement("SkillID")]
    public string SkillIDString
    {
        set
        {
            // Entries are split on SYMBOL_FIRST, and each entry on SYMBOL_SECOND into a skill id
            // and a level. Empty pieces are dropped.
            string[] sSkillIDArr = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
            int len = sSkillIDArr.Length;
            skillIdArr        = new uint[len];
            skillLevelArr     = new ushort[len];
            for (int i = 0; i < len; i++)
            {
                string[] skillGroup = sSkillIDArr[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                skillIdArr[i]     = uint.Parse(skillGroup[0]);
                skillLevelArr[i]  = ushort.Parse(skillGroup[1]);
            }
            // The first entry becomes the normal skill and the second daZhaoId, so the column
            // needs at least two entries.
            normalSkillId = skillIdArr[0];
            daZhaoId      = skillIdArr[1];
        }
        get
        {
            return "";
        }
    }
    public uint normalSkillId;
    public uint daZhaoId;
    public uint[] skillIdArr;
    public ushort[] skillLevelArr;
    [CSVElement("AttackCD")]
    public float baseAtkInterval;

    [CSVElement("AdmissionRoutineID")]
    public string startSkillIndexArrString
    {
        set
        {
            // The values are indexes into skillIdArr, so SkillID must already be set when this
            // setter runs. Example: skillIdArr {101, 102, 103} with indexes [2, 0] gives {103,
            // 101}.
            uint[] skillIndexArr = CSVUtil.GetArrayByString(value);
            int len = skillIndexArr.Length;
            startSkillIdArr = new uint[len];
            for (int i = 0; i < len; i++)
            {
                startSkillIdArr[i] = skillIdArr[skillIndexArr[i]];
            }
        }
        get
        {
            return "";
        }
    }
    public uint[] startSkillIdArr;

    [CSVElement("NormalRoutineID")]
    public string normalSkillIndexArrString
    {
        set
        {
            // Resolves indexes into skill ids the same way as the admission routine, and likewise
            // depends on skillIdArr being filled.
            uint[] skillIndexArr = CSVUtil.GetArrayByString(value);
            int len = skillIndexArr.Length;
            normalSkillIdArr = new uint[len];
            for (int i = 0; i < len; i++)
            {
                normalSkillIdArr[i] = skillIdArr[skillIndexArr[i]];
            }
        }
        get
        {
            return "";
        }
    }
    public uint[] normalSkillIdArr;


    [CSVElement("SpecialRoutineID")]
    public string specialSkillIndexArrString
    {
        set
        {
            // Uses the same index-to-skill-id resolution as the other two routines.
            uint[] skillIndexArr = CSVUtil.GetArrayByString(value);
            int len = skillIndexArr.Length;
            specialSkillIdArr = new uint[len];
            for (int i = 0; i < len; i++)
            {

                specialSkillIdArr[i] = skillIdArr[skillIndexArr[i]];
            }
        }
        get
        {
            return "";
        }
    }
    public uint[] specialSkillIdArr;

    [CSVElement("TriggerType")]
    public uint triggerType;
    [CSVElement("TriggerValue")]
    public uint triggerValue;
    [CSVElement("CountryPower")]
    public ECountry eCountry;
    [CSVElement("HeroSex")]

    public EGender gender;
    [CSVElement("HeroType")]
    public EHeroType heroType;
    [CSVElement("IsStroke")]
    public bool outLine;
    [CSVElement("MoSize")]
    public float modelSize;
    [CSVElement("FootHalo")]
    public float footHalo;
    [CSVElement("ex")]
    public string soundEx;
    [CSVElement("IsBossHp")]
    public bool isBoss;

    [CSVElement("MonsterIcon")]
    public string iconName;

    [CSVElement("CollectiveDrawings")]
    public string iconAtlas;

    public static Dictionary<uint, MonsterData> GetMonsterDataDic()
    {
        if (_monsterDataDic == null)
        {
            _monsterDataDic = CSVUtil.Parse<uint, MonsterData>("config/monster", "MonsterID");
        }

        return _monsterDataDic;
    }

    public static MonsterData GetMonsterData(uint monsterId)
    {
        GetMonsterDataDic();

        if (_monsterDataDic.ContainsKey(monsterId))
        {
            return _monsterDataDic[monsterId];
        }

        return null; ;
    }

    public static MonsterData GetMonsterData(BattleMonsterData bmd)
    {
        if (bmd == null)
            return null;

        GetMonsterDataDic();
        // A monster id with no config row returns null.
        if (!_monsterDataDic.ContainsKey((uint)bmd.monsterId))
            return null;

        // A copy of the cached entry is changed, so the name, properties and skills from the
        // battle override do not reach later GetMonsterData(monsterId) calls.
        MonsterData md = (MonsterData)_monsterDataDic[(uint)bmd.monsterId].MemberwiseClone();
        md.monsterNameWordId = (uint)bmd.monsterNameWordId;
        // The property override is always applied, while the skills are replaced only when the
        // battle supplies a non-empty skill string.
        md.propertyData = PropertyData.PasePropertyDataFromString(bmd.propertyDataString);
        // The routine arrays are rebuilt from the new skills, each entry at its old skill's index.
        if(!string.IsNullOrEmpty(bmd.skillIdString))
        {
            uint[] oldSkillIdArr = md.skillIdArr;
            md.SkillIDString     = bmd.skillIdString;
            // Maps an old skill id to the new id at the same position. Example: old {101, 102} and
            // new {201, 202} turn the start routine {102} into {202}.
            Converter<uint, uint> toNewSkill = id => md.skillIdArr[Array.IndexOf(oldSkillIdArr, id)];
            // The copy is shallow, but every array changed here is a new one from the setter or
            // from ConvertAll, so the cached row's arrays are never written.
            md.startSkillIdArr   = Array.ConvertAll(md.startSkillIdArr, toNewSkill);
            md.normalSkillIdArr  = Array.ConvertAll(md.normalSkillIdArr, toNewSkill);
            md.specialSkillIdArr = Array.ConvertAll(md.specialSkillIdArr, toNewSkill);
        }

        return md;
    }

    /// <summary>
    /// Drops the cached table, so the next lookup parses the file again.
    /// </summary>
    public static void Clear() { _monsterDataDic = null; }
}
}
