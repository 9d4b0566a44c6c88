/*
 * Fills one row of a friend list from a ClientFriendInfo and turns its buttons into requests to
 * FriendController. SetFriendInfo must run first. It stores the info and the list type and writes
 * name, level, power, guild, photo and last-online text. It then shows the buttons and labels that
 * match the type: friend, blacklist, application or recommendation. Every request the row sends
 * uses the stored info's charId, so a click before a successful SetFriendInfo has no info to read.
 * ClickPhoto also places the row's info in FriendProxy, and FriendInfoView.ClickClose clears it
 * again.
 */
using UnityEngine;
using GameBase;
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.Friend.Model;
using Zenlavio.Friend.Controller;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Observers;

namespace Zenlavio.Friend.View
{
	/// <summary>
	/// 我的好友子节点逻辑
	/// </summary>
	public class FriendInfoTemplate : MonoBehaviour
	{
		/// <summary>
		/// vip图标
		/// </summary>
		public UISprite m_vipSprite;
		
		/// <summary>
		/// 头像图标
		/// </summary>
		public UISprite m_photoSprite;

		/// <summary>
		/// 等级
		/// </summary>
		public UILabel m_lvLabel;
		
		/// <summary>
		/// 角色名
		/// </summary>
		public UILabel m_nameLabel;
	
		/// <summary>
		/// 战力
		/// </summary>
		public UILabel m_powerLabel;
		
		/// <summary>
		/// 军团
		/// </summary>
		public UILabel m_guildLabel;
		
		/// <summary>
		/// 领取SP按钮
		/// </summary>
		public UIButton m_getSuperEnergyBtn;
		
		/// <summary>
		/// 赠送sp按钮
		/// </summary>
		public UIButton m_giveSuperEnergyBtn;

		/// <summary>
		/// 同意按钮
		/// </summary>
		public UIButton m_argeeBtn;
		
		/// <summary>
		/// 拒绝按钮
		/// </summary>
		public UIButton m_disargeeBtn;
	
		/// <summary>
		/// 移除按钮
		/// </summary>
		public UIButton m_removeBtn;
		
		/// <summary>
		/// 添加
		/// </summary>
		public UIButton m_addBtn;
		
		/// <summary>
		/// 领取SP的文字标签
		/// </summary>
		public UILabel m_getSuperEnergyLabel;
		
		/// <summary>
		/// 发送sp文字标签
		/// </summary>
		public UILabel m_giveSuperEnergyLabel;
		
		/// <summary>
		/// 同意的文字标签
		/// </summary>
		public UILabel m_argeeLabel;
		
		/// <summary>
		/// 拒绝的文字标签
		/// </summary>
		public UILabel m_disargeeLabel;
		
		/// <summary>
		/// 移除的文字标签
		/// </summary>
		public UILabel m_removeLabel;
		
		/// <summary>
		/// 添加文字标签
		/// </summary>
		public UILabel m_addLabel;
		
		/// <summary>
		/// 在线时间
		/// </summary>
		public UILabel m_onlineLabel;

		/// <summary>
		/// Set only by SetFriendInfo with non-null info and cleared in OnDestroy; every click
		/// handler that sends a request reads its charId.
		/// </summary>
		private ClientFriendInfo m_clientInfo;
		/// <summary>
		/// The list type chosen at binding time; ClickPhoto checks it to ignore blacklisted rows.
		/// </summary>
		private EFriendType m_type;
		
		#region Getters and Setters
	
		public ClientFriendInfo FriendInfo
		{
			get { return m_clientInfo; }
		}
		
		public EFriendType FriendType
		{
			get { return m_type; }
		}
		#endregion
		
		/// <summary>
		/// Fixed captions are set once here; SetFriendInfo later rewrites the give and get captions
		/// to reflect whether SP was already sent or received.
		/// </summary>
		void Awake()
		{
			m_getSuperEnergyLabel.text = Language.GetLanguageById(134000025);
	        m_giveSuperEnergyLabel.text =  Language.GetLanguageById(134000026);
	        m_argeeLabel.text = Language.GetLanguageById(134000029);
	        m_disargeeLabel.text = Language.GetLanguageById(134000030);
	       	m_removeLabel.text = Language.GetLanguageById(134000031);
			m_addLabel.text = Language.GetLanguageById(134000004);
		}
		
		void OnDestroy()
		{
			m_clientInfo = null;
		}
		
        /// <summary>
        /// A null info returns at once, so the row keeps showing its previous binding and the old
        /// info and type stay in place for clicks.
        /// </summary>
        public void SetFriendInfo(ClientFriendInfo info, EFriendType type)
        {
			if (info == null)
			{
				return;
			}
            m_clientInfo = info;
			m_type = type;
			
			// Name and guild arrive as UTF-8 byte arrays and are decoded here.
			m_nameLabel.text = System.Text.Encoding.UTF8.GetString(info.charName);
			
			m_lvLabel.text = info.charLevel.ToString();
			// The VIP icon is shown for any non-zero VIP level; unlike FriendInfoView, no ShowVip
			// check is made here.
			m_vipSprite.gameObject.SetActive(info.vipLevel != 0);
			
			// Power goes through UIUtil.ParseResCount before formatting, whereas FriendInfoView
			// formats the raw effect value.
			m_powerLabel.text = Language.GetLanguageById(134000022, UIUtil.ParseResCount((long)info.effect));
			string guildName = System.Text.Encoding.UTF8.GetString(info.guildName);
			// An empty guild name is replaced by a separate language entry before it is inserted
			// into the guild text.
			m_guildLabel.text = Language.GetLanguageById(134000023, guildName == string.Empty ? Language.GetLanguageById(133900027) : guildName);
			

			SetPhoto(info.photo, m_photoSprite);
			//在线时间
			if (info.loginTime == 0)
			{
				// A loginTime of 0 gets a fixed text, and no elapsed time is calculated.
				m_onlineLabel.text =  Language.GetLanguageById(134000038);
			}
			else
			{
				// Seconds since last login, measured against the server clock.
				int delta = (int)(GameProxy.instance.ServerTimeTicksSEC - info.loginTime);
				
				if (delta > 0)
				{
					// Day, hour and minute all come from the same delta, and the chain below uses
					// only the largest non-zero unit. For example, delta 3700 gives 0 days, 1 hour
					// and 1 minute, so the hour text with 1 is shown; delta 90061 gives 1 day and
					// picks the day text with 1.
					int deta_day = delta/86400;
					int delta_hour = delta / 3600 % 24 ;
					int delta_minute = delta / 60 %60;
					
					string strOnlineTime = string.Empty;
					
				    // Seven or more days (a delta of at least 604800) collapse into one fixed text
				    // instead of a count.
				    if (deta_day > 6)
					{
						strOnlineTime = Language.GetLanguageById(134000044);
					}
				    else if (deta_day > 0)
					{
						strOnlineTime = Language.GetLanguageById(134000042, deta_day);
					}
				    else if ( delta_hour > 0)
					{
						strOnlineTime = Language.GetLanguageById(134000041, delta_hour) ;
					}
				    else if ( delta_minute > 0) 
					{
						strOnlineTime = Language.GetLanguageById(134000040, delta_minute);
					}
				    else
					{
						// Gaps under one minute read as one minute.
						strOnlineTime = Language.GetLanguageById(134000040, 1);
					}
				  	m_onlineLabel.text = strOnlineTime;
				}
				else
				{
					// A delta of zero or less, including a login time equal to the current server
					// time, logs an error and shows a fixed text.
					MDebug.LogError("delta is less than 0,delta=" + delta);
					m_onlineLabel.text =  Language.GetLanguageById(134000049);
				}							
			}
			
			// Friend rows show the give and get SP controls and hide the apply, remove and add
			// controls; the two checks below then refine the SP controls.
			if (type == EFriendType.Friend)
			{
				m_giveSuperEnergyBtn.gameObject.SetActive(true);
				m_getSuperEnergyBtn.gameObject.SetActive(true);
	            m_argeeBtn.gameObject.SetActive(false);
	            m_disargeeBtn.gameObject.SetActive(false);
	            m_removeBtn.gameObject.SetActive(false);
				
	            m_giveSuperEnergyLabel.gameObject.SetActive(true);
				m_getSuperEnergyLabel.gameObject.SetActive(true);
				m_argeeLabel.gameObject.SetActive(false);
				m_disargeeLabel.gameObject.SetActive(false);
				m_removeLabel.gameObject.SetActive(false);
	            m_addBtn.gameObject.SetActive(false);
				m_addLabel.gameObject.SetActive(false);
				
			    //是否发送过
			    if (info.bSend)
			    {
					m_giveSuperEnergyLabel.text = Language.GetLanguageById(134000028);
					// Once SP has been sent, the give button is disabled, its collider is set
					// non-trigger and its caption switches to a different text; the else branch
					// restores all three.
					m_giveSuperEnergyBtn.collider.isTrigger = false;
					m_giveSuperEnergyBtn.isEnabled = false;
			    }
				else
			    {
					m_giveSuperEnergyLabel.text = Language.GetLanguageById(134000026);
					m_giveSuperEnergyBtn.collider.isTrigger = true;
					m_giveSuperEnergyBtn.isEnabled = true;
				}

				//领取情况
				if (info.receive == 0)
				{
					// A receive value of 0 hides the get control, 1 enables it and 2 shows it
					// disabled with a different caption. Any other value leaves it visible, with
					// its caption and enabled state unchanged from before.
					m_getSuperEnergyLabel.gameObject.SetActive(false);
					m_getSuperEnergyBtn.gameObject.SetActive(false);
				}
				else if (info.receive == 1)
				{
					m_getSuperEnergyLabel.text = Language.GetLanguageById(134000025);
					m_getSuperEnergyBtn.gameObject.SetActive(true);
					m_getSuperEnergyLabel.gameObject.SetActive(true);
					m_getSuperEnergyBtn.isEnabled = true;
				}
				else if (info.receive == 2)
				{
					m_getSuperEnergyLabel.text = Language.GetLanguageById(134000027);
					m_getSuperEnergyBtn.gameObject.SetActive(true);
					m_getSuperEnergyLabel.gameObject.SetActive(true);
					m_getSuperEnergyBtn.isEnabled = false;
				}
				
			}
			else if (type == EFriendType.BlackFriend)
			{
				// Blacklisted rows offer only the remove control and also hide the guild and
				// online labels.
				m_getSuperEnergyBtn.gameObject.SetActive(false);
	            m_giveSuperEnergyBtn.gameObject.SetActive(false);
	            m_argeeBtn.gameObject.SetActive(false);
	            m_disargeeBtn.gameObject.SetActive(false);
	            m_removeBtn.gameObject.SetActive(true);

	            m_getSuperEnergyLabel.gameObject.SetActive(false);
	            m_giveSuperEnergyLabel.gameObject.SetActive(false);
	            m_argeeLabel.gameObject.SetActive(false);
	            m_disargeeLabel.gameObject.SetActive(false);
				m_removeLabel.gameObject.SetActive(true);
	            m_addBtn.gameObject.SetActive(false);
				m_addLabel.gameObject.SetActive(false);
			    m_guildLabel.gameObject.SetActive(false);
				m_onlineLabel.gameObject.SetActive(false);
			    
			}
			else if (type == EFriendType.ApplyFriend)
			{
				// Application rows show only the agree and disagree controls.
				m_getSuperEnergyBtn.gameObject.SetActive(false);
	            m_giveSuperEnergyBtn.gameObject.SetActive(false);
	            m_argeeBtn.gameObject.SetActive(true);
	            m_disargeeBtn.gameObject.SetActive(true);
	            m_removeBtn.gameObject.SetActive(false);
				
	            m_getSuperEnergyLabel .gameObject.SetActive(false);
	            m_giveSuperEnergyLabel.gameObject.SetActive(false);
	            m_argeeLabel.gameObject.SetActive(true);
	            m_disargeeLabel.gameObject.SetActive(true);
	            m_removeLabel.gameObject.SetActive(false);
				m_addBtn.gameObject.SetActive(false);
				m_addLabel.gameObject.SetActive(false);
			}
			else if (type == EFriendType.RecommandFriend)	 //推荐好友
			{
				// Recommended rows show only the add control.
				m_getSuperEnergyBtn.gameObject.SetActive(false);
	            m_giveSuperEnergyBtn.gameObject.SetActive(false);
	            m_argeeBtn.gameObject.SetActive(false);
	            m_disargeeBtn.gameObject.SetActive(false);
	            m_removeBtn.gameObject.SetActive(false);
				
	            m_getSuperEnergyLabel .gameObject.SetActive(false);
	            m_giveSuperEnergyLabel.gameObject.SetActive(false);
	            m_argeeLabel.gameObject.SetActive(false);
	            m_disargeeLabel.gameObject.SetActive(false);
	            m_removeLabel.gameObject.SetActive(false);
				m_addBtn.gameObject.SetActive(true);
				m_addLabel.gameObject.SetActive(true);
			}
		}
	

        /// <summary>
        /// 更新头像（直接拿heroId去索引头像图标）
        /// </summary>
        /// <param name="photoId"></param>
        /// <param name="sprite"></param>
		private void SetPhoto(uint photoId, UISprite sprite)
		{
		    // A photo id of 0 logs an error and leaves the sprite as it was.
		    if (photoId == 0)
		    {
		        MDebug.LogError("player photoid equals 0");
		        return;
		    }
		    UIUtil.SetHeroPhoto(sprite, photoId);
		}
		
		/// <summary>
		/// 点击好友详细信息
		/// </summary>
		public void ClickPhoto()
		{		
			// Blacklisted rows ignore the photo click.
			if (m_type == EFriendType.BlackFriend)
			{
				return;
			}
			
			// The row's info is placed in FriendProxy, and the chat info is cleared, before the
			// relationship request goes out.
			FriendProxy.instance.CurrentClientFriendInfo = m_clientInfo;
			FriendProxy.instance.CurrentClientChatInfo = null;
			
			FriendController.instance.RequestFriendRelationship(m_clientInfo.charId);			
		}
		
		/// <summary>
		/// 点击领取体力值
		/// </summary>
		public void ClickGetSuperEnergy()
		{
			// Collecting SP sends operation code 2 and giving sends code 1 (see
			// ClickGiveSuperEnergy).
			FriendController.instance.RequestOperationSuperEnergy(m_clientInfo.charId, 2);
		}
		
		/// <summary>
		/// 点击赠送体力值
		/// </summary>
		public void ClickGiveSuperEnergy()
		{
			FriendController.instance.RequestOperationSuperEnergy(m_clientInfo.charId, 1);
		}
		
		/// <summary>
		/// 点击同意
		/// </summary>
		public void ClickAgree()
		{
			// Agree and disagree send the same request with true or false, passing the char id
			// cast to uint.
			FriendController.instance.RequestApplyFriend((uint)m_clientInfo.charId, true);
		}		
		
		/// <summary>
		/// 点击拒绝
		/// </summary>
		public void ClickDisagree()
		{
			FriendController.instance.RequestApplyFriend((uint)m_clientInfo.charId, false);
		}
		
		/// <summary>
		/// 点击移除
		/// </summary>
		public void ClickRemove()
		{
			// Sends blacklist operation 2, the same code FriendInfoView.ClickBlack uses when the
			// player is already blacklisted.
			FriendController.instance.RequestOperationBlackList(m_clientInfo.charId, 2);
		}
		
		public void ClickAddFriend()
		{
			// After the add request, the controller is asked to drop this char id from the
			// recommendation view. A notification with a fixed name is then broadcast through the
			// Observers facade.
			FriendController.instance.RequestAddFriendById(m_clientInfo.charId);
			FriendController.instance.RefreshRecommendFriendViewRemove(m_clientInfo.charId);
			
			Observers.Facade.Instance.SendNotification("NEW_HAND_FRIEND_ADD_CLICK");
		}
	}	
}
