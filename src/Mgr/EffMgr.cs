/*
 * Spawns battle visual effects and bullet objects from prefabs under "eff/". Each call takes the
 * prefab from BattleResMgr when its MUsing flag is set, otherwise it loads through ResMgr and
 * instantiates, or creates a sphere when the prefab is missing. The object is parented with a
 * small random scale offset, and ignoreTimeScale adds time-scale-independent components and a
 * camera highlight. PlayEff hands the object to DelayDestroy, while PlayBullet returns a freshly
 * added Bullet component.
 */
using GameBase.ResMgr;
using Zenlavio.Battle;
using Zenlavio.Battle.Bullet;
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.Soldier;
using Zenlavio.Helper;
using Zenlavio.Setting.View;
using Zenlavio.Sound.View;
using UnityEngine;

namespace Zenlavio.Mgr
{
    public class EffMgr : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; the spawning methods are static and do not read it.
        /// </summary>
        public static EffMgr instance;
        /// <summary>
        /// Cached 180-degree turn about Y, used for mirrored effects.
        /// </summary>
        private static Quaternion _quaternionY180 = Quaternion.Euler(new Vector3(0, 180, 0));

        private void Awake()
        {
            if (instance != null)
            {
                throw new System.Exception("EffMgr must be singleton");
            }
            instance = this;
        }

        /// <summary>
        /// Each axis gets a tiny random offset between -0.0001 and -0.001, so every spawned copy's
        /// scale differs slightly from its template.
        /// </summary>
        private static Vector3 GetRandomTinyVector3()
        {
            return new Vector3(Random.Range(-0.0001f, -0.001f), Random.Range(-0.0001f, -0.001f), Random.Range(-0.0001f, -0.001f));
        }

        /// <summary>
        /// 播放箭矢
        /// </summary>
        /// <param name="effName">箭矢的特效名称</param>
        /// <param name="sender">谁发出的</param>
        /// <param name="receiver">发给谁的</param>
        /// <param name="ignoreTimeScale">是否忽略TimeScale，即不受慢动作的影响</param>
        /// <returns></returns>
        public static T PlayBullet<T>(string effName, SoldierInstance sender, SoldierInstance receiver, SkillInstance skillInstance,  bool ignoreTimeScale) where T : Bullet
        {
            GameObject go;
            // While the battle resource manager is in use, bullets come from it instead of being
            // loaded and instantiated.
            if (BattleResMgr.instance.MUsing)
            {
                go = BattleResMgr.instance.GetResource("eff/" + effName);
            }
            else
            {
                GameObject goTemplet = ResMgr.instance.Load<GameObject>("eff/" + effName);
                if (goTemplet == null)
                {
                    // A missing prefab yields a plain sphere, so the rest of the method always has
                    // an object.
                    go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                }
                else
                {
                    go = Instantiate(goTemplet) as GameObject;
                }
            }

            // With worldPositionStays false, the object keeps its local values under effectRoot.
            go.transform.SetParent(Battle.Model.BattleProxy.instance.effectRoot, false);
            Transform goTransform = go.transform;
            goTransform.localScale += GetRandomTinyVector3();

            // Any existing T is destroyed and a new one added, so sender, receiver and skill
            // fields are set on a fresh component.
            T bullet = go.GetComponent<T>();
            if (bullet != null)
            {
                Destroy(bullet);
            }

            bullet = go.AddComponent<T>();
            bullet.sender = sender;
            bullet.receiver = receiver;
            // The start point is the world position of the sender's releaseDummy transform for
            // this skill, assigned as the local position under effectRoot.
            bullet.transform.localPosition = sender.GetTransformByPos(skillInstance.skillData.releaseDummy).position;
            bullet.skillInstance = skillInstance;

            bullet.gameObject.SetActive(true);
            bullet.ignoreTimeScale = ignoreTimeScale;
            // Objects that ignore time scale are also highlighted by the battle camera.
            if (ignoreTimeScale)
            {
                BattleCameraController.instance.HighLightTransfrom(go.transform, true);
            }

            return bullet;
        }

        /// <summary>
        /// 播放技能释放效果
        /// </summary>
        /// <param name="effName">技能效果名称</param>
        /// <param name="ignoreTimeScale">是否忽略TimeScale，即不受慢动作的影响</param>
        private static GameObject PlayEff(string effName, Transform parent, Vector3 position, float spanTime, bool mirror, bool ignoreTimeScale)
        {
            GameObject go;
            

            if (BattleResMgr.instance.MUsing)
            {
                //如果是战斗界面，则使用战斗专用资源管理器的资源
                go = BattleResMgr.instance.GetResource("eff/" + effName);
            }
            else
            {
                //如果是主界面，则使用普通资源管理器的资源
                GameObject goTmp = ResMgr.instance.Load<GameObject>("eff/" + effName);
                if (goTmp == null)
                {
                    go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                }
                else
                {
                    go = Instantiate(goTmp) as GameObject;
                }
            }

            go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            go.transform.localScale += GetRandomTinyVector3();
            // Mirroring is only a 180-degree Y rotation; otherwise rotation is reset to identity.
            go.transform.localRotation = mirror ? _quaternionY180 : Quaternion.identity;

            // The two ignore-time-scale components are added when missing or destroyed when
            // present, so the object matches the flag whatever the prefab already carries.
            ParticleSystemIngoreTimeScale psts = go.GetComponent<ParticleSystemIngoreTimeScale>();
            AnimatorIgnoreTimeScale ats = go.GetComponent<AnimatorIgnoreTimeScale>();
            if (ignoreTimeScale)
            {
                if (psts == null)
                {
                    psts = go.AddComponent<ParticleSystemIngoreTimeScale>();
                }
                if (ats == null)
                {
                    ats = go.AddComponent<AnimatorIgnoreTimeScale>();
                }
                BattleCameraController.instance.HighLightTransfrom(go.transform, true);
            }
            else
            {
                if (psts != null)
                {
                    Destroy(psts);
                }
                if (ats != null)
                {
                    Destroy(ats);
                }
            }
            // Destruction is scheduled after spanTime, with the same time-scale flag and whether
            // the battle resource manager supplied the object.
            DelayDestroy.Begin(spanTime, go, ignoreTimeScale, BattleResMgr.instance.MUsing);
            return go;
        }

        /// <summary>
        /// Places the effect at the parent's local origin with identity rotation.
        /// </summary>
        public static GameObject PlayEff(string effName, Transform parent, float spanTime, bool mirror, bool ignoreTimeScale)
        {
            return PlayEff(effName, parent, Vector3.zero, spanTime, false, ignoreTimeScale);
        }

        /// <summary>
        /// Places the effect under the battle effect root at the given local position.
        /// </summary>
        public static GameObject PlayEff(string effName, Vector3 position, float spanTime, bool mirror, bool ignoreTimeScale)
        {
            return PlayEff(effName, Battle.Model.BattleProxy.instance.effectRoot, position, spanTime, mirror, ignoreTimeScale);
        }
    }
}
