/*
 * Waits fTime seconds after Start, then tells the ItemBagView obtained from UIMgr to finish and
 * destroys its own GameObject. The coroutine is stopped in OnDestroy by the same name it was
 * started with.
 */
using UnityEngine;
using System.Collections;
using Zenlavio.UI;
namespace Zenlavio.Item.View
{
    public class EffectItem : MonoBehaviour {

        public delegate void FinishEffectAnimation();
        public FinishEffectAnimation finishEffectAnimation;
        public float fTime;
        void Start () {
            StartCoroutine("Finish");
        }

        void Update ()
        {

        }

        void OnDestroy()
        {
            StopCoroutine("Finish");
        }
        public void FinishHandlel ()
        {
            UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath).Finish();
            Object.Destroy(gameObject);
        }

        IEnumerator Finish()
        {
            while(true)
            {
                yield return new WaitForSeconds(fTime);
                FinishHandlel();
            }
        }

    }
}
