/*
 * Starts the tutorial with an intro video: it first lets any open loading view close, plays the
 * video only for the two Chinese languages, and skips straight to the end for others. On video end
 * it reports a leave point, syncs the next step and finishes itself.
 */
using Zenlavio.Platform;
using Zenlavio.Platform.Sdk;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Observers;
using Observers.Interfaces;

namespace Zenlavio.NewHand.Controller
{
    /// <summary>动画播放</summary>
    public class Step00100 : StepBase
    {
		void Start()
        {
			SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", "EventId=EVENT_NAME_MISSION|Type=0|Status=0|MissionID=0");
            if (UIMgr.instance.IsOpening("ui/loading/loading_view"))
            {
                // StartPlayVideo is passed as the close callback, so the video starts only after
                // the loading view closes.
                UIMgr.instance.Get<LoadingView>("ui/loading/loading_view").CloseView(StartPlayVideo);
            }
            else
            {
                StartPlayVideo();
            }
        }

        void StartPlayVideo()
        {
			if (GameBase.Language.Language.instance.CurrentLanguage == GameBase.Language.ELanguageType.zh_cn || 
				GameBase.Language.Language.instance.CurrentLanguage == GameBase.Language.ELanguageType.zh_tw)
			{
				// The end notification is named after the video file, so the observer is
				// registered before playback begins.
				Facade.Instance.RegisterObserver("nh.mp4", PlayVideoEnd);
				PlatformController.instance.PlayVideo("nh.mp4", true);
			}
			else
			{
				PlayVideoEnd(null);
			}
        }

        void OnDestroy()
        {
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver("nh.mp4", PlayVideoEnd);
            }
        }

        bool PlayVideoEnd(INotification note)
        {
            Facade.Instance.RemoveObserver("nh.mp4", PlayVideoEnd);
            NewHandController.instance.SyncLeavePoint(600100100);
			NewHandController.instance.SyncServerStep(stepIndex);
            // FinshStep destroys this component and begins the next step, so it comes last.
            NewHandController.instance.FinshStep(this);
            return true;
        }
    }
}
