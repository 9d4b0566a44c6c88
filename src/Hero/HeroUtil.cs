/*
 * Static helpers for hero screens that load hero, monster, weapon and wing models, sort hero
 * lists, pick combo skills and check which fates are active. Most of the code sums stat bonuses
 * from talents, skills, equipment, suits, fashion, wings, guild, rank and god weapons, each as a
 * pair of add and percent PropertyData values. Nothing is stored between calls; every method reads
 * the global proxy singletons and the static config tables. The guild, rank, god weapon and
 * uncharted getters read the BattleProxy start snapshot only when the battle end type is
 * PlayerClick; otherwise they use live totals. The red-point checks at the end chain the
 * per-feature state checks and stop at the first one that passes.
 */
using UnityEngine;
using MDebug;
using Zenlavio.Game;
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Hero.Model;
using System;
using Zenlavio.Util;
using Zenlavio.Map;
using Zenlavio.Equip.Model;
using Zenlavio.EquipNew;
using Zenlavio.EquipNew.Model;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Item.Model.ItemInfo;
using Zenlavio.Guild.Model;
using Zenlavio.Battle.Model;
using Zenlavio.OfficialRank.Model;
using Zenlavio.GodWeapon.Model;

namespace Zenlavio.Hero
{
    public static class HeroUtil
    {
        public static string GetHeroModel(string modelName, bool isSenior)
        {
            // Appends "/b" for a senior model and "/a" otherwise, so "wn_0111" becomes
            // "wn_0111/b". LoadHeroModel and LoadMonsterModel strip the last two characters of
            // such a name to find the controller folder.
            return isSenior ? modelName + "/b" : modelName + "/a";
        }

        /// <summary>
        /// 角色模型
        /// </summary>
        public static GameObject LoadHeroModel(string modelName, string ctrlName)
        {
            // LoadModel never returns null: a missing prefab comes back as a cube, and a cube has
            // no Animator, so the controller assignment below is skipped.
            GameObject heroGO = LoadModel("heroes", modelName);
            // Drops the two-character "/a" or "/b" suffix, so "wn_0111/a" with ctrlName "idle"
            // gives "heroes/wn_0111/idle". A modelName shorter than two characters makes Substring
            // throw ArgumentOutOfRangeException.
            string controllerPath = "heroes/" + modelName.Substring(0, modelName.Length - 2) + "/" +ctrlName;
            // GetComponentInChildren also searches the root object, so an Animator on either the
            // root or a child gets the controller.
            Animator animator = heroGO.GetComponentInChildren<Animator>();
            if (animator != null)
                animator.runtimeAnimatorController = GameBase.ResMgr.ResMgr.instance.Load<RuntimeAnimatorController>(controllerPath);
            // The controller is only assigned when an Animator was found. A model without one is
            // returned unchanged.
            return heroGO;
        }

        /// <summary>
        /// 武器模型
        /// </summary>
        public static GameObject LoadWeaponModel(string modelName)
        {
            // Weapons load from the "weapons" folder with no animator controller.
            return LoadModel("weapons", modelName);
        }

        /// <summary>
        ///翅膀模型
        /// </summary>
        public static GameObject LoadWingModel(string modelName)
        {
            // Wings load from the "wings" folder with no animator controller.
            return LoadModel("wings", modelName);
        }

        /// <summary>
        /// 怪物模型
        /// </summary>
        public static GameObject LoadMonsterModel(string modelName, string ctrlName)
        {
            // Follows the same steps as LoadHeroModel, but uses the "monsters" folder for both the
            // prefab and the controller path.
            GameObject monsterGO = LoadModel("monsters", modelName);
            // The suffix strip works as it does for heroes: the last two characters of modelName
            // are removed to form the controller folder.
            string controllerPath = "monsters/"+ modelName.Substring(0, modelName.Length - 2) + "/" + ctrlName;
            Animator animator = monsterGO.GetComponentInChildren<Animator>();
            if (animator != null)
                animator.runtimeAnimatorController = GameBase.ResMgr.ResMgr.instance.Load<RuntimeAnimatorController>(controllerPath);
            return monsterGO;
        }

        /// <summary>
        /// 身体材质
        /// </summary>
        public static Material LoadHeroBodyMat(string bodyName)
        {
            // The material is loaded as a shared asset and is not instantiated, so changing it
            // affects every renderer that uses it.
            return GameBase.ResMgr.ResMgr.instance.Load<Material>(string.Format("texture_hero/{0}/b0_m", bodyName));
        }

        /// <summary>
        /// 身体模型1
        /// </summary>
        public static GameObject LoadHeroBodyB1(string bodyName)
        {
            // The body folder is "texture_hero/<bodyName>" and the prefab name is "b1". The clone
            // is then moved onto the NGUI layer.
            GameObject b1Go = LoadModel(string.Format("texture_hero/{0}", bodyName), "b1");
            // Sets the layer recursively so that every child mesh of the body moves to the NGUI
            // layer, not just the root.
            TransformUtil.SetLayerRecursion(b1Go.transform, LayerMask.NameToLayer("NGUI"));
            return b1Go;
        }

        /// <summary>
        /// 身体模型2
        /// </summary>
        public static GameObject LoadHeroBodyB2(string bodyName)
        {
            // Same as LoadHeroBodyB1, but loads the prefab named "b2" from the same body folder.
            GameObject b1Go = LoadModel(string.Format("texture_hero/{0}", bodyName), "b2");
            TransformUtil.SetLayerRecursion(b1Go.transform, LayerMask.NameToLayer("NGUI"));
            return b1Go;
        }

        /// <summary>
        /// 加载模型
        /// </summary>
        /// <param name="modelName">模型名字“wn_0111”</param>
        private static GameObject LoadModel(string folderName, string modelName)
        {
            // Builds the resource path "<folder>/<model>", for example "weapons/wn_0111".
            GameObject modelGO = GameBase.ResMgr.ResMgr.instance.Load<GameObject>(string.Format("{0}/{1}", folderName, modelName));
            // A missing prefab produces a cube primitive in the scene instead of null. Callers can
            // then use the result without a null check, but they get placeholder geometry.
            if (modelGO == null) return GameObject.CreatePrimitive(PrimitiveType.Cube);
            // Returns a new instance each call. The loaded prefab asset itself is not placed in
            // the scene.
            return GameObject.Instantiate(modelGO) as GameObject;
        }

        /// <summary>
        /// 武将排列规则
        /// </summary>
        public static int CompareHeroInfo(HeroInfo a, HeroInfo b)
        {
            // Comparison for List.Sort, where a negative result puts a before b. The keys are
            // checked in order: main hero, maze formation, maze support formation, higher level,
            // higher star, higher guid. Each membership test becomes 1 or 0 so the larger value
            // sorts first.
            int isMainHero = a.data.id == GameUtil.GetMainHeroId() ? 1 : 0;
            int isOtherMainHero = b.data.id == GameUtil.GetMainHeroId() ? 1 : 0;

            // The main hero always sorts ahead of every other hero, whatever its level or star.
            if (isMainHero > isOtherMainHero)
                return -1;
            else if (isMainHero < isOtherMainHero)
                return 1;

            //带兵数量
            isMainHero = GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains(a.data.id) ? 1 : 0;
            // Heroes in the maze formation come before heroes outside it. GetFormation is called
            // once for each side of every comparison.
            isOtherMainHero = GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains(b.data.id) ? 1 : 0;

            if (isMainHero > isOtherMainHero)
                return -1;
            else if (isMainHero < isOtherMainHero)
                return 1;

            // Second membership key: heroes in the maze support formation rank above the rest when
            // formation membership ties.
            isMainHero = GameProxy.instance.GetSupportFormation(ESortieHeroType.maze).Contains(a.data.id) ? 1 : 0;
            isOtherMainHero = GameProxy.instance.GetSupportFormation(ESortieHeroType.maze).Contains(b.data.id) ? 1 : 0;

            if (isMainHero > isOtherMainHero)
                return -1;
            else if (isMainHero < isOtherMainHero)
                return 1;

            // For example, two heroes that tie on every membership key at levels 30 and 25 return
            // -1, so the level-30 hero comes first.
            if (a.level > b.level)
                return -1;
            else if (a.level < b.level)
                return 1;

            // Star level is compared only when levels are equal.
            if (a.StarLevel > b.StarLevel)
                return -1;
            else if (a.StarLevel < b.StarLevel)
                return 1;

            // A higher guid is the final tiebreak, so distinct heroes never compare as equal. Only
            // the same guid returns 0.
            if (a.guid > b.guid)
                return -1;
            else if (a.guid < b.guid)
                return 1;

            // Reached only when both arguments share a guid, in practice the same hero.
            return 0;
        }

        /// <summary>
        /// 武将排列规则--只比较星级和带兵--升星预览用
        /// </summary>
        public static int CompareHeroInfoByStar(HeroInfo a, HeroInfo b)
        {
            // The higher star is decided first. When the stars are equal, the comparison falls
            // through to formation membership, and 0 is returned when both keys agree.
            if (b.StarLevel > a.StarLevel)
                return 1;
            else if (a.StarLevel > b.StarLevel)
                return -1;

            //带兵数量
            int porvious = GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains(a.data.id) ? 1 : 0;
            // Only the maze main formation is a key here. Support formation and level are ignored,
            // and List.Sort is unstable, so heroes equal in both keys can come out in any order.
            int current = GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains(b.data.id) ? 1 : 0;
            if (porvious > current)
                return -1;
            else if (porvious < current)
                return 1;

            return 0;
        }

        /// <summary>
        /// Gathers every combo skill whose required heroes are all in the input, following each
        /// hero's combosSkillIDArr. When repeats are not allowed, it greedily keeps the highest
        /// priority combo, removes that combo's heroes from the pool, and recurses on the heroes
        /// left.
        /// </summary>
        public static List<ComboSkillData> CalComboSkillHero(List<uint> inputHeroIdList, bool allowRepeatUseHero)
        {
            List<ComboSkillData> ret = new List<ComboSkillData>();
            // The set is used for the IsSupersetOf test, and later for removing heroes that a
            // chosen combo has used.
            HashSet<uint> inputHeroIdSet = new HashSet<uint>(inputHeroIdList);
            List<uint> ComboSkillIdList = new List<uint>();
            for (int i = 0, iMax = inputHeroIdList.Count; i < iMax; i++)
            {
                // Ids are unsigned, so this skips only id 0, which marks an empty slot.
                if (inputHeroIdList[i] <= 0)
                    continue;
                HeroData heroData = HeroData.GetHeroData(inputHeroIdList[i]);
                // GetHeroData must return data for every non-zero id; a missing hero would throw
                // here when combosSkillIDArr is read.
                for (int j = 0, jMax = heroData.combosSkillIDArr.Length; j < jMax; j++)
                {
                    uint combosSkillId = heroData.combosSkillIDArr[j];
                    //避免重复
                    if (ComboSkillIdList.Contains(combosSkillId))
                        continue;
                    ComboSkillData comboSkillData = ComboSkillData.GetComboSkillData(combosSkillId);
                    // A combo qualifies only if every hero in its heroArr is in the input. For
                    // example, combo {1,2} needs both heroes 1 and 2.
                    if (!inputHeroIdSet.IsSupersetOf(comboSkillData.heroArr))
                        continue;
                    ComboSkillIdList.Add(combosSkillId);
                    ret.Add(comboSkillData);
                }
            }

            // With repeats allowed, one hero can take part in several of the returned combos.
            if (allowRepeatUseHero)
                return ret;

            //不允许重复使用英雄
            int count = ret.Count;
            if (ret.Count > 1)
            {
                // Sorts by priorityLV, highest first, so index 0 holds the combo to keep.
                ret.Sort((a, b) =>
                {
                    return a.priorityLV <= b.priorityLV ? 1 : -1;
                });
                // Removes every combo except the top one. The others are found again in the
                // recursive call if their heroes are still free.
                ret.RemoveRange(1, count - 1);
            }
            if (ret.Count > 0)
            {
                // Removes the chosen combo's heroes so that later rounds cannot reuse them.
                inputHeroIdSet.ExceptWith(ret[0].heroArr);
                // The recursion ends when a round finds no qualifying combo. Each round adds at
                // most one combo, and the list stays in selection order, highest priority first.
                List<ComboSkillData> result = CalComboSkillHero(new List<uint>(inputHeroIdSet), allowRepeatUseHero);
                if (result.Count > 0)
                    ret.AddRange(result);
            }
            return ret;
        }

        public static void CalComboSkillHero(List<uint> inputHeroIdList, byte maxNum, out List<ComboSkillData> comboSkillDataList, out List<uint> comboedHeroIdList, out List<uint> unComboedHeroIdList)
        {
            // Uses the no-repeat selection, so every hero appears in at most one combo of the
            // list.
            comboSkillDataList = CalComboSkillHero(inputHeroIdList, false);
            comboedHeroIdList = new List<uint>();
            unComboedHeroIdList = new List<uint>();
            // Drops combos from the end, which removes the last-chosen ones first. For example, 3
            // combos with maxNum 2 keep the first two; maxNum 0 empties the list.
            while (comboSkillDataList.Count > maxNum)
            {
                comboSkillDataList.RemoveAt(comboSkillDataList.Count - 1);
            }
            for (int i = 0, iMax = comboSkillDataList.Count; i < iMax; i++)
            {
                ComboSkillData comboSkillData = comboSkillDataList[i];
                // Collects the heroes used by the combos that are left, with no duplicates.
                for (int j = 0, jMax = comboSkillData.heroArr.Length; j < jMax; j++)
                {
                    uint heroId = comboSkillData.heroArr[j];
                    if (comboedHeroIdList.Contains(heroId))
                        continue;
                    comboedHeroIdList.Add(heroId);
                }
            }
            // Any input hero not used by a kept combo goes into the uncombined list, in input
            // order. An id that appears twice in the input is listed twice.
            for (int i = 0, iMax = inputHeroIdList.Count; i < iMax; i++)
            {
                uint heroId = inputHeroIdList[i];
                if (comboedHeroIdList.Contains(heroId))
                    continue;
                unComboedHeroIdList.Add(heroId);
            }
        }

        /// <summary>
        ///5.6.6装备可以激活缘分需求
        /// </summary>
        public static uint GetFateCountByEquip(HeroInfo hero, uint equipID)
        {
            // Counts the hero's equipment fates that would be active if the only item worn were
            // equipID. A fate that needs two items is never counted.
            uint fateCount = 0;
            // A null hero or null hero data gives a count of 0 rather than an error.
            if (hero == null || hero.data == null)
                return fateCount;
            List<uint> fateIDList = new List<uint>(hero.data.fateIDArr);
            List<uint> HaveEquipNew = new List<uint>();
            HaveEquipNew.Add(equipID);
            for (int i = 0, iMax = fateIDList.Count; i < iMax; i++)
            {
                FateData fateData = FateData.GetFateData(fateIDList[i]);
                // Null formation and null equipment-info arguments are enough here. For
                // EquipFateType, CheckActivateFate reads only the equipment id list.
                if (
                    fateData.fateType == EFateType.EquipFateType &&
                    CheckActivateFate(fateData, hero, null, HaveEquipNew, null)
                    )
                    fateCount++;
            }
            return fateCount;
        }

        /// <summary>
        /// 判断装备缘分是否激活
        /// </summary>
        public static bool CheckActivateFate(FateData fate, HeroInfo _hero, List<uint> formationHero)
        {
            // Collects the ids of everything the hero has equipped, then passes both the ids and
            // the full infos to the five-argument overload. The infos are needed so awake fates
            // can read each item's awake level. _hero must not be null.
            List<uint> HaveEquipNewList = new List<uint>();
            List<EquipNewInfo> equipNewInfoList = _hero.EquipNewList;
            if (equipNewInfoList != null)
            {
                for (int i = 0, iMax = equipNewInfoList.Count; i < iMax; i++)
                {
                    HaveEquipNewList.Add(equipNewInfoList[i].Data.newEquipID);
                }
            }
            return CheckActivateFate(fate, _hero, formationHero, HaveEquipNewList, equipNewInfoList);
        }

        /// <summary>
        ///计算能否激活装备内置缘分
        /// </summary>
        public static bool CheckActivateFate(FateData fate, HeroInfo _hero, List<uint> formationHero, List<uint> equipNewIDList, List<EquipNewInfo> equipNewInfoList)
        {
            // A missing fate or a fate without a requirement array is never active.
            if (fate == null || fate.fateHeroEquipArr == null)
                return false;
            // An awake fate is active when the star data of some equipped item, at that item's
            // current awake level, lists this fate id. Other entries in fateHeroEquipArr play no
            // part in this case.
            if (fate.fateType == EFateType.EquipNewAwake)
            {
                //避免卸载装备时，不要报错
                if (equipNewInfoList == null || equipNewInfoList.Count == 0)
                    return false;
                for (int i = 0, iMax = equipNewInfoList.Count; i < iMax; i++)
                {
                    // Horse and jewel items are skipped, as are null entries. Star data is checked
                    // only for the other part types.
                    if (equipNewInfoList[i] == null || equipNewInfoList[i].Data.partType == EEquipNewType.Horse || equipNewInfoList[i].Data.partType == EEquipNewType.Jewel)
                        continue;
                    // Star data is looked up by the item's rstarid and its AwakeLevel. A missing
                    // row means that item adds no awake fates.
                    EquipNewStarData equipNewStarData = EquipNewStarData.GetEquipNewStarData(equipNewInfoList[i].Data.rstarid, equipNewInfoList[i].AwakeLevel);
                    if (equipNewStarData == null)
                        continue;
                    List<EquipFateData> equipFateDataTemp = new List<EquipFateData>(equipNewStarData.equipFateArray);
                    for (int j = 0, jMax = equipFateDataTemp.Count; j < jMax; j++)
                    {
                        if (fate.fateID == equipFateDataTemp[j].fateID)
                            return true;
                    }
                }
                return false;
            }

            // Every entry of fateHeroEquipArr must pass, and the first one that fails returns
            // false. For EquipFateType each entry is an equipment id that must be worn; for
            // HeroFate each entry is a hero id that must be in the formation.
            for (int i = 0, Max = fate.fateHeroEquipArr.Length; i < Max; i++)
            {
                if (fate.fateType == EFateType.EquipFateType)
                {
                    //不装备这个装备
                    if (!equipNewIDList.Contains(fate.fateHeroEquipArr[i]))
                        return false;
                }
                else if (fate.fateType == EFateType.HeroFate)
                {
                    //不存在准备武将
                    if (formationHero == null)
                        return false;

                    //出战武将中找不到这个武将
                    if (!formationHero.Contains(_hero.data.id))
                        return false;

                    //出战武将中找不到要求的武将
                    if (!formationHero.Contains(fate.fateHeroEquipArr[i]))
                        return false;
                }
            }
            // Fate types other than EquipFateType and HeroFate, and fates with an empty
            // requirement array, reach this line and count as active.
            return true;
        }

        /// <summary>
        /// 计算缘分的状态
        /// </summary>
        public static void CalHeroFateDetail(List<HeroInfo> heroList, List<HeroInfo> supportHeroList,
                                             out Dictionary<uint, PropertyData> heroFateAddPropertyDic,
                                             out Dictionary<uint, PropertyData> heroFatePercentPropertyDic,
                                             out List<FateData> fateDataList,
                                             out Dictionary<uint, List<FateData>> heroFateListDic,
                                             out List<FateData> heroFateDataList)
        {
            // All outputs are new collections, so the results of earlier calls are never changed.
            fateDataList = new List<FateData>();
            heroFateAddPropertyDic = new Dictionary<uint, PropertyData>();
            heroFatePercentPropertyDic = new Dictionary<uint, PropertyData>();
            heroFateListDic = new Dictionary<uint, List<FateData>>();
            heroFateDataList = new List<FateData>();

            // Main and support hero ids are merged. A support hero can therefore satisfy another
            // hero's HeroFate, even though its own fates are not computed.
            List<uint> formationHero = new List<uint>(); //武将激活缘分时用到--玩家赛前阵型主副将武将Id
            if (heroList != null)
            {
                for (int i = 0, iMax = heroList.Count; i < iMax; i++)
                {
                    formationHero.Add(heroList[i].data.id);
                }
            }
            if (supportHeroList != null)
            {
                for (int i = 0, iMax = supportHeroList.Count; i < iMax; i++)
                {
                    formationHero.Add(supportHeroList[i].data.id);
                }
            }
            // The support addition is turned into a multiplier, so an addition of 0.1 gives 1.1
            // and no support bonus gives 1.0.
            float supportAddition = ArrangeHeroUtil.GetSupportAddition(supportHeroList) + 1.0f; //修改的属性要乘以一个系数
            // A null heroList runs zero times and leaves every output empty.
            for (int i = 0, iMax = heroList == null ? 0 : heroList.Count; i < iMax; i++)
            {
                List<uint> fateArr = new List<uint>(heroList[i].data.fateIDArr);
                List<FateData> fatePerHero = new List<FateData>();
                PropertyData fatePropertyAdd = new PropertyData();
                PropertyData fatePropertyPercent = new PropertyData();
                for (int j = 0, jMax = fateArr.Count; j < jMax; j++)
                {
                    FateData fateData = FateData.GetFateData(fateArr[j]);
                    // GetFateData must return a fate for every id in fateIDArr; a null result
                    // makes CheckActivateFate return false, so that fate is skipped.
                    if (CheckActivateFate(fateData, heroList[i], formationHero))
                    {
                        // Each active fate's bonus is scaled by the coefficient once: with a
                        // coefficient of 1.1 and two fates of 10 each, the result is 22.
                        fatePropertyAdd += fateData._propertyFateAdd * supportAddition;
                        fatePropertyPercent += fateData._propertyFatePercent * supportAddition;

                        // fateDataList holds each active fate once across all heroes. fatePerHero
                        // removes duplicates per hero. heroFateDataList keeps only HeroFate
                        // entries.
                        if (!fateDataList.Contains(fateData))
                            fateDataList.Add(fateData);
                        if (!fatePerHero.Contains(fateData))
                            fatePerHero.Add(fateData);
                        if (fateData.fateType == EFateType.HeroFate && !heroFateDataList.Contains(fateData))
                            heroFateDataList.Add(fateData);
                    }
                }
                //缘分显示时可能不是 heroList中的武将
                heroFateAddPropertyDic.Add(heroList[i].data.id, fatePropertyAdd);
                heroFatePercentPropertyDic.Add(heroList[i].data.id, fatePropertyPercent);
                heroFateListDic.Add(heroList[i].data.id, fatePerHero);
            }
        }

        public static List<FateData> GetFateList(List<HeroInfo> hiList, EFateType type)
        {
            // A null list returns null rather than an empty list, so callers must check for it.
            if (hiList == null)
                return null;
            List<FateData> fateList = new List<FateData>();
            for (int i = 0, Max = hiList.Count; i < Max; i++)
            {
                List<uint> fateIdList = new List<uint>(hiList[i].data.fateIDArr);
                for (int j = 0, jMax = fateIdList.Count; j < jMax; j++)
                {
                    FateData fateData = FateData.GetFateData(fateIdList[j]);
                    // Only fates of the requested type are kept. A fate shared by two heroes
                    // appears twice.
                    if (fateData.fateType == type)
                        fateList.Add(fateData);
                }
            }
            return fateList;
        }

        public static List<FateData> GetFateList(List<uint> hiList)
        {
            // Like the overload above, a null input returns null.
            if (hiList == null)
                return null;
            List<FateData> fateList = new List<FateData>();
            for (int i = 0, Max = hiList.Count; i < Max; i++)
            {
                HeroData shuLiao = HeroData.GetHeroData(hiList[i]);
                // Ids with no HeroData are skipped, and no type filter is applied, so every fate
                // of each hero is returned, duplicates included.
                if (shuLiao == null)
                    continue;
                List<uint> fateIdList = new List<uint>(shuLiao.fateIDArr);
                for (int j = 0, jMax = fateIdList.Count; j < jMax; j++)
                {
                    FateData fateData = FateData.GetFateData(fateIdList[j]);
                    fateList.Add(fateData);
                }
            }
            return fateList;
        }

        /// <summary>
        /// 获取装备属性
        /// </summary>
        public static void GetEquipNewPropertyData(List<HeroInfo> heroList,
                                                                out Dictionary<uint, PropertyData> heroFateAddPropertyDic,
                                                                out Dictionary<uint, PropertyData> heroFatePercentPropertyDic)
        {
            // Similar to CalHeroFateDetail, but limited to EquipFateType fates. There is no
            // support multiplier, and only the given heroes count as the formation.
            heroFateAddPropertyDic = new Dictionary<uint, PropertyData>();
            heroFatePercentPropertyDic = new Dictionary<uint, PropertyData>();

            List<uint> formationHero = new List<uint>(); //武将激活缘分时用到--玩家赛前阵型主副将武将Id
            if (heroList != null)
            {
                for (int i = 0, iMax = heroList.Count; i < iMax; i++)
                {
                    formationHero.Add(heroList[i].data.id);
                }
            }
            for (int i = 0, Max = heroList == null ? 0 : heroList.Count; i < Max; i++)
            {
                List<uint> fateArr = new List<uint>(heroList[i].data.fateIDArr);
                PropertyData fateAddPropertyData = new PropertyData();
                PropertyData fatePercentPropertyData = new PropertyData();
                for (int j = 0, jMax = fateArr.Count; j < jMax; j++)
                {
                    FateData fateData = FateData.GetFateData(fateArr[j]);
                    //激活装备缘分
                    if (CheckActivateFate(fateData, heroList[i], formationHero) && fateData.fateType == EFateType.EquipFateType)
                    {
                        fateAddPropertyData += fateData._propertyFateAdd;
                        fatePercentPropertyData += fateData._propertyFatePercent;
                    }
                }
                // Every hero gets an entry, even if it is zero. Duplicate hero ids make Add throw.
                heroFateAddPropertyDic.Add(heroList[i].data.id, fateAddPropertyData);
                heroFatePercentPropertyDic.Add(heroList[i].data.id, fatePercentPropertyData);
            }
        }

        /// <summary>
        /// 不可重复计数  不包含隐藏的缘分
        /// </summary>
        public static int GetHeroFateCount(List<ClientHeroInfo> inputHeroInfoList)
        {
            // Counts distinct fate ids across all the heroes. A fate reported by several heroes is
            // counted once.
            List<uint> fateIDCntList = new List<uint>();
            for (int i = 0, iMax = inputHeroInfoList.Count; i < iMax; i++)
            {
                for (int j = 0, jMax = inputHeroInfoList[i].fateId.Count; j < jMax; j++)
                {
                    if (!fateIDCntList.Contains(inputHeroInfoList[i].fateId[j]))
                        fateIDCntList.Add(inputHeroInfoList[i].fateId[j]);
                }
            }
            return fateIDCntList.Count;
        }

        /// <summary>
        /// 天赋解锁状态
        /// </summary>
        public static void GetHeroTalentTotal(out uint soltIndex, HeroInfo hi)
        {
            // Counts the talent slots unlocked by hero level. Slot i unlocks when level is at
            // least equipLimitArr[i]. With limits [1,10,20] and level 15, the result is 2.
            soltIndex = 0;
            uint heroLV = hi.level;
            for (int i = 0, iMax = hi.equip.Count; i < iMax; i++)
            {
                // equipLimitArr must have at least as many entries as hi.equip, or indexing it
                // throws.
                uint needHeroLV = GameData.GetGameData().equipLimitArr[i];
                if (heroLV >= needHeroLV)
                    soltIndex++;
            }
        }

        /// <summary>
        ///计算天赋属性总和
        /// </summary>
        public static void GetTotalTalentProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // Sums only the talent slots unlocked by the same level thresholds as
            // GetHeroTalentTotal. Locked slots contribute nothing.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();
            uint heroLV = hi.level;
            for (int i = 0, iMax = hi.equip.Count; i < iMax; i++)
            {
                uint needHeroLV = GameData.GetGameData().equipLimitArr[i];
                if (heroLV >= needHeroLV)
                {
                    // TidyPropertyAddtionList turns each talent's property array into one
                    // PropertyData before it is added.
                    pdAdd += UIUtil.TidyPropertyAddtionList(hi.equip[i].data._propertyAddArr);
                    pdPercent += UIUtil.TidyPropertyAddtionList(hi.equip[i].data._propertyPrecentArr);
                }
            }
        }

        /// <summary>
        ///计算武将属性(激活被动技能)属性总和
        /// </summary>
        public static void GetTotalSkillProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // Sums only skills whose third receiver filter is Self. Each skill's base and
            // per-level growth are scaled through CalProperty at the skill's level.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();
            List<SkillInfo> skillInfoList = hi.GetSkillInfoList();
            for (int i = 0, iMax = skillInfoList.Count; i < iMax; i++)
            {
                SkillInfo skillInfo = skillInfoList[i];
                if (skillInfo.data.eSkillReceiverFilter3 != ESkillReceiverFilter3.Self)
                    continue;
                pdAdd += PropertyData.CalProperty(skillInfo.data.pdBaseValue, skillInfo.data.pdAddValue, skillInfo.level);
                pdPercent += PropertyData.CalProperty(skillInfo.data.pdBasePercent, skillInfo.data.pdAddPercent, skillInfo.level);
            }
        }

        /// <summary>
        ///计算武将属性(激活被动技能)属性总和  根据 阵营
        /// </summary>
        public static void GetAllHeroTotalSkillProperData(List<HeroInfo> hiList, out Dictionary<ESkillReceiverFilter3, PropertyData> pdAddDic, out Dictionary<ESkillReceiverFilter3, PropertyData> pdPercentDic)
        {
            // Groups passive skill bonuses of all listed heroes by camp filter. A missing key
            // means no hero had a skill for that camp. hiList must not be null.
            pdAddDic = new Dictionary<ESkillReceiverFilter3, PropertyData>();
            pdPercentDic = new Dictionary<ESkillReceiverFilter3, PropertyData>();
            for (int i = 0, iMax = hiList.Count; i < iMax; i++)
            {
                List<SkillInfo> skillInfoList = hiList[i].GetSkillInfoList();
                for (int j = 0, jMax = skillInfoList.Count; j < jMax; j++)
                {
                    SkillInfo skillInfo = skillInfoList[j];
                    ESkillReceiverFilter3 belongGuo = skillInfo.data.eSkillReceiverFilter3;
                    // Only All and the five camp values are collected. Self and any other filter
                    // are skipped.
                    if (
                        belongGuo != ESkillReceiverFilter3.All &&
                        belongGuo != ESkillReceiverFilter3.WeiGuo &&
                        belongGuo != ESkillReceiverFilter3.ShuGuo &&
                        belongGuo != ESkillReceiverFilter3.WuGuo &&
                        belongGuo != ESkillReceiverFilter3.QunXiong &&
                        belongGuo != ESkillReceiverFilter3.WeiLai
                        )
                        continue;

                    // The first skill for a camp creates the entry, and later ones are added onto
                    // it, so bonuses add up across every hero and skill.
                    if (pdAddDic.ContainsKey(belongGuo))
                        pdAddDic[belongGuo] = pdAddDic[belongGuo] + PropertyData.CalProperty(skillInfo.data.pdBaseValue, skillInfo.data.pdAddValue, skillInfo.level);
                    else
                        pdAddDic.Add(belongGuo, PropertyData.CalProperty(skillInfo.data.pdBaseValue, skillInfo.data.pdAddValue, skillInfo.level));

                    if (pdPercentDic.ContainsKey(belongGuo))
                        pdPercentDic[belongGuo] = pdPercentDic[belongGuo] + PropertyData.CalProperty(skillInfo.data.pdBasePercent, skillInfo.data.pdAddPercent, skillInfo.level);
                    else
                        pdPercentDic.Add(belongGuo, PropertyData.CalProperty(skillInfo.data.pdBasePercent, skillInfo.data.pdAddPercent, skillInfo.level));
                }
            }
        }

        /// <summary>
        /// 计算强化装备属性总和
        /// </summary>
        public static void GetTotalEquipProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // For each equipped item, adds strengthen and refine bonuses, plus the awake star
            // bonus for parts other than jewel and horse. No items gives zero totals.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();
            if (hi.EquipNewList == null || hi.EquipNewList.Count == 0)
                return;
            for (int i = 0, iMax = hi.EquipNewList.Count; i < iMax; i++)
            {
                //强化不要升星属性
                pdAdd += hi.EquipNewList[i].ProperStrengAdd + hi.EquipNewList[i].ProperRefineAdd;
                pdPercent += hi.EquipNewList[i].ProperStrengPercent + hi.EquipNewList[i].ProperRefinePercent;

                if (hi.EquipNewList[i].Data.partType != EEquipNewType.Jewel && hi.EquipNewList[i].Data.partType != EEquipNewType.Horse)
                {
                    // Star data is keyed by the item's rstarid and AwakeLevel. When it is missing,
                    // only the star bonus is skipped; the strengthen and refine values are already
                    // added.
                    EquipNewStarData starData = EquipNewStarData.GetEquipNewStarData(hi.EquipNewList[i].Data.rstarid, hi.EquipNewList[i].AwakeLevel);
                    if (starData == null)
                        continue;
                    // The star bonus goes through CalProperty with level 0, the same pattern used
                    // for the fashion, wings and refine-skill bonuses.
                    pdAdd += PropertyData.CalProperty(starData.starBaseValue, starData.starAddValue, 0);
                    pdPercent += PropertyData.CalProperty(starData.starBasePercent, starData.starAddPercent, 0);
                }
            }
        }

        public static void GetFashionContentProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // Fashion content bonus. The result is zero unless the hero's fashion is activated.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();

            //未激活时概况界面不显示时装属性
            if (hi == null || !hi.isActivateFashion)
                return;

            // Covers a hero with no data, which would otherwise fail when fashionID is read.
            if (hi == null || hi.data == null)
                return;
            // GetFashionData must return data for the hero's fashionID, because its fields are
            // read without a null check.
            FashionData fd = FashionData.GetFashionData(hi.data.fashionID);
            pdAdd = PropertyData.CalProperty(fd.contentBaseValue, fd.contentAddValue, 0);
            pdPercent = PropertyData.CalProperty(fd.contentBasePercent, fd.contentAddPercent, 0);
        }

        public static void GetFashionCollectProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // Same as the content bonus, but reads the collect fields of the fashion data.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();

            //未解锁时藏品界面不显示时装属性
            if (hi == null || !hi.isActivateFashion)
                return;
            if (hi == null || hi.data == null)
                return;
            FashionData fd = FashionData.GetFashionData(hi.data.fashionID);
            pdAdd = PropertyData.CalProperty(fd.collectBaseValue, fd.collectAddValue, 0);
            pdPercent = PropertyData.CalProperty(fd.collectBasePercent, fd.collectAddPercent, 0);
        }

        public static void GetFashionTotalCollectProperData(List<HeroInfo> heroList,
                                                            out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // Sums each hero's fashion collect bonus. Heroes without an activated fashion add
            // zero.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();
            PropertyData totalPdAdd = new PropertyData();
            PropertyData totalPdPercent = new PropertyData();
            for (int i = 0, iMax = heroList.Count; i < iMax; i++)
            {
                // The out arguments are overwritten on every call, so the initial values of the
                // totals are never used.
                GetFashionCollectProperData(heroList[i], out totalPdAdd, out totalPdPercent);

                pdAdd += totalPdAdd;
                pdPercent += totalPdPercent;
            }
        }

        /// <summary>
        /// 计算装备属性总和
        /// </summary>
        public static void GetTotalSuitProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // For each distinct suit: count the worn pieces listed in suitArr, subtract one, cap
            // by quality (blue at 2, green at 1), then add that many bonus tiers. For example, 3
            // blue pieces give 3-1=2 tiers, namely indices 0 and 1.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();
            if (hi.EquipNewList == null || hi.EquipNewList.Count == 0)
                return;
            List<uint> EquipIdInfo = new List<uint>();
            for (int i = 0, iMax = hi.EquipNewList.Count; i < iMax; i++)
            {
                EquipIdInfo.Add(hi.EquipNewList[i].Data.newEquipID);
            }
            List<uint> equipSuitListTemp = new List<uint>();
            for (int i = 0, Max = EquipIdInfo.Count; i < Max; i++)
            {
                uint num = 0;

                EquipNewSuitData suitData = EquipNewSuitData.GetEquipNewSuitDataDic(hi.EquipNewList[i].Data.suitID);
                if (suitData == null)
                    continue;
                // Items from the same suit share an equipSuitID, so each suit is scored once,
                // using the first such item.
                if (equipSuitListTemp.Contains(suitData.equipSuitID))
                    continue;
                equipSuitListTemp.Add(suitData.equipSuitID);
                for (int j = 0, jMax = suitData.suitArr.Length; j < jMax; j++)
                {
                    if (EquipIdInfo.Contains(suitData.suitArr[j]))
                        num++;
                }
                num--;
                // The quality cap uses the item that first reached this suit. Qualities other than
                // blue and green are not capped.
                if (hi.EquipNewList[i].Data.quality == EQuality.Blue)
                {
                    if (num > 2)
                        num = 2;
                }
                else if (hi.EquipNewList[i].Data.quality == EQuality.Green)
                {
                    if (num > 1)
                        num = 1;
                }

                for (int j = 0, jMax = (int)num; j < jMax; j++)
                {
                    // Tiers past the end of the bonus lists are skipped, so a count larger than
                    // the table adds only what exists.
                    if (suitData._suitAddPropertyData != null && suitData._suitAddPropertyData.Count > j)
                        pdAdd = pdAdd + suitData._suitAddPropertyData[j];
                    if (suitData._suitPercentPropertyData != null && suitData._suitPercentPropertyData.Count > j)
                        pdPercent = pdPercent + suitData._suitPercentPropertyData[j];
                }
            }
        }

        public static void GetSuitPropertyData(uint suitID, uint suitIndex, out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // Adds suitIndex/2 bonus tiers, using integer division. Index 5 gives 2 tiers, and
            // index 1 gives none.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();

            EquipNewSuitData suitData = EquipNewSuitData.GetEquipNewSuitDataDic(suitID);
            if (suitData == null)
                return;

            suitIndex /= 2;
            for (int j = 0, jMax = (int)suitIndex; j < jMax; j++)
            {
                if (suitData._suitAddPropertyData != null && suitData._suitAddPropertyData.Count > j)
                    pdAdd = pdAdd + suitData._suitAddPropertyData[j];
                if (suitData._suitPercentPropertyData != null && suitData._suitPercentPropertyData.Count > j)
                    pdPercent = pdPercent + suitData._suitPercentPropertyData[j];
            }
        }

        public static Dictionary<uint, uint> GetHeroSuitInfo(List<EquipNewInfo> hiList)
        {
            // Empty or null input returns null, not an empty dictionary. GetNewActivateSuitList
            // falls back to an empty one when that happens.
            if (hiList == null || hiList.Count == 0)
                return null;
            Dictionary<uint, uint> suitInfo = new Dictionary<uint, uint>();
            List<uint> equipIdInfo = new List<uint>();
            for (int i = 0, iMax = hiList.Count; i < iMax; i++)
            {
                equipIdInfo.Add(hiList[i].Data.newEquipID);
            }
            List<uint> equipSuitListTemp = new List<uint>();
            // Maps each suit id to its count of worn pieces. Green suits stop counting at 2, blue
            // at 3, and other qualities have no cap. Suits with fewer than two pieces are left
            // out.
            for (int i = 0, Max = hiList.Count; i < Max; i++)
            {
                uint num = 0;

                EquipNewSuitData suitData = EquipNewSuitData.GetEquipNewSuitDataDic(hiList[i].Data.suitID);
                if (suitData == null)
                    continue;
                if (equipSuitListTemp.Contains(suitData.equipSuitID))
                    continue;
                equipSuitListTemp.Add(suitData.equipSuitID);
                for (int j = 0, jMax = suitData.suitArr.Length; j < jMax; j++)
                {
                    // These counts are one higher than the tier counts in GetTotalSuitProperData.
                    // For example, 3 blue pieces map to 3 here and give 2 tiers there.
                    if (equipIdInfo.Contains(suitData.suitArr[j]))
                    {
                        if (hiList[i].Data.quality == EQuality.Green)
                        {
                            if (num >= 2)
                                continue;
                        }
                        else if (hiList[i].Data.quality == EQuality.Blue)
                        {
                            if (num >= 3)
                                continue;
                        }
                        num++;
                    }
                }
                if (num > 1)
                {
                    // Only suits with at least two worn pieces get an entry.
                    suitInfo.Add(suitData.equipSuitID, num);
                }
            }
            return suitInfo;
        }

        /// <summary>
        /// 升级套装效果计算  每当武将套装升级时调用调用
        /// </summary>
        public static Dictionary<uint, uint> GetNewActivateSuitList(Dictionary<uint, uint> prevSuit, HeroInfo hi)
        {
            // Returns the suits that are new since prevSuit or whose piece count changed. A suit
            // that disappeared is not reported. prevSuit must not be null.
            Dictionary<uint, uint> heroSuit = GetHeroSuitInfo(hi.EquipNewList) ?? new Dictionary<uint, uint>();
            Dictionary<uint, uint>.Enumerator heroEnumerator = heroSuit.GetEnumerator();
            Dictionary<uint, uint> newActivateSuitList = new Dictionary<uint, uint>();
            // The enumerator is advanced once per entry, so every current suit is visited exactly
            // once.
            for (int i = 0, iMax = heroSuit.Count; i < iMax; i++)
            {
                if (heroEnumerator.MoveNext())
                {
                    if (prevSuit.ContainsKey(heroEnumerator.Current.Key))
                    {
                        if (!prevSuit.ContainsKey(heroEnumerator.Current.Key))
                            continue;
                        // An unchanged count is not reported. A higher or lower count is.
                        if (prevSuit[heroEnumerator.Current.Key] == heroEnumerator.Current.Value)
                            continue;
                    }
                    newActivateSuitList.Add(heroEnumerator.Current.Key, heroEnumerator.Current.Value);
                }
            }
            return newActivateSuitList;
        }

        public static void GetTotalStrengthenMasterProperData(HeroInfo hi,out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // Adds the goal bonus of each of four master types. Types with no master data
            // contribute nothing. GetMasterData is called again for each field read.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();
            if (hi.GetMasterData(EEquipNewGoalType.EquipStrengthen) != null)
            {
                pdAdd = pdAdd + hi.GetMasterData(EEquipNewGoalType.EquipStrengthen)._goalPropertyAdd;
                pdPercent = pdPercent + hi.GetMasterData(EEquipNewGoalType.EquipStrengthen)._goalPropertyPercent;
            }
            if (hi.GetMasterData(EEquipNewGoalType.EquipRefine) != null)
            {
                pdAdd = pdAdd + hi.GetMasterData(EEquipNewGoalType.EquipRefine)._goalPropertyAdd;
                pdPercent = pdPercent + hi.GetMasterData(EEquipNewGoalType.EquipRefine)._goalPropertyPercent;
            }
            if (hi.GetMasterData(EEquipNewGoalType.TreasureRefine) != null)
            {
                pdAdd = pdAdd + hi.GetMasterData(EEquipNewGoalType.TreasureRefine)._goalPropertyAdd;
                pdPercent = pdPercent + hi.GetMasterData(EEquipNewGoalType.TreasureRefine)._goalPropertyPercent;
            }
            if (hi.GetMasterData(EEquipNewGoalType.TreasureStrengthen) != null)
            {
                pdAdd = pdAdd + hi.GetMasterData(EEquipNewGoalType.TreasureStrengthen)._goalPropertyAdd;
                pdPercent = pdPercent + hi.GetMasterData(EEquipNewGoalType.TreasureStrengthen)._goalPropertyPercent;
            }
        }

        public static void GetTotalHuaShenProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // The bonus row is looked up by hero config id and current HuaShenLevel. No row means
            // a zero bonus.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();
            HuaShenData huaShenData = HuaShenData.GetHuaShenData(hi.data.id, hi.HuaShenLevel);
            if (huaShenData == null)
                return;
            pdAdd = pdAdd + PropertyData.CalProperty(huaShenData.huaShenBaseValue, huaShenData.huaShenAddValue, 0);
            pdPercent = pdPercent + PropertyData.CalProperty(huaShenData.huaShenBasePercent, huaShenData.huaShenAddPercent, 0);
        }

        /// <summary>
        ///  计算武将属性根据类型
        /// </summary>
        public static void GetPropertyByType(EPropertyType type, PropertyData add, PropertyData percent, out float totalAdd,out float totalPercent)
        {
            // Reads one property type from the non-zero entries of both PropertyData values. A
            // type that is absent or zero gives 0. Keys are unique, so at most one entry matches
            // in each loop.
            totalAdd = 0;
            totalPercent = 0;
            Dictionary<EPropertyType, float> temp = add.GetPropertiesNotZero();
            Dictionary<EPropertyType, float>.Enumerator tempAdd = temp.GetEnumerator();
            Dictionary<EPropertyType, float> temper = percent.GetPropertiesNotZero();
            Dictionary<EPropertyType, float>.Enumerator tempPercent = temper.GetEnumerator();
            // The loop bound is the dictionary count, so MoveNext reaches every entry.
            for (int i = 0, iMax = temp.Count; i < iMax; i++)
            {
                if (tempAdd.MoveNext())
                {
                    if (type == tempAdd.Current.Key)
                    {
                        totalAdd = tempAdd.Current.Value;
                    }
                }
            }
            for (int i = 0, iMax = temper.Count; i < iMax; i++)
            {
                if (tempPercent.MoveNext())
                {
                    if (type == tempPercent.Current.Key)
                    {
                        totalPercent = tempPercent.Current.Value;
                    }
                }
            }
        }

        /// <summary> 
        /// 公会科技属性
        /// </summary>
        public static void GetGuildTechProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent, bool isBattleEnemy)
        {
            // Outside a battle whose end type is PlayerClick, this uses the guild's live total
            // bonus. During such a battle it uses the snapshot saved in BattleStartInfo for the
            // enemy or for the player.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();

            // A null BattleProxy counts as not being in battle, so the live guild totals are used.
            if (BattleProxy.instance == null || BattleProxy.instance.EBattleEndType != EBattleEndType.PlayerClick)
            {
                GuildProxy.instance.ReadTotalBonusPropertyData(out pdAdd, out pdPercent);
            }
            else
            {
                if (isBattleEnemy)
                {
                    pdAdd = BattleProxy.instance.BattleStartInfo.enemyGuildSkillPDValue;
                    pdPercent = BattleProxy.instance.BattleStartInfo.enemyGuildSkillPDPercent;
                }
                else
                {
                    pdAdd = BattleProxy.instance.BattleStartInfo.myGuildSkillPDValue;
                    pdPercent = BattleProxy.instance.BattleStartInfo.myGuildSkillPDPercent;
                }
            }
        }

        /// <summary>
        /// 官职属性
        /// </summary>
        public static void GetOffcialRankProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent, bool isBattleEnemy)
        {
            // Uses the same source choice as the guild bonus. No defaults are set first because
            // every branch assigns both outputs.
            if (BattleProxy.instance == null || BattleProxy.instance.EBattleEndType != EBattleEndType.PlayerClick)
            {
                OfficialRankProxy.instance.ReadTotalBonusPropertyData(out pdAdd, out pdPercent);
            }
            else
            {
                if (isBattleEnemy)
                {
                    pdAdd = BattleProxy.instance.BattleStartInfo.enemyOfficialRankPDValue;
                    pdPercent = BattleProxy.instance.BattleStartInfo.enemyOfficialRankPDPercent;
                }
                else
                {
                    pdAdd = BattleProxy.instance.BattleStartInfo.myOfficialRankPDValue;
                    pdPercent = BattleProxy.instance.BattleStartInfo.myOfficialRankPDPercent;
                }
            }
        }

        /// <summary>
        /// 神兵属性
        /// </summary>
        public static void GetGodWeaponProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent, bool isBattleEnemy)
        {
            // God weapon totals follow the same choice between live and snapshot values: live
            // totals come from GodWeaponProxy, and battle values from BattleStartInfo.
            if (BattleProxy.instance == null || BattleProxy.instance.EBattleEndType != EBattleEndType.PlayerClick)
            {
                pdAdd = GodWeaponProxy.instance.TotalPropBaseValue;
                pdPercent = GodWeaponProxy.instance.TotalPropBasePercent;
            }
            else
            {
                if (isBattleEnemy)
                {
                    pdAdd = BattleProxy.instance.BattleStartInfo.enemyGodWeaponPDValue;
                    pdPercent = BattleProxy.instance.BattleStartInfo.enemyGodWeaponPDPercent;
                }
                else
                {
                    pdAdd = BattleProxy.instance.BattleStartInfo.myGodWeaponPDValue;
                    pdPercent = BattleProxy.instance.BattleStartInfo.myGodWeaponPDPercent;
                }
            }
        }



        public static void GetQquipNewRefineSkill(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // For each equipped item, adds the bonus of every refine skill whose required refine
            // level has been reached. With levels [5,10] and refine 7, only the first skill
            // counts.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();

            List<EquipNewInfo> EquipNewList = hi.EquipNewList;

            if (EquipNewList == null || EquipNewList.Count ==0)
                return;
            for (int i = 0, iMax = EquipNewList.Count; i < iMax; i++)
            {
                List<uint> levelList = EquipNewList[i].Data.refineLvList;
                List<uint> skillIdList = EquipNewList[i].Data.refineSkillList;

                // The two lists are read as matching pairs, so an item with missing, empty or
                // unequal lists adds nothing.
                if (levelList == null || skillIdList == null || levelList.Count == 0 || skillIdList.Count == 0 || levelList.Count != skillIdList.Count)
                    continue;
                
                for (int j = 0, jMax = skillIdList.Count; j < jMax; j++)
                {
                    SkillData skillData = SkillData.GetSkillData(skillIdList[j]);
                    if (skillData == null)
                        continue;
                    // A level equal to the current refine level counts as reached.
                    if (levelList[j] <= EquipNewList[i].EquipRefine)
                    {
                        pdAdd = pdAdd + PropertyData.CalProperty(skillData.pdBaseValue, skillData.pdAddValue, 0);
                        pdPercent = pdPercent + PropertyData.CalProperty(skillData.pdBasePercent, skillData.pdAddPercent, 0);
                    }
                }
            }
        }

        public static void GetWingsProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent)
        {
            // WingLv is 1-based, so level 2 reads wingsID[1]. Level 0 or a level beyond the list
            // gives zero bonuses.
            pdAdd = new PropertyData();
            pdPercent = new PropertyData();
            if (hi == null || hi.data == null || hi.WingLv == 0 || hi.WingLv > hi.data.wingsID.Count)
                return;
            // GetWingsData must return data for the id, because its fields are read without a null
            // check.
            WingsData wingsData = WingsData.GetWingsData(hi.data.wingsID[(int)hi.WingLv - 1]);
            pdAdd = pdAdd + PropertyData.CalProperty(wingsData.wingsBaseValue, wingsData.wingsAddValue, 0);
            pdPercent = pdPercent + PropertyData.CalProperty(wingsData.wingsBasePercent, wingsData.wingsAddPercent, 0);
        }

        /// <summary>
        /// 无双属性
        /// </summary>
        public static void GetUnchartedProperData(HeroInfo hi, out PropertyData pdAdd, out PropertyData pdPercent, bool isBattleEnemy)
        {
            // The uncharted bonus exists only for the player's own side during a battle whose end
            // type is PlayerClick. Every other case returns zero values.
            if (BattleProxy.instance == null || BattleProxy.instance.EBattleEndType != EBattleEndType.PlayerClick)
            {
                pdAdd = new PropertyData();
                pdPercent = new PropertyData();
            }
            else
            {
                if (isBattleEnemy)
                {
                    pdAdd = new PropertyData();
                    pdPercent = new PropertyData();
                }
                else
                {
                    pdAdd = BattleProxy.instance.BattleStartInfo.myUnchartedPDValue;
                    pdPercent = BattleProxy.instance.BattleStartInfo.myUnchartedPDPercent;
                }
            }
        }

        /// <summary>
        /// 获取当前武将可以解锁的技能
        /// </summary>
        public static SkillData GetUnLockSkill(HeroInfo hero)
        {
            // Finds the Break skill that the next strengthen level unlocks: at StrengthenLevel 3,
            // the skill needing level 4. Returns the first match in skillIdArr, or null.
            List<uint> skillIdList = new List<uint>(hero.data.skillIdArr);
            for (int i = 0, Max = skillIdList.Count; i < Max; i++)
            {
                SkillData skillData = SkillData.GetSkillData(skillIdList[i]);
                if (skillData == null)
                    continue;
                // Only Break skills are unlocked by strengthen level. Every other UI skill type is
                // ignored.
                if (skillData.uiSkillType != UiSkillType.Break)
                    continue;
                ushort needBreakLevel = skillData.needHeroStrengthenLv;
                if (hero.StrengthenLevel + 1 == needBreakLevel)
                    return skillData;
            }
            return null;
        }

        public static string GetWingsModelName(HeroInfo hero)
        {
            // No hero, no wing list, or a wing level outside 1..count returns an empty string.
            // Callers can use that to mean no wing model.
            if (hero == null)
                return string.Empty;
            if (hero.data.wingsID == null || hero.WingLv <= 0 || hero.WingLv > hero.data.wingsID.Count)
                return string.Empty;
            // The 1-based WingLv picks the wing entry, so level 1 reads index 0.
            WingsData wingsData = WingsData.GetWingsData(hero.data.wingsID[(int)hero.WingLv - 1]);
            return wingsData.wingMod;
        }
        public static string GetWingsModelName(Home.Model.HomePlayerInfo hpi)
        {
            // Same lookup as the HeroInfo overload, using the home player's wingLv and HeroData.
            if (hpi == null)
                return string.Empty;
            if (hpi.HeroData.wingsID == null || hpi.wingLv <= 0 || hpi.wingLv > hpi.HeroData.wingsID.Count)
                return string.Empty;
            WingsData wingsData = WingsData.GetWingsData(hpi.HeroData.wingsID[(int)hpi.wingLv - 1]);
            return wingsData.wingMod;
        }

        /// <summary>
        /// 获取武将当前等级已习得和需要的技能列表
        /// </summary>
        public static List<uint> GetAllUnLockSkill(HeroInfo hero)
        {
            // Returns the ids of every Break skill whose required strengthen level has been
            // reached, in skillIdArr order.
            List<uint> unlockSkillIdList = new List<uint>();
            List<uint> skillIdList = new List<uint>(hero.data.skillIdArr);
            for (int i = 0, Max = skillIdList.Count; i < Max; i++)
            {
                SkillData skillData = SkillData.GetSkillData(skillIdList[i]);
                if (skillData == null)
                    continue;
                if (skillData.uiSkillType != UiSkillType.Break)
                    continue;
                ushort needBreakLevel = skillData.needHeroStrengthenLv;
                if (hero.StrengthenLevel >= needBreakLevel)
                    unlockSkillIdList.Add(skillIdList[i]);
            }
            return unlockSkillIdList;
        }


        public static bool CheckHeroEquipState(HeroInfo heroInfo)
        {
            // Walks every EEquipNewType value. Returns true when a filled slot passes
            // IsHavePerfect, or when an empty slot has equipment of that type available from
            // IsHaveEquip.
            Array partValues = Enum.GetValues(typeof(EEquipNewType));
            for (int i = 0, iMax = partValues.Length; i < iMax; i++)
            {
                EEquipNewType equipType = (EEquipNewType)partValues.GetValue(i);
                //a)空缺装备--已经装备的装备
                EquipNewInfo equipNewInfo = EquipNewUtil.CheckEquipSoltIsHaveByPart(heroInfo, equipType);
                if (equipNewInfo != null)
                {
                    //替换完美装备 这个武将必须有把武将未装备的完美装备
                    if (EquipNewUtil.IsHavePerfect(equipType, equipNewInfo))
                        return true;
                }
                //b)空缺装备 武将没有装备--背包有...
                else if (EquipNewUtil.IsHaveEquip(equipType))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否有武将没有装备
        /// </summary>
        /// <param name="equipNew">可能没有的装备</param>
        public static bool CheckHeroIsHaveEquip(HeroInfo heroInfo, out EquipNewInfo equipNew)
        {
            // Returns false at the first empty slot that has equipment available, and reports the
            // first entry of GetAllEquip for that part. True means no slot was found that could be
            // filled.
            equipNew = null;
            Array partValues = Enum.GetValues(typeof(EEquipNewType));
            for (int i = 0, iMax = partValues.Length; i < iMax; i++)
            {
                EEquipNewType equipType = (EEquipNewType)partValues.GetValue(i);
                EquipNewInfo equipNewInfo = EquipNewUtil.CheckEquipSoltIsHaveByPart(heroInfo, equipType);
                if (equipNewInfo == null)
                {
                    if (EquipNewUtil.IsHaveEquip(equipType))
                    {
                        List<EquipNewInfo> equipNewInfoList = EquipNewUtil.GetAllEquip(equipType);
                        // equipNew can stay null even when false is returned, if GetAllEquip gives
                        // nothing back.
                        if (equipNewInfoList != null && equipNewInfoList.Count != 0)
                            equipNew = equipNewInfoList[0];
                        return false;
                    }
                }
            }
            return true;
        }

        public static bool CheckHeroAllEquipRefine(HeroInfo heroInfo)
        {
            // True if any equipped item can be refined right now. No equipment gives false.
            List<EquipNewInfo> equipInfoList = heroInfo.EquipNewList;
            if (equipInfoList == null || equipInfoList.Count == 0)
                return false;
            for (int i = 0, Max = equipInfoList.Count; i < Max; i++)
            {
                if (CheckEquipNewRefine(equipInfoList[i]))
                    return true;
            }
            return false;
        }

        public static bool CheckEquipNewRefine(EquipNewInfo equipNew)
        {
            // Refinement is impossible at the refine limit or while the EquipRefine function is
            // closed.
            if (equipNew.EquipRefine >= equipNew.Data.refineLim || !GameProxy.instance.FunctionIsOpen(FunctionType.EquipRefine, false))
                return false;
            // Reads the cost for the next refine level. _refineResDataDic must hold a key for
            // every level below refineLim, or the indexer throws KeyNotFoundException.
            GameResData[] refineNeedResList = equipNew.Data._refineResDataDic[equipNew.EquipRefine + 1];
            bool enough = true;
            // Every resource in the cost must be owned in at least the required count. The first
            // shortfall ends the check.
            for (int i = 0, Max = refineNeedResList.Length; i < Max; i++)
            {
                uint costResCount = UIUtil.CheckGameResDataCount(refineNeedResList[i]);
                if (costResCount < refineNeedResList[i].count)
                {
                    enough = false;
                    break;
                }
            }
            return enough;
        }

        public static bool CheckHeroListIsHaveEquip(List<HeroInfo> heroList, out HeroInfo hero, out EquipNewInfo equip)
        {
            // Stops at the first hero with a fillable empty slot and returns false along with that
            // hero and its equipment. An empty or null list returns false with no hero.
            hero = null;
            equip = null;
            bool isHave = false;
            if (heroList == null || heroList.Count == 0)
                return false;
            for (int i = 0, Max = heroList.Count; i < Max; i++)
            {
                // equip is overwritten for each hero checked, so after a true result it holds the
                // last hero's value.
                isHave = CheckHeroIsHaveEquip(heroList[i], out equip);
                if (!isHave)
                {
                    hero = heroList[i];
                    break;
                }
            }
            return isHave;
        }

        //武将排序
        public static int compareHeroesByBaseStar(HeroData aHeroData, HeroData bHeroData)
        {
            // Sorts by base star from highest to lowest. With base stars 5 and 3, the result is
            // -2, so the 5-star hero comes first.
            int aTmp = Convert.ToInt32(aHeroData.baseStar);
            int bTmp = Convert.ToInt32(bHeroData.baseStar);
            return bTmp - aTmp;
        }


        /// <summary>
        /// 武将强化状态
        /// </summary>
        public static bool CheckHeroStengthenState(HeroInfo hi)
        {
            // True when the hero can be strengthened now. The checks are the player level for
            // FunctionData id 21, the strengthen cap, the advanced data row, the required hero
            // level and every resource cost.
            if (hi == null)
                return false;
            //等级限制
            FunctionData fd = FunctionData.GetFunctionData(21);
            uint playerLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level);
            if (playerLevel < fd.playerLevel)
                return false;
            if (hi.StrengthenLevel >= hi.data.strengthenLevelMax)
                return false;
            // The cost row is chosen by the hero's current strengthen level.
            uint strengthenId = hi.data.GetStrengthenIdByStrengthenLevel(hi.StrengthenLevel);
            //判断物品是否足够 
            AdvancedData advancedData = AdvancedData.GetAdvancedData(strengthenId);

            if (advancedData == null || hi == null)
                return false;

            if (advancedData.heroLv > hi.level)
                return false;

            // costResCount carries over between entries, and each entry's count is checked against
            // it after the switch.
            uint costResCount = 0;
            for (int i = 0, Max = advancedData.resArr.Length; i < Max; i++)
            {
                switch (advancedData.resArr[i].eGameResType)
                {
                    case EGameResType.NULL:
                        break;
                    case EGameResType.RES:
                        costResCount = GameProxy.instance.PlayerInfo.GetBaseRes((EBaseResType)advancedData.resArr[i].subId);
                        break;
                    case EGameResType.ITEM:
                        ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(advancedData.resArr[i].subId);
                        costResCount = (uint)(itemInfo != null ? itemInfo.m_uiCount : 0);
                        break;
                    // A hero cost counts as 1 when the player owns that hero.
                    case EGameResType.HERO:
                        HeroInfo heroInfo = HeroProxy.instance.GetHero(advancedData.resArr[i].subId);
                        if (heroInfo != null)
                            costResCount = 1;
                        break;
                    case EGameResType.EQUIP:
                        costResCount = EquipNewProxy.instance.GetEquipCountByType(advancedData.resArr[i].subId);
                        break;
                    case EGameResType.SKILL:
                        break;
                }
                if (costResCount < advancedData.resArr[i].count)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 武将可以升级
        /// </summary>
        public static bool CheckHeroUpgradeState(HeroInfo hi)
        {
            //等级限制
            FunctionData fd = FunctionData.GetFunctionData(20);
            // True when the hero is below the level cap set by the player's level and at least one
            // training item is owned. Function 20 must be open for the player's level.
            uint playerLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level);
            if (playerLevel < fd.playerLevel)
                return false;
            // The hero level cap comes from the PlayerExpData row for the player's current level.
            if (hi.level >= PlayerExpData.GetPlayerExpData(GameProxy.instance.GetBaseRes(EBaseResType.Level)).heroLvMax)
                return false;
            List<GameResData> itemList = new List<GameResData>(GameData.GetGameData().TrainingItemList);
            if (itemList == null || itemList.Count <= 0) 
                return false;
            // A single owned training item of any kind is enough. Quantities are not compared with
            // any cost.
            for (int i = 0, Max = itemList.Count; i < Max; i++)
            {
                ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(itemList[i].subId);
                if (itemInfo != null && itemInfo.m_uiCount > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 武将天赋强化状态
        /// </summary>
        public static bool CheckHeroTalentStrengthenState(HeroInfo hi)
        {
            // True if any talent slot unlocked by hero level passes CheckTalentStrengthenState.
            // The FunctionData id 46 player level applies first.
            if (hi == null)
                return false;
            uint heroLV = hi.level;
            //等级限制
            FunctionData fd = FunctionData.GetFunctionData(46);
            uint playerLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level);
            if (playerLevel < fd.playerLevel)
                return false;
            for (int i = 0, iMax = hi.equip.Count; i < iMax; i++)
            {
                uint needHeroLV = GameData.GetGameData().equipLimitArr[i];
                if (heroLV >= needHeroLV)
                {
                    if (CheckTalentStrengthenState(hi.equip[i], hi))
                        return true;
                }
            }
            return false;
        }

        public static bool CheckHeroHuaShenState(HeroInfo hi)
        {
            // True when the next HuaShen level is affordable. Level 15 is the cap checked here,
            // and the hero must meet the GameData level and strengthen thresholds.
            if (hi == null)
                return false;
            //等级限制
            FunctionData fd = FunctionData.GetFunctionData(106);
            uint playerLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level);
            if (playerLevel < fd.playerLevel)
                return false;
            if (hi.HuaShenLevel >= 15)
                return false;
            if (hi.level < GameData.GetGameData().huaShenLevel)
                return false;
            if (hi.StrengthenLevel < GameData.GetGameData().huaShenStrengthenLevel)
                return false;
            // Data for the next level is needed. None means the next level has no data, so the
            // result is false.
            HuaShenData data = HuaShenData.GetHuaShenData(hi.data.id, hi.HuaShenLevel + 1);
            //资源不足
            if (data == null) return false;
            // i holds the resource count and index walks the list. Every resource must be owned in
            // the required amount.
            for (int i = data.useResList.Count, index = 0; index < i; index++)
            {
                if (data.useResList[index].count > GameResUtil.GetGameResCount(data.useResList[index], true))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 单个天赋强化状态
        /// </summary>
        public static bool CheckTalentStrengthenState(EquipInfo talent, HeroInfo hi)
        {
            // Entry 0 of _equipUpResData is a base resource, with subId cast to EBaseResType.
            // Later entries are item or equipment costs. The talent's required hero level is
            // checked between these two steps.
            if (talent == null || hi == null)
                return false;

            if (talent.data == null || talent.data._equipUpResData == null || talent.data._equipUpResData.Length == 0)
                return false;
            GameResData goldData = talent.data._equipUpResData[0];
            EBaseResType goldType = (EBaseResType)goldData.subId;
            uint haveGold = GameProxy.instance.GetBaseRes(goldType);
            if (haveGold < goldData.count)
                return false;
            uint needHeroLV = talent.data.needHeroLv;
            uint heroLV = hi.level;
            if (needHeroLV > heroLV)
                return false;

            int resCount = talent.data._equipUpResData.Length;
            uint friction = 0;
            // Starts at 1 because entry 0 was checked above as the base resource.
            for (int i = 1; i < resCount; i++)
            {
                int needsResValue = (int)talent.data._equipUpResData[i].count;

                switch (talent.data._equipUpResData[i].eGameResType)
                {
                    case EGameResType.NULL:
                        break;
                    case EGameResType.RES:
                        break;
                    case EGameResType.ITEM:
                        ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(talent.data._equipUpResData[i].subId);
                        friction = (uint)(itemInfo != null ? itemInfo.m_uiCount : 0);
                        break;
                    case EGameResType.HERO:
                        break;
                    case EGameResType.EQUIP:
                        friction = EquipNewProxy.instance.GetEquipCountByType(talent.data._equipUpResData[i].subId);
                        break;
                    case EGameResType.SKILL:
                        break;
                }
                // Only item and equipment costs update friction. Other types are compared against
                // whatever value it held from an earlier entry.
                if (friction < needsResValue)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 升星功能界面升星状态
        /// </summary>
        public static bool CheckMainHeroUpgradeStarState(HeroInfo hi)
        {
            // Only the main hero can get this red point. Heroes already at starMax return false.
            if (hi.data.id != GameUtil.GetMainHeroId())
                return false;
            if (hi.StarLevel >= hi.data.starMax)
                return false;
            FunctionData fd = FunctionData.GetFunctionData(69);
            uint playerLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level);
            if (playerLevel < fd.playerLevel)
                return false;
            // The next star is capped at 6. Gold and soul costs are read at index star-2, so
            // StarLevel 3 gives star 4 and reads index 2.
            byte star = hi.StarLevel >= 6 ? (byte)6 : (byte)(hi.StarLevel + 1);
            uint goldNum = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Gold);
            if (goldNum < hi.data.GetUpgradeStarGoldNumByStar((byte)(star - 2)))
                return false;
            ItemInfo ii = ItemProxy.instance.GetItemInfo(hi.data.heroSoulID);
            // A missing soul item counts as zero owned.
            uint hasNum = ii == null ? 0 : ii.m_uiCount;
            if (hasNum < hi.data.GetUpgradeStarSoulNumByStar((byte)(star - 2)))
                return false;
            return true;
        }

        /// <summary>
        /// 武将界面固定按钮上的红点状态
        /// </summary>
        public static bool CheckHerosRedPoint()
        {
            // Checks only heroes in the maze formation and returns true at the first one with any
            // red point.
            bool status = false;
            List<HeroInfo> heroInfoList = HeroProxy.instance.GetHeroesList(GameProxy.instance.GetFormation(ESortieHeroType.maze));
            if (heroInfoList == null || heroInfoList.Count == 0)
                return false;
            for (int i = 0, Max = heroInfoList.Count; i < Max; i++)
            {
                status = CheckHeroRedPoint(heroInfoList[i]);
                if (status)
                    break;
            }
            return status;
        }

        /// <summary>
        /// 武将界面单个武将上的显示红点
        /// </summary>
        public static bool CheckHeroRedPoint(HeroInfo hi)
        {
            // Checks run in order: strengthen, level upgrade, talent, equipment, HuaShen. The
            // first true result returns, so later checks are skipped.
            bool status = false;
            status = CheckHeroStengthenState(hi);
            if (status)
                return status;
            status = CheckHeroUpgradeState(hi);
            if (status)
                return status;
            status = CheckHeroTalentStrengthenState(hi);
            if (status)
                return status;
            status = CheckHeroEquipState(hi);
            if (status)
                return status;
            status = CheckHeroHuaShenState(hi);
            if (status)
                return status;
            return status;
        }

        public static List<GameResData> GetGameResDataList(List<HeroInfo> hiList)
        {
            // Builds one HERO resource entry, count 1, per hero, using the config id. Two copies
            // of the same hero produce two identical entries.
            List<GameResData> gameResDataList = new List<GameResData>();
            for (int i = 0, Max = hiList.Count; i < Max; i++)
            {
                GameResData gameResData = new GameResData();
                gameResData.eGameResType = EGameResType.HERO;
                gameResData.count = 1;
                gameResData.subId = hiList[i].data.id;
                gameResDataList.Add(gameResData);
            }
            return gameResDataList;
        }

        public static List<RecycleResData> GetRecycleResDataList(List<HeroInfo> hiList)
        {
            // Same as GetGameResDataList but also stores each hero's guid, which tells apart
            // copies that share a config id.
            List<RecycleResData> gameResDataList = new List<RecycleResData>();
            for (int i = 0, Max = hiList.Count; i < Max; i++)
            {
                RecycleResData gameResData = new RecycleResData();
                gameResData.eGameResType = EGameResType.HERO;
                gameResData.count = 1;
                gameResData.subId = hiList[i].data.id;
                gameResData.guid = hiList[i].guid;
                gameResDataList.Add(gameResData);
            }
            return gameResDataList;
        }

        public static HeroInfo GetLowestHero(List<HeroInfo> list, HeroLowestType heroLowestType)
        {
            // Returns the hero with the smallest value of the chosen measure. On a tie the earlier
            // hero stays chosen. A null list returns null.
            if (list == null)
                return null;
            int standard = 0;
            for (int i = 0, Max = list.Count; i < Max; i++)
            {
                HeroInfo curr = list[i];
                // last is the current lowest hero, re-read each pass after standard may have
                // moved.
                HeroInfo last = list[standard];
                uint currNum = 0;
                uint lastNum = 0;
                switch (heroLowestType)
                {
                    case HeroLowestType.TrainLevel:
                        if (list[i].level < list[standard].level)
                            standard = i;
                        break;
                    case HeroLowestType.BreakLevel:
                        if (list[i].StrengthenLevel < list[standard].StrengthenLevel)
                            standard = i;
                        break;
                    case HeroLowestType.TalentLevel:
                        //天赋等级
                        if (curr.equip != null)
                        {
                            for (int j = 0, jMax = curr.equip.Count; j < jMax; j++)
                            {
                                // The talent measure is the sum of the quality of all talent
                                // slots. A hero with no slots counts as 0.
                                currNum = currNum + curr.equip[j].data.quality;
                            }
                        }
                        if (last.equip != null)
                        {
                            for (int j = 0, jMax = last.equip.Count; j < jMax; j++)
                            {
                                lastNum = lastNum + last.equip[j].data.quality;
                            }
                        }
                        if (currNum < lastNum)
                            standard = i;
                        break;
                    case HeroLowestType.EquipQulity:
                        //装备品质
                        if (curr.EquipNewList != null)
                        {
                            for (int j = 0, jMax = curr.EquipNewList.Count; j < jMax; j++)
                            {
                                // The equipment quality measure sums the quality enum values of
                                // every equipped item.
                                currNum = currNum + (uint)curr.EquipNewList[j].Data.quality;
                            }
                        }
                        if (last.EquipNewList != null)
                        {
                            for (int j = 0, jMax = last.EquipNewList.Count; j < jMax; j++)
                            {
                                lastNum = lastNum + (uint)last.EquipNewList[j].Data.quality;
                            }
                        }
                        if (currNum < lastNum)
                            standard = i;
                        break;
                    case HeroLowestType.EquipStrengthLevel:
                        //装备强化等级
                        if (curr.EquipNewList != null)
                        {
                            for (int j = 0, jMax = curr.EquipNewList.Count; j < jMax; j++)
                            {
                                // Sums strengthen levels over all equipped items. A hero with no
                                // equipment counts as 0 and is chosen over any hero with levels.
                                currNum = currNum + curr.EquipNewList[j].EquipStrengthenLevel;
                            }
                        }
                        if (last.EquipNewList != null)
                        {
                            for (int j = 0, jMax = last.EquipNewList.Count; j < jMax; j++)
                            {
                                lastNum = lastNum + last.EquipNewList[j].EquipStrengthenLevel;
                            }
                        }
                        if (currNum < lastNum)
                            standard = i;
                        break;
                    case HeroLowestType.EquipRefineLevel:
                        //装备精炼等级
                        if (curr.EquipNewList != null)
                        {
                            for (int j = 0, jMax = curr.EquipNewList.Count; j < jMax; j++)
                            {
                                // Sums refine levels over all equipped items, compared the same
                                // way as strengthen levels.
                                currNum = currNum + curr.EquipNewList[j].EquipRefine;
                            }
                        }
                        if (last.EquipNewList != null)
                        {
                            for (int j = 0, jMax = last.EquipNewList.Count; j < jMax; j++)
                            {
                                lastNum = lastNum + last.EquipNewList[j].EquipRefine;
                            }
                        }
                        if (currNum < lastNum)
                            standard = i;
                        break;
                    case HeroLowestType.EquipNoSixSuit:
                        //装备没有至少6级套装
                        if (list[i].ActivateSuitIdDic != null)
                        {
                            // Returns at once with the first hero that has any activated suit
                            // below 6. If no hero has one, standard stays 0 and the first hero is
                            // returned.
                            Dictionary<uint, uint>.Enumerator dicEnumerator = list[i].ActivateSuitIdDic.GetEnumerator();
                            while (dicEnumerator.MoveNext())
                            {
                                KeyValuePair<uint, uint> kv = dicEnumerator.Current;
                                if (kv.Value < 6)
                                {
                                    standard = i;
                                    return list[standard];
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            // For every measure except the suit check, this returns the lowest hero found in the
            // scan.
            return list[standard];
        }
    }
}
