/*
 * Shows challenge chapters in two modes, Activity and GodChallenge, each with its own scroll view
 * and grid. SwitchMapType sets the mode; RefreshUI then swaps the nodes, title, tab scales and
 * remaining-times display, and RefreshChapters rebuilds the grid from MapProxy's activity list. In
 * GodChallenge mode a row of toggles filters chapters by a 1-based index compared to each
 * activity's country. Each built button is recorded by festival ID, which lets OpenChapterWithFunc
 * wait for the grid and then click the button for a given function. Proxy events for level
 * changes, activity notices, daily refresh and purchases keep the list and counts current.
 */
namespace Zenlavio.Map.View {
	using System.Collections.Generic;

	using UnityEngine;

	using GameBase.Language;
	using GameBase.ResMgr;

	using Zenlavio;
	using Zenlavio.Activity.Model;
	using Zenlavio.Game;
	using Zenlavio.Game.Model;
	using Zenlavio.Map.Controller;
	using Zenlavio.Map.Model;
	using Zenlavio.Protocol;
	using Zenlavio.UI;
	using Zenlavio.Util;
	//闯关活动界面
	public class SelectChallengeChapterView : BaseView {

		public const string m_strPrefabPath = "ui/map/select_challenge_chapter_view";

		public UILabel lbTitle;
		public UILabel lbGoActivityBtn;
		public UILabel lbGoGodChallengeBtn;

		public Transform trsGoActivityBtn;
		public Transform trsGoGodChallengeBtn;

		public GameObject goActivityNode;
		public GameObject goGodChallengeNode;

		public List<UIToggle> godChallengeToggles;
		public Transform trsChosenToggleMark;

		public UIScrollView svActivityChapters;
		public UIGrid gdActivityChapters;
		public UIScrollView svGodChallengeChapters;
		public UIGrid gdGodChallengeChapters;
		
		public GameObject goChapterTemplate;
		
		public GameObject m_TotalRemainTimesGroup;
		public UILabel lbTotalRemainTimesWord;
		public UILabel m_TotalRemainTimesLabel;
		public GameObject buyTimesBtn;

		public UITexture texBg;
		public Transform labelWeiT;
		public Transform labelShuT;
		public Transform labelWuT;
		public Transform labelQunxiongT;

		/// <summary>
		/// Set only through SwitchMapType; it selects the grid, the filter, and the subtype passed
		/// to the remaining-times and buy calls.
		/// </summary>
		private EMapSubType m_eCurMapSubType;

		/// <summary>
		/// Per-button delay unit, passed with each button's index to SetTempletValue.
		/// </summary>
		public float tweenScaleDelayUnitTimer = 1f;

		/// <summary>
		/// 1-based: the toggle at list index i gives i + 1, which is compared to
		/// ActivityInfo.data.country.
		/// </summary>
		private int _godChallengeCurrentIndex = 1;
		
		/// <summary>
		/// Maps festivityID to the buttons in the current grid; it is cleared with every grid
		/// clear, so it only holds live buttons.
		/// </summary>
		private Dictionary<uint, ChapterBtnView> m_dictChapterBtns = new Dictionary<uint, ChapterBtnView>();

		protected override void InitFixedObjects()
		{
			this.lbGoActivityBtn.text = Language.GetLanguageById(14000003);
			this.lbGoGodChallengeBtn.text = Language.GetLanguageById(14000009);
			this.lbTotalRemainTimesWord.text = Language.GetLanguageById(10171009);

			this.texBg.mainTexture = ResMgr.instance.Load<Texture>("texture/huodongbeijing");

		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		protected override void RegisterDelegates()
		{
			GameProxy.instance.setBaseResHandler += Proc_PlayerLvUp;
			MapProxy.instance.Event_ActivityNotifyHandler += Proc_ActivityNotify;
			MapProxy.instance.DailyRefreshHandler += this.DailyRefresh;
			GameProxy.instance.refreshPurchaseTimesDelegate += BuyTotalTimesSuccessHandler;
		}

		protected override void UnregisterDelegates()
		{
			GameProxy.instance.setBaseResHandler -= Proc_PlayerLvUp;
			MapProxy.instance.Event_ActivityNotifyHandler -= Proc_ActivityNotify;
			MapProxy.instance.DailyRefreshHandler -= this.DailyRefresh;
			GameProxy.instance.refreshPurchaseTimesDelegate -= BuyTotalTimesSuccessHandler;
		}

		public override void RealClose()
		{
			UIMgr.instance.Close(m_strPrefabPath);
		}

		public void ClickGoActivityChapter()
		{
			// Repeat taps on the active tab do nothing.
			if (m_eCurMapSubType == EMapSubType.Activity)
			{
				return;
			}
			this.SwitchMapType(EMapSubType.Activity);
		}

		public void ClickGoGodChallengeChapter()
		{
			if (m_eCurMapSubType == EMapSubType.GodChallenge)
			{
				return;
			}
			this.SwitchMapType(EMapSubType.GodChallenge);
			// Resets the filter to the first toggle and moves the mark onto it.
			_godChallengeCurrentIndex = 1;
			SetChosenMarkPosition(godChallengeToggles[0]);
		}

		// 武将试炼的6个分类英雄头像的若干按钮
		public void ClickGodChallengeTag(UIToggle obj) {
			// Toggle callbacks also fire on deselect, so only the newly selected toggle acts.
			if (!obj.value) {
				return;
			}

			SetChosenMarkPosition(obj);
			ClearUIGridChildren(gdGodChallengeChapters, svGodChallengeChapters);
			// Example: the third toggle in godChallengeToggles has IndexOf 2, which gives filter
			// 3.
			this._godChallengeCurrentIndex = godChallengeToggles.IndexOf(obj) + 1;
			this.RefreshChapters();
		}

		private void SetChosenMarkPosition(UIToggle obj) {
			trsChosenToggleMark.position = obj.transform.position;
		}

		private void ClearUIGridChildren(UIGrid grid, UIScrollView sv) {
			// Destroys the current buttons, then repositions the grid and resets the scroll so the
			// empty grid starts at the top; the dictionary is emptied too, so no destroyed button
			// can still be found.
			TransformUtil.ClearChildren(grid.transform, true);
			grid.Reposition();
			sv.ResetPosition();
			this.m_dictChapterBtns.Clear();
		}

		public void ClickChapterBtn(ChapterBtnView cbv)
		{
			if (cbv == null)
			{
				return;
			}

			// 活动未开启，不做操作
			FunctionData activityData = FunctionData.GetFunctionData(cbv.m_ActivityInfo.data.functionId);
			// Clicks on hidden activities are silently ignored.
			if (activityData.isShow == false)
			{
				return;
			}
			else
			{
				PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;

				uint playerVipLevel = playerInfo.GetBaseRes(EBaseResType.VipLevel);
				// The VIP gate applies only when VIP is shown; a lower VIP level shows an error
				// message and stops.
				if (GameProxy.instance.ShowVip() && playerVipLevel < activityData.vipLevel)
				{
					Alert.FlyWordErr(Language.GetLanguageById(136000009u));
                    return;
                }
			}
			// A closed function stops here with no message.
			if (!GameProxy.instance.FunctionIsOpen((FunctionType)cbv.m_ActivityInfo.data.functionId))
			{
				return;
			}

			ChapterInfoView civ = UIMgr.instance.Open<ChapterInfoView>("ui/map/chapter_info_view");
			civ.SetActivityInfoAndType(cbv.m_ActivityInfo);
			// The opened info view is also stored on UIUtil for other code to use.
			UIUtil.m_ChapterInfoView = civ;
		}

		public void ClickBuyTimes()
		{
			MapController.instance.ShowBuyMapCount(m_eCurMapSubType, null);
		}

		public void ClickBackToHome()
		{
			UIMgr.instance.Close(EUILayer.PanelMin);
		}

		private void Proc_PlayerLvUp(EBaseResType eBaseResType, uint oldValue, uint newValue)
		{
			// Only level changes rebuild the list; other base resource changes are ignored.
			if (eBaseResType != EBaseResType.Level)
			{
				return;
			}
			this.RefreshChapters();
		}

		private void Proc_ActivityNotify(uint uiActivityID, uint uiOpen)
		{
			this.RefreshChapters();
		}

		private void BuyTotalTimesSuccessHandler()
		{
			this.ResetTotalRemainTimes();
		}

		private void DailyRefresh()
		{
			this.ResetTotalRemainTimes();
		}

		protected override void Start()
		{
			base.Start();
			UIUtil.SetText(this.labelWeiT, Language.GetLanguageById(100100511));
			UIUtil.SetText(this.labelShuT, Language.GetLanguageById(100100512));
			UIUtil.SetText(this.labelWuT, Language.GetLanguageById(100100513));
			UIUtil.SetText(this.labelQunxiongT, Language.GetLanguageById(100100514));
		}
		

		public void SwitchMapType(EMapSubType type)
		{
			this.m_eCurMapSubType = type;
			this.RefreshUI();
			this.RefreshChapters();
		}


		private void RefreshChapters()
		{

			UIScrollView sv;
			UIGrid grid;
			// Any mode other than GodChallenge uses the activity grid.
			switch (m_eCurMapSubType)
			{
				case EMapSubType.GodChallenge:
					sv = svGodChallengeChapters;
					grid = gdGodChallengeChapters;
					break;
				case EMapSubType.Activity:
				default:
					sv = svActivityChapters;
					grid = gdActivityChapters;
					break;
			}

			ClearUIGridChildren(grid, sv);
			
			List<ActivityInfo> activityInfoList = MapProxy.instance.GetActivityInfoList();
			ActivityInfo ai;
			int activityIndex = 0;
			for (int i = 0, icount = activityInfoList.Count; i < icount; i++)
			{
				ai = activityInfoList[i];
				// Keeps challenge entries only in GodChallenge mode, and non-challenge entries
				// only in other modes.
				if (ai.IsChallengeInfo != (m_eCurMapSubType == EMapSubType.GodChallenge)) {
					continue;
				}
				if (m_eCurMapSubType == EMapSubType.GodChallenge) {
					if (ai.data.country != _godChallengeCurrentIndex) {
						continue;
					}
				}
				// activityIndex counts only kept entries, so buttons get 0, 1, 2 with no gaps: the
				// list [challenge, activity, activity] in Activity mode gives 0 and 1.
				CloneChapterBtn(grid.transform, goChapterTemplate, ai, activityIndex++);
			}
			grid.Reposition();

			activityInfoList = null;
		}

		private void CloneChapterBtn(Transform parentTrans, GameObject goTemplet, ActivityInfo ai, int activityIndex) {
			if (null == goTemplet || ai == null) {
				// A null template or null activity info throws and stops the refresh.
				throw new System.Exception("Clone chapter btn failed: null activity info.");
			} else {
				GameObject goClone = UnityEngine.Object.Instantiate(goTemplet) as GameObject;
				// Passing false keeps the template's local position, rotation and scale under the
				// grid.
				goClone.transform.SetParent(parentTrans, false);
				ChapterBtnView view = goClone.GetComponent<ChapterBtnView>();
				
				// 参数：ai, 活动 index
				view.SetTempletValue(ai, activityIndex, tweenScaleDelayUnitTimer);
				
				// For a repeated festivityID only the first button is recorded, though later ones
				// are still shown.
				if (!this.m_dictChapterBtns.ContainsKey(ai.data.festivityID))
				{
					this.m_dictChapterBtns.Add(ai.data.festivityID, view);
				}
				
				// The clone is activated only after setup, so it appears with its values already
				// set.
				goClone.SetActive(true);
			}
		}
		
		

		private void RefreshUI()
		{
			// Other subtypes leave the nodes, title and scales unchanged but still reset the
			// counts.
			switch (this.m_eCurMapSubType)
			{
				case EMapSubType.Activity:
					goActivityNode.SetActive(true);
					goGodChallengeNode.SetActive(false);
					
					lbTitle.text = Language.GetLanguageById(14000003);
					this.trsGoActivityBtn.localScale = Vector3.one;
					// The inactive tab is drawn at 0.7 scale and the active one at full size.
					this.trsGoGodChallengeBtn.localScale = new Vector3(0.7f, 0.7f, 0.7f);
					break;
				case EMapSubType.GodChallenge:
					goActivityNode.SetActive(false);
					goGodChallengeNode.SetActive(true);
					
					lbTitle.text = Language.GetLanguageById(14000009);
					this.trsGoGodChallengeBtn.localScale = Vector3.one;
					this.trsGoActivityBtn.localScale = new Vector3(0.7f, 0.7f, 0.7f);
					break;
			}

			this.ResetTotalRemainTimes();
		}

		private void ResetTotalRemainTimes()
		{
			bool bHasTotalRemainTimes = false;
			uint uiRemainTimes = 0U;
			uint uiTotalTimes = 0U;
			// MapProxy fills in the remaining and total counts, and whether the current subtype
			// has a total limit.
			MapProxy.instance.CalTotalRemainTimes(this.m_eCurMapSubType, out uiRemainTimes, out uiTotalTimes, out bHasTotalRemainTimes);
			this.m_TotalRemainTimesGroup.SetActive(bHasTotalRemainTimes);

			// The buy button is shown whether or not a total limit exists.
			this.buyTimesBtn.SetActive(true);

			if (bHasTotalRemainTimes)
			{
				// Formatted with the remaining count first, then the total.
				this.m_TotalRemainTimesLabel.text = Language.GetLanguageById(10171007, new object[] { uiRemainTimes, uiTotalTimes });
			}
		}

		public void OpenChapterWithFunc(FunctionType functionType) {
			// Runs as a coroutine so it can be called before the grid is built.
			StartCoroutine(DelayOpenSpecificChapter(functionType));
		}

		private System.Collections.IEnumerator DelayOpenSpecificChapter(FunctionType functionType) {
			// Waits one frame at a time until at least one button is recorded, and keeps waiting
			// as long as the list stays empty.
			while (m_dictChapterBtns.Count <= 0) {
				yield return 0;
			}

			foreach (ChapterBtnView view in m_dictChapterBtns.Values) {
				// The first recorded button with a matching function ID gets a normal click with
				// all its checks; if none matches, nothing happens.
				if (view.m_ActivityInfo != null && view.m_ActivityInfo.data.functionId == (uint)functionType) {
					ClickChapterBtn(view);
					break;
				}
			}
		}
	}
}
