/*
 * Drives the online reward window. It builds one OnLinePrizeTemplate per reward info, sorted so
 * unclaimed and claimable rewards come first, and ticks every second to update the online-time
 * label and each template's state. Claims go to GameController either one at a time or all at once
 * with id 0. The proxy's online-reward handler, registered in Awake and removed in OnDestroy,
 * either closes the window when every template already shows got or rebuilds the list when an info
 * with a matching id arrives.
 */
using GameBase.Language;
using Zenlavio.Battle.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.OnLinePrize.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.OnLinePrize.View
{
	public class OnLinePirzeView : MonoBehaviour
	{
		public static string PrefabPath = "ui/online_prize/online_prize_view";

		/*标题*/
		public UILabel title;

		public UILabel timeTitle;

		public UILabel getAllPrize;

		public UITexture texture_character;

		public GameObject core;

		public OnLinePrizeTemplate template;

		public UIGrid grid;

		public UIScrollView scrollView;

		List<OnLinePrizeTemplate> templateList = new List<OnLinePrizeTemplate> ();

		private void RegisterHandler ()
		{
			GameProxy.instance.setOnlineRewardHandler += SetOnlineRewardHandler;
		}

		private void UnregisterHandler ()
		{
			GameProxy.instance.setOnlineRewardHandler -= SetOnlineRewardHandler;
		}

		private void Awake ()
		{
			RegisterHandler ();
		}

		void Start ()
		{			
			Init ();
			// PrizeTimeUpdate is invoked by name once a second; Init starts the same schedule
			// again.
			InvokeRepeating ("PrizeTimeUpdate", 0, 1);
		}

		private void Init ()
		{
			title.text = Language.GetLanguageById (10910001u);
			getAllPrize.text = Language.GetLanguageById (10910002u);
			texture_character.material = HeroUtil.LoadHeroBodyMat ("body_caocao");
			InvokeRepeating ("PrizeTimeUpdate", 0f, 1f);
			CreateAwardItems ();
		}

		/// <summary>
		/// The all-got check reads the templates' current infos before the incoming info is
		/// applied.
		/// </summary>
		void SetOnlineRewardHandler (OnlineRewardInfo info)
		{			
			bool hasAllGot = true;
			for (int i = 0, n = templateList.Count; i < n; i++) {
				if (!templateList [i].Info.IsGot) {
					hasAllGot = false;
					break;
				}
			}
			if (hasAllGot) {
				ClickClose ();
				return;
			}
			// Only an info whose id matches a shown template triggers a rebuild, and the rebuild
			// sorts the whole list again.
			for (int i = 0, n = templateList.Count; i < n; i++) {
				if (templateList [i].Info.Data.id == info.Data.id) {
					templateList [i].Info = info;
					CreateAwardItems ();
					return;
				}
			}
		}

		void PrizeTimeUpdate ()
		{
			timeTitle.text = Language.GetLanguageById (10910006u, TimeUtil.FormatTimeToHMS (GameProxy.instance.OnlineTime));
			for (int i = 0, n = templateList.Count; i < n; i++) {
				// Reassigning the same info runs the Info setter, which recomputes the button and
				// countdown against the new online time.
				templateList [i].Info = templateList [i].Info;
			}
		}

		void CreateAwardItems ()
		{
			templateList.Clear ();
			grid.transform.ClearChildren (true);
			var infoList = GameProxy.instance.OnlineRewardInfoList;
			// Sorts the returned list in place with CompareOnlineRewardInfo, so items are created
			// in that order.
			infoList.Sort (CompareOnlineRewardInfo);            
			for (int i = 0, n = infoList.Count; i < n; i++) {		
				GameObject go = Instantiate (template.gameObject) as GameObject;
				go.gameObject.SetActive (true);
				go.transform.SetParent (grid.transform, false);
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				OnLinePrizeTemplate view = go.GetComponent<OnLinePrizeTemplate> ();
				templateList.Add (view);
				view.SetInfo (infoList [i]);
			}
			// The source template is hidden after cloning; each clone is activated on its own.
			template.gameObject.SetActive (false);
			grid.Reposition ();
			scrollView.ResetPosition ();
		}

		public void GetAllPrizeHandler ()
		{
			if (templateList == null || templateList.Count <= 0) {
				return;
			}
			bool canGet = false;
			var temp = GameProxy.instance.OnlineRewardInfoList;

			// Sends the claim-all request only if at least one reward is claimable; otherwise it
			// shows an error message and sends nothing.
			for (int i = 0, n = temp.Count; i < n; i++) {
				if (temp [i].IsCanGet) {
					canGet = true;
					break;
				}
			}
			if (!canGet) {
				Alert.FlyWordErr (Language.GetLanguageById (10910008u));
				return;
			}
			// Id 0 is used for claim-all, while GetPrizeHandler passes a reward's own id.
			Game.GameController.instance.RequestGetPrize (Protocol.ePrizeGet.ePrizeGet_OnlineGift, 0u);
		}

		public void GetPrizeHandler (OnlineRewardInfo info)
		{
            if (info.IsCanGet)
            {
                Game.GameController.instance.RequestGetPrize(Protocol.ePrizeGet.ePrizeGet_OnlineGift, info.Data.id);
            }
		}

		public void ClickNeedResHandler (GameResData resData)
		{
			if (resData != null)
				ResSystemTips.ResSystemTips.ShowResTips (resData, ResTipsType.Lack);
		}


		private void OnDestroy ()
		{
			StopAllCoroutines ();
			UnregisterHandler ();
			templateList.Clear ();
			CancelInvoke ();
		}

		public void ClickClose ()
		{
			// The close animation helper is given the name RealClose, so renaming RealClose needs
			// this string changed.
			UIUtil.PlayCloseViewAni (core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
		}

		void RealClose ()
		{
			UIMgr.instance.Close (PrefabPath);
		}

		/// <summary>
		/// Orders rewards with not got before got, then claimable before not claimable, then by
		/// required online time ascending. A got reward at 300 sorts after an unclaimed one at 900,
		/// and two unclaimed, unclaimable ones at 300 and 600 keep that order; equal keys return 0.
		/// </summary>
		public int CompareOnlineRewardInfo (OnlineRewardInfo a, OnlineRewardInfo b)
		{
			int aGot = a.IsGot ? 1 : 0;  					//默认没有领取是0，领取了是1
			int bGot = b.IsGot ? 1 : 0;
			if (aGot > bGot) {								//按照领取状态，没领取的排前面。
				return 1;
			} else if (aGot < bGot) {
				return -1;
			}
			int aCanGet = a.IsCanGet ? 1 : 0;
			int bCanGet = b.IsCanGet ? 1 : 0;
			if (aCanGet > bCanGet) {						//按照可不可领取，可领取的排前面
				return -1;
			} else if (aCanGet < bCanGet) {
				return 1;
			}
			if (a.Data.onlineTime < b.Data.onlineTime) {   //按照在线时长 由小到大
				return -1;
			} else if (a.Data.onlineTime > b.Data.onlineTime) {
				return 1;
			}
			return 0;
		}
	}
}
