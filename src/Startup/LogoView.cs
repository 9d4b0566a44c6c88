/*
 * Shows the startup splash. Start runs a coroutine that waits one second and tries to load the
 * sub-logo prefab through Language.instance. If the prefab is found, it is shown for 0.6 s. The
 * coroutine then raises finishAnimAction and closes this view. Each ShowLogo method makes one of
 * the three logo objects active; the Beldalia one also asks PlatformController for a texture for
 * its dynamic logo.
 */
using UnityEngine;
using System.Collections;
using Zenlavio.Platform;
using GameBase.Language;
using Zenlavio.UI;

namespace Zenlavio.Startup
{
	/// <summary>
	/// Function: 初试化代码
	/// HistoryRecord：创建：2013-02-25
	/// </summary>
	public class LogoView : MonoBehaviour 
	{	
		public static string PrefabPath = "ui/startup/logo_view";
		public static string SubLogoPrefabPath = "sdk_splash_screens/sdk_logo_view";
		
		public System.Action finishAnimAction;
		public GameObject ixsaVikGo;
		public GameObject beldaliaGo;
		public GameObject dranetecGo;
		public UITexture beldaliaDynamicLogo;
		
		void Start()
		{
			StartCoroutine("HideIxsavikLogo");
		}

		IEnumerator HideIxsavikLogo()
		{
			yield return new WaitForSeconds(1f);
			GameObject go = Language.instance.Load<GameObject>(SubLogoPrefabPath);
			if(go != null)
			{
				UIMgr.instance.Open(SubLogoPrefabPath);
				yield return new WaitForSeconds(0.6f);
				UIMgr.instance.Close(SubLogoPrefabPath);
			}
			// The callback runs before this view is closed, so it can still reach the view.
			if(finishAnimAction != null)
				finishAnimAction();
			UIMgr.instance.Close(PrefabPath);
		}
		
		public void ShowLogoIxsaVik()
		{
			ixsaVikGo.SetActive(true);
			beldaliaGo.SetActive(false);
			dranetecGo.SetActive(false);
		}
		public void ShowLogoBeldalia()
		{
			ixsaVikGo.SetActive(false);
			beldaliaGo.SetActive(true);
			dranetecGo.SetActive(false);
			//加载VSTAR自定义动画
			PlatformController.instance.VstarLoadLogo(ShowLogoBeldaliaDynamic);
		}
		void ShowLogoBeldaliaDynamic(Texture texture)
		{
			beldaliaDynamicLogo.mainTexture = texture;
		}
		public void ShowLogoDranetec()
		{
			ixsaVikGo.SetActive(false);
			beldaliaGo.SetActive(false);
			dranetecGo.SetActive(true);
		}
	}
} //end namespace
