/*
 * Preloads the effects, views and soldier objects a battle needs, then hands them out again from
 * pools. PreLoadRes must be called first: it stores the battle start info, opens or reuses a
 * loading view and counts how many copies of each resource path to create. It then starts a
 * coroutine that loads each prefab, creates inactive copies under this object's transform and
 * creates one soldier instance per soldier info, advancing the loading view as it goes.
 * GetResource and GetSoldierInstance reuse inactive pooled objects and create new ones on a miss.
 * DestroyRescource puts objects back into the pool, and Clear or OnDestroy empties the caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameBase;
using GameBase.ResMgr;
using Zenlavio.UI;
using Zenlavio.Hero.Model;
using Zenlavio.Hero;
using Zenlavio.UI.Component;
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Battle.Soldier;
using Zenlavio.ServerWar.View;
using Zenlavio.Game.Model;

namespace Zenlavio.Battle
{
    /// <summary>
    /// Single scene component whose static instance is the entry point for battle resource loading
    /// and pooling.
    /// </summary>
    public class BattleResMgr : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and reset to null in OnDestroy, so a later scene can create a new manager
        /// after this one is gone.
        /// </summary>
        public static BattleResMgr instance { get; private set; }

        /// <summary>
        /// Root under which every pooled object is parked while inactive; GetResource treats an
        /// object as free only while it sits directly under this transform.
        /// </summary>
        private Transform _parentTransform;
        public Transform ParentTransform { get { return _parentTransform; } }

        /// <summary>
        /// A second manager alive at the same time throws here instead of replacing the static
        /// instance.
        /// </summary>
        private void Awake()
        {
            if (instance != null)
            {
                throw new System.Exception("BattleResMgr must be singleton");
            }
            instance = this;
        }

        private void Start()
        {
            // This is assigned in Start rather than Awake, so ParentTransform and the pooling
            // calls see null until this component's Start has run.
            _parentTransform = transform;
        }


        private void OnDestroy()
        {
            // Only the bookkeeping is emptied here; the pooled objects are children of this object
            // and are destroyed along with it.
            _prefabDic.Clear();
            _goListDic.Clear();
            _soldierInstanceList.Clear();
            GameController.instance.ReleaseMemory(true);
            instance = null;
        }

        /// <summary>
        /// True once LoadBattleResCoroutine has finished, and false again after Clear.
        /// </summary>
        private bool _mUsing = false;

        public bool MUsing
        {
            get { return _mUsing; }
        }

        /// <summary>
        /// Resets the manager for reuse without destroying it: the caches are emptied, every pooled
        /// child is destroyed and memory is released.
        /// </summary>
        public void Clear()
        {
            _prefabDic.Clear();
            _goListDic.Clear();
            _soldierInstanceList.Clear();
            // A forward loop over a fixed count works because Unity's Destroy is deferred to the
            // end of the frame, so the child indices do not shift during the loop.
            for (int i = 0, len = _parentTransform.childCount; i < len; i++)
            {
                Destroy(_parentTransform.GetChild(i).gameObject);
            }
            GameController.instance.ReleaseMemory(true);
            _mUsing = false;
        }

        /// <summary>
        /// Returns every child of parent to the pool; a null parent is ignored.
        /// </summary>
        public void DestroyChildren(Transform parent)
        {
            if (parent == null)
            {
                return;
            }
            // The loop runs backward because DestroyRescource reparents each child, which removes
            // it from parent and would shift the later indices of a forward loop.
            for (int i = parent.childCount - 1; i >= 0; i--)
            {
                DestroyRescource(parent.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Despite the name, nothing is destroyed: the object is parked under the pool root with
        /// its local transform reset and deactivated, which is exactly the state GetResource looks
        /// for when it reuses an object.
        /// </summary>
        public void DestroyRescource(GameObject go)
        {
            if (go == null)
            {
                MDebug.LogWarning("BattleResMgrErr");
                return;
            }
            // Reparenting with the parent property keeps the world transform, so scale, position
            // and rotation are reset to local defaults afterwards.
            go.transform.parent = _parentTransform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.SetActive(false);
        }

        /// <summary>
        /// Reuses an inactive preloaded soldier that either wraps the same BattleSoldierInfo object
        /// or shows the same monster id at the same formulaIndex; otherwise it creates a new one.
        /// </summary>
        public SoldierInstance GetSoldierInstance(BattleSoldierInfo bsi)
        {
            SoldierInstance si;
            for (int i = 0, len = _soldierInstanceList.Count; i < len; i++)
            {
                si = _soldierInstanceList[i];
                // Active instances are in use, so they are skipped; null slots are skipped as
                // well.
                if (si == null || si.gameObject.activeSelf)
                {
                    continue;
                }
                if (si.BattleSoldierInfo == bsi)
                {
                    si.gameObject.SetActive(true);
                    return si;
                }
                else if (bsi.monsterData != null && si.BattleSoldierInfo.monsterData != null &&
                    bsi.monsterData.id == si.BattleSoldierInfo.monsterData.id &&
                    bsi.formulaIndex == si.BattleSoldierInfo.formulaIndex)
                {
                    si.gameObject.SetActive(true);
                    return si;
                }
            }

            // The prefab name depends on the map type: Team battles use team_battle_soldier and
            // every other type uses common_soldier. The instance created here is returned without
            // being added to _soldierInstanceList.
            si = SoldierInstance.CreateSoldierInstance(bsi, _battleStartInfo.eMapSubType != EMapSubType.Team ? "common_soldier" : "team_battle_soldier");


            return si;
        }

        /// <summary>
        /// Returns a pooled instance of the prefab at path, or instantiates a new one and records
        /// it in that path's list.
        /// </summary>
        public GameObject GetResource(string path)
        {
            List<GameObject> goList;
            GameObject go;
            bool containsKey = _goListDic.ContainsKey(path);
            if (containsKey)
            {
                goList = _goListDic[path];
                for (int i = 0, len = goList.Count; i < len; i++)
                {
                    go = goList[i];
                    // An object counts as free only when it still exists, is parked directly under
                    // the pool root and is inactive; objects handed out and not returned through
                    // DestroyRescource fail the parent check.
                    if (go == null || go.transform.parent != _parentTransform || go.activeSelf)
                    {
                        continue;
                    }
                    go.SetActive(true);
                    return go;
                }
            }
            else
            {
                // An unseen path gets an empty list so that the new instance below can be recorded
                // for later reuse.
                goList = new List<GameObject>();
                _goListDic.Add(path, goList);
            }
            MDebug.LogWarning(_goListDic.ContainsKey(path) + "BattleResMgr" + path);
            // A pool miss loads the prefab synchronously; the instance is returned active and is
            // not parented under the pool root.
            Object prefab = ResMgr.instance.Load<Object>(path);
            if (prefab != null)
            {
                go = Object.Instantiate(prefab) as GameObject;
            }
            else
            {
                // A missing prefab becomes a plain quad, so callers always get a non-null
                // GameObject.
                go = GameObject.CreatePrimitive(PrimitiveType.Quad);
            }
            goList.Add(go);
            return go;
        }

        /// <summary>
        /// Maps each preloaded path to the loaded asset, which may be null if the load failed.
        /// </summary>
        private Dictionary<string, Object> _prefabDic = new Dictionary<string, Object>();
        /// <summary>
        /// Maps each resource path to every instance created for it, whether free or in use.
        /// </summary>
        private Dictionary<string, List<GameObject>> _goListDic = new Dictionary<string, List<GameObject>>();
        private List<SoldierInstance> _soldierInstanceList = new List<SoldierInstance>();

        /// <summary>
        /// Invoked once at the end of LoadBattleResCoroutine after all resources exist.
        /// </summary>
        public System.Action preLoadResComplete;
        private ILoadingView _loadingView;
        private BattleStartInfo _battleStartInfo;

        /// <summary>
        /// Builds a map from resource path to the number of instances to create, and a list of
        /// soldiers to create, then starts the loading coroutine. It returns before anything is
        /// loaded; completion is signalled through preLoadResComplete.
        /// </summary>
        public void PreLoadRes(BattleStartInfo battleStartInfo)
        {
            _battleStartInfo = battleStartInfo;
            // If the standard loading view is already open it is reused; otherwise server war
            // battles open their own loading view with both players' details and every other type
            // opens the standard one.
            if (!UIMgr.instance.IsOpening("ui/loading/loading_view"))
            {
                switch (_battleStartInfo.eMapSubType)
                {
                    case EMapSubType.ServerJiFenWar:
                    case EMapSubType.ServerZhengbaWar:
                        var serverWarLoadingView = UIMgr.instance.Open<ServerWarLoadingView>("ui/server_war/server_war_loading_view");
                        serverWarLoadingView.SetData(_battleStartInfo.myPlayerName, _battleStartInfo.myServerName, _battleStartInfo.myFightingCapacity, _battleStartInfo.myPhotoId, _battleStartInfo.enemyPlayerName, _battleStartInfo.enemyServerName, _battleStartInfo.enemyFightingCapacity, _battleStartInfo.enemyPhotoId);
                        _loadingView = serverWarLoadingView;
                        break;
                    default:
                        _loadingView = UIMgr.instance.Open<LoadingView>("ui/loading/loading_view");
                        break;
                }
                // A freshly opened view is cleared so its progress starts over; a reused view
                // keeps its current counters.
                _loadingView.Clear();
            }
            else
            {
                _loadingView = UIMgr.instance.Get<LoadingView>("ui/loading/loading_view");
            }
            // Earlier pools are forgotten but not destroyed here; Clear does the destroying.
            _prefabDic.Clear();
            _goListDic.Clear();
            _soldierInstanceList.Clear();
            Dictionary<string, int> battleResDic = new Dictionary<string, int>();
            List<BattleSoldierInfo> bsiList = new List<BattleSoldierInfo>();
            string path = string.Empty;
            // Fixed counts for shared effects: for example 6 foot shadows each for enemy and
            // friendly units and 4 death effects, since several can be shown at once.
            battleResDic["eff/" + GameData.GetGameData().soldierDeadEff] = 4;
            battleResDic["eff/" + GameData.GetGameData().soldierFootShadowEnemy] = 6;
            battleResDic["eff/" + GameData.GetGameData().soldierFootShadowFriend] = 6;
            // A count of 0 loads the prefab into _prefabDic but creates no instances in advance.
            battleResDic[Zenlavio.Battle.View.BattleView.PrefabPath] = 0;
            battleResDic[Zenlavio.Battle.View.BattleResultView.PrefabPath] = 0;
            battleResDic["eff/treasure_down"] = 4;
            battleResDic["eff/treasure_open"] = 2;
            // 武将士兵资源 
            bsiList.AddRange(battleStartInfo.mySoldierInfoList);
            // Each of the player's soldiers adds one hero birth effect, so three heroes give that
            // path a count of 3.
            for (int bi = 0, count = battleStartInfo.mySoldierInfoList.Count; bi < count; bi++)
            {
                BattleSoldierInfo bsi = battleStartInfo.mySoldierInfoList[bi];
                if (bsi == null)
                {
                    continue;
                }
                path = "eff/" + GameData.GetGameData().heroBornEff;
                if (battleResDic.ContainsKey(path))
                {
                    battleResDic[path]++;
                }
                else
                {
                    battleResDic[path] = 1;
                }
                List<uint> skillIdList = bsi.SkillIdList;
                // The normal attack and the daZhaoId skill are appended to the list returned by
                // SkillIdList, so their effects are counted together with the other skills.
                skillIdList.Add(bsi.heroInfo.data.normalSkillId);
                skillIdList.Add(bsi.heroInfo.data.daZhaoId);
                for (int i = 0, len = skillIdList.Count; i < len; i++)
                {
                    SkillData skillData = SkillData.GetSkillData(skillIdList[i]);
                    if (!string.IsNullOrEmpty(skillData.releaseEffectRes))
                    {
                        path = "eff/" + skillData.releaseEffectRes;
                        if (battleResDic.ContainsKey(path))
                        {
                            battleResDic[path]++;
                        }
                        else
                        {
                            battleResDic[path] = 1;
                        }
                    }
                    if (!string.IsNullOrEmpty(skillData.chantEffectRes))
                    {
                        path = "eff/" + skillData.chantEffectRes;
                        if (battleResDic.ContainsKey(path))
                        {
                            battleResDic[path]++;
                        }
                        else
                        {
                            battleResDic[path] = 1;
                        }
                    }
                    if (!string.IsNullOrEmpty(skillData.hitEffectRes))
                    {
                        path = "eff/" + skillData.hitEffectRes;
                        if (battleResDic.ContainsKey(path))
                        {
                            battleResDic[path]++;
                        }
                        else
                        {
                            // A hit effect starts at 8 copies the first time its path is seen and
                            // grows by 1 for each later use, since hits appear many at once. For
                            // example, three skills sharing one hit effect give 8, 9, 10.
                            battleResDic[path] = 8;
                        }
                    }
                    if (skillData.skillBuffConfArr != null)
                    {
                        for (int j = 0, len2 = skillData.skillBuffConfArr.Length; j < len2; j++)
                        {
                            // Each buff attached to the skill adds one copy of its effect when the
                            // buff has one.
                            var buffData = BuffData.GetBuffData(skillData.skillBuffConfArr[j].buffId);
                            if (!string.IsNullOrEmpty(buffData.effectRes))
                            {
                                path = "eff/" + buffData.effectRes;
                                if (battleResDic.ContainsKey(path))
                                {
                                    battleResDic[path]++;
                                }
                                else
                                {
                                    battleResDic[path] = 1;
                                }
                            }
                        }
                    }

                }
            }
            // Map types whose enemies come from stage monster tables are read from battleMapData;
            // every other type takes its enemies from enemySoldierInfoList.
            switch (battleStartInfo.eMapSubType)
            {
                case EMapSubType.Normal:
                case EMapSubType.Hard:
                case EMapSubType.Activity: //活动副本,怪物用表
                case EMapSubType.Guild:
                case EMapSubType.Guild_Territory:
                case EMapSubType.Epic:
                case EMapSubType.GodChallenge:
                case EMapSubType.SearchDragonBoss:
                    BattleStageData battleStageData;
                    BattleMonsterData battleMonsterData;
                    // 关卡怪物资源
                    for (int i = 0, len = battleStartInfo.battleMapData.battleStageDataList.Count; i < len; i++)
                    {
                        battleStageData = battleStartInfo.battleMapData.battleStageDataList[i];
                        for (sbyte j = 0, len2 = (sbyte)battleStageData.battleMonsterDataList.Count; j < len2; j++)
                        {
                            battleMonsterData = battleStageData.battleMonsterDataList[j];
                            // Empty slots and monster id 0 are skipped, so they add neither a
                            // soldier nor any effects.
                            if (battleMonsterData == null || battleMonsterData.monsterId == 0)
                            {
                                continue;
                            }
                            var monsterData = MonsterData.GetMonsterData(battleMonsterData);
                            // The loop index j is passed to the new info, which matches the
                            // formulaIndex check that GetSoldierInstance uses to reuse monsters.
                            bsiList.Add(new BattleSoldierInfo(monsterData, null, null, j, true));
                            for (int k = 0, len3 = monsterData.skillIdArr.Length; k < len3; k++)
                            {
                                var skillId = monsterData.skillIdArr[k];
                                // A skill id of 0 marks an empty skill slot and is skipped.
                                if (skillId == 0)
                                {
                                    continue;
                                }
                                SkillData skillData = SkillData.GetSkillData(skillId);
                                if (!string.IsNullOrEmpty(skillData.releaseEffectRes))
                                {
                                    path = "eff/" + skillData.releaseEffectRes;
                                    if (battleResDic.ContainsKey(path))
                                    {
                                        battleResDic[path]++;
                                    }
                                    else
                                    {
                                        battleResDic[path] = 1;
                                    }
                                }
                                if (!string.IsNullOrEmpty(skillData.chantEffectRes))
                                {
                                    path = "eff/" + skillData.chantEffectRes;
                                    if (battleResDic.ContainsKey(path))
                                    {
                                        battleResDic[path]++;
                                    }
                                    else
                                    {
                                        battleResDic[path] = 1;
                                    }
                                }
                                if (!string.IsNullOrEmpty(skillData.hitEffectRes))
                                {
                                    path = "eff/" + skillData.hitEffectRes;
                                    if (battleResDic.ContainsKey(path))
                                    {
                                        battleResDic[path]++;
                                    }
                                    else
                                    {
                                        battleResDic[path] = 8;
                                    }
                                }
                                if (skillData.skillBuffConfArr != null)
                                {
                                    for (int n = 0, len4 = skillData.skillBuffConfArr.Length; n < len4; n++)
                                    {
                                        var buffData = BuffData.GetBuffData(skillData.skillBuffConfArr[n].buffId);
                                        if (!string.IsNullOrEmpty(buffData.effectRes))
                                        {
                                            path = "eff/" + buffData.effectRes;
                                            if (battleResDic.ContainsKey(path))
                                            {
                                                battleResDic[path]++;
                                            }
                                            else
                                            {
                                                battleResDic[path] = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                default:
                    //敌方士兵资源
                    bsiList.AddRange(battleStartInfo.enemySoldierInfoList);
                    for (int bi = 0, count = battleStartInfo.enemySoldierInfoList.Count; bi < count; bi++)
                    {
                        BattleSoldierInfo bsi = battleStartInfo.enemySoldierInfoList[bi];
                        if (bsi == null)
                        {
                            continue;
                        }
                        List<uint> skillIdList = bsi.SkillIdList;

                        for (int i = 0, len = skillIdList.Count; i < len; i++)
                        {
                            path = "";
                            SkillData skillData = SkillData.GetSkillData(skillIdList[i]);
                            if (!string.IsNullOrEmpty(skillData.releaseEffectRes))
                            {
                                path = "eff/" + skillData.releaseEffectRes;
                                if (battleResDic.ContainsKey(path))
                                {
                                    battleResDic[path]++;
                                }
                                else
                                {
                                    battleResDic[path] = 1;
                                }
                            }
                            if (!string.IsNullOrEmpty(skillData.chantEffectRes))
                            {
                                path = "eff/" + skillData.chantEffectRes;
                                if (battleResDic.ContainsKey(path))
                                {
                                    battleResDic[path]++;
                                }
                                else
                                {
                                    battleResDic[path] = 1;
                                }
                            }
                            if (!string.IsNullOrEmpty(skillData.hitEffectRes))
                            {
                                path = "eff/" + skillData.hitEffectRes;
                                if (battleResDic.ContainsKey(path))
                                {
                                    battleResDic[path]++;
                                }
                                else
                                {
                                    battleResDic[path] = 8;
                                }
                            }
                            if (skillData.skillBuffConfArr != null)
                            {
                                for (int j = 0, len2 = skillData.skillBuffConfArr.Length; j < len2; j++)
                                {
                                    var buffData = BuffData.GetBuffData(skillData.skillBuffConfArr[j].buffId);
                                    if (!string.IsNullOrEmpty(buffData.effectRes))
                                    {
                                        path = "eff/" + buffData.effectRes;
                                        if (battleResDic.ContainsKey(path))
                                        {
                                            battleResDic[path]++;
                                        }
                                        else
                                        {
                                            battleResDic[path] = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }

            // The string overload of StopCoroutine only stops coroutines started by name, which is
            // why the coroutine is started by name below. Calling PreLoadRes again cancels a load
            // that is still running before starting a new one.
            StopCoroutine("LoadBattleResCoroutine");
            string coroutineName = "LoadBattleResCoroutine";
            // The string overload of StartCoroutine passes a single argument, so the dictionary
            // and the list are packed into one list.
            var param = new List<object>(2);
            param.Add(battleResDic);
            param.Add(bsiList);
            StartCoroutine(coroutineName, param);
        }

        /// <summary>
        /// Loads every counted path and creates the pooled objects frame by frame, reporting each
        /// step to the loading view. It then marks the manager as in use and fires
        /// preLoadResComplete.
        /// </summary>
        private IEnumerator LoadBattleResCoroutine(List<object> objs)
        {
            var battleResDic = objs[0] as Dictionary<string, int>;
            var bsiList = objs[1] as List<BattleSoldierInfo>;
            // The first frame is yielded so the loading view can appear before the heavy work
            // begins.
            yield return null;
            // 总数
            int totalCount = battleResDic.Count + bsiList.Count;
            // The keys are copied because assigning through the dictionary indexer while
            // enumerating it would invalidate the enumerator.
            List<string> keyList = new List<string>(battleResDic.Keys);
            for (int i = 0, count = keyList.Count; i < count; i++)
            {
                string key = keyList[i];
                // Counts are capped at 12. For example, one path at 14 and another at 0, with 3
                // soldiers, give 2 + 3 + 12 = 17 progress units.
                if (battleResDic[key] > 12)
                {
                    battleResDic[key] = 12;
                }
                totalCount += battleResDic[key];
            }
            // Only the excess over the view's current total is passed on, and nothing is passed
            // when the view already expects as many or more.
            if (totalCount > _loadingView.TotalNum)
            {
                _loadingView.SetTotalNum(totalCount - _loadingView.TotalNum);
            }
            //预加载资源准备开始
            //加载非实体
            foreach (var kv in battleResDic)
            {
                string resPath = kv.Key;
                int resCount = kv.Value;
                var prefab = ResMgr.instance.Load<Object>(resPath);
                // Keys are unique here because they come from one dictionary and _prefabDic was
                // emptied in PreLoadRes.
                _prefabDic.Add(resPath, prefab);
                _loadingView.SetCurrNum(1);
                yield return null;
                //生成临时的go,存储进临时go池，给后面的战斗动态调用。
                List<GameObject> goList;
                if (!_goListDic.TryGetValue(resPath, out goList))
                {
                    goList = new List<GameObject>();
                    _goListDic.Add(resPath, goList);
                }
                // A count of 0, as used for the view prefabs, creates no instances.
                for (int i = 0; i < resCount; i++)
                {
                    GameObject go;
                    if (prefab == null)
                    {
                        go = GameObject.CreatePrimitive(PrimitiveType.Quad);
                    }
                    else
                    {
                        go = GameObject.Instantiate(prefab) as GameObject;
                    }
                    go.SetActive(false);
                    // With worldPositionStays set to false, the new copy keeps the prefab's local
                    // transform under the pool root.
                    go.transform.SetParent(_parentTransform, false);
                    // Each copy is named after its path, so its pool can be read from the
                    // hierarchy.
                    go.name = resPath;
                    goList.Add(go);
                }
                yield return null;
                // The instance step is reported as one jump of resCount, after the frame in which
                // the copies were created.
                _loadingView.SetCurrNum(resCount);
            }
            //加载实体
            for (int i = 0, count = bsiList.Count; i < count; i++)
            {
                // Holds both the player's soldiers and the monsters or enemies added in
                // PreLoadRes.
                var bsi = bsiList[i];//怪物或者主角和支援对象。
                if (bsi != null)
                {
                    // The prefab name is chosen the same way as in GetSoldierInstance; the
                    // preloaded instance is then parked inactive under the pool root and recorded
                    // for reuse.
                    SoldierInstance si = SoldierInstance.CreateSoldierInstance(bsiList[i], _battleStartInfo.eMapSubType != EMapSubType.Team ? "common_soldier" : "team_battle_soldier");
                    si.gameObject.SetActive(false);
                    si.transform.SetParent(_parentTransform);
                    _soldierInstanceList.Add(si);

                }
                // Progress advances even for a null entry, so the total computed above is still
                // reached.
                _loadingView.SetCurrNum(1);
                yield return null;
            }
            // Memory is released once loading is done, before the manager is marked usable.
            GameController.instance.ReleaseMemory(true);
            yield return null;
            _mUsing = true;
            if (preLoadResComplete != null)
            {
                preLoadResComplete();
            }
        }
    }
}
