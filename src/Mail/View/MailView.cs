/*
 * Main mail window: builds a scrollable list of mail buttons from MailProxy, opens a
 * MailContentView for a clicked mail, and sends read or delete requests through MailController.
 * Server results arrive as MailProxy events for new, read and removed mail, and every handler
 * rebuilds the whole list instead of patching single buttons. The handlers are attached in Start
 * and detached in OnDestroy, so they span the view's lifetime. ChangeViewWin toggles the list
 * window against the detail panel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Protocol;
using Zenlavio.Mail.Controller;
using Zenlavio.Mail.Model;
using Zenlavio.Item.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.UI;
using Zenlavio.GetAward.Controller;
using Zenlavio.Util;

namespace Zenlavio.Mail.View
{
	public class MailView : MonoBehaviour
	{
        /// <summary>
        /// Key passed to UIMgr.Close by RealClose.
        /// </summary>
        public static string             m_strPrefabPath          = "ui/mail/mail_view";

        public GameObject                m_goCore                 = null;

        /// <summary>
        /// Buttons keyed by mail id: filled by CloneMailBtn, cleared on every rebuild, and set to
        /// null on destroy.
        /// </summary>
        private Dictionary<ulong, MailBtnView>  m_dictMailBtn     = null;

        public  MailContentView          mailContent              = null;

	    public  UISprite                 m_spMailListWin          = null;
        public  UILabel                  m_lbListTitle            = null;

        public  UIScrollView             m_svMailList             = null;
        /// <summary>
        /// Template button: it is activated briefly during a rebuild so the clones start active,
        /// then hidden again.
        /// </summary>
        public  MailBtnView              m_T_MailBtn              = null;
        public  UIGrid                   m_gdMail                 = null;

        public  UILabel                  m_noMailTipsLabel        = null;

        private void                     Start()
        {
            UIUtil.PlayOpenViewAni(m_goCore, UIUtil.EViewAniType.NormalView);
           
            #region 动态数据，给与代理子类的内容

            // The dictionary has to exist before InitMailListWin, which clears it.
            m_dictMailBtn                                          = new Dictionary<ulong, MailBtnView>();

            InitMailListWin();

            // The detail panel starts hidden so the list is shown first.
            mailContent.gameObject.SetActive(false);
            #endregion
            #region 添加代理消息的监听
            MailProxy.instance.Event_NewMailHandler               += Proc_NewMail;
            MailProxy.instance.Event_ReadMailHandler              += Proc_ReadMail;
            MailProxy.instance.Event_RemoveMailHandler            += Proc_RemoveMail;
            #endregion
        }

        private void                     OnDestroy()
        {
            // After this the dictionary is null, so the handlers are removed right away and later
            // proxy events cannot rebuild the list on a destroyed view.
            ClearDictMailBtn(true);
            #region 移除代理消息
            MailProxy.instance.Event_NewMailHandler               -= Proc_NewMail;
            MailProxy.instance.Event_ReadMailHandler              -= Proc_ReadMail;
            MailProxy.instance.Event_RemoveMailHandler            -= Proc_RemoveMail;
            #endregion
        }

        private void                     ClearDictMailBtn(bool bOnDestroy = false)
        {
            m_dictMailBtn.Clear();
            if (bOnDestroy)
                m_dictMailBtn                                      = null;
        }

        private void                     InitMailListWin()
        {
            m_lbListTitle.text                                     = Language.GetLanguageById(10120001);
            // Old buttons are removed and the dictionary is emptied before the list is rebuilt
            // from scratch.
            Util.TransformUtil.ClearChildren(m_gdMail.transform, true);
            ClearDictMailBtn(false);

            m_svMailList.ResetPosition();
            List<MailInfo> listmailinfo                            = MailProxy.instance.GetMailInfoList();
            // If the proxy returns null, neither the tip nor any button is updated; only the
            // template is hidden.
            if (listmailinfo != null)
            {
                if (!m_T_MailBtn.gameObject.activeSelf)
                {
                    m_T_MailBtn.gameObject.SetActive(true);
                }

                int nMailCount                                     = listmailinfo.Count;
                // An empty list shows the no-mail tip and skips the grid layout.
                if (nMailCount == 0)
                {
                    m_noMailTipsLabel.gameObject.          SetActive(true);                             //没有邮件的时候提示
                    m_noMailTipsLabel.text                             = Language.GetLanguageById(10120004);
                }
                else
                {
                    m_noMailTipsLabel.gameObject.SetActive(false);    //隐藏掉提示
                    for (int i = 0; i < nMailCount; i++)
                    {
                        CloneMailBtn(m_T_MailBtn.gameObject, listmailinfo[i]);
                    }
                    // The grid is laid out once, after every clone is parented.
                    m_gdMail.Reposition();
                }
            }

            m_T_MailBtn.gameObject.SetActive(false);
        }

        private void                     ChangeViewWin(bool bOpenMailInfo)
        {
            // SetActive is called only when the state actually changes; the list should be visible
            // exactly when bOpenMailInfo is false. Example: opening a mail (true) while the list
            // is active gives false != true, so the list is hidden.
            if (!bOpenMailInfo != m_spMailListWin.gameObject.activeSelf)
            {
                m_spMailListWin.gameObject.SetActive(!bOpenMailInfo);
            }
        }

        private void                     CloneMailBtn(GameObject goTemplet, MailInfo mi)
        {
            if (goTemplet == null || mi == null)
            {
                throw new Exception("Clone mail btn failed: null mail info.");
            }

            GameObject goTmp                                       = GameObject.Instantiate(goTemplet) as GameObject;
            // Passing false for worldPositionStays keeps the template's local position, rotation
            // and scale under the grid.
            goTmp.transform.SetParent(m_gdMail.transform, false);
            MailBtnView mailBtnView                                = goTmp.GetComponent<MailBtnView>();

            mailBtnView.SetTempletValue(mi);

            // For a duplicate mail id a second button is still created, but the dictionary keeps
            // the first one.
            if (m_dictMailBtn.ContainsKey(mi.mailId) == false)
            {
                m_dictMailBtn.Add(mi.mailId, mailBtnView);
            }
        }

        #region 邮件列表界面 按钮回调
        public void ClickCloseMailList()
        {
            // The close animation invokes "RealClose" by name when it finishes, so that method
            // must keep its name.
            UIUtil.PlayCloseViewAni(m_goCore, this.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        private void RealClose()
        {
            UIMgr.instance.Close(m_strPrefabPath);
        }

        public void ClickMail(MailBtnView mailBtnView)
        {
            //double check 
            if (mailBtnView == null)
            {
                throw new Exception("Click mail failed: null box colliderBox.");
            }
            // If the mail is no longer held by the proxy, the click is ignored.
            MailInfo mi                                            = MailProxy.instance.GetMailInfo(mailBtnView.mailGUID);
            if (mi == null)
            {
                return ;
            }
            mailContent.gameObject.SetActive(true);
            mailContent.SetInfo(mi);
            ChangeViewWin(true);
        }


        #endregion

        #region 邮件详细界面 按钮回调
        public void ClickCloseMailInfo(MailInfo mi)
        {
            // Closing an unread, attachment-free mail sends a read request instead of closing;
            // Proc_ReadMail restores and rebuilds the list when the reply arrives.
            if (mi != null && mi.isRead == false && (mi.gameResDataList == null || mi.gameResDataList.Count == 0))
            {
                MailController.instance.SendMsg_C2S_ReadMail(mi.mailId);
            }
            else
            {
                ChangeViewWin(false);
                mailContent.gameObject.SetActive(false);
                // The rebuild refreshes each button after the mail was viewed.
                InitMailListWin();
            }
        }

        public void ClickOKMailInfo(MailInfo mi)
        {
            // An unread mail is sent a read request, and a read mail is deleted. Example: the
            // first press on an unread reward mail requests the read, and a press after the reply
            // deletes it.
            if (mi != null && mi.isRead == false)
            {
                MailController.instance.SendMsg_C2S_ReadMail(mi.mailId);
            }
            else
            {
                MailController.instance.SendMsg_C2S_DelMail(mi.mailId);
            }
        }
        #endregion

        #region 奖励邮件的内容显示
        public void ClickRewardItem(MailRewardItemView mailRewardItemView)
        {
            //double check 
            if (mailRewardItemView == null)
            {
                throw new Exception("Click reward item failed: null box colliderBox.");
            }
        }
        #endregion

        #region 代理子类的消息的回调
        private void Proc_NewMail(MailInfo mi)
        {
            InitMailListWin();
        }


        /// <summary>
        /// The list window is restored and rebuilt; when rewards come back they go to the award
        /// display, and an open detail panel refreshes its button text.
        /// </summary>
        private void Proc_ReadMail(List<GameResData> rewardList, ulong ulMailGUID)
        {
            ChangeViewWin(false);
            InitMailListWin();
            if (rewardList.Count > 0)
            {
                GetAwardController.instance.SetAwardList(rewardList);

                if (mailContent.gameObject.activeSelf == true)
                    mailContent.UpdateButtonStat();
            }
        }

        /// <summary>
        /// Hides the detail panel and rebuilds the list; the list window's visibility is not
        /// changed here.
        /// </summary>
        private void Proc_RemoveMail(ulong ulMailGUID)
        {
            mailContent.gameObject.SetActive(false);  
            InitMailListWin();
        }

        #endregion
	}
}
