/*
 * Shows the card for one of the two server war types, chosen by isJifenWar. SetData sets the
 * card's texture and title. From the current status, it either shows the enabled panel with a
 * countdown to sws.dateTime or shows the disabled panel. The countdown coroutine re-reads
 * serverWarView.Sws every second. Once that time has passed, it schedules ResetServerWarView 0.1
 * seconds later, which asks serverWarView to re-initialise its war times. SetData stops any
 * running countdown first, so calling it again never leaves two countdowns running.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game.Model;
using Zenlavio.ServerWar.Model;
using Zenlavio.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;

namespace Zenlavio.ServerWar.View
{
    public class ServerWarTypeView : MonoBehaviour
    {
        public UILabel labelTitle  ;
        public UILabel labelTimeDesc = null;
        public UILabel labelTime = null ;
        public GameObject enableObj;
        public GameObject disableObj;

        public UITexture bgLeft;
        public UITexture bgRight;

        public bool isJifenWar = false;
        public ServerWarView serverWarView;

        public void SetData(ServerWarStatus sws)
        {
            // The default disabled text is set first. During zhengba phases it may be replaced
            // below, when the proxy reports IsOpening.
            UIUtil.SetText(disableObj.transform, Language.GetLanguageById(14810027));
            StopCoroutine("UpdateTimeCoroutine");
            if (isJifenWar)
            {
                bgLeft.mainTexture = bgRight.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/kuafuzhan_jifen");
                labelTitle.text = Language.GetLanguageById(14810102);

                switch (sws.eServerWarStatus)
                {
                    case EServerWarStatus.JifenWaiting:
                        labelTimeDesc.text = Language.GetLanguageById(14810110);
                        // Remaining seconds equal the tick difference divided by TicksPerSecond,
                        // truncated toward zero. For example, a 90.7 second difference gives 90.
                        labelTime.text =  TimeUtil.FormatTimeToDHMSCN((sws.dateTime - GameProxy.instance.ServerTime).Ticks / TimeSpan.TicksPerSecond);
                        enableObj.SetActive(true);
                        disableObj.SetActive(false);
                        StartCoroutine("UpdateTimeCoroutine");
                        break;
                    case EServerWarStatus.JifenRunning:
                        labelTimeDesc.text = Language.GetLanguageById(14810111);
                        labelTime.text =  TimeUtil.FormatTimeToDHMSCN((sws.dateTime - GameProxy.instance.ServerTime).Ticks / TimeSpan.TicksPerSecond);
                        enableObj.SetActive(true);
                        disableObj.SetActive(false);
                        StartCoroutine("UpdateTimeCoroutine");
                        break;
                    // During either zhengba phase the jifen card is disabled, and it shows text
                    // 14810028 when IsOpening is true.
                    case EServerWarStatus.ZhengbaWaiting:
                    case EServerWarStatus.ZhengbaRunning:
                        if (ServerWarProxy.instance.IsOpening)
                        {
                            UIUtil.SetText(disableObj.transform, Language.GetLanguageById(14810028));
                        }
                        enableObj.SetActive(false);
                        disableObj.SetActive(true);
                        break;
                }

            }
            else
            {
                labelTitle.text = Language.GetLanguageById(14810103);
                bgLeft.mainTexture = bgRight.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/kuafuzhan_zhengba");

                switch (sws.eServerWarStatus)
                {
                    // During either jifen phase the zhengba card is disabled and shows only the
                    // default text.
                    case EServerWarStatus.JifenWaiting:
                    case EServerWarStatus.JifenRunning:
                        enableObj.SetActive(false);
                        disableObj.SetActive(true);
                        break;
                    case EServerWarStatus.ZhengbaWaiting:
                        labelTimeDesc.text = Language.GetLanguageById(14810120);
                        labelTime.text =  TimeUtil.FormatTimeToDHMSCN((sws.dateTime - GameProxy.instance.ServerTime).Ticks / TimeSpan.TicksPerSecond);
                        enableObj.SetActive(true);
                        disableObj.SetActive(false);
                        StartCoroutine("UpdateTimeCoroutine");
                        break;
                    case EServerWarStatus.ZhengbaRunning:
                        labelTimeDesc.text = Language.GetLanguageById(14810121);
                        labelTime.text =  TimeUtil.FormatTimeToDHMSCN((sws.dateTime - GameProxy.instance.ServerTime).Ticks / TimeSpan.TicksPerSecond);
                        enableObj.SetActive(true);
                        disableObj.SetActive(false);
                        StartCoroutine("UpdateTimeCoroutine");
                        break;
                }
            }
        }

        IEnumerator UpdateTimeCoroutine()
        {
            WaitForSeconds wfs = new WaitForSeconds(1f);
            while (true)
            {
                var currentServerTime = GameProxy.instance.ServerTime;
                // Each tick reads the status from serverWarView instead of the one passed to
                // SetData, so a status updated there moves the deadline.
                ServerWarStatus sws = serverWarView.Sws;
                if (sws.dateTime > currentServerTime)
                {
                    labelTime.text = TimeUtil.FormatTimeToDHMSCN((serverWarView.Sws.dateTime - GameProxy.instance.ServerTime).Ticks / TimeSpan.TicksPerSecond);
                }
                else
                {
                    // Any pending reset is cancelled before scheduling a new one, so only one
                    // reset call is queued.
                    CancelInvoke("ResetServerWarView");
                    Invoke("ResetServerWarView", 0.1f);
                    yield break;
                }

                yield return wfs;
            }
        }

        /// <summary>
        /// Invoked by name through Invoke from the countdown.
        /// </summary>
        void ResetServerWarView()
        {
            serverWarView.InitServerWarTime();
        }
    }
}
