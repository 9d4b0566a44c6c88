/*
 * Animates a star flying to a target when a hero's star rises. Start hides the effects, star and
 * fade object and parks the star at from, offset by -5 on z. Begin shows and enables the fade
 * tween; 0.4 seconds later MoveStar hides it, shows the star and tweens it to target. Finsh waits
 * duration, plays a sound and shows effect, waits duration again, then calls HeroView.UpgradeStar
 * and resets everything for the next run.
 */
using System.Collections;
using System.Collections.Generic;
using Zenlavio.Mgr;
using Zenlavio.UI;
using UnityEngine;

namespace Zenlavio.Hero.View
{
    public class UpgradeStarEffect : MonoBehaviour
    {
        public Transform star;
        public Transform target;
        public List<Transform> targets;
        public GameObject effect;
        public List<GameObject> effects;
        public Transform from;
        public TweenAlpha fr;
        uint num;

        public float duration = 1f;
        public HeroView hv;
        void Start()
        {
            for (int i = 0, len = effects.Count; i < len; i++)
            {
                effects[i].SetActive(false);
            }

            star.gameObject.SetActive(false);
            fr.gameObject.SetActive(false);
            fr.enabled = false;
            star.position = from.position + new Vector3(0, 0, -5);
        }


        /// <summary>
        /// Returns without doing anything when this GameObject's own active flag is off.
        /// </summary>
        public void Begin(uint starNum)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            fr.gameObject.SetActive(true);
            fr.enabled = true;
            Invoke("MoveStar", 0.4f);
        }

        void MoveStar()
        {
            fr.gameObject.SetActive(false);
            fr.enabled = false;
            star.gameObject.SetActive(true);

            // The star's destination is target's local position.
            Vector3 to = target.localPosition;
            TweenPosition.Begin(star.gameObject, duration, to);
            // The coroutine is started by string name, so renaming Finsh breaks it. With duration
            // 1, UpgradeStar is called about 2.4 seconds after Begin (0.4 + 1 + 1).
            StartCoroutine("Finsh");
        }

        IEnumerator Finsh()
        {
            yield return new WaitForSeconds(duration);
            SoundMgr.PlayEff(UIMgr.instance.gameObject,
                            Game.Model.GameData.GetGameData().soundUIupboom);
            effect.SetActive(true);

            yield return new WaitForSeconds(duration);
            hv.UpgradeStar();
            star.gameObject.SetActive(false);
            // Putting the star back at the start point lets a later Begin replay the flight from
            // the same place.
            star.position = from.position + new Vector3(0, 0, -5);
            effect.SetActive(false);
        }
    }
}
