/*
 * Shows a hero model that spins for a few seconds, plays its win animation, and then closes the
 * view. Setting CurrentHeroInfo to a non-null hero runs Init. Init clears the container, spawns
 * the soldier in idle, scales its particles to 0.4, moves it to the NGUI layer, starts the Rotate
 * coroutine and schedules RealClose after 6.5 seconds. RealClose stops the coroutine and closes
 * this prefab through UIMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Zenlavio.UI;
using Zenlavio.Game;
using Zenlavio.Helper;
using Zenlavio.Mgr;
using Zenlavio.Battle.Soldier;
using Zenlavio.Hero.Model;
using Zenlavio.Util;

namespace Zenlavio.Hero.View
{
    public class HeroQualityEffect : MonoBehaviour
    {
        private HeroInfo _currentHeroInfo;

        public GameObject core;

        public GameObject modelContainer;

        public Transform effect;

		private GameObject hero;

        public static string PrefabPath = "ui/hero/hero_qualityeffect_view";

        public HeroInfo CurrentHeroInfo
        {
            set
            {
                _currentHeroInfo = value;

                if (_currentHeroInfo != null)
                {
                    Init();
                }
            }
        }

        private float duration = 5f;


        private SoldierInstance si;

        private void Init()
        {

            TransformUtil.ClearChildren(modelContainer.transform, true);

            si = SoldierInstance.CreateSoldierInstance(_currentHeroInfo, "idle");
            si.transform.SetParent(modelContainer.transform, false);
            ParticleSystemScaler.SetParticleSystemScale(modelContainer, 0.4f);
            hero = si.gameObject;

            // Putting the model on the NGUI layer lets it render with the interface.
            TransformUtil.SetLayerRecursion(si.transform, LayerMask.NameToLayer("NGUI"));

            effect.gameObject.SetActive(true);

            StartCoroutine("Rotate");

            Invoke("RealClose", 6.5f);
        }

        IEnumerator Rotate()
        {

            while (duration >= 0)
            {
                duration -= Time.deltaTime;
                // The model turns at 360 / 2.5 = 144 degrees per second; over the 5-second
                // duration that makes two full turns.
                hero.transform.Rotate(Vector3.up, 360f / 2.5f * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }

         
            // The rotation is reset so the win animation plays facing forward.
            si.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

            si.PlayAni("win");
        }

        public void CloseHandler()
        {
            if (core != null)
            {
                // With a core object, the close animation runs first and calls RealClose by name
                // when it ends.
                UIUtil.PlayCloseViewAni (core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
            }
            else
                RealClose();
        }

        public void RealClose()
        {
            StopCoroutine("Rotate");
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
