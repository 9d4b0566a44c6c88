/*
 * Shows queued notices in a strip. Two seconds after Start, the background's height tween is set
 * from 0 to 50, and notices are then taken from the head of NoticeProxy's queue one after another.
 * CloseNoticeBG and SwitchNotice share one test: empty queue or lottery view open. When that test
 * holds, the strip shrinks and the view closes half a second later; otherwise the next notice is
 * shown. Several steps run through Invoke by method name, so those names must not change.
 */
using UnityEngine;
using Zenlavio.Notice.Model;
using Zenlavio.UI;

namespace Zenlavio.Notice.View
{
    /// <summary>
    /// 公告容器
    /// </summary>
    public class NoticeView : MonoBehaviour
    {
        public static string PrefabPath = "ui/notice/notice_view";

        public NoticeTemplateView templatePrefab;
        public UISprite bg;
        public TweenHeight th;
        public float openDuration = 0.4f;

        void Awake()
        {
            bg.gameObject.SetActive(false);
            templatePrefab.gameObject.SetActive(false);
        }

        void Start()
        {
            Invoke("OpenNoticeBG", 2f); 
        }

        public void OpenNoticeBG()
        {
            th.from = 0;
            th.to = 50;
            th.duration = openDuration;
            bg.gameObject.SetActive(true);
        }

        public void CloseNoticeBG()
        {
            if (NoticeProxy.instance.NoticeList == null || NoticeProxy.instance.NoticeList.Count == 0 || UIMgr.instance.IsOpening("ui/lottery/lottery_view"))
            {
                templatePrefab.gameObject.SetActive(false);
                th.from = 50;
                th.to = 0;
                th.duration = openDuration;
                th.ResetToBeginning();
                th.PlayForward();
                Invoke("CloseFinshHandler", 0.5f);
            }
            else
            {
                templatePrefab.gameObject.SetActive(false);
                SwitchNotice();
            }
        }

        private void SwitchNotice()
        {
            // This is the same test as in CloseNoticeBG, so the two methods call each other at
            // most once before stopping.
            if (NoticeProxy.instance.NoticeList == null || NoticeProxy.instance.NoticeList.Count == 0 || UIMgr.instance.IsOpening("ui/lottery/lottery_view"))
            {
                CloseNoticeBG();
                return;
            }

            // The head notice is shown first and then removed from the queue.
            templatePrefab.SetInfo(NoticeProxy.instance.NoticeList[0]);
            NoticeProxy.instance.Remove();
            templatePrefab.gameObject.SetActive(true);
            templatePrefab.Beginning();
        }

        public void OpenFinshHandler()
        {
            templatePrefab.SetTweenPosition();
            Invoke("SwitchNotice", 0.5f);
        }

        public void CloseFinshHandler()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void NoticeMoveFinshHandler(Protocol.ClientNoticeInfo _clientNoticeInfo)
        {
            templatePrefab.SetTweenPosition();
            // Notices with items stay 3 seconds and others 2 seconds before the next one is shown.
            float delayTime = _clientNoticeInfo.hasitem ? 3 : 2;
            Invoke("SwitchNotice", delayTime);
        }

        public void ClickNoticeItemHandler(Protocol.ClientNoticeInfo noticeInfo)
        {
            // Clicks on notices without items do nothing; otherwise the strip moves on or closes,
            // and the item claim is sent to the server.
            if (!noticeInfo.hasitem)
            {
                return;
            }
            CloseNoticeBG();
            Controller.NoticeController.instance.DoGetNoticeItem(noticeInfo.id);
        }
    }
}
