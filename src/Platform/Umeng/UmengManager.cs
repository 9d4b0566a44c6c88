/*
 * Forwards app lifecycle events to Analytics: it resumes on start and on unpause, pauses on pause,
 * and reports a process kill on quit. The object is kept across scene loads.
 */
using UnityEngine;

namespace Zenlavio.Platform.Umeng
{
	public class UmengManager : MonoBehaviour {
		void Start()
		{
			GameObject.DontDestroyOnLoad(transform.gameObject);
			Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
		}
		
		void OnApplicationPause (bool pauseStatus)
		{
			if(pauseStatus) {
				Analytics.onPause();
			} else {
				Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
			}
		}
		
		void OnApplicationQuit ()
		{
			Analytics.onKillProcess();
		}
		
	}

}
