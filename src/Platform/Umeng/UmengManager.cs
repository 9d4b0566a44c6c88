using UnityEngine;

namespace Zenlavio.Platform.Umeng
{
	/// <summary>
	/// Keeps the analytics session open across scene loads and pairs each pause with a resume.
	/// </summary>
	public class UmengManager : MonoBehaviour {
		private bool isPause = true;
		void Start()
		{
			GameObject.DontDestroyOnLoad(transform.gameObject);
			Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
		}
		
		void OnApplicationPause ()
		{
			if(isPause) {
				Analytics.onPause();
			} else {
				Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
			}
			// Flips on every call, so pause and resume alternate.
			isPause = !isPause;
		}
		
		void OnApplicationQuit ()
		{
			Analytics.onKillProcess();
		}
		
	}

}
