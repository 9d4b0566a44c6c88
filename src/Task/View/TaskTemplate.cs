/*
 * Fills one task row from the TaskInfo that TaskProxy holds for an ID. It shows the icon and
 * quality frame, the description, the progress bar, a status block and a left-to-right strip of
 * reward icons and amounts. SetData builds the row once, after the owner has set taskID.
 * RefreshData later updates only the progress parts of the same row.
 */
using UnityEngine;
using GameBase;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.Task.Controller;
using Zenlavio.Task.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;

namespace Zenlavio.Task.View
{
	public class TaskTemplate : MonoBehaviour
	{
		public UISprite icon;
		public UISprite iconBorder;
		public UISprite iconBg;
		public UILabel describe;
		public UILabel awardLanguage;
		public UILabel tipsLabel;
		public UISlider progress;
		public UISprite statusSprite;
		public UILabel count;
		public GameObject finishTask;
		public GameObject dummyPos;
	

		public GameObject root;
		public GameObject templateRewardText;
		public GameObject templateRewardValue;
		
		/// <summary>
		/// Set by the owner before SetData so click handlers know which task the row shows; SetData
		/// itself looks the task up by its parameter.
		/// </summary>
		public uint taskID
		{
			get { return taskId; }
			set { taskId = value; }
		}

		private uint taskId;

		/// <summary>
		/// Parents without keeping world position so the row follows the grid's local layout. If
		/// the proxy has no task for the ID, it returns early and the row stays mostly unfilled.
		/// </summary>
		public void SetData(uint taskId, Transform transParent)
		{
			UIUtil.SetText(finishTask.transform, Language.GetLanguageById(10110009));

			gameObject.transform.SetParent(transParent, false);
			TaskInfo tempTaskInfo = TaskProxy.instance.GetTask(taskId);
			if (tempTaskInfo == null)
			{
				MDebug.Log("ErrorID TaskID :" + taskID);
				return;
			}

			// When the task's atlas is not loaded, the sprite falls back to the gold resource icon
			// in whatever atlas it already had.
			if (null != UIMgr.instance.GetAtlas(tempTaskInfo.data.iconAtlas))
			{
				icon.atlas = UIMgr.instance.GetAtlas(tempTaskInfo.data.iconAtlas);
				icon.spriteName = tempTaskInfo.data.iconName;
			}
			else
			{
				icon.spriteName = GameResUtil.GetBaseResIcon(Game.EBaseResType.Gold);
			}
		
			
			iconBorder.spriteName = GameResUtil.GetFrameByQuality((EQuality) tempTaskInfo.data.taskQuality);
			iconBg.spriteName = GameResUtil.GetIconBgByQuality((EQuality) (tempTaskInfo.data.taskQuality));
	
		
			describe.text = TaskUtil.GetTaskDescription(tempTaskInfo.data);
			awardLanguage.text = Language.GetLanguageById(10110004);

			// Float division gives a fraction, e.g. 3 of 10 gives 0.3; a targetVal2 of 0 yields
			// infinity or NaN instead of throwing.
			progress.value = (float) tempTaskInfo.curCount/tempTaskInfo.data.targetVal2;

			// Precedence: reward already taken beats complete, which beats in progress; only the
			// last branch shows the count label.
			if (tempTaskInfo.isGet)
			{
				progress.gameObject.SetActive(false);
				finishTask.SetActive(false);
				tipsLabel.gameObject.SetActive(true);
				count.gameObject.SetActive(false);
				tipsLabel.text = Language.GetLanguageById(10110007);
			}
            else if (tempTaskInfo.isComplete)       // 快完成的飘个彩带
			{
				finishTask.SetActive(true);
				tipsLabel.gameObject.SetActive(false);
				count.gameObject.SetActive(false);
			}
			else
			{
				finishTask.SetActive(false);
				tipsLabel.gameObject.SetActive(true);
				count.gameObject.SetActive(true);
				tipsLabel.text = Language.GetLanguageById(10110006);
				if (tempTaskInfo.data.targetWordsID != 0)
				{
					count.text = Language.GetLanguageById(tempTaskInfo.data.targetWordsID);
				}
				else
				{
					count.text = tempTaskInfo.curCount + "/" + tempTaskInfo.data.targetVal2;
				}
			}

			statusSprite.spriteName = UIUtil.GetStatusSpriteName(tempTaskInfo.isComplete ? StatusType.Enable : StatusType.Disable);
		
			// pos is a cursor starting at the dummy marker; each reward and its amount label push
			// pos.x right.
			Vector3 pos = dummyPos.transform.localPosition;

			//instantiate award
			for (int i = 0, length = tempTaskInfo.data.taskReward.Length; i < length; i++)
			{
				//show award icon
				var obj = tempTaskInfo.data.taskReward[i];
			    if (obj.subId == 132)           // 132 = 加速卡
			    {
			        GameObject sampTxt = (GameObject) Instantiate(templateRewardText);
                    sampTxt.transform.SetParent(root.transform, false);
			        sampTxt.transform.localPosition = pos;
			        sampTxt.GetComponent<UILabel>().text = Language.GetLanguageById(10130018);
			        pos.x += sampTxt.GetComponent<UILabel>().width;
                    sampTxt = null;
			    }
			    else
			    {
                    // Icons are drawn 30 wide and shifted 13 right of the cursor, so with the
                    // cursor at x 0 the icon sits at 13 and its amount label starts at 30.
                    GameResBigView baseResBigView = GameResUtil.GetBaseResBigView(root.transform);
                    baseResBigView.transform.localPosition = pos;
                    baseResBigView.transform.localPosition += new Vector3(13f, 0, 0);
                    baseResBigView.Scale = 30;
                    baseResBigView.IsShowBg = false;
                    baseResBigView.IsShowBorderFrame = false;
                    pos.x += 30;
                    baseResBigView.GameResData = tempTaskInfo.data.taskReward[i];
                }

                //show award value
                GameObject valueObj = (GameObject) Instantiate(templateRewardValue);
				valueObj.transform.SetParent(root.transform, false);
				valueObj.transform.localPosition = pos;
				valueObj.GetComponent<UILabel>().text = "x" + tempTaskInfo.data.taskReward[i].count;
				pos.x += valueObj.GetComponent<UILabel>().width;
				pos.x += 10;
                valueObj = null;
			}
		}

		/// <summary>
		/// Rereads the proxy, so the task must still exist there. It only updates the bar, the
		/// ribbon and the tip label, and writes the count as plain numbers.
		/// </summary>
		public void RefreshData()
		{
			TaskInfo tempTaskInfo = TaskProxy.instance.GetTask(taskId);

			progress.value = (float) tempTaskInfo.curCount/tempTaskInfo.data.targetVal2;

			if (!tempTaskInfo.isComplete)
			{
				finishTask.SetActive(false);
				tipsLabel.gameObject.SetActive(true);
				count.text = tempTaskInfo.curCount + "/" + tempTaskInfo.data.targetVal2;
			}
			else
			{
				finishTask.SetActive(true);
				tipsLabel.gameObject.SetActive(false);
			}
		}
	}
}
