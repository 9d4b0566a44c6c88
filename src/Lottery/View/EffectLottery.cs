/*
 * Ends a lottery effect on a timer: after fTime seconds, it tells the lottery view to finish and
 * destroys its own object, which also ends the coroutine. OnDestroy stops the coroutine by the
 * same string name it was started with, which string-based StopCoroutine requires.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Battle.Soldier;
using Zenlavio.EquipNew.Model;

namespace Zenlavio.Lottery.View
{
    public class EffectLottery : MonoBehaviour
    {
        public delegate void FinishEffectAnimation();

        public FinishEffectAnimation finishEffectAnimation;
        public float fTime;

        void Start()
        {
            StartCoroutine("Finish");
        }

        private void Update()
        {
        }

        void OnDestroy()
        {
            StopCoroutine("Finish");
        }

        public void FinishHandlel()
        {
            Zenlavio.UI.UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view").Finish();
            Destroy(gameObject);
        }

        System.Collections.IEnumerator Finish()
        {
            while (true)
            {
                yield return new WaitForSeconds(fTime);
                FinishHandlel();
            }
        }

    }
}
