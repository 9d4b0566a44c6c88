/*
 * Shows the guild war screen, with the player's guild on one side, the current opponent on the
 * other, a countdown and a scrolling list of war messages. While registered, the view listens to
 * GuildController events. A war-info refresh fills the opponent panel and starts UpdateRemainTime
 * on a one-second repeat. Each tick counts _remainTime down and switches labels and buttons
 * between the waiting state and the in-progress state. At zero it requests fresh war info.
 * Messages are rebuilt from GuildProxy.WarMessages whenever the message event fires, and leaving
 * the guild closes the view by its prefab path.
 */
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using GuildInfo = Zenlavio.Guild.Model.GuildInfo;
using Zenlavio.Protocol;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Rank.Controller;

namespace Zenlavio.Guild.View
{
	public class GuildWarView : BaseView
	{
		public const string PrefabPath = "ui/guild/guild_war_view";

		public UILabel lbTitle;
		public UILabel lbFightButton;
		public UILabel lbRankingButton;

		public UILabel lbRemainTimes;

		public UILabel lbMyGuildName;
		public UILabel lbMyGuildLevel;
		public UILabel lbMyGuildMemeberCount;
		public UILabel lbMyGuildLeader;
		public UILabel lbMyGuildTotalPower;
		public UISprite spMyGuildIcon;

		public UILabel lbOppGuildName;
		public UILabel lbOppGuildLevel;
		public UILabel lbOppGuildMemeberCount;
		public UILabel lbOppGuildLeader;
		public UILabel lbOppGuildTotalPower;
		public UISprite spOppGuildIcon;

		public GameObject btnChooseOpponent;
		public GameObject btnBattle;
		public GameObject countDownNode;
		public UILabel lbRemainTime;

		public UIScrollView svDetails;
		public GameObject templateLabelWarResult;
		
		/// <summary>
		/// Seconds left in the current phase. It is unsigned, so every decrement is guarded by a
		/// check above zero to keep it from wrapping to uint.MaxValue.
		/// </summary>
		private uint _remainTime;
		
		/// <summary>
		/// Sets the fixed labels, hides the battle button and the remaining-times label, and fills
		/// in the player's guild. It clears the opponent panel with the choose button hidden, then
		/// asks for war info; the opponent side fills in when RefreshWarInfo runs.
		/// </summary>
		protected override void InitFixedObjects()
		{
			lbTitle.text = Language.GetLanguageById(14401007);
			lbFightButton.text = Language.GetLanguageById(14449000);
			lbRankingButton.text = string.Empty;
			
			btnBattle.SetActive(false);
			this.lbRemainTimes.gameObject.SetActive(false);
			
			InitMyGuildInfo();
			InitOppGuildInfo(null, true);

			GuildController.instance.SendRetrieveWarInfoRequest();
		}
		
		protected override void RegisterDelegates()
		{
			GuildController.instance.leftGuildHandler += LeftGuildProcess;
			GuildController.instance.refreshWarInfoHandler += RefreshWarInfo;
			GuildController.instance.refreshWarMsgHandler += RefreshWarMessage;
			GuildController.instance.refreshWarExpHandler += RefreshMyGuildWarExp;
		}

		protected override void UnregisterDelegates()
		{
			GuildController.instance.leftGuildHandler -= LeftGuildProcess;
			GuildController.instance.refreshWarInfoHandler -= RefreshWarInfo;
			GuildController.instance.refreshWarMsgHandler -= RefreshWarMessage;
			GuildController.instance.refreshWarExpHandler -= RefreshMyGuildWarExp;
		}

		public override void RealClose()
		{
			UI.UIMgr.instance.Close(PrefabPath);
		}
		
		private void InitMyGuildInfo()
		{
			// With no guild data there is nothing to show, so the view closes itself instead.
			if (null != GuildProxy.instance.MyGuildInfo)
			{
				GuildInfo currMyGuildInfo = GuildProxy.instance.MyGuildInfo;
				lbMyGuildName.text = currMyGuildInfo.name;
				lbMyGuildLevel.text = Language.GetLanguageById(14440001, currMyGuildInfo.level);
				lbMyGuildMemeberCount.text = Language.GetLanguageById(14440002, currMyGuildInfo.memberCount, currMyGuildInfo.maxMemberCount);
				lbMyGuildLeader.text = Language.GetLanguageById(14440003, currMyGuildInfo.leaderName);
				lbMyGuildTotalPower.text = Language.GetLanguageById(14440004, currMyGuildInfo.warExp);
				spMyGuildIcon.atlas = UI.UIMgr.instance.GetAtlas("guild_icon");
				spMyGuildIcon.spriteName = currMyGuildInfo.photo.ToString();
			}
			else
			{
				LeftGuildProcess();
			}
		}

		/// <summary>
		/// Null clears every opponent field but keeps the localized templates, with empty
		/// arguments, and hides the countdown. In that case the choose-opponent button appears only
		/// after war info has arrived (isOnInitUI false) and only if the guild position value is 2
		/// or lower. A non-null opponent fills the panel and hides the choose button.
		/// </summary>
		private void InitOppGuildInfo(ClientGuildInfo oppGuildInfo, bool isOnInitUI)
		{
			if (null == oppGuildInfo)
			{
				lbOppGuildName.text = string.Empty;
				lbOppGuildLevel.text = Language.GetLanguageById(14440001, string.Empty);
				lbOppGuildMemeberCount.text = Language.GetLanguageById(14440002, string.Empty, string.Empty);
				lbOppGuildLeader.text = Language.GetLanguageById(14440003, string.Empty);
				lbOppGuildTotalPower.text = Language.GetLanguageById(14440004, string.Empty);
				spOppGuildIcon.spriteName = string.Empty;
				
				countDownNode.SetActive(false);
				
				if (!isOnInitUI
					&& null != GuildProxy.instance.MyGuildInfo
					&& GuildProxy.instance.MyGuildInfo.myPosition <= 2)
				{
					btnChooseOpponent.SetActive(true);
				}
				else
				{
					btnChooseOpponent.SetActive(false);
				}
			}
			else
			{
				btnChooseOpponent.SetActive(false);
				
				lbOppGuildName.text = oppGuildInfo.info.name;
				lbOppGuildLevel.text = Language.GetLanguageById(14440001, oppGuildInfo.info.level);
				lbOppGuildMemeberCount.text = Language.GetLanguageById(14440002, oppGuildInfo.membernum, oppGuildInfo.membermax);
				lbOppGuildLeader.text = Language.GetLanguageById(14440003, oppGuildInfo.leadername);
				lbOppGuildTotalPower.text = Language.GetLanguageById(14440004, oppGuildInfo.info.guildwar_enemy_exp);
				spOppGuildIcon.atlas = UI.UIMgr.instance.GetAtlas("guild_icon");
				spOppGuildIcon.spriteName = oppGuildInfo.info.photo.ToString();
				
				this.lbRemainTime.text = Language.GetLanguageById(14440005, "N/A");
			}
		}

		private void CloneWarResult(string result)
		{
			GameObject newChild = Instantiate(templateLabelWarResult.gameObject) as GameObject;
			newChild.transform.SetParent(this.svDetails.transform, false);
			newChild.GetComponent<UILabel>().text = result;
			newChild.transform.localPosition = GenResultPosition(newChild.GetComponent<UILabel>().height);
			newChild.SetActive(true);
		}

		/// <summary>
		/// Runs once a second from RefreshWarInfo's InvokeRepeating. IsWarInProgress picks between
		/// the waiting state and the in-progress state, each with its own localized format. In the
		/// waiting state the battle button and remaining-times label are hidden. In the in-progress
		/// state the battle button shows, and the remaining-times label shows only when an enemy is
		/// set. At zero the tick stops itself and requests new war info.
		/// </summary>
		private void UpdateRemainTime()
		{
			if (_remainTime > 0)
			{
				if (!this.countDownNode.activeSelf)
				{
					this.countDownNode.SetActive(true);
				}

				if (!GuildController.instance.IsWarInProgress)
				{
					lbRemainTime.text = Language.GetLanguageById(14440007, TimeUtil.FormatTimeToHMS(this._remainTime));
					lbRankingButton.text = Language.GetLanguageById(14440021);
					btnBattle.SetActive(false);
					this.lbRemainTimes.gameObject.SetActive(false);

					if (_remainTime > 0)
					{
						_remainTime -= 1;
					}
				}
				else
				{
					lbRemainTime.text = Language.GetLanguageById(14440005, TimeUtil.FormatTimeToHMS(this._remainTime));
					lbRankingButton.text = Language.GetLanguageById(14440020);

					if (null != GuildController.instance.CurrentInWarEnemy)
					{
						this.lbRemainTimes.gameObject.SetActive(true);
					}
					else
					{
						this.lbRemainTimes.gameObject.SetActive(false);
					}
					
					btnBattle.SetActive(true);
					
					if (_remainTime > 0)
					{
						_remainTime -= 1;
					}
				}
			}
			else
			{
				this.countDownNode.SetActive(false);
				CancelInvoke();
				GuildController.instance.SendRetrieveWarInfoRequest();
			}
		}
		
		/// <summary>
		/// Called after the new label is parented. A child count of 1 therefore means this label is
		/// the first, and it goes to a fixed start point; otherwise child count minus 2 is the
		/// previous label. Example: the previous label at y 100 with height 40, and a new height of
		/// 60, gives y = 100 - (50 + 12) = 38.
		/// </summary>
		private Vector3 GenResultPosition(float childHeight)
		{
			Transform scrollViewTransform = this.svDetails.transform;
			if (scrollViewTransform.childCount == 1)
			{
				return new Vector3(-380, 100, 0);
			}
			else
			{
				Transform lastChild = this.svDetails.transform.GetChild(scrollViewTransform.childCount - 2);
				float lastChildHeight = lastChild.GetComponent<UILabel>().height;
				return lastChild.localPosition - new Vector3(0, (childHeight + lastChildHeight) / 2.0f + 12, 0);
			}
		}

		/// <summary>
		/// The chooser opens only during a war and for a guild position value of 2 or lower;
		/// otherwise a localized error floats up.
		/// </summary>
		public void ClickChooseOpponent()
		{
			if (GuildController.instance.IsWarInProgress)
			{
				if (GuildProxy.instance.MyGuildInfo.myPosition <= 2)
				{
					GuildController.instance.OpenChooseGuildWarOpponent();
				}
				else
				{
					Util.Alert.FlyWordErr(Language.GetLanguageById(14440016));
				}
			}
			else
			{
				Util.Alert.FlyWordErr(Language.GetLanguageById(14448000));
			}
		}

		public void ClickFight()
		{
			GuildController.instance.TryStartWar();
		}

		public void ClickOpenRule()
		{
			Util.Alert.Help(14440018);
		}

		public void ClickOpenRanking()
		{
			RankController.instance.RequestRankData(ERankType.ERankType_GuildWar, true);
		}

		private void LeftGuildProcess()
		{
			UI.UIMgr.instance.Close(PrefabPath);
		}

		/// <summary>
		/// CancelInvoke comes first so repeated refreshes don't stack several one-second timers,
		/// which would drop the countdown by more than a second each second. It then shows the
		/// current enemy (null clears the panel) and restarts the tick immediately.
		/// </summary>
		private void RefreshWarInfo()
		{
			CancelInvoke();
			
			InitOppGuildInfo(GuildController.instance.CurrentInWarEnemy, false);
			this._remainTime = GuildController.instance.WarRemainSeconds;
			this.lbRemainTimes.text = Language.GetLanguageById(14440013, GuildProxy.instance.GetRemainWarTimes());
			InvokeRepeating("UpdateRemainTime", 0.0f, 1.0f);
		}

		private void RefreshMyGuildWarExp()
		{
			lbMyGuildTotalPower.text = Language.GetLanguageById(14440004, GuildProxy.instance.MyGuildInfo.warExp);
		}

		/// <summary>
		/// Rebuilds from scratch: it clears old labels, resets the scroll, then clones one label
		/// per message in order, so GenResultPosition stacks each label under the one before.
		/// </summary>
		private void RefreshWarMessage()
		{
			TransformUtil.ClearChildren(this.svDetails.transform, true);
			this.svDetails.ResetPosition();

			for (int i = 0, count = GuildProxy.instance.WarMessages.Count; i < count; i++)
			{
				GameObject newChild = Instantiate(templateLabelWarResult) as GameObject;
				newChild.transform.SetParent(this.svDetails.transform, false);
				newChild.GetComponent<UILabel>().text = GuildProxy.instance.WarMessages[i];
				newChild.transform.localPosition = GenResultPosition(newChild.GetComponent<UILabel>().height);
				newChild.SetActive(true);
			}
		}
	}
}
