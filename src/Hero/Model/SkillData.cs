/*
 * Holds one skill's configuration row and a lazily built table of all rows, loaded from
 * "config/skill" and keyed by SkillID. Most fields map straight to a CSV column. A few write-only
 * properties turn packed strings into arrays, a Sector, ratios or PropertyData sets. GetSkillData
 * fills the cache on first use, and Clear drops it so the next lookup parses the file again.
 */
using System;
using Zenlavio.Battle;
using Zenlavio.Game.Model;
using Zenlavio.Battle.Model;
using Zenlavio.Util;
using Zenlavio.Game;
using System.Collections.Generic;
using GameBase;

namespace Zenlavio.Hero.Model
{
    public class SkillData
    {
        private static Dictionary<uint, SkillData> _skillDataDic;

        [CSVElement("SkillID")]
        public uint id = 0u;

        [CSVElement("NameUIWordsID")]
        public uint nameWordsId;

        [CSVElement("DesUIWordsID")]
        public uint descWordsId;

        [CSVElement("EffDesUIWordsID")]
        public uint effDesUIWordsID;

        [CSVElement("NeedHeroIntensifyLv")]
        public ushort needHeroStrengthenLv;

        [CSVElement("SkillLvUpID")]
        public byte skillLvUpID;

        [CSVElement("CorrectionLv")]
        public uint correctionLv;

        [CSVElement("ShootDistance")]
        public float releaseMaxDistance;

        [CSVElement("ReleaseSpRec")]
        public uint releaseAngerRecover;

        [CSVElement("Range")]
        public string rangeString
        {
            set
            {
                // Resets the range on every assignment, so an empty cell leaves the default sector
                // rather than the previous value.
                skillRange = new Sector(0, 0, 0, 0, -1f, 0);

                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                // Only the first two tokens are read: "3.5" and "60" give radius 3.5 and
                // angleDegree 60.
                string[] attackRange = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
                skillRange.radius = float.Parse(attackRange[0]);
                skillRange.angleDegree = float.Parse(attackRange[1]);
            }
            get
            {
                return string.Empty;
            }
        }

        [CSVElement("DelayTimeHitReceiver")]
        public string delayTimeHitReceiverString
        {
            set
            {
                string[] arr;
                    arr = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
                int num;
                    num = arr.Length;
                // With no tokens the array is not replaced, so it keeps whatever it held before
                // (null if never set).
                if (num > 0)
                {
                    delayTimeHitReceiverArr = new float[num];
                    for (int i = 0; i < num; i++)
                    {
                        delayTimeHitReceiverArr[i] = float.Parse(arr[i]);
                    }
                }
            }
        }

        [CSVElement("ShakeDelayTime")]
        public string ShakeDelayTimeString
        {
            set
            {
                string[] arrOut;
                arrOut = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);

                int length;
                length = arrOut.Length;
                if (length > 0)
                {
                    // Each outer entry holds two numbers stored side by side, so pair i sits at 2i
                    // and 2i+1. Three entries give a length of six, and the second pair lands at
                    // indexes 2 and 3.
                    shakeDelayTimeArr = new float[length * 2];
                    for (int i = 0; i < length; i++)
                    {
                        string[] arrIn;
                        arrIn = arrOut[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);

                        shakeDelayTimeArr[i * 2] = float.Parse(arrIn[0]);
                        shakeDelayTimeArr[i * 2 + 1] = float.Parse(arrIn[1]);
                    }
                }
            }
        }

        [CSVElement("SkillType")]
        public ESkillType eSkillType;

        [CSVElement("SkillShowType")]
        public ESkillShowType eSkillShowType;

        [CSVElement("SelectTargetType_1")]
        public ESkillReceiverFilter1 eSkillReceiverFilter1;

        [CSVElement("SelectTargetType_2")]
        public ESkillReceiverFilter2 eSkillReceiverFilter2;

        [CSVElement("SelectTargetType_3")]
        public ESkillReceiverFilter3 eSkillReceiverFilter3;

        public Sector skillRange;

        [CSVElement("skillsound_delay")]
        public float delayTimeSkillSound;

        [CSVElement("skillsound")]
        public string soundSkill;

        [CSVElement("hitsound")]
        public string soundHit;

        [CSVElement("ChantEffectRes")]
        public string chantEffectRes;

        [CSVElement("ChantDummy")]
        public EModelPos chantDummy;

        [CSVElement("ReleaseEffectRes")]
        public string releaseEffectRes;

        [CSVElement("DelayTimeReleaseEff")]
        public float delayTimeReleaseEff = 0;

        [CSVElement("SpanTimeReleaseEff")]
        public float spanTimeReleaseEff = 0;

        [CSVElement("SkillGrowRatio")]
        public uint skillEffGrowRatioString
        {
            set
            {
                // The column stores hundredths, so 150 becomes 1.5.
                skillEffGrowRatio = (float)value / 100f;
            }

            get
            {
                return 0;
            }
        }

        [CSVElement("AtkerDataRatio")]
        public uint skillEffAddRatioString
        {
            set
            {
                // Same hundredths scale as skillEffGrowRatio, so 25 becomes 0.25.
                skillEffAddRatio = (float)value / 100f;
            }

            get
            {
                return 0;
            }
        }

        public float[] delayTimeHitReceiverArr;

        [CSVElement("SpanTimeChantEffect")]
        public float spanTimeChantEffect;

        [CSVElement("ReleaseDummy")]
        public EModelPos releaseDummy;

        [CSVElement("HitEffectRes")]
        public string hitEffectRes;

        public float[] shakeDelayTimeArr;

        [CSVElement("ActionType")]
        public ESkillEffType eSkillEffType;

        [CSVElement("BaseVal")]
        public uint skillEffBaseValue = 0;

        [CSVElement("BaseValIsFinal")]
        public bool skillEffBaseValueIsFinal = false;

        public float skillEffGrowRatio = 0f;
        public float skillEffAddRatio = 0f;

        public uint buffId = 0;
        public uint buffFixHit;

        public SkillBuffConf[] skillBuffConfArr;

        [CSVElement("Buff")]
        public string buffString
        {
            set
            {
                string[] arrOut;
                arrOut = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);

                int length;
                length = arrOut.Length;
                // The array is created only when there is at least one entry; otherwise the loop
                // below does not run.
                if (length > 0)
                {
                    skillBuffConfArr = new SkillBuffConf[length];
                }

                for (int i = 0, length2 = arrOut.Length; i < length2; ++i)
                {

                    string[] arrIn;
                    arrIn = arrOut[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);

                    SkillBuffConf skillBuffConf;
                    skillBuffConf = new SkillBuffConf();

                    // Each entry needs three parts, in this order: buff id, target type as an
                    // integer cast to EBuffTargetType, and trigger chance.
                    skillBuffConf.buffId = uint.Parse(arrIn[0]);
                    skillBuffConf.eBuffTargetType = (EBuffTargetType)int.Parse(arrIn[1]);
                    skillBuffConf.triggerRandom = ushort.Parse(arrIn[2]);

                    skillBuffConfArr[i] = skillBuffConf;
                }
            }
        }

        [CSVElement("AnimationName")]
        public string aniName;

        [CSVElement("IsGroup")]
        public bool isMultiReveiver;

        [CSVElement("SpanTimeBalckScreen")]
        public float spanTimeBalckScreen;

        [CSVElement("SkillAddPro")]
        public string propertyDataBaseString
        {
            set
            {
                // One packed string fills all four property sets: base value, added value, base
                // percent and added percent.
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out pdBaseValue, out pdAddValue, out pdBasePercent, out pdAddPercent);
            }
        }

        [CSVElement("UiSkillType")]
        public UiSkillType uiSkillType;

        public PropertyData pdBaseValue;
        public PropertyData pdAddValue;

        public PropertyData pdBasePercent;
        public PropertyData pdAddPercent;

        /// <summary>
        /// Parses the file on the first call only; later calls return the same dictionary until
        /// Clear runs.
        /// </summary>
        public static Dictionary<uint,SkillData> GetSkillDataDic()
        {
            if (_skillDataDic == null)
            {
                _skillDataDic = CSVUtil.Parse<uint, SkillData>("config/skill", "SkillID");
            }
            return _skillDataDic;
        }

        public static SkillData GetSkillData(uint skillId)
        {
            GetSkillDataDic();
            if (_skillDataDic.ContainsKey(skillId))
            {
                return _skillDataDic[skillId];
            }
            // An unknown id is logged and yields null, so callers have to test the result.
            MDebug.LogError("can not find skill id:" + skillId);
            return null;
        }

        public static void Clear()
        {
            SkillData._skillDataDic = null;
        }

        /// <summary>
        /// One parsed entry of the Buff column.
        /// </summary>
        public class SkillBuffConf
        {
            public uint buffId;
            public EBuffTargetType eBuffTargetType;
            public ushort triggerRandom;
        }
    }
}
