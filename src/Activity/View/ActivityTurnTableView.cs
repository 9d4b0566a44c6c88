/*
 * Drives the turntable (lucky-draw) activity panel. SetData fills the labels and prize cells from
 * the activity, and the spin buttons show a mask and send a reward request with mode 0, 1 or 2.
 * The proxy's RefreshTurnTableInfoHandler then calls UpdateTurnTablePrizeInfos, which maps the
 * returned awards to cell indices and starts the TurnTableSwitch coroutine. That coroutine steps a
 * highlight around resList and fires a flying-icon effect for each award won. When the last award
 * is revealed, it hides the mask, stops the spin sound and stores the stopping cell in
 * ActivityProxy.turnTablePlayIndex, so the next spin starts from there.
 */
using UnityEngine;
using System.Collections;
using Zenlavio.Activity.Model;
using Zenlavio.Protocol;
using Zenlavio.UI.Component;
using Zenlavio.Activity.Controller;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using System.Collections.Generic;
using Zenlavio.Mgr;
using Zenlavio.UI;
using Zenlavio.Hero;
using Zenlavio.Helper;

namespace Zenlavio.Activity.View
{
	public class ActivityTurnTableView : ActivityBaseView
	{
		public const string m_strPrefabPath = "ui/activity/turn_table_view";
		
		private const string TEXTURE_BG = "huodongbeijing";
		
		public UILabel oneTime;
		public UILabel tenTime;
		public UILabel hundredTime;
		public UILabel ownTicketCount;
		public UILabel todayCount;
		public UILabel totalCount;
		public UITable table;
		public UIScrollView scrollView;
		public ActivityTurnTablePrizeTemplate awards;
		/// <summary>
		/// Inactive prototype that CloneMoveEffect copies for every award; each copy flies from a
		/// prize cell to targetTransForm.
		/// </summary>
		public TrunTableMoveTemplate moveEffectTemplate; 
		public UITexture texture_character;
		public UITexture texture_bg;
		
		
		/// <summary>
		/// Prize cells in wheel order; a cell's position in this list is the index TurnTableSwitch
		/// highlights and matches against.
		/// </summary>
		public List<ActivityTurnTableResView> resList = new List<ActivityTurnTableResView>();
		public float durationUp = 0.1f;			//动画上升过程时间
		public float durationDown = 0.2f;		//动画下降过程时间
		
		/// <summary>
		/// Seconds spent on each cell during the fast laps of a 1, 10 or 100 spin; the last two
		/// laps of any spin always use oneSwitchTime, which slows the wheel before it stops.
		/// </summary>
		public float oneSwitchTime = 0.2f;
		public float tenSwitchTime = 0.05f;
		public float hundredSwitchTime = 0.01f;
		
		public float effectMoveDuration = 1f;
		
		/// <summary>
		/// Ticket resource, taken from values2[0].source[0] in SetData; stays null when that path
		/// is empty, and UpdateTicketCount then shows an empty name and a count of 0.
		/// </summary>
		ClientSource cs = null;
		
		
		public Transform effectParent;
		
		public Transform targetTransForm;
		
		
		private ClientActivity currData = null;
		
		
		#region override

		
		void Awake()
		{
			// Subscribed for the view's lifetime and removed in OnDestroy, so a draw result
			// reaching a destroyed view does not touch its labels.
			ActivityProxy.instance.RefreshTurnTableInfoHandler += UpdateTurnTablePrizeInfos;
		}
		

		
		void OnDestroy()
		{
			ActivityProxy.instance.RefreshTurnTableInfoHandler -= UpdateTurnTablePrizeInfos;
			
			StopCoroutine("TurnTableSwitch");
		}
		
		void Start()
		{
			//设置背景
			texture_bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
			
			texture_character.material = HeroUtil.LoadHeroBodyMat("body_guanyu");
		}

		public override void SetData (ClientActivity data)
		{
			base.SetData (data);
			
			currData = data;
			
			//设置按钮文字
			oneTime.text = GameBase.Language.Language.GetLanguageById(137000200);
			tenTime.text = GameBase.Language.Language.GetLanguageById(137000201);
			hundredTime.text = GameBase.Language.Language.GetLanguageById(137000202);
			
			// Every level is checked, so an activity without a ticket entry leaves cs as it was
			// instead of throwing.
			if(data.values2!=null && data.values2.Count>0 && data.values2[0].source!=null && data.values2[0].source.Count>0)
			{
				cs = data.values2[0].source[0];
			}
			
			UpdateTicketCount();
			
			todayCount.text = GameBase.Language.Language.GetLanguageById(137000204, GameProxy.instance.GetRefreshCount(ERefershType.TurnTableTimes));
			totalCount.text = GameBase.Language.Language.GetLanguageById(137000205, data.value);
			
			// Reward entries are matched to cells by position; extra entries beyond resList are
			// skipped, and a count mismatch is only logged.
			if(data.rewards!=null && data.rewards.Count>0 && data.rewards[0].source!=null && data.rewards[0].source.Count>0)
			{
				if(data.rewards[0].source.Count != resList.Count)
				{
					Debug.LogWarning("turn table count error !!!");
				}
				List<GameResData> tempList = GameResUtil.ParseGameResDataList(data.rewards[0].source, null);
				for(int i=0,imax=tempList.Count;i<imax;i++)
				{
					if(i>=resList.Count)
					{
						continue;
					}
					// Each cell also gets the stored play index, so the cells start from where the
					// previous spin stopped.
					resList[i].SetInfo(tempList[i],durationUp, durationDown,(uint)ActivityProxy.instance.turnTablePlayIndex);
				}
			}
			
			awards.Init();
			
			table.Reposition();
			
			scrollView.ResetPosition();
		}
		
		#endregion
		
		#region private method 
		

		private void UpdateTicketCount()
		{
			uint num = 0;
			string name = string.Empty;
			if(cs!=null)
			{
				name = GameResUtil.GetGameResName(new GameResData(cs));
				num = GameResUtil.GetGameResCount(new GameResData(cs),true);
			}
			
			ownTicketCount.text = GameBase.Language.Language.GetLanguageById(137000203,name,num);
		}
		
		
		/// <summary>
		/// Draw result callback: actid must match the shown activity, trunNum is the spin count (1,
		/// 10 or 100), and todayNum/totalNum replace the counters set in SetData.
		/// </summary>
		public void UpdateTurnTablePrizeInfos(uint actid, uint trunNum, List<ClientSource> awardList, uint todayNum, uint totalNum)
		{
			if(currData == null)
			{
				return;
			}
			
			if(actid!=currData.id)
			{
				return;
			}
						
			//开始动画
			StopCoroutine("TurnTableSwitch");
			
			// A null list means the server returned no awards; then no animation runs and the mask
			// from the click handler is removed here, since the coroutine would otherwise be what
			// removes it.
			List<uint> awardIDList = GetAwardIDList(awardList);
			if(awardIDList == null)
			{
				Alert.HideMaskView();
			}
			else
			{
				StartCoroutine(TurnTableSwitch(trunNum, awardIDList));
				SoundMgr.PlayEff(UIMgr.instance.gameObject,GameData.GetGameData().soundUITurnTable,5,true);
			}
			
			UpdateTicketCount();
			
			todayCount.text = GameBase.Language.Language.GetLanguageById(137000204,todayNum);
			totalCount.text = GameBase.Language.Language.GetLanguageById(137000205,totalNum);
			
			table.Reposition();
		}
		
		/// <summary>
		/// Converts awards to cell indices: for each award, every cell with the same subId and
		/// count adds its resIndex. Duplicate awards add duplicate indices, which GetResDic later
		/// counts.
		/// </summary>
		private List<uint> GetAwardIDList(List<ClientSource> awardList)
		{
			List<uint> tempAwardList = new List<uint>();
			
			// Returns null on no awards; the caller then hides the mask without running the
			// animation.
			if(awardList == null || awardList.Count == 0)
			{
				return null;
			}
			
			for(int i=0,imax=awardList.Count;i<imax;i++)
			{
				for(int j=0,jmax=resList.Count;j<jmax;j++)
				{
					if(awardList[i].sourceId == resList[j].res.subId && awardList[i].sourceNum == resList[j].res.count)
					{
						tempAwardList.Add((uint)resList[j].resIndex);
					}
				}
			}
			
			return tempAwardList;
		}
		
		
		/// <summary>
		/// Spawns one flying copy of moveEffectTemplate under effectParent, resets its scale and
		/// rotation, and plays it from the given position to the target over effectMoveDuration.
		/// </summary>
		private void CloneMoveEffect(GameResData res, Vector3 from, Vector3 to)
		{
			GameObject go = Instantiate(moveEffectTemplate.gameObject) as GameObject;
			
			TrunTableMoveTemplate templateMove = go.GetComponent<TrunTableMoveTemplate>();
			
			templateMove.transform.parent = effectParent;
			
			templateMove.transform.localScale = Vector3.one;
			templateMove.transform.localRotation = Quaternion.identity;
			
			templateMove.gameObject.SetActive(true);
			
			
			templateMove.Play(from, to,effectMoveDuration,res);
		}
		
		#endregion 
		
		#region 点击事件

		
		/// <summary>
		/// All three spin handlers show the mask first; it stays up until the result is handled,
		/// either in UpdateTurnTablePrizeInfos or at the end of TurnTableSwitch.
		/// </summary>
		public void ClickTrunOneTimeHandler()
		{
			Alert.ShowMaskView();
			
			ActivityController.instance.RequestActivityReward(currData.id, 0, string.Empty);
		}
		
		public void ClickTrunTenTimeHandler()
		{
			Alert.ShowMaskView();

			ActivityController.instance.RequestActivityReward(currData.id, 1, string.Empty);
		}
		
		public void ClickTrunHundredTimeHandler()
		{
			Alert.ShowMaskView();

			ActivityController.instance.RequestActivityReward(currData.id, 2, string.Empty);
		}
		
		/// <summary>
		/// Lap 0 is an idle lap, and each later lap reveals oneTurnCount awards. Example for 10
		/// spins: 11 laps, and laps 1-10 each reveal awardIDList[lap-1]. A 100 spin is shortened to
		/// 25 reveal laps of 4 awards each, still 100 awards, at 0.01 s per cell except in the last
		/// two laps. A single spin has 2 laps, both at oneSwitchTime.
		/// </summary>
		public IEnumerator TurnTableSwitch(uint turnCount, List<uint> awardIDList)
		{
			float tempTime = oneSwitchTime;
			if(turnCount == 10)
			{
				tempTime = tenSwitchTime;
			}
			else if(turnCount == 100)
			{
				turnCount = 25;
				tempTime = hundredSwitchTime;
			}
						
			float runTime = oneSwitchTime;
			
			bool isStop = false;
			
			int absIndex = 0;
			
			int startIndex = ActivityProxy.instance.turnTablePlayIndex;
			
			uint totalCount = turnCount + 1;
			
			uint oneTurnCount = 1;
			if(turnCount == 25)
			{
				oneTurnCount = 4;
			}
			
			for(int i=0;i<totalCount;i++)
			{
				if(totalCount>2&&i<(totalCount-2))
				{
					runTime = tempTime;
				}
				else
				{
					runTime = oneSwitchTime;
				}
				
				if(i==(totalCount-1))
				{
					isStop = true;
				}
				
				int turnIndex = i;
				
				Dictionary<uint,uint> selectResIndexDic = new Dictionary<uint, uint>();
				if(i>0)
				{
					// Start offset in awardIDList for this lap; for the 100 spin, lap 3 takes
					// awards 8 to 11.
					turnIndex = (i-1)*(int)oneTurnCount;
					GetResDic(oneTurnCount,(uint)turnIndex,awardIDList, out selectResIndexDic);
				}
				
				// Walks every cell once, starting at startIndex and wrapping. With 12 cells and
				// startIndex 9, the order is 9, 10, 11, 0, 1, ... 8.
				for(int j = startIndex, max = resList.Count + startIndex; j < max; j++)
				{
					if(j >= resList.Count)
					{
						absIndex = j - resList.Count;
					}
					else
					{
						absIndex = j;
					}
					
					ActivityTurnTableResView attrv = resList[absIndex];
					
					if(i>0)
					{						
						// A selected cell pays out all its awards for this lap at once, then is
						// removed so the stop test below knows when the final lap has nothing left
						// to reveal.
						if(selectResIndexDic.ContainsKey((uint)absIndex))
						{
							UpdateReward(absIndex,selectResIndexDic[(uint)absIndex]);
							selectResIndexDic.Remove((uint)absIndex);
							attrv.Play((uint)absIndex,(isStop && selectResIndexDic.Count==0));
							
							if(isStop && selectResIndexDic.Count==0)
							{
								// The early exit on the final lap leaves the highlight on the last
								// prize cell rather than finishing the lap.
								ActivityProxy.instance.turnTablePlayIndex = absIndex;					//使得动画从中奖处开始
								
								Alert.HideMaskView();
								
								SoundMgr.ClearAllEff();
								
								yield break;
							}
						}
						else
						{
							attrv.Play(0,false);
						}
					}
					else
					{
						attrv.Play(0,false);
					}
										
					yield return new WaitForSeconds(runTime);
				}
			}
		}
		
		
		/// <summary>
		/// Counts how often each cell index occurs among onceCount awards starting at startIndex.
		/// Example: awards 3, 3, 7, 3 give {3: 3, 7: 1}.
		/// </summary>
		private void GetResDic(uint onceCount, uint startIndex, List<uint> awardIDList, out Dictionary<uint,uint> selectResIndexDic)
		{
			selectResIndexDic = new Dictionary<uint, uint>();
			for(int i=0;i<onceCount;i++)
			{
				if(selectResIndexDic.ContainsKey(awardIDList[(int)startIndex+i]))
				{
					selectResIndexDic[awardIDList[(int)startIndex+i]] = selectResIndexDic[awardIDList[(int)startIndex+i]] + 1;
				}
				else
				{
					selectResIndexDic.Add(awardIDList[(int)startIndex+i], 1);
				}
			}
			
		}
		
		/// <summary>
		/// Runs once per copy won; each pass launches one flying icon, adds the resource to the
		/// proxy's award list and refreshes the award panel.
		/// </summary>
		private void UpdateReward(int index, uint times)
		{
			for(int i=0;i<times;i++)
			{
				//飞珍珠效果
				CloneMoveEffect(resList[index].res, (resList[index].transform.localPosition+resList[index].transform.parent.localPosition), targetTransForm.localPosition);
				
				ActivityProxy.instance.UpdateAwardList(resList[index].res);
				
				awards.UpdateInfo();
				
				table.Reposition();
			}
		}
		
		#endregion
	}
}
