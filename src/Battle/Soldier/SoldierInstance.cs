/*
 * Creates and drives one character in battles or in the home scene. Static factories add this
 * component to a new GameObject, load a body plus optional weapon and wing, hang a head view on
 * the HP bar point and name a behaviour tree. Start loads that tree from config/ai, and Update
 * ticks it while the character is alive, unfrozen, unpaused and not waiting. Each model load
 * rebuilds named attachment points, which fall back to a generated _transformM child. In battle,
 * HP and anger changes are reported to BattleProxy, and buffs, passive skills and combo or
 * external bonuses are summed into the properties of the shared BattleSoldierInfo.
 */
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Helper;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Home;
using Zenlavio.Home.Controller;
using Zenlavio.Home.Model;
using Zenlavio.Mgr;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Collections.Generic;
using GameBase.BT.Decorators;
using GameBase.ResMgr;
using UnityEngine;

namespace Zenlavio.Battle.Soldier
{
    /// <summary>
    /// 游戏中的角色实例，可以伙伴或者怪物
    /// </summary>
    public class SoldierInstance : MonoBehaviour
    {
        /// <summary>
        /// 脚底阴影物体
        /// </summary>
        private GameObject _footShadow;

        /// <summary>
        /// Null until ShowFootShadow(true) creates the shadow effect. The battle and NPC factories
        /// pass false and the hero and monster factories never call it, so among the factories only
        /// the home-player one creates a shadow.
        /// </summary>
        public GameObject FootShadow
        {
            get { return _footShadow; }
        }
        /// <summary>
        /// 角色头顶UI
        /// </summary>
        private SoldierHeadView _soldierHeadView;

        /// <summary>
        /// Assigned by every factory once the model has loaded. RefreshHeroInfo, AddBuff,
        /// RemoveBuff and ClearBuff write to it without a null check, so they rely on a factory
        /// having run first.
        /// </summary>
        public SoldierHeadView SoldierHeadView
        {
            get { return _soldierHeadView; }
        }
        /// <summary>
        /// 武器模型
        /// </summary>
        private GameObject _weaponModel;
        /// <summary>
        /// 翅膀模型
        /// </summary>
        private GameObject _wingModel;
        /// <summary>
        /// 士兵模型
        /// </summary>
        private GameObject _soldierModel;
        /// <summary>
        /// m点
        /// </summary>
        private Transform _transformM;
        /// <summary>
        /// 左手点
        /// </summary>
        private Transform _transformHandL;
        /// <summary>
        /// 右手点
        /// </summary>
        private Transform _transformHandR;
        /// <summary>
        /// 左手武器点
        /// </summary>
        private Transform _transformWeaponL;
        /// <summary>
        /// 右手武器点
        /// </summary>
        private Transform _transformWeaponR;
        /// <summary>
        /// 嘴点
        /// </summary>
        private Transform _transformMouth;
        /// <summary>
        /// 身体点
        /// </summary>
        private Transform _transformBody;
        /// <summary>
        /// 脚部点
        /// </summary>
        private Transform _transformFoot;
        /// <summary>
        /// 头部点
        /// </summary>
        private Transform _transformHead;
        /// <summary>
        /// 血条所在点
        /// </summary>
        private Transform _transformHPBar;
        /// <summary>
        /// 放置武器的点
        /// </summary>
        private Transform _transformWeaponPos;
        /// <summary>
        /// 武器拖尾点
        /// </summary>
        private Transform _transformWeaponTrailer;
        /// <summary>
        /// 武器特效点
        /// </summary>
        private Transform _transformWeaponEff;
        /// <summary>
        /// 翅膀所在点
        /// </summary>
        private Transform _transformWing;

        /// <summary>
        /// 对比target的Z点距离
        /// </summary>
        public float compareZ;
        /// <summary>
        /// 对比target的X点距离
        /// </summary>
        public float compareX;

        /// <summary>
        /// 追踪目标
        /// </summary>
        public SoldierInstance moveTarget;

        /// <summary>
        /// 是否正在调整位置
        /// </summary>
        public bool isAdjustingPos;

        /// <summary>
        /// Starts at -1; nothing in this class reads or writes it afterwards.
        /// </summary>
        public sbyte formationIndex = -1;

        /// <summary>
        /// 是否变灰
        /// </summary>
        private bool _gray;

        /// <summary>
        /// Animator
        /// </summary>
        private Animator _animator;

        /// <summary>
        /// 是否带脚部碰撞
        /// </summary>
        private bool _showCapsuleCollider;

        /// <summary>
        /// Name of the behaviour-tree XML under config/ai that Start loads. Each factory sets it,
        /// either to a fixed "simple_hero" or "home_npc" or to the name the caller passes.
        /// </summary>
        private string _btRootName;
        /// <summary>
        /// Parsed in Start with this instance as its context. It stays null until Start runs, and
        /// the Update guard allows for that.
        /// </summary>
        private Root<SoldierInstance> _btRoot;

        /// <summary>
        /// 角色战斗数据
        /// </summary>
        private BattleSoldierInfo _battleSoldierInfo;
        /// <summary>
        /// 寻敌时 保存敌人的模型数据
        /// </summary>
        public MTransform targetMTransform;

        #region 主界面使用的相应数据

        /// <summary>
        /// 角色数据（主界面）
        /// </summary>
        public HeroInfo heroInfo;

        /// <summary>
        /// npc数据（主界面）
        /// </summary>
        public NpcData npcData;

        /// <summary>
        /// 主界面用户数据（主界面）
        /// </summary>
        public HomePlayerInfo homePlayerInfo;

        #endregion

        #region 关卡使用的相应数据

        /// <summary>
        /// 怪物数据（副本）
        /// </summary>
        public MonsterData monsterData;

        #endregion

        /// <summary>
        /// 是否正在等待什么
        /// </summary>
        private bool _isWaiting;

        /// <summary>
        /// 暂停计数
        /// </summary>
        private int _pauseCount;
        /// <summary>
        /// 是否冻结
        /// </summary>
        private bool _isFroze;
        /// <summary>
        /// 是否已死亡
        /// </summary>
        private bool _dead;

        /// <summary>
        /// 重置行为树
        /// </summary>
        private byte _resetBtRoot;

        /// <summary>
        /// 创建角色
        /// </summary>
        /// <param name="heroInfo"></param>
        /// <returns></returns>
        public static SoldierInstance CreateSoldierInstance(HeroInfo heroInfo, string ctrlName)
        {
            // Every factory follows the same order: create the GameObject, add this component,
            // load the model so the attachment points exist, then create the head view and parent
            // it under the HP bar point.
            GameObject go = new GameObject(heroInfo.RealName);
            SoldierInstance soldierInstance = go.AddComponent<SoldierInstance>();

            // The model has to load before the head view is parented, because _transformHPBar is
            // only found by ResetSoldierModelPos during the model load.
            soldierInstance.RefreshModel(heroInfo, ctrlName);

            SoldierHeadView soldierHeadView = SoldierHeadView.GetSoldierHeadView(soldierInstance);
            soldierHeadView.transform.localPosition = Vector3.zero;
            // Falls back to the root when no model was loaded and so no HP bar point exists.
            // Passing false keeps the zero local position set just above instead of converting the
            // world position.
            soldierHeadView.transform.SetParent(soldierInstance._transformHPBar ?? soldierInstance.transform, false);
            soldierHeadView.SoldierHp = 1f;
            soldierInstance._soldierHeadView = soldierHeadView;

            soldierInstance._btRootName = "simple_hero";

            // Runs after _soldierHeadView is assigned because it writes the hero's full name and
            // star level into it. It then loads the weapon for the current fashion state and the
            // wing.
            soldierInstance.RefreshHeroInfo(heroInfo);

            return soldierInstance;
        }

        public static SoldierInstance CreateSoldierInstance(MonsterData monsterData, string ctrlName)
        {
            GameObject go = new GameObject(monsterData.monsterName);
            SoldierInstance soldierInstance = go.AddComponent<SoldierInstance>();
            // Only monsterData is set here; _battleSoldierInfo stays null. The HP, anger, skill
            // and buff methods all read _battleSoldierInfo, so they are meant for instances built
            // from BattleSoldierInfo.
            soldierInstance.monsterData = monsterData;
            // UseHeroModel loads through the hero path (isMonsterModel false) and then attaches
            // the monster's weapon model. Otherwise the monster path is used and no weapon is
            // attached.
            if (monsterData.UseHeroModel)
            {
                soldierInstance.ChangeSoldierModel(go.transform, monsterData.model, false, ctrlName);
                soldierInstance.ChangeWeapon(monsterData.weaponModel);
            }
            else
            {
                soldierInstance.ChangeSoldierModel(go.transform, monsterData.model, true, ctrlName);
            }

            SoldierHeadView soldierHeadView = SoldierHeadView.GetSoldierHeadView(soldierInstance);
            soldierHeadView.transform.localPosition = Vector3.zero;
            soldierHeadView.transform.SetParent(soldierInstance._transformHPBar ?? soldierInstance.transform, false);
            soldierHeadView.SoldierName = monsterData.monsterName;
            // Monsters show zero stars on the head view.
            soldierHeadView.StarNum = 0;
            soldierHeadView.SoldierHp = 1f;
            soldierInstance._soldierHeadView = soldierHeadView;

            soldierInstance._btRootName = "simple_hero";

            return soldierInstance;
        }

        /// <summary>
        /// 创建角色
        /// </summary>
        /// <param name="battleSoldierInfo"></param>
        /// <returns></returns>
        public static SoldierInstance CreateSoldierInstance(BattleSoldierInfo battleSoldierInfo, string btName)
        {
            GameObject go = new GameObject(battleSoldierInfo.soldierName);
            SoldierInstance soldierInstance = go.AddComponent<SoldierInstance>();

            // Heroes take their model from the battle info and get a wing. Monsters look up
            // MonsterData by xmlId and choose hero or monster loading as the monster factory does.
            // Both kinds use the "all" controller name; any other soldier type loads no model.
            switch (battleSoldierInfo.eSoldierType)
            {
                case ESoldierType.Hero:
                    soldierInstance.ChangeSoldierModel(go.transform, battleSoldierInfo.soldierModel, false, "all");
                    soldierInstance.ChangeWing(HeroUtil.GetWingsModelName(battleSoldierInfo.heroInfo));
                    break;
                case ESoldierType.Monster:
                    MonsterData monsterData = MonsterData.GetMonsterData(battleSoldierInfo.xmlId);
                    if (monsterData.UseHeroModel)
                    {
                        soldierInstance.ChangeSoldierModel(go.transform, monsterData.model, false, "all");
                    }
                    else
                    {
                        soldierInstance.ChangeSoldierModel(go.transform, monsterData.model, true, "all");
                    }
                    break;
            }

            // This is set only after the model load, so the outline check inside
            // ChangeSoldierModel sees null during creation. The outline shader is therefore
            // applied explicitly further down.
            soldierInstance._battleSoldierInfo = battleSoldierInfo;

            soldierInstance._btRootName = btName;

            // Called for heroes and monsters alike. An empty weaponModel just leaves the soldier
            // without a weapon.
            soldierInstance.ChangeWeapon(battleSoldierInfo.weaponModel);


            SoldierHeadView soldierHeadView = SoldierHeadView.GetSoldierHeadView(soldierInstance);
            soldierHeadView.transform.localPosition = Vector3.zero;
            soldierHeadView.transform.SetParent(soldierInstance._transformHPBar ?? soldierInstance.transform, false);
            soldierHeadView.SoldierName = battleSoldierInfo.soldierName;
            soldierHeadView.SoldierHp = 1f;
            soldierInstance._soldierHeadView = soldierHeadView;

            // The head view's root panel is enabled for every tree name except "simple_hero".
            if (btName != "simple_hero")
            {
                soldierHeadView.EnableRootPanel();
            }

            if (battleSoldierInfo.outLine)
            {
                soldierInstance.ChangeToOutLineShader();
            }

            // Battle soldiers start without a foot shadow.
            soldierInstance.ShowFootShadow(false);

            // A modelSize of 1 needs no scaling. With modelSize 2 the root becomes (2,2,2) and the
            // HP bar point 0.5, so the head view keeps its size relative to the world. A modelSize
            // of 0 would divide by zero, so the bar scale falls back to 1 in that case.
            if (!Mathf.Approximately(battleSoldierInfo.modelSize, 1))
            {
                go.transform.localScale = new Vector3(battleSoldierInfo.modelSize, battleSoldierInfo.modelSize, battleSoldierInfo.modelSize);
                float value = (battleSoldierInfo.modelSize == 0) ? 1 : (1 / battleSoldierInfo.modelSize);
                // ChangeSoldierModel copies this non-unit scale onto the HP bar point of any later
                // model, so the compensation survives a model swap.
                soldierInstance._transformHPBar.localScale = new Vector3(value, value, value);
            }

            // A nonzero footHalo both enables the boss halo effect and sets its uniform scale; for
            // example, 1.5 gives (1.5,1.5,1.5).
            if (!Mathf.Approximately(battleSoldierInfo.footHalo, 0))
            {
                GameObject halo = EffMgr.PlayEff(GameData.GetGameData().bossHaloPath, soldierInstance.transform, float.MaxValue, true, false);
                halo.transform.localScale = new Vector3(battleSoldierInfo.footHalo, battleSoldierInfo.footHalo, battleSoldierInfo.footHalo);
            }

            // Only this factory turns the weapon effect on. Awake stores false and the other
            // factories never change it, so their weapon effect point is hidden when the weapon
            // points are found.
            soldierInstance.ShowWeaponEff = true;

            return soldierInstance;
        }

        /// <summary>
        /// 创建角色
        /// </summary>
        /// <param name="npcData"></param>
        /// <returns></returns>
        public static SoldierInstance CreateSoldierInstance(NpcData npcData, string ctrlName)
        {
            // The GameObject and head-view name come from a localized text id rather than a raw
            // name field.
            string name = GameBase.Language.Language.GetLanguageById(npcData.npcNameWordsId);
            GameObject go = new GameObject(name);
            SoldierInstance soldierInstance = go.AddComponent<SoldierInstance>();
            //初始化骨骼动画
            soldierInstance.ChangeSoldierModel(go.transform, npcData.model, string.IsNullOrEmpty(npcData.weaponModel), ctrlName);
            soldierInstance.npcData = npcData;
            // Placement comes from the data: a local position, and Euler angles converted into a
            // rotation.
            soldierInstance.transform.localPosition = npcData.position;
            soldierInstance.transform.localRotation = Quaternion.Euler(npcData.rotation);

            SoldierHeadView soldierHeadView = SoldierHeadView.GetSoldierHeadView(soldierInstance);
            // Home-scene head views are scaled up to 1.5.
            soldierHeadView.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            soldierHeadView.transform.SetParent(soldierInstance._transformHPBar ?? soldierInstance.transform, false);
            // The name is wrapped in a BBCode colour tag, and the name label takes its font from
            // the NPC label.
            soldierHeadView.SoldierName = UIUtil.FormatBBCodeString(new Color(0.9294118f, 0.9294118f, 0.08235294f), name);
            soldierHeadView.nameLabel.trueTypeFont = soldierHeadView.nameLabelForNpc.trueTypeFont;
            soldierHeadView.StarNum = 0;
            soldierHeadView.SoldierHp = 1f;
            soldierHeadView.EnableRootPanel();
            soldierHeadView.ShowNameLabel(true);
            soldierInstance._soldierHeadView = soldierHeadView;

            soldierInstance.ChangeWeapon(npcData.weaponModel);

            // A positive modelHeight supplies a custom capsule height and radius. Zero or a
            // negative value uses the default 2.5 height and 0.65 radius.
            if (npcData.modelHeight > 0)
            {
                soldierInstance.ShowCapsuleCollider(true, npcData.modelHeight, npcData.modelRadius);
            }
            else
            {
                soldierInstance.ShowCapsuleCollider(true);
            }

            soldierInstance.ShowFootShadow(false);

            // Assigned after the collider is set up but before Start runs, which is when the tree
            // file is actually loaded.
            soldierInstance._btRootName = "home_npc";

            return soldierInstance;
        }
        /// <summary>
        /// 创建角色
        /// </summary>
        /// <param name="homePlayerInfo"></param>
        /// <returns></returns>
        public static HomeSoldierInstance CreateSoldierInstance(HomePlayerInfo homePlayerInfo, string btRootName, string ctrlName)
        {
            GameObject go = new GameObject(homePlayerInfo.playerName);
            SoldierInstance soldierInstance = go.AddComponent<SoldierInstance>();
            // Both components live on the same GameObject. The method returns the
            // HomeSoldierInstance, and the SoldierInstance is reached through that GameObject.
            HomeSoldierInstance homeSoldierInstance = go.AddComponent<HomeSoldierInstance>();

            // isActiveFashion selects the model variant here, and selects weapon B instead of
            // weapon A a few lines below.
            soldierInstance.ChangeSoldierModel(go.transform, HeroUtil.GetHeroModel(homePlayerInfo.HeroData.model, homePlayerInfo.isActiveFashion), false, ctrlName);

            soldierInstance.homePlayerInfo = homePlayerInfo;

            SoldierHeadView soldierHeadView = SoldierHeadView.GetSoldierHeadView(soldierInstance);
            soldierHeadView.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            soldierHeadView.transform.localPosition = Vector3.zero;
            soldierHeadView.transform.SetParent(soldierInstance._transformHPBar ?? soldierInstance.transform, false);
            soldierHeadView.SoldierName = homePlayerInfo.ColorName;
            soldierHeadView.StarNum = 0;
            soldierHeadView.SoldierHp = 1f;
            soldierHeadView.EnableRootPanel();
            soldierHeadView.ShowNameLabel(true);
            soldierInstance._soldierHeadView = soldierHeadView;

            soldierInstance._btRootName = btRootName;
            soldierInstance.ChangeWing(HeroUtil.GetWingsModelName(homePlayerInfo));
            soldierInstance.ChangeWeapon(homePlayerInfo.isActiveFashion ? homePlayerInfo.HeroData.weaponModel_B : homePlayerInfo.HeroData.weaponModel_A);
            // Home players get the default-size collider and, unlike NPCs, a foot shadow.
            soldierInstance.ShowCapsuleCollider(true);
            soldierInstance.ShowFootShadow(true);

            return homeSoldierInstance;
        }

        /// <summary>
        /// Reloads the body for the hero's current fashion state. The head view and weapon survive
        /// because ChangeSoldierModel detaches them before the old body is destroyed and attaches
        /// them again afterwards.
        /// </summary>
        public void RefreshModel(HeroInfo heroInfo, string ctrlName)
        {
            ChangeSoldierModel(transform, HeroUtil.GetHeroModel(heroInfo.data.model, heroInfo.isActivateFashion), false, ctrlName);
        }

        public void RefreshHeroInfo(HeroInfo heroInfo)
        {
            this.heroInfo = heroInfo;
            _soldierHeadView.SoldierName = heroInfo.FullName;
            _soldierHeadView.StarNum = heroInfo.StarLevel;
            ChangeWeapon(heroInfo.GetWeaponModel(heroInfo.isActivateFashion));

            // Applied to the whole object with 0.3, after the weapon has been attached and before
            // the wing is loaded.
            ParticleSystemScaler.SetParticleSystemScale(this.gameObject, 0.3f);

            ChangeWing(HeroUtil.GetWingsModelName(heroInfo));

            //局部调整穿透
            RenderChanger renderer = this.gameObject.GetComponent<RenderChanger>();
            // Only objects that carry a RenderChanger get their sorting order adjusted.
            if (renderer != null)
            {
                renderer.ChangeSortingOrder();
            }
        }
        /// <summary>
        /// 更换武器
        /// </summary>
        /// <param name="weaponModelName"></param>
        public void ChangeWeapon(string weaponModelName)
        {
            // The old weapon is destroyed immediately, so neither the new weapon nor the point
            // search below can find it in the hierarchy.
            if (_weaponModel != null)
            {
                DestroyImmediate(_weaponModel);
            }
            // A null or empty name removes the weapon. The destroyed _weaponModel then compares
            // equal to null under Unity's equality for destroyed objects, so the point search
            // falls back to the whole soldier.
            if (!string.IsNullOrEmpty(weaponModelName))
            {
                _weaponModel = HeroUtil.LoadWeaponModel(weaponModelName);
                _weaponModel.transform.SetParent(_transformWeaponPos, false);
            }    
            // Finds the weapon points again for whichever weapon is now attached, or for none.
            ResetWeaponModelPos();
        }

        /// <summary>
        /// The hand weapon points and the trailer point are searched inside the weapon model when
        /// one exists, and otherwise anywhere under the soldier. The weapon effect point is always
        /// searched from the root. No _transformM fallback is applied here, so these points may
        /// stay null, and GetTransformByPos then returns the root.
        /// </summary>
        private void ResetWeaponModelPos()
        {
            if (_weaponModel != null)
            {
                _transformWeaponL = TransformUtil.FindChildAccurately(_weaponModel.transform, "_transformWeaponL");
                _transformWeaponR = TransformUtil.FindChildAccurately(_weaponModel.transform, "_transformWeaponR");
                _transformWeaponTrailer = TransformUtil.FindChildAccurately(_weaponModel.transform, "_transformWeaponTrailer");
            }
            else
            {
                _transformWeaponL = TransformUtil.FindChildAccurately(transform, "_transformWeaponL");
                _transformWeaponR = TransformUtil.FindChildAccurately(transform, "_transformWeaponR");
                _transformWeaponTrailer = TransformUtil.FindChildAccurately(transform, "_transformWeaponTrailer");
            }

            _transformWeaponEff = TransformUtil.FindChildAccurately(transform, "_transformWeaponEff");

            // Applies the stored effect flag to the point just found and starts with the trailer
            // hidden.
            ShowWeaponEff = _showWeaponEff;
            AniWithWeaponTrailer = false;
        }

        /// <summary>
        /// 更换翅膀
        /// </summary>
        /// <param name="wingModelName"></param>
        public void ChangeWing(string wingModelName)
        {
            if (_wingModel != null)
            {
                DestroyImmediate(_wingModel);
            }
            // No name means no wing; the previous wing has already been destroyed.
            if (string.IsNullOrEmpty(wingModelName))
            {
                return;
            }
            _wingModel = HeroUtil.LoadWingModel(wingModelName);
            // Parented under the wing point found at the last model load, or under _transformM if
            // the model had none.
            _wingModel.transform.SetParent(_transformWing, false);
        }

        /// <summary>
        /// 更换角色模型
        /// </summary>
        /// <param name="soldierModelName"></param>
        public void ChangeSoldierModel(Transform parent, string soldierModelName, bool isMonsterModel, string ctrlName)
        {
            // Remembers the scale of the current HP bar point so it can be copied onto the new
            // model's HP bar point; only a scale other than one is carried over.
            Vector3 oldScaleHPBar = Vector3.one;
            if (_transformHPBar != null)
            {
                oldScaleHPBar = _transformHPBar.localScale;
            }

            // The head view and weapon are moved out before the old body is destroyed, otherwise
            // DestroyImmediate would take them with it. The head view waits under the UI root and
            // the weapon at the scene root.
            if (_soldierHeadView != null)
            {
                _soldierHeadView.transform.SetParent(UIMgr.instance.root, false);
            }
            if (_weaponModel != null)
            {
                _weaponModel.transform.SetParent(null, false);
            }

            if (_soldierModel != null)
            {
                GameObject.DestroyImmediate(_soldierModel);
            }

            // With an empty model name the method stops here. The old body is already gone, and
            // the head view and weapon stay where they were parked.
            if (string.IsNullOrEmpty(soldierModelName))
            {
                return;
            }

            if (isMonsterModel)
            {
                _soldierModel = HeroUtil.LoadMonsterModel(soldierModelName, ctrlName);
            }
            else
            {
                _soldierModel = HeroUtil.LoadHeroModel(soldierModelName, ctrlName);
            }

            _soldierModel.transform.SetParent(parent, false);
            // A fresh empty child of the new body. Every attachment point the model lacks falls
            // back to it, so lookups always land on the body.
            _transformM = new GameObject("_transformM").transform;
            _transformM.SetParent(_soldierModel.transform, false);

            //获取Animator
            var animators = _soldierModel.transform.GetComponentsInChildren<Animator>(true);
            if (animators != null && animators.Length > 0)
            {
                _animator = animators[0];
            }

            // Must run before the head view and weapon are attached again, since it finds the new
            // HP bar point and weapon holding point.
            ResetSoldierModelPos();

            if (_soldierHeadView != null)
            {
                _soldierHeadView.transform.SetParent(_transformHPBar, false);
            }
            if (_weaponModel != null)
            {
                _weaponModel.transform.SetParent(_transformWeaponPos, false);
            }

            // For example, the battle factory with modelSize 2 leaves the bar point at 0.5, and
            // that 0.5 is copied onto the new model's bar point. A (1,1,1) scale is not copied, so
            // the new model's own bar scale stays.
            if (oldScaleHPBar != Vector3.one)
            {
                _transformHPBar.localScale = oldScaleHPBar;
            }

            // Battle soldiers flagged for outline get the boss shader again on the new body.
            if (_battleSoldierInfo != null && _battleSoldierInfo.outLine)
            {
                ChangeToOutLineShader();
            }

            // The collider lived on the old foot point and was destroyed with it. It is rebuilt on
            // the new foot point, with the default size, whenever it had been shown.
            if (_showCapsuleCollider)
            {
                ShowCapsuleCollider(true);
            }
        }

        /// <summary>
        /// Each point is looked up by name under the whole soldier and falls back to _transformM
        /// when missing. The hand weapon points are not refreshed here; only ResetWeaponModelPos
        /// sets them.
        /// </summary>
        private void ResetSoldierModelPos()
        {
            _transformHandL = TransformUtil.FindChildAccurately(transform, "_transformHandL");
            if (_transformHandL == null)
            {
                _transformHandL = _transformM;
            }
            _transformHandR = TransformUtil.FindChildAccurately(transform, "_transformHandR");
            if (_transformHandR == null)
            {
                _transformHandR = _transformM;
            }

            _transformMouth = TransformUtil.FindChildAccurately(transform, "_transformMouth");
            if (_transformMouth == null)
            {
                _transformMouth = _transformM;
            }

            _transformBody = TransformUtil.FindChildAccurately(transform, "_transformBody");
            if (_transformBody == null)
            {
                _transformBody = _transformM;
            }

            _transformFoot = TransformUtil.FindChildAccurately(transform, "_transformFoot");
            if (_transformFoot == null)
            {
                _transformFoot = _transformM;
            }

            _transformHead = TransformUtil.FindChildAccurately(transform, "_transformHead");
            if (_transformHead == null)
            {
                _transformHead = _transformM;
            }

            _transformHPBar = TransformUtil.FindChildAccurately(transform, "_transformHPBar");
            if (_transformHPBar == null)
            {
                _transformHPBar = _transformM;
            }


            _transformWeaponTrailer = TransformUtil.FindChildAccurately(transform, "_transformWeaponTrailer");
            if (_transformWeaponTrailer == null)
            {
                _transformWeaponTrailer = _transformM;
            }

            _transformWeaponEff = TransformUtil.FindChildAccurately(transform, "_transformWeaponEff");
            if (_transformWeaponEff == null)
            {
                _transformWeaponEff = _transformM;
            }

            _transformWing = TransformUtil.FindChildAccurately(transform, "_transformWing");
            if (_transformWing == null)
            {
                _transformWing = _transformM;
            }

            // The weapon is held at Bip001_WeaponR when the model has it, otherwise at
            // Bip001_WeaponL, otherwise at _transformM.
            _transformWeaponPos = TransformUtil.FindChildAccurately(transform, "Bip001_WeaponR");
            if (_transformWeaponPos == null)
            {
                _transformWeaponPos = TransformUtil.FindChildAccurately(transform, "Bip001_WeaponL");
                if (_transformWeaponPos == null)
                {
                    _transformWeaponPos = _transformM;
                }
            }

            // Applies the current weapon-effect flag to the point just found, and hides the
            // trailer until an attack animation turns it on.
            ShowWeaponEff = _showWeaponEff;
            AniWithWeaponTrailer = false;
        }

        /// <summary>
        /// Only materials that use the character shader are switched to the boss shader, across all
        /// renderers including inactive ones. Nothing changes when the boss shader is unavailable.
        /// The body model must already be loaded.
        /// </summary>
        private void ChangeToOutLineShader()
        {
            Renderer[] renderers = _soldierModel.GetComponentsInChildren<Renderer>(true);
            var bossShader = GameUtil.BossShader;
            if (bossShader != null)
            {
                var characterShader = GameUtil.CharacterShader;

                for (int j = 0, renderersLength = renderers.Length; j < renderersLength; j++)
                {
                    Renderer renderer = renderers[j];
                    if (renderer.material.shader == characterShader)
                    {
                        renderer.material.shader = bossShader;
                    }
                }
            }
        }
        /// <summary>
        /// 通过骨骼节点名称获取骨骼节点引用
        /// </summary>
        /// <param name="eModelPos">节点</param>
        /// <returns></returns>
        public Transform GetTransformByPos(EModelPos eModelPos)
        {
            // Enum values without a case, and points that are still null (for example hand weapon
            // points when no weapon point was found), resolve to the root transform, so callers
            // always receive a Transform.
            Transform target = null;
            switch (eModelPos)
            {
                case EModelPos.Body:
                    target = _transformBody;
                    break;
                case EModelPos.Foot:
                    target = _transformFoot;
                    break;
                case EModelPos.HandL:
                    target = _transformHandL;
                    break;
                case EModelPos.HandR:
                    target = _transformHandR;
                    break;
                case EModelPos.Head:
                    target = _transformHead;
                    break;
                case EModelPos.Mouth:
                    target = _transformMouth;
                    break;
                case EModelPos.WeaponL:
                    target = _transformWeaponL;
                    break;
                case EModelPos.WeaponR:
                    target = _transformWeaponR;
                    break;
                case EModelPos.WeaponTrailer:
                    target = _transformWeaponTrailer;
                    break;
                case EModelPos.WeaponEff:
                    target = _transformWeaponEff;
                    break;
                case EModelPos.Wing:
                    target = _transformWing;
                    break;
            }
            if (target == null)
            {
                target = transform;
            }
            return target;
        }

        /// <summary>
        /// Chooses the camera the head view follows. Soldiers built from BattleSoldierInfo follow
        /// the battle camera, objects on the NGUI layer follow the UI camera, and everything else
        /// follows the home camera if one exists. If none applies, the previous target is kept.
        /// </summary>
        private void SetSoldierHeadViewTargetTransfrom()
        {
            if (_soldierHeadView != null)
            {
                if (_battleSoldierInfo != null)
                {
                    _soldierHeadView.targetTransfrom = BattleCameraController.instance.battleCamera.transform;
                }
                else
                {
                    if (gameObject.layer == LayerMask.NameToLayer("NGUI"))
                    {
                        _soldierHeadView.targetTransfrom = UIMgr.instance.uiCamera.transform;
                    }
                    else
                    {
                        if (HomeCameraController.instance != null)
                        {
                            _soldierHeadView.targetTransfrom = HomeCameraController.instance.homeCamera.transform;
                        }
                    }
                }
            }
        }

        #region MonoBehaviour

        /// <summary>
        /// Runs inside AddComponent, before any model exists, so setting ShowWeaponEff only stores
        /// false; the flag is applied once the weapon points are found. The team-battle countdown
        /// also gets its first random value here.
        /// </summary>
        private void Awake()
        {
            ShowWeaponEff = false;
            AniWithWeaponTrailer = false;
            TeamBattleSkillIndexReset();
        }

        /// <summary>
        /// AddComponent runs this immediately, before a factory has created the head view, so it
        /// does nothing at creation. It takes effect when the object is enabled again later.
        /// </summary>
        private void OnEnable()
        {
            SetSoldierHeadViewTargetTransfrom();
        }

        /// <summary>
        /// Loads config/ai/ followed by the tree name, for example config/ai/simple_hero, and
        /// parses it with this soldier as context. Start runs after the factory has finished, so
        /// the head-view camera target set here sees the final battle info and layer.
        /// </summary>
        private void Start()
        {
            TextAsset ta = ResMgr.instance.Load<TextAsset>("config/ai/" + _btRootName);
            _btRoot = SoldierBTLib.Instance.ParseBehaviourTreeFromXML(ta.text);
            _btRoot.Context = this;

            // A fresh tree has nothing pending, so any earlier deferred reset is dropped.
            _resetBtRoot = 0;

            SetSoldierHeadViewTargetTransfrom();
        }

        private void Update()
        {
            // While IgnoreTimeScale is on, which PlayStrongSkill sets, unscaled time is used, so
            // time-scale slowdowns do not slow the tree during strong skills.
            if (!_dead && _btRoot != null && !_isFroze && _pauseCount <= 0 && !_isWaiting)
            {
                _btRoot.Update(!_ignoreTimeScale ? Time.deltaTime : Time.unscaledDeltaTime);
            }

            // ResetBtRoot sets 2. The next Update lowers it to 1, and the one after lowers it to 0
            // and resets the tree. The reset therefore lands on the second Update after the call,
            // after that frame's tick.
            if (_resetBtRoot > 0)
            {
                if ((--_resetBtRoot) <= 0)
                {
                    _btRoot.Reset();
                    _resetBtRoot = 0;
                }
            }
        }
        #endregion

        #region 视觉效果控制器
        /// <summary>
        /// 透明度
        /// </summary>
        private float _alpha = 1.0f;
        /// <summary>
        /// 黑色度
        /// </summary>
        private float _blackValue;

        /// <summary>
        /// Writes _BlackValue into every material whose shader is the character or character-wing
        /// shader. Nothing happens when the value is unchanged or when the character shader is
        /// unavailable. Renderers added later only receive the value the next time it changes.
        /// </summary>
        public float BlackValue
        {
            get { return _blackValue; }
            set
            {
                if (_blackValue == value) return;
                _blackValue = value;

                Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
                var characterShader = GameUtil.CharacterShader;
                var characterWingShader = GameUtil.CharacterWingShader;
                if (characterShader != null)
                {
                    for (int j = 0, renderersLength = renderers.Length; j < renderersLength; j++)
                    {
                        Renderer renderer = renderers[j];
                        if (renderer.material.shader == null)
                        {
                            continue;
                        }
                        if (renderer.material.shader == characterShader ||
                            renderer.material.shader == characterWingShader)
                        {
                            renderer.material.SetFloat("_BlackValue", _blackValue);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 对应于iTween 的ValueTo
        /// 设置透明度
        /// </summary>
        /// <param name="alpha"></param>
        private void SetAlpha(float alpha)
        {
            Alpha = alpha;
        }

        /// <summary>
        /// An alpha in [0, 0.95) hides the weapon effect (when it is enabled) and the foot shadow;
        /// 0.95 and above, or a negative value, shows them. For example, the birth tween from
        /// 0.0001 to 1 keeps them hidden until it passes 0.95. Unlike Gray and BlackValue, every
        /// assignment rewrites _Alpha on the materials, even when the value is unchanged.
        /// </summary>
        public float Alpha
        {
            get { return _alpha; }
            set
            {
                _alpha = value;
                if (_showWeaponEff && _transformWeaponEff != null)
                {
                    if (_alpha >= 0.0f && _alpha < 0.95f)
                    {
                        _transformWeaponEff.gameObject.SetActive(false);
                    }
                    else
                    {
                        _transformWeaponEff.gameObject.SetActive(true);
                    }
                }

                if (_footShadow != null)
                {
                    if (_alpha >= 0.0f && _alpha < 0.95f)
                    {
                        _footShadow.SetActive(false);
                    }
                    else
                    {
                        _footShadow.SetActive(true);
                    }
                }


                var renderers = gameObject.GetComponentsInChildren<Renderer>(true);
                var characterShader = GameUtil.CharacterShader;
                var characterWingShader = GameUtil.CharacterWingShader;
                if (characterShader != null || characterWingShader != null)
                {
                    for (int j = 0, renderersLength = renderers.Length; j < renderersLength; j++)
                    {
                        Renderer renderer = renderers[j];
                        if (renderer.material.shader == null)
                        {
                            continue;
                        }
                        if (renderer.material.shader == characterShader ||
                            renderer.material.shader == characterWingShader)
                        {
                            renderer.material.SetFloat("_Alpha", _alpha);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes _GrayValue as 1 or 0 to character and character-wing materials. Assigning the
        /// current value does nothing.
        /// </summary>
        public bool Gray
        {
            get { return _gray; }
            set
            {
                if (_gray == value) return;
                _gray = value;

                var renderers = gameObject.GetComponentsInChildren<Renderer>(true);
                var characterShader = GameUtil.CharacterShader;
                var characterWingShader = GameUtil.CharacterWingShader;
                if (characterShader != null || characterWingShader != null)
                {
                    for (int j = 0, renderersLength = renderers.Length; j < renderersLength; j++)
                    {
                        Renderer renderer = renderers[j];
                        if (renderer.material.shader == null)
                        {
                            continue;
                        }
                        if (renderer.material.shader == characterShader || renderer.material.shader == characterWingShader)
                        {
                            renderer.material.SetFloat("_GrayValue", _gray ? 1 : 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 是否显示武器特效
        /// </summary>
        private bool _showWeaponEff = true;

        /// <summary>
        /// 是否显示武器拖尾
        /// </summary>
        private bool _showWeaponTrailer = true;

        /// <summary>
        /// The flag is stored even when no effect point exists yet, so a point found later by
        /// ResetWeaponModelPos or ResetSoldierModelPos is switched to match it.
        /// </summary>
        public bool ShowWeaponEff
        {
            get { return _showWeaponEff; }
            set
            {
                _showWeaponEff = value;
                if (_transformWeaponEff != null)
                {
                    _transformWeaponEff.gameObject.SetActive(_showWeaponEff);
                }
            }
        }

        /// <summary>
        /// 设置是否显示脚部碰撞
        /// </summary>
        /// <param name="show"></param>
        public void ShowCapsuleCollider(bool show)
        {
            // Uses a 2.5 height and 0.65 radius.
            ShowCapsuleCollider(show, 2.5f, 0.65f);
        }

        /// <summary>
        /// The flag is recorded before the foot check, so a later model load recreates the
        /// collider. The center is placed at half the height so the capsule rises from the foot
        /// point: a height of 2.5 puts the center at 1.25 and covers 0 to 2.5. An existing collider
        /// keeps its old size, and hiding destroys it.
        /// </summary>
        public void ShowCapsuleCollider(bool show, float height, float radius)
        {
            _showCapsuleCollider = show;

            if (_transformFoot != null)
            {
                CapsuleCollider capsuleCollider = _transformFoot.GetComponent<CapsuleCollider>();

                if (show)
                {
                    if (capsuleCollider == null)
                    {
                        capsuleCollider = _transformFoot.gameObject.AddComponent<CapsuleCollider>();
                        capsuleCollider.height = height;
                        capsuleCollider.radius = radius;
                        
                        capsuleCollider.center = new Vector3(0, height * 0.5f, 0);
                        // Setting a component's tag tags the foot point's GameObject with "Hero".
                        capsuleCollider.tag = "Hero";
                    }
                }
                else
                {
                    if (capsuleCollider != null)
                    {
                        Destroy(capsuleCollider);
                    }
                }
            }
        }

        /// <summary>
        /// 显示或隐藏脚底阴影
        /// </summary>
        /// <param name="show"></param>
        public void ShowFootShadow(bool show)
        {
            // The shadow prefab depends on side: battle soldiers get the enemy or friendly
            // variant, and everything else gets the normal one. A new shadow is created only while
            // _footShadow is null.
            if (show)
            {
                if (_footShadow == null)
                {
                    string shadowPath;
                    if (_battleSoldierInfo != null)
                    {
                        if (_battleSoldierInfo.isEnemy)
                        {
                            shadowPath = GameData.GetGameData().soldierFootShadowEnemy;
                        }
                        else
                        {
                            shadowPath = GameData.GetGameData().soldierFootShadowFriend;
                        }
                    }
                    else
                    {
                        shadowPath = GameData.GetGameData().soldierFootShadowNormal;
                    }
                    
                    _footShadow = EffMgr.PlayEff(shadowPath, transform, float.MaxValue, false, false);
                }
            }
            else
            {
                if (_footShadow != null)
                {
                    // Destroy completes at the end of the frame. The field keeps its reference,
                    // which compares equal to null afterwards, so a later show creates a new
                    // shadow.
                    Destroy(_footShadow);
                }
            }
        }

        /// <summary>
        /// Raises the pause count directly rather than through IsPause, so the tree and PlayAni are
        /// held for one second while the animator keeps its speed. The soldier is made invisible
        /// and then faded back in: after a 0.3 s delay alpha goes from 0.0001 to 1 over 0.7 s,
        /// reaching 1 at the one-second mark when the pause ends.
        /// </summary>
        public void PlayBornEff()
        {
            _pauseCount++;

            DelayDoSomething.Begin(1f, gameObject, PlayBornEffFinsh, null);

            EffMgr.PlayEff(GameData.GetGameData().heroBornEff, transform.localPosition, 1.5f, false, false);
            SoundMgr.PlayEff(gameObject, GameData.GetGameData().heroBornSnd);
            Alpha = 0f;
            iTween.ValueTo(gameObject, iTween.Hash("onupdate", "SetAlpha", "from", 0.0001f, "to", 1.0f, "delay", 0.3f,
                "ignoretimescale", false, "time", 0.7f));
        }

        /// <summary>
        /// Runs one second after PlayBornEff and balances its increment.
        /// </summary>
        private void PlayBornEffFinsh(object param)
        {
            _pauseCount--;
        }

        /// <summary>
        /// 增加或移除武器拖尾时候需要执行的动画
        /// </summary>
        private bool AniWithWeaponTrailer
        {
            // Write-only. The trailer is shown only when both _showWeaponTrailer and the written
            // value are true; without a trailer point nothing happens.
            set
            {
                if (_transformWeaponTrailer != null)
                {
                    if (!_showWeaponTrailer)
                    {
                        _transformWeaponTrailer.gameObject.SetActive(false);
                    }
                    else
                    {
                        _transformWeaponTrailer.gameObject.SetActive(value);
                    }
                }
            }
        }

        /// <summary>
        /// Target of the Invoke in PlayAni; Unity calls it by name once the delay has passed.
        /// </summary>
        private void AniWithWeaponTrailerComplate()
        {
            AniWithWeaponTrailer = false;
        }

        /// <summary>
        /// 当前的战斗信息对象
        /// </summary>
        public BattleSoldierInfo BattleSoldierInfo
        {
            get { return _battleSoldierInfo; }
        }

        /// <summary>
        /// 是否正在等待
        /// </summary>
        public bool IsWaiting
        {
            // While true, Update skips the behaviour tree; animation keeps running.
            set { _isWaiting = value; }
        }


        /// <summary>
        /// 是否处于暂停状态,合法值时大于0的值
        /// </summary>
        public bool IsPause
        {
            // A counter rather than a flag: each true adds one and each false removes one, and the
            // soldier stays paused while the count is above zero. For example, two callers set
            // true (count 2); the first false leaves 1, still paused; the second brings it to 0
            // and restores animator speed 1 and the skill. A pause also blocks PlayAni and the
            // tree.
            get { return _pauseCount > 0; }
            set
            {
                if (value)
                {
                    _pauseCount++;
                }
                else
                {
                    _pauseCount--;
                }
                if (_pauseCount > 0)
                {
                    if (_animator != null)
                    {
                        _animator.speed = 0;
                    }
                    if (_skillInstance != null)
                    {
                        _skillInstance.IsPause = true;
                    }
                }
                else
                {
                    if (_animator != null)
                    {
                        _animator.speed = 1;
                    }
                    if (_skillInstance != null)
                    {
                        _skillInstance.IsPause = false;
                    }
                }
            }
        }

        /// <summary>
        /// 是否已经冻结
        /// </summary>
        public bool IsFroze
        {
            get { return _isFroze; }
            set
            {
                // Set by AddBuff when a buff stops actions and cleared by RemoveBuff or ClearBuff.
                // Freezing stops the tree, PlayAni and the animator, but not the current skill
                // instance.
                if (_isFroze == value) return;
                _isFroze = value;

                if (_isFroze)
                {
                    if (_animator != null)
                    {
                        _animator.speed = 0;
                    }
                }
                else
                {
                    if (_animator != null)
                    {
                        _animator.speed = 1;
                    }
                }
            }
        }
        /// <summary>
        /// 播放动画
        /// </summary>
        /// <param name="aniName"></param>
        public void PlayAni(string aniName)
        {
            PlayAni(aniName, false);
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        /// <param name="aniName"></param>
        public void PlayAni(string aniName, bool fromIdle)
        {
            // Does nothing without an animator or while frozen or paused. With fromIdle, it only
            // starts when layer 0 is currently in idle_attack. A looping state that is already
            // playing is not restarted, but a non-looping one of the same name is. The zero
            // cross-fade duration makes the switch immediate.
            if (_animator == null)
            {
                return;
            }

            if (_isFroze) return;

            if (_pauseCount > 0) return;

            AnimatorStateInfo animatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            if (fromIdle && !animatorStateInfo.IsName("idle_attack"))
            {
                return;
            }
            if (animatorStateInfo.IsName(aniName) && animatorStateInfo.loop) return;

            _animator.CrossFade(aniName, 0);

            // Attack-like animations show the weapon trailer and schedule it to hide again; a
            // repeated call cancels the pending hide first so the new one is not cut short. The
            // delay uses the length of the state read before the cross-fade. Any other animation
            // hides the trailer at once.
            switch (aniName)
            {
                case "skill1":
                case "attack1":
                case "combo_skill":
                case "win":
                    AniWithWeaponTrailer = true;
                    CancelInvoke("AniWithWeaponTrailerComplate");
                    Invoke("AniWithWeaponTrailerComplate", animatorStateInfo.length);
                    break;
                default:
                    AniWithWeaponTrailer = false;
                    break;
            }
        }
        /// <summary>
        /// 是否处于idle状态
        /// </summary>
        /// <returns></returns>
        public bool IsIdle()
        {
            // Idle means layer 0 is in idle_attack; a soldier without an animator counts as not
            // idle.
            if (_animator == null)
            {
                return false;
            }


            return _animator.GetCurrentAnimatorStateInfo(0).IsName("idle_attack");
        }

        public bool Dead
        {
            get { return _dead; }
        }

        /// <summary>
        /// Deferred reset, counted down in Update. Calling it again before the reset fires restarts
        /// the two-frame count.
        /// </summary>
        public void ResetBtRoot()
        {
            _resetBtRoot = 2;
        }

        public void TryStopStrongSkill()
        {
            // Asks the combo controller to end the running combo or big skill. When no strong
            // skill is running, nothing happens.
            switch (_eStrongSkillType)
            {
                case EStrongSkillType.Combo:
                    BattleComboController.instance.StopComboSkill(this);
                    break;
                case EStrongSkillType.DaZhao:
                    BattleComboController.instance.StopDaZhao(this);
                    break;
            }
        }

        public void ChangeHp(float addedHp, bool showFly, bool crit = false)
        {
            ChangeHp(addedHp, showFly, crit, false, false, false, false);
        }

        /// <summary>
        /// Changes to a dead soldier are ignored, so the death sequence below runs at most once.
        /// </summary>
        public void ChangeHp(float addedHp, bool showFly, bool crit, bool isFatal, bool isPhyReduce, bool isMagReduce, bool isTakeoffEquip)
        {
            if (_dead) return;

            float oldHp = _battleSoldierInfo.Hp;
            _battleSoldierInfo.Hp += addedHp;

            // In team battles HP never really drops. After enemies notify the team view, HP is
            // restored to hpMax and every display flag is cleared, so no number flies and the head
            // bar keeps its value. A change is still reported whenever the restored HP differs
            // from the old value.
            if (BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.Team)
            {
                if (_battleSoldierInfo.isEnemy)
                {
                    Observers.Facade.Instance.SendNotification("TEAM_BATTLE_MONSTER_CHANGE_HP");
                }

                _battleSoldierInfo.Hp = _battleSoldierInfo.propertyData.hpMax;
                addedHp = 0f;
                showFly = false;
                crit = false;
                isFatal = false;
                isPhyReduce = false;
                isMagReduce = false;
                isTakeoffEquip = false;
            }
            else
            {
                if (_soldierHeadView != null)
                {
                    // Outside team battles the bar shows the HP ratio; for example, Hp 300 of an
                    // hpMax of 1200 gives 0.25.
                    _soldierHeadView.SoldierHp = _battleSoldierInfo.Hp / _battleSoldierInfo.propertyData.hpMax;
                }
            }
            

            float newHp = _battleSoldierInfo.Hp;
            if (oldHp != newHp)
            {
                BattleProxy.instance.ChangeSoldierHp(this, oldHp, newHp);
            }
            // The death sequence reports to the proxy, switches to idle_attack, marks the soldier
            // dead (which stops the tree and any further HP changes) and ends any strong skill. It
            // then fades alpha from 1 to 0 over one second, plays the death effect at 0.98 s and
            // destroys the GameObject at 1 s.
            if (_battleSoldierInfo.Hp <= 0)
            {
                BattleProxy.instance.KillSoldier(this);

                PlayAni("idle_attack");

                _dead = true;

                TryStopStrongSkill();

                DelayDestroy.Begin(1f, this.gameObject, _ignoreTimeScale);

                iTween.ValueTo(gameObject, iTween.Hash("onupdate", "SetAlpha", "from", 1f, "to", 0f, "ignoretimescale", false, "time", 1f));
                Invoke("PlayDeadEff", 0.98f);
                // Next(0, 100) yields 0 to 99, so randomSndDeath works as a percentage: a value of
                // 30 plays the sound for 30 of the 100 possible draws.
                if (BattleProxy.instance.Random.Next(0, 100) < GameData.GetGameData().randomSndDeath)
                {
                    SoundMgr.PlayEff(this.gameObject, _battleSoldierInfo.soundDeath);
                }
            }
            else
            {
                _dead = false;
            }

            // Flying numbers need showFly, a head view, and that head view active in the
            // hierarchy.
            if (showFly && _soldierHeadView != null && _soldierHeadView.gameObject.activeInHierarchy)
            {
                _soldierHeadView.FlyHp(addedHp, crit, isFatal, isPhyReduce, isMagReduce, isTakeoffEquip);
            }
        }

        public void PlayDeadEff()
        {
            // Invoked by name from ChangeHp just before the GameObject is destroyed; the effect is
            // placed at the soldier's world position.
            EffMgr.PlayEff(GameData.GetGameData().soldierDeadEff, transform.position, 1f, _battleSoldierInfo.isEnemy, _ignoreTimeScale);
        }

        /// <summary>
        /// No clamping happens here. The new value is whatever Anger returns after the addition,
        /// and the proxy is told only when that value actually differs.
        /// </summary>
        public void ChangeAnger(float addedAnger, bool showFly = false, bool kill = false)
        {
            float oldAnger = _battleSoldierInfo.Anger;
            _battleSoldierInfo.Anger += addedAnger;
            float newAnger = _battleSoldierInfo.Anger;
            if (oldAnger != newAnger)
            {
                BattleProxy.instance.ChangeSoldierAnger(this, oldAnger, newAnger);
            }
            if (showFly && _soldierHeadView != null && _soldierHeadView.gameObject.activeInHierarchy)
            {
                _soldierHeadView.FlyAnger(addedAnger, kill);
            }
        }

        /// <summary>
        /// Dodge text is shown only for friendly soldiers; enemies show nothing.
        /// </summary>
        public void DodgeSenderEff()
        {
            if (!_battleSoldierInfo.isEnemy)
            {
                _soldierHeadView.FlyDodgeSender();
            }
        }

        public void DodgeReceiverEff()
        {
            if (!_battleSoldierInfo.isEnemy)
            {
                _soldierHeadView.FlyDodgeReceiver();
            }
        }

        /// <summary>
        /// 玩家组队副本中的大招index
        /// </summary>
        private int _teamBattleSkillIndex;

        /// <summary>
        /// Random.Range with int bounds excludes the upper bound, so the countdown starts at 5, 6
        /// or 7.
        /// </summary>
        private void TeamBattleSkillIndexReset()
        {
            _teamBattleSkillIndex = UnityEngine.Random.Range(5, 8);
        }

        /// <summary>
        /// 下一个大招的index--
        /// </summary>
        public void TeamBattleSkillIndexNext()
        {
            _teamBattleSkillIndex--;
        }

        /// <summary>
        /// 玩家组队副本中下一个大招index是否是0
        /// </summary>
        public bool TeamBattleSkillIndexCanDaZhao
        {
            // Reading this has a side effect. At zero or below it returns true and rolls a new
            // countdown of 5 to 7. For example, starting at 6, six TeamBattleSkillIndexNext calls
            // bring it to 0, and the next read returns true and re-arms the countdown.
            get
            {
                if (_teamBattleSkillIndex <= 0)
                {
                    TeamBattleSkillIndexReset();
                    return true;
                }
                return false;
            }
        }

        #region 技能相关
        /// <summary>
        /// 技能ID索引
        /// </summary>
        private int _skillIdArrIndex;
        /// <summary>
        /// 技能ID数组，会根据战斗阶段进行调整
        /// </summary>
        private uint[] _skillIdArr;
        /// <summary>
        /// 技能阶段分配
        /// </summary>
        private ESkillRoutine _eSkillRoutine;
        /// <summary>
        /// 当前技能动作实例
        /// </summary>
        private SkillInstance _skillInstance;

        public SkillInstance SkillInstance
        {
            get { return _skillInstance; }
        }

        /// <summary>
        /// While a strong skill is active, every call destroys the previous skill's effects under
        /// the body point and returns a new instance for the strong skill's id and level, bypassing
        /// the routine entirely.
        /// </summary>
        public SkillInstance PlayNextSkill()
        {
            if (_eStrongSkillType != EStrongSkillType.Null)
            {
                if (_skillInstance != null)
                {
                    BattleResMgr.instance.DestroyChildren(_transformBody);
                    _skillInstance.ClearEffGo();
                    _skillInstance.Dispose();
                    _skillInstance = null;
                }
                _skillInstance = new SkillInstance(_playingStrongSkillId, _playingStrongSkillLv, this);

                return _skillInstance;
            }

            if (BattleProxy.instance.Random.Next(1, 5) > 100) //加入技能组放掣中的概率，策划要求开发 只是添加放掣配置之后，开放放掣
            {
                switch (_eSkillRoutine)
                {
                    case ESkillRoutine.Special:
                        if (_skillIdArrIndex >= _skillIdArr.Length)
                        {
                            _skillIdArrIndex = 0;
                        }
                        break;
                    case ESkillRoutine.Null:
                    case ESkillRoutine.Normal:
                    default:
                        _eSkillRoutine = ESkillRoutine.Special;
                        _skillIdArr = _battleSoldierInfo.specialSkillIdArr;
                        _skillIdArrIndex = 0;
                        break;
                }
            }
            else
            {
                // The first call switches to the start array. Once the start array is used up, the
                // normal array takes over and then loops from its beginning. For example, with two
                // start skills and three normal ones, calls 1 and 2 use start[0] and start[1],
                // call 3 uses normal[0], and call 6 uses normal[0] again. The arrays must not be
                // empty, since element zero is read unconditionally.
                switch (_eSkillRoutine)
                {
                    case ESkillRoutine.Null:

                        _eSkillRoutine = ESkillRoutine.Start;
                        _skillIdArr = _battleSoldierInfo.startSkillIdArr;
                        _skillIdArrIndex = 0;
                        break;
                    case ESkillRoutine.Special:

                        _eSkillRoutine = ESkillRoutine.Normal;
                        _skillIdArr = _battleSoldierInfo.normalSkillIdArr;
                        _skillIdArrIndex = 0;
                        break;
                    case ESkillRoutine.Start:

                        if (_skillIdArrIndex >= _skillIdArr.Length)
                        {
                            _eSkillRoutine = ESkillRoutine.Normal;
                            _skillIdArr = _battleSoldierInfo.normalSkillIdArr;
                            _skillIdArrIndex = 0;
                        }
                        break;
                    default:
                        if (_skillIdArrIndex >= _skillIdArr.Length)
                        {
                            _skillIdArrIndex = 0;
                        }
                        break;
                }
            }

            // The index advances even when a buff forces the normal skill, so the routine position
            // keeps moving underneath the forced skill.
            uint skillId = _skillIdArr[_skillIdArrIndex++];
            if (_buffEffect.GetBuffResultByType(EBuffResultType.onlyNormalSkill) != 0)
            {
                skillId = _battleSoldierInfo.normalSkillId;
            }

            // Unlike the strong-skill branch, this disposes the previous instance without clearing
            // its effects under the body point.
            if (_skillInstance != null)
            {
                _skillInstance.Dispose();
                _skillInstance = null;
            }
            _skillInstance = new SkillInstance(skillId, _battleSoldierInfo.GetLevelBySkillId(skillId), this);

            return _skillInstance;
        }
        #endregion

        /// <summary>
        /// 是否不受TimeScale的影响
        /// </summary>
        private bool _ignoreTimeScale;

        /// <summary>
        /// Update also reads this flag for the tree's delta time, and the death sequence reads it
        /// for its destruction timer and death effect; the animator switches to unscaled time to
        /// match. Setting it before a model exists only stores the flag.
        /// </summary>
        public bool IgnoreTimeScale
        { 
            get{return _ignoreTimeScale;}
            set
            {
                _ignoreTimeScale = value;
                if (_animator)
                {
                    if (_ignoreTimeScale)
                    {
                        _animator.updateMode = AnimatorUpdateMode.UnscaledTime;
                    }
                    else
                    {
                        _animator.updateMode = AnimatorUpdateMode.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Changes only the animator. _ignoreTimeScale and the tree's clock stay as they are.
        /// </summary>
        public void SetAnimatorUpdateMode(AnimatorUpdateMode animatorUpdateMode)
        {
            if (_animator == null)
            {
                return;
            }
            _animator.updateMode = animatorUpdateMode;
        }

        #region 连携技 大招
        /// <summary>
        /// 强技能类型
        /// </summary>
        private EStrongSkillType _eStrongSkillType = EStrongSkillType.Null;

        /// <summary>
        /// 强技能类型
        /// </summary>
        public EStrongSkillType EStrongSkillType
        {
            get{ return _eStrongSkillType; }
        }

        /// <summary>
        /// 播放强技能
        /// </summary>
        /// <param name="skillId"></param>
        public void PlayStrongSkill(uint skillId, ushort skillLevel, EStrongSkillType eStrongSkillType)
        {
            // Ignored when no fight is running.
            if (!BattleProxy.instance.IsFighting)
            {
                return;
            }

            // For a combo, the caster temporarily gains the base physical attack of every other
            // sender; for example, partners with 100 and 150 give +250. The bonus is cached so
            // StopStrongSkill can remove exactly that amount. When no combo info is found, an
            // empty bonus is still added and later removed.
            if (eStrongSkillType == EStrongSkillType.Combo)
            {
                _comboSkillPDValueCache = new PropertyData(true);

                ComboSkillInfo comboSkillInfo = BattleComboController.instance.GetComboSkillInfo(skillId);
                if (comboSkillInfo != null)
                {
                    for (int i = 0, senderSoldierListCount = comboSkillInfo.senderSoldierList.Count; i < senderSoldierListCount; i++)
                    {
                        if (comboSkillInfo.senderSoldierList[i] == this) continue;

                        _comboSkillPDValueCache.basePhyAtk += comboSkillInfo.senderSoldierList[i].BattleSoldierInfo.propertyData.basePhyAtk;
                    }
                }

                AddElsePropertyData(_comboSkillPDValueCache, null);
            }

            _eStrongSkillType = eStrongSkillType;

            _playingStrongSkillId = skillId;
            _playingStrongSkillLv = skillLevel;

            // Resets the tree so it starts over while the strong skill is already recorded, which
            // makes PlayNextSkill return the strong skill.
            _btRoot.Reset();

            // The strong skill runs on unscaled time until StopStrongSkill turns this off.
            IgnoreTimeScale = true;

            BattleController.instance.ClearBattleSoundForStringSkill();

            GameBase.MDebug.Log("==========PlayStrongSkill===========" + skillId + "==========");
        }

        /// <summary>
        /// Reverses PlayStrongSkill: it removes the cached combo bonus, clears the strong-skill
        /// fields so PlayNextSkill returns to the routine, and goes back to scaled time. The tree
        /// is not reset here.
        /// </summary>
        public void StopStrongSkill()
        {
            GameBase.MDebug.Log("==========StopStrongSkill=====================" + _playingStrongSkillId);
            if (_comboSkillPDValueCache != null)
            {
                RemoveElsePropertyData(_comboSkillPDValueCache, null);
                _comboSkillPDValueCache = null;
            }

            _eStrongSkillType = EStrongSkillType.Null;
            _playingStrongSkillId = 0;
            _playingStrongSkillLv = 0;

            IgnoreTimeScale = false;
        }

        /// <summary>
        /// 当前播放的强技能ID
        /// </summary>
        private uint _playingStrongSkillId;
        /// <summary>
        /// 当前播放的强技能的等级
        /// </summary>
        private ushort _playingStrongSkillLv;

        #endregion

        #region 属性设置

        /// <summary>
        /// 连携技的属性加成
        /// </summary>
        private PropertyData _comboSkillPDValueCache;

        /// <summary>
        /// 被动技能的属性加成
        /// </summary>
        private PropertyData _passiveSkillPDValue = new PropertyData(true);

        /// <summary>
        /// 被动技能的百分比属性加成
        /// </summary>
        private PropertyData _passiveSkillPDPercent = new PropertyData(true);

        /// <summary>
        /// Rebuilds the properties from scratch. Four value sources (passive skills, buffs, fate
        /// and external) and the four matching percent sources are summed and passed with the hero
        /// or monster data to BattleUtil, and the result replaces propertyData. Every addition or
        /// removal of a source must be followed by this call to take effect.
        /// </summary>
        private void UpdateBaseSoldierInfoPropertyData()
        {
            // NaN marks "no override". For friendly soldiers in world-boss maps, the current
            // basePhyAtk is written back after the rebuild, so modifiers do not change it there.
            float basePhyAtk = float.NaN;
            if (BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.WorldBoss && !_battleSoldierInfo.isEnemy)
            {
                basePhyAtk = _battleSoldierInfo.propertyData.basePhyAtk;
            }

            PropertyData pdValue = _passiveSkillPDValue + _buffPDValue + _battleSoldierInfo.fatePDValue + _battleSoldierInfo.elsePDValue;
            PropertyData pdPercent = _passiveSkillPDPercent + _buffPDPercent + _battleSoldierInfo.fatePDPercent + _battleSoldierInfo.elsePDPercent;
            switch (_battleSoldierInfo.eSoldierType)
            {
                case ESoldierType.Hero:
                    _battleSoldierInfo.propertyData = BattleUtil.BCalPropertyData(_battleSoldierInfo.heroInfo, pdValue, pdPercent, _battleSoldierInfo.isEnemy);
                    break;
                case ESoldierType.Monster:
                    _battleSoldierInfo.propertyData = BattleUtil.BCalPropertyData(_battleSoldierInfo.monsterData, pdValue, pdPercent);
                    break;
            }
            // Assigning DynamicHpMax to itself runs its setter again now that propertyData has
            // been replaced.
            _battleSoldierInfo.DynamicHpMax = _battleSoldierInfo.DynamicHpMax;
            if (!float.IsNaN(basePhyAtk))
            {
                _battleSoldierInfo.propertyData.basePhyAtk = basePhyAtk;
            }
        }

        /// <summary>
        /// 外部属性加成 增加
        /// </summary>
        /// <param name="pdValue"></param>
        /// <param name="pdPercent"></param>
        public void AddElsePropertyData(PropertyData pdValue, PropertyData pdPercent)
        {
            // Either argument may be null to change only the other part. A later removal has to
            // pass the same amounts to restore the earlier sums.
            if (pdValue != null)
            {
                _battleSoldierInfo.elsePDValue += pdValue;
            }

            if (pdPercent != null)
            {
                _battleSoldierInfo.elsePDPercent += pdPercent;
            }

            UpdateBaseSoldierInfoPropertyData();
        }

        /// <summary>
        /// 外部属性加成 删除
        /// </summary>
        /// <param name="pdValue"></param>
        /// <param name="pdPercent"></param>
        public void RemoveElsePropertyData(PropertyData pdValue, PropertyData pdPercent)
        {
            if (pdValue != null)
            {
                _battleSoldierInfo.elsePDValue -= pdValue;
            }

            if (pdPercent != null)
            {
                _battleSoldierInfo.elsePDPercent -= pdPercent;
            }

            UpdateBaseSoldierInfoPropertyData();
        }

        /// <summary>
        /// 添加被动技能
        /// </summary>
        /// <param name="skillData"></param>
        public void AddPassiveSkill(SkillData skillData, ushort skillLevel)
        {
            // Non-passive skills are ignored. The bonus is the level-scaled value from
            // CalProperty, so RemovePassiveSkill must be called with the same level to subtract
            // the same amount.
            if (skillData.eSkillType != ESkillType.Passive) return;

            _passiveSkillPDValue += PropertyData.CalProperty(skillData.pdBaseValue, skillData.pdAddValue, skillLevel);
            _passiveSkillPDPercent += PropertyData.CalProperty(skillData.pdBasePercent, skillData.pdAddPercent, skillLevel);

            UpdateBaseSoldierInfoPropertyData();

            // Each addition that has an effect resource plays one more effect at the release dummy
            // and queues it under the skill id, so a skill added twice owns two effects.
            if (!string.IsNullOrEmpty(skillData.releaseEffectRes))
            {
                GameObject go = EffMgr.PlayEff(skillData.releaseEffectRes, GetTransformByPos(skillData.releaseDummy), float.MaxValue, BattleSoldierInfo.isEnemy, false);

                List<GameObject> list;
                if (_passiveSkillEffectDic.ContainsKey(skillData.id))
                {
                    list = _passiveSkillEffectDic[skillData.id];
                }
                else
                {
                    list = new List<GameObject>();
                    _passiveSkillEffectDic[skillData.id] = list;
                }
                list.Add(go);
            }
        }

        /// <summary>
        /// 移除被动技能
        /// </summary>
        /// <param name="skillData"></param>
        public void RemovePassiveSkill(SkillData skillData, ushort skillLevel)
        {
            if (skillData.eSkillType != ESkillType.Passive) return;

            _passiveSkillPDValue -= PropertyData.CalProperty(skillData.pdBaseValue, skillData.pdAddValue, skillLevel);
            _passiveSkillPDPercent -= PropertyData.CalProperty(skillData.pdBasePercent, skillData.pdAddPercent, skillLevel);

            UpdateBaseSoldierInfoPropertyData();


            // Removes the oldest effect queued for that skill id and drops the key once its list
            // is empty.
            if (!string.IsNullOrEmpty(skillData.releaseEffectRes) && _passiveSkillEffectDic.ContainsKey(skillData.id))
            {
                List<GameObject> list = _passiveSkillEffectDic[skillData.id];
                if (list.Count > 0)
                {
                    GameObject go = list[0];
                    list.RemoveAt(0);
                    BattleResMgr.instance.DestroyRescource(go);
                }
                if (list.Count <= 0)
                {
                    _passiveSkillEffectDic.Remove(skillData.id);
                }
            }
        }

        /// <summary>
        /// 清除被动技能
        /// </summary>
        public void ClearPassiveSkill()
        {
            // Zeroes both passive sums, rebuilds the properties, then destroys every tracked
            // effect of every passive skill before emptying the table.
            _passiveSkillPDValue.Reset();
            _passiveSkillPDPercent.Reset();

            UpdateBaseSoldierInfoPropertyData();

            var enumerator = _passiveSkillEffectDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                for (int i = 0, currentValueCount = current.Value.Count; i < currentValueCount; i++)
                {
                    BattleResMgr.instance.DestroyRescource(current.Value[i]);
                }
            }

            _passiveSkillEffectDic.Clear();
        }

        /// <summary>
        /// 被动技能的效果曾
        /// </summary>
        private Dictionary<uint, List<GameObject>> _passiveSkillEffectDic = new Dictionary<uint, List<GameObject>>();

        #region 战斗buff

        /// <summary>
        /// Buff属性数值
        /// </summary>
        private PropertyData _buffPDValue = new PropertyData(true);
        /// <summary>
        /// Buff属性百分比
        /// </summary>
        private PropertyData _buffPDPercent = new PropertyData(true);

        public BuffEffect BuffEffect
        {
            get { return _buffEffect; }
        }

        /// <summary>
        /// Holds one entry per buff id; stacking adds layers to the existing entry instead of
        /// adding new entries.
        /// </summary>
        private List<BuffInstance> _buffList = new List<BuffInstance>();
        /// <summary>
        /// 叠加层额外的Buff属性（数值，百分比）
        /// </summary>
        private Dictionary<BuffInstance, PropertyData[]> _buffStackPDDic = new Dictionary<BuffInstance, PropertyData[]>();
        /// <summary>
        /// Combined results of all active buffs. AddBuff, RemoveBuff and PlayNextSkill query it by
        /// result type.
        /// </summary>
        private BuffEffect _buffEffect = new BuffEffect();

        public BuffInstance AddBuff(uint buffId, ushort skillLevel)
        {
            // Team battles take no buffs, and buffs not marked for bosses skip boss monsters; both
            // cases return null.
            if (BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.Team)
            {
                return null;
            }

            BuffData buffData = BuffData.GetBuffData(buffId);

            if (buffData.isToBoss == false && _battleSoldierInfo.monsterData != null && _battleSoldierInfo.monsterData.isBoss)
            {
                return null;
            }


            BuffInstance oldBuffInstance = null;
            for (int i = 0, bufflistCount = _buffList.Count; i < bufflistCount; i++)
            {
                BuffInstance buffInstance = _buffList[i];
                if (buffInstance.BuffData.id == buffId)
                {
                    oldBuffInstance = buffInstance;
                    break;
                }
            }
            // When the same id is already present, its duration restarts. A stackable buff also
            // gains one more layer of effect and properties, and the layer sums are kept per
            // instance in _buffStackPDDic. Either way null is returned, so callers receive an
            // instance only for a newly created buff.
            if (oldBuffInstance != null)
            {
                oldBuffInstance.ResetTime();
                if (oldBuffInstance.BuffData.isBuffAdd)
                {
                    // One layer to the soldier and to the instance, so RemoveBuff takes every
                    // layer off again.
                    oldBuffInstance.AddBuffEffect(_buffEffect);

                    PropertyData stackValue = PropertyData.CalProperty(buffData.pdBaseValue, buffData.pdAddValue, skillLevel);
                    PropertyData stackPercent = PropertyData.CalProperty(buffData.pdBasePercent, buffData.pdAddPercent, skillLevel);
                    _buffPDValue += stackValue;
                    _buffPDPercent += stackPercent;
                    PropertyData[] stackPD;
                    if (_buffStackPDDic.TryGetValue(oldBuffInstance, out stackPD))
                    {
                        stackPD[0] += stackValue;
                        stackPD[1] += stackPercent;
                    }
                    else
                    {
                        _buffStackPDDic[oldBuffInstance] = new PropertyData[] { stackValue, stackPercent };
                    }

                    UpdateBaseSoldierInfoPropertyData();
                }
                return null;
            }

            // Otherwise the first buff with the same priority level competes. A higher priorityNum
            // on the existing buff rejects the new one; an equal or lower one is removed and
            // replaced.
            oldBuffInstance = null;
            for (int i = 0, bufflistCount = _buffList.Count; i < bufflistCount; i++)
            {
                BuffInstance buffInstance = _buffList[i];
                if (buffInstance.BuffData.priorityLv == buffData.priorityLv)
                {
                    oldBuffInstance = buffInstance;
                    break;
                }
            }
            if (oldBuffInstance != null)
            {
                if (oldBuffInstance.BuffData.priorityNum > buffData.priorityNum)
                {
                    return null;
                }
                RemoveBuff(oldBuffInstance);
            }

            // Each buff is a component on this GameObject; RemoveBuff and ClearBuff destroy it.
            BuffInstance newBuffInstance = this.gameObject.AddComponent<BuffInstance>();
            newBuffInstance.InitData(buffData, skillLevel);
            _buffEffect.AddBuffEffect(newBuffInstance.BuffEffect);

            _buffPDValue += PropertyData.CalProperty(buffData.pdBaseValue, buffData.pdAddValue, skillLevel);
            _buffPDPercent += PropertyData.CalProperty(buffData.pdBasePercent, buffData.pdAddPercent, skillLevel);


            UpdateBaseSoldierInfoPropertyData();

            _buffList.Add(newBuffInstance);

            // Any action-stopping result freezes the soldier and ends its strong skill.
            if (_buffEffect.GetBuffResultByType(EBuffResultType.isStopAct) > 0)
            {
                IsFroze = true;

                TryStopStrongSkill();
            }

            _soldierHeadView.AddBuff(buffData);
            
            if (!string.IsNullOrEmpty(buffData.effectRes))
            {
                // The effect is placed at the buff's dummy point, or at the root when that point
                // is missing.
                newBuffInstance.effGo = EffMgr.PlayEff(buffData.effectRes, GetTransformByPos(newBuffInstance.BuffData.effectDummy), float.MaxValue, _battleSoldierInfo.isEnemy, true);
            }

            BattleProxy.instance.ChangeBuffEffect(this);

            return newBuffInstance;
        }

        /// <summary>
        /// Subtracts the base layer using the instance's stored level, then every extra stacked
        /// layer from _buffStackPDDic, so the property sums return to what they were before the
        /// buff. The freeze lifts only when no remaining buff stops actions. A null argument is
        /// ignored.
        /// </summary>
        public void RemoveBuff(BuffInstance buffInstance)
        {
            if (buffInstance == null) return;

            _buffList.Remove(buffInstance);
            _buffEffect.RemoveBuffEffect(buffInstance.BuffEffect);

            _buffPDValue -= PropertyData.CalProperty(buffInstance.BuffData.pdBaseValue, buffInstance.BuffData.pdAddValue, buffInstance.SkillLevel);
            _buffPDPercent -= PropertyData.CalProperty(buffInstance.BuffData.pdBasePercent, buffInstance.BuffData.pdAddPercent, buffInstance.SkillLevel);
            PropertyData[] stackPD;
            if (_buffStackPDDic.TryGetValue(buffInstance, out stackPD))
            {
                _buffPDValue -= stackPD[0];
                _buffPDPercent -= stackPD[1];
                _buffStackPDDic.Remove(buffInstance);
            }

            UpdateBaseSoldierInfoPropertyData();

            if (!string.IsNullOrEmpty(buffInstance.BuffData.effectRes))
            {
                BattleResMgr.instance.DestroyRescource(buffInstance.effGo);
            }

            if (_buffEffect.GetBuffResultByType(EBuffResultType.isStopAct) <= 0)
            {
                IsFroze = false;
                //只移除冻结buf，其他buf继续生效
            }

            _soldierHeadView.RemoveBuff(buffInstance.BuffData.id);

            BattleProxy.instance.ChangeBuffEffect(this);

            Destroy(buffInstance);
        }

        /// <summary>
        /// Removes all buffs and lifts any freeze they caused.
        /// </summary>
        public void ClearBuff()
        {
            // Only effects and components are destroyed per buff; the head view and the proxy are
            // updated once for the whole set, and the stacked-layer sums disappear with the reset
            // totals.
            for (int i = 0, bufflistCount = _buffList.Count; i < bufflistCount; i++)
            {
                BuffInstance buffInstance = _buffList[i];
                if (!string.IsNullOrEmpty(buffInstance.BuffData.effectRes))
                {
                    BattleResMgr.instance.DestroyRescource(buffInstance.effGo);
                }
                Destroy(_buffList[i]);
            }
            _buffList.Clear();
            _buffStackPDDic.Clear();
            IsFroze = false;
            _buffEffect.Clear();
            _buffPDValue.Reset();
            _buffPDPercent.Reset();
            UpdateBaseSoldierInfoPropertyData();

            _buffEffect.Clear();

            _soldierHeadView.ClearBuff();

            BattleProxy.instance.ChangeBuffEffect(this);
        }

        #endregion

        #endregion

        #endregion
    }
}
