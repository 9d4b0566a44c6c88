/*
 * Plays the hero strengthen effect. Begin shows the effect object, PlaySound fires 1.8 seconds
 * later, and Finsh runs 2.6 seconds later to hide the effect and hand control back to HeroView.
 * The flag passed to Begin decides whether Finsh calls StrengthenHero or QualityEffect.
 */
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Mgr;
using UnityEngine;

namespace Zenlavio.Hero.View
{
    public class StrengthenEffect : MonoBehaviour
    {
        public List<UISprite> froms;
        public List<UISprite> currTP;
        public float duration;
        public Transform target;
        public HeroView hv;
        public GameObject effect;

        bool isOpenEffect;

        void Start()
        {

        }


        public void Begin(bool isOpen)
        {
            isOpenEffect = isOpen;
            effect.gameObject.SetActive(true);
            // Invoke looks methods up by string name, so renaming PlaySound or Finsh silently
            // stops these delayed calls.
            Invoke("PlaySound", 1.8f);
            Invoke("Finsh", 2.6f);
        }

        void PlaySound()
        {
            SoundMgr.PlayEff(UIMgr.instance.gameObject,
                    GameData.GetGameData().soundUIupboom);
        }


        public void Finsh()
        {
            effect.gameObject.SetActive(false);
            if (!isOpenEffect)
            {
                hv.StrengthenHero();
            }
            else
            {
                hv.QualityEffect();
            }
        }
    }
}
