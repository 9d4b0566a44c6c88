/*
 * Fills a mail detail panel from a MailInfo: the header labels, the action button text, and three
 * freshly cloned rows (content, resources, items) under a table, which is then laid out and
 * scrolled back to the start. An unread mail with no attachments is reported as read to the server
 * as soon as it is shown. UpdateButtonStat reads the stored info field rather than an argument, so
 * SetInfo must have stored a mail before it runs; MailView calls it again after a read reply
 * arrives.
 */
using System;
using UnityEngine;
using GameBase.Language;
using Zenlavio.Mail.Controller;
using Zenlavio.Mail.Model;

namespace Zenlavio.Mail.View
{
	public class MailContentView : MonoBehaviour
	{
	    public UITable                  table;
        public UIScrollView             scrollView;

        /// <summary>
        /// Templates copied by NGUITools.AddChild on each SetInfo; every copy is activated
        /// explicitly, so the templates themselves can stay inactive.
        /// </summary>
        public MailContentItemTemplate  itemTemplate;
        public MailContentTitleTemplate titleTemplate;
        public MailContentResTemplate   resTemplate;
        public UILabel                  addresserTitle;
        public UILabel                  addresser;
        public UILabel                  mailThemeTitle;
        public UILabel                  mailTheme;

        public UILabel                  btnGet;

        /// <summary>
        /// Last mail passed to SetInfo; UpdateButtonStat reads it.
        /// </summary>
        public MailInfo                 info;

        public void                     SetInfo(MailInfo mi)
        {
            // A null mail returns before anything changes, so the panel keeps showing the previous
            // mail.
            if (mi == null) return;

            info                                        = mi;

            //mail_addresser_title
            //mail_theme_title
            addresserTitle.text                         = Language.GetLanguageById(10120052);
            mailThemeTitle.text                         = Language.GetLanguageById(10120051);

            //未读已读不领奖领奖的按键显示
            UpdateButtonStat();

            //标题
            mailTheme.text                              = mi.title;
            //落款
            addresser.text                              = mi.from;

            //clear all
            Util.TransformUtil.ClearChildren(table.transform, true);

            //title-content
            GameObject titleGo                          = NGUITools.AddChild(table.gameObject, titleTemplate.gameObject);
            titleGo.SetActive(true);
            MailContentTitleTemplate mailTitle          = titleGo.GetComponent<MailContentTitleTemplate>();
            mailTitle.SetInfo(mi.content);
            // Adds a collider fitted to the clone's widgets so the row can receive touches.
            NGUITools.AddWidgetCollider(titleGo);

            //resource
            GameObject resGo                            = NGUITools.AddChild(table.gameObject, resTemplate.gameObject);
            resGo.SetActive(true);
            MailContentResTemplate mailRes              = resGo.GetComponent<MailContentResTemplate>();
            // The resource row and the item row both receive the same gameResDataList.
            mailRes.SetInfo(mi.gameResDataList);
            NGUITools.AddWidgetCollider(resGo);

            //advance template
            GameObject itemGo                           = NGUITools.AddChild(table.gameObject, itemTemplate.gameObject);
            itemGo.SetActive(true);
            MailContentItemTemplate mailItem            = itemGo.GetComponent<MailContentItemTemplate>();
            mailItem.SetInfo(mi.gameResDataList);
            NGUITools.AddWidgetCollider(itemGo);

            // Layout runs only after all three rows exist; ResetPosition then moves the scroll
            // view back to its start for the new content size.
            table.Reposition();
            scrollView.ResetPosition();

            // Only attachment-free unread mails are marked read on open; mails with attachments
            // are marked read through the OK button instead.
            if (mi.isRead == false && mi.gameResDataList.Count <= 0)
            {
                MailController.instance.SendMsg_C2S_ReadMail(mi.mailId);
            }
        }

        /// <summary>
        /// No attachments gives 10120006 whether read or not; with attachments, unread gives
        /// 10120003 and read gives 10120006. Example: a mail with 2 rewards and isRead false shows
        /// 10120003.
        /// </summary>
        internal void UpdateButtonStat()
        {
            if (info.gameResDataList.Count == 0)
            {
                btnGet.text                             = Language.GetLanguageById(10120006);
            }
            else
            {
                btnGet.text                             = (info.isRead ? Language.GetLanguageById(10120006) : Language.GetLanguageById(10120003));
            }
        }
	}
}
