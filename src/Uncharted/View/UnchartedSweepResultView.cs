/*
 * Shows a sweep's progress as a growing list of rows copied from one template into a grid, driven
 * by three controller delegates. A refresh adds one row per floor result with pauses between rows,
 * then asks the controller to try opening a box. The bonus delegate appends an optional box-reward
 * row and an optional buff row, then asks the controller to sweep again. The end delegate appends
 * a closing row. Each row is placed in the grid's bottom slot and tweened to that slot again after
 * its wait.
 */
using System.Collections;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.View;
using Zenlavio.Uncharted.Controller;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Uncharted.View
{
	public class UnchartedSweepResultView : BaseView
	{
		public const string PrefabPath = "ui/uncharted/uncharted_sweep_result_view";

		public UILabel lbTitle;
		public UIScrollView svSweepResult;
		public UIGrid gdSweepResult;
		public GameObject goSweepTemplate;
		public UICenterOnChild centerOn;

		/// <summary>
		/// Reset to zero at each refresh and raised by one for every result, reward or buff row
		/// added during that round.
		/// </summary>
		private int _countForCurrentSweepRound;

		/// <summary>
		/// 扫荡记录条动画时间
		/// </summary>
		public float m_animDuration = 0.4f;
		protected override void InitFixedObjects()
		{
			lbTitle.text = Language.GetLanguageById(15005001);
		}

		protected override void RegisterDelegates()
		{
			UnchartedController.instance.refreshSweepResultDelegate += RefreshSweepResult;
			UnchartedController.instance.refreshSweepBoxAndBuffDelegate += ContinueSweepForBonus;
			UnchartedController.instance.sweepResultEndDelegate += EndSweep;
			
			// Called once on registration, so rows for any results the controller already holds
			// appear as soon as the view opens.
			RefreshSweepResult();
		}

		protected override void UnregisterDelegates()
		{
			UnchartedController.instance.refreshSweepResultDelegate -= RefreshSweepResult;
			UnchartedController.instance.refreshSweepBoxAndBuffDelegate -= ContinueSweepForBonus;
			UnchartedController.instance.sweepResultEndDelegate -= EndSweep;
		}

		public override void RealClose()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		void RefreshSweepResult()
		{
			_countForCurrentSweepRound = 0;

			StartCoroutine("RefreshSweepResultCoroutine");
		}

		IEnumerator RefreshSweepResultCoroutine()
		{
			// When earlier rounds left rows in the grid, waits one second before the new round's
			// first row, so it does not follow the previous round's last row at once.
			if (gdSweepResult.transform.childCount > 0)
			{
				yield return new WaitForSeconds(1);
			}
			
			var sweepResult = UnchartedController.instance.SweepResult;

			string critMark = null;
			for (int i = 0, count = sweepResult.Count; i < count; ++i)
			{
				var info = sweepResult[i];
			
				GameObject go = Instantiate(goSweepTemplate) as GameObject;
				go.transform.SetParent(gdSweepResult.transform, false);
				
				critMark = null;
				// Picks a crit mark from source_crit: above 150 uses text 15000003, 101 to 150
				// uses 15000002, and 100 or less leaves it null. For example, 120 gives the
				// 15000002 text.
				if (info.source_crit > 150)
				{
					critMark = Language.GetLanguageById(15000003);
				}
				else if (info.source_crit > 100)
				{
					critMark = Language.GetLanguageById(15000002);
				}
				go.GetComponent<ClearMapResultBtnView>().setData
					(Language.GetLanguageById(15005002, info.floor),
						new List<GameResData>(GameResUtil.ConvertGameResDataFromClientSource(info.sources, critMark)),  true);
				go.SetActive(true);
				// The new row is the grid's last child, so it sits one cellHeight below the row
				// before it. With cellHeight 80 and three children, it is placed at y = -160.
				go.transform.localPosition = new Vector3(0, -(gdSweepResult.transform.childCount-1) * gdSweepResult.cellHeight);

				_countForCurrentSweepRound++;
				// Waits one second after every row but the last, and half a second after the last,
				// before tweening the row.
				if (i < count - 1)
				{
					yield return new WaitForSeconds(1);
				}
				else
				{
					yield return new WaitForSeconds(0.5f);
				}
				
				// The target is worked out again from the child count after the wait, so it
				// matches the bottom slot at that moment.
				TweenPosition.Begin(go, m_animDuration, new Vector3(0, -(gdSweepResult.transform.childCount-1) * gdSweepResult.cellHeight));
			}
			
			// Reached only after every result row has been added and has had its wait.
			UnchartedController.instance.TryOpenBoxView(false);
		}
		
		void ContinueSweepForBonus()
		{
			StartCoroutine(ContinueSweepForBonusCoroutine());
		}
		
		IEnumerator ContinueSweepForBonusCoroutine()
		{
			GameObject go = null;
			
			// The reward row is added only when the controller holds a non-empty reward list. The
			// half-second waits below run either way.
			if (UnchartedController.instance.OpenBoxRewards != null && UnchartedController.instance.OpenBoxRewards.Count > 0)
			{
				go = Instantiate(goSweepTemplate) as GameObject;
				go.transform.SetParent(gdSweepResult.transform, false);
			
				go.GetComponent<ClearMapResultBtnView>().setData
					(Language.GetLanguageById(15005003),
						UnchartedController.instance.OpenBoxRewards,  true);
				go.SetActive(true);
				go.transform.localPosition = new Vector3(0, -(gdSweepResult.transform.childCount-1) * gdSweepResult.cellHeight);

				_countForCurrentSweepRound += 1;
				
				TweenPosition.Begin(go, m_animDuration, new Vector3(0, -(gdSweepResult.transform.childCount-1) * gdSweepResult.cellHeight));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			// The buff row appears when either buff property is set. Its text is built from both
			// of them.
			if (UnchartedController.instance.ChooseBuffPropBaseValue != null || UnchartedController.instance.ChooseBuffPropBasePercent != null)
			{
				go = Instantiate(goSweepTemplate) as GameObject;
				go.transform.SetParent(gdSweepResult.transform, false);
			
				go.GetComponent<ClearMapResultBtnView>().setData
					(Language.GetLanguageById(15005004, 
						UIUtil.GetPropertyDataDescribe(UnchartedController.instance.ChooseBuffPropBaseValue, UnchartedController.instance.ChooseBuffPropBasePercent, true, true)),
						new List<GameResData>(),  true);
				go.SetActive(true);
				go.transform.localPosition = new Vector3(0, -(gdSweepResult.transform.childCount-1) * gdSweepResult.cellHeight);

				_countForCurrentSweepRound += 1;
				
				TweenPosition.Begin(go, m_animDuration, new Vector3(0, -(gdSweepResult.transform.childCount-1) * gdSweepResult.cellHeight));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			// Runs after the optional rows and one second of waits in all, handing control back to
			// the controller.
			UnchartedController.instance.TrySweep();
		}

		void EndSweep()
		{
			GameObject go = null;
			
			// The closing row is added only when box rewards exist. Unlike the other paths, it
			// neither waits nor changes the round's row count.
			if (UnchartedController.instance.OpenBoxRewards != null && UnchartedController.instance.OpenBoxRewards.Count > 0)
			{
				go = Instantiate(goSweepTemplate) as GameObject;
				go.transform.SetParent(gdSweepResult.transform, false);
			
				go.GetComponent<ClearMapResultBtnView>().setData
					(Language.GetLanguageById(15005006),
						new List<GameResData>(),  true);
				go.SetActive(true);
				go.transform.localPosition = new Vector3(0, -(gdSweepResult.transform.childCount-1) * gdSweepResult.cellHeight);

				TweenPosition.Begin(go, m_animDuration, new Vector3(0, -(gdSweepResult.transform.childCount-1) * gdSweepResult.cellHeight));
			}
		}
	}
}
