/*
 * Base class for list rows in activity panels. SetBtnLabelStat sets the texts of the receive
 * button and status labels, then shows the widgets that match the row's state. The state comes
 * from a condition delegate supplied by the subclass, plus a claim flag. Both status labels are
 * optional and are null-checked throughout.
 */
using Zenlavio.Activity.Controller;
using Zenlavio.Game;

using GameBase.Language;

using UnityEngine;

namespace Zenlavio.Activity.View
{
	public class ActivityCommonListItemTemplate : MonoBehaviour
	{
		public GameObject ReceiveBtn;
		public UILabel GetRewardLabel;
		public UILabel ConditionNotReachedLabel;
		public UILabel AlreadyGotLabel;

		// condition: check this object's condition
		// got: check already got
		protected void SetBtnLabelStat(ActivityController.CheckActivityListItemConditionIsReached condition, uint got, bool showBtnWhenNotReached = false, uint getRewardLangId = 137000025u, uint alreadyGotLangId = 137000028u, uint notReachLangId = 137000026u)
		{
			// The texts are set before any visibility change, so they are right whichever widgets
			// end up shown. Callers can override the language ids.
			GetRewardLabel.text = Language.GetLanguageById(getRewardLangId);
			
			if (AlreadyGotLabel != null)
				AlreadyGotLabel.text = Language.GetLanguageById(alreadyGotLangId);

			if (ConditionNotReachedLabel != null)
				ConditionNotReachedLabel.text = Language.GetLanguageById(notReachLangId);

			// A got value of 0 means not yet claimed and 1 means claimed. Any other value falls
			// through to the same display as an unmet condition.
			if (condition())
			{
				if (got == 0)
				{
					ReceiveBtn.gameObject.SetActive(true);
					GetRewardLabel.gameObject.SetActive(true);
					if (ConditionNotReachedLabel != null)
						ConditionNotReachedLabel.gameObject.SetActive(false);
					if (AlreadyGotLabel != null)
						AlreadyGotLabel.gameObject.SetActive(false);
				}
				else if (got == 1)
				{
					ReceiveBtn.gameObject.SetActive(false);
					GetRewardLabel.gameObject.SetActive(false);
					if (ConditionNotReachedLabel != null)
						ConditionNotReachedLabel.gameObject.SetActive(false);
					if (AlreadyGotLabel != null)
						AlreadyGotLabel.gameObject.SetActive(true);
				}
				else
				{
					// Same display as the unmet branch below. The button shows only when
					// showBtnWhenNotReached is set, and without a not-reached label the reward
					// label stays visible in its place.
					ReceiveBtn.gameObject.SetActive(showBtnWhenNotReached);
					if (AlreadyGotLabel != null)
						AlreadyGotLabel.gameObject.SetActive(false);
					if (ConditionNotReachedLabel != null)
					{
						GetRewardLabel.gameObject.SetActive(false);
						ConditionNotReachedLabel.gameObject.SetActive(true);
					}
					else
					{
						GetRewardLabel.gameObject.SetActive(true);
					}
				}
			}
			else
			{
				// For example, with showBtnWhenNotReached false and both labels assigned, a locked
				// row shows only the not-reached label.
				ReceiveBtn.gameObject.SetActive(showBtnWhenNotReached);
				if (AlreadyGotLabel != null)
					AlreadyGotLabel.gameObject.SetActive(false);
				if (ConditionNotReachedLabel != null)
				{
					GetRewardLabel.gameObject.SetActive(false);
					ConditionNotReachedLabel.gameObject.SetActive(true);
				}
				else
				{
					GetRewardLabel.gameObject.SetActive(true);
				}
			}
		}
	}
}
