/*
 * Shows one notice entry: SetInfo fills the text and the marker for notices that carry items,
 * SetTweenPosition sets the scale tween's start and length, and Beginning replays the tween from
 * the start.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.Protocol;
using Zenlavio.Util;

namespace Zenlavio.Notice.View
{
    /// <summary>
    /// 单条公告模板
    /// </summary>
    public class NoticeTemplateView : MonoBehaviour
    {
        public UILabel labelRed;
        public UILabel noticeContent;
        public TweenScale tweenScale;
        private ClientNoticeInfo _noticeInfo;
        public ClientNoticeInfo NoticeInfo
        {
            get 
            {
                return _noticeInfo;
            }
        }

        public float durationTime = 1.0f;

        public void SetInfo(ClientNoticeInfo clientNoticeInfo)
        {
            _noticeInfo = clientNoticeInfo;
            // The marker is shown only for notices with items.
            labelRed.gameObject.SetActive(_noticeInfo.hasitem);
            labelRed.text = Language.GetLanguageById(10020054);
            noticeContent.text = UIUtil.GetNoticeDesc(clientNoticeInfo);
            noticeContent.transform.localPosition = Vector3.zero;
            if (clientNoticeInfo.hasitem)
            { 
                // Places the marker past the right half of the content label: a marker 40 wide
                // next to content 200 wide sits at x = 40 + 100 = 140.
                labelRed.transform.localPosition = new Vector3(labelRed.localSize.x + noticeContent.localSize.x * 0.5f, 0, 0);
            }
            tweenScale.to = new Vector3(1, 1, 1);
        }

        public void SetTweenPosition()
        {
            // Starting from zero height scale makes the entry unfold vertically to the full size
            // set in SetInfo.
            tweenScale.from = new Vector3(1, 0f, 1);
            tweenScale.duration = durationTime;
        }

        public void Beginning()
        {
            tweenScale.gameObject.SetActive(true);
            // The tween is reset before it plays, so each call replays it from the start even
            // after an earlier run.
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }
    }
}
