/*
 * Shows a confirm dialog with a content text and an optional callback. The opener sets Content,
 * ConfirmData and confirmAction. Confirming passes the stored data to the callback, and every
 * button then plays the close animation, after which RealClose removes the view through UIMgr by
 * its prefab path.
 */
using GameBase;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Util;
using System;

namespace Zenlavio.TeamBattle.View
{
    using UnityEngine;
    /// <summary>
    /// 确认操作界面
    /// </summary>
    public class TeamBattleAlertView : MonoBehaviour
    {
        // 预制路径
        public const string PrefabPath = "ui/team_battle/team_battle_alert_view";

        // 确认回调
        public delegate void ConfirmAction(object confirmData);
        /// <summary>
        /// Called with ConfirmData on confirm only. When it is null, confirming just closes the
        /// dialog.
        /// </summary>
        public ConfirmAction confirmAction = null;

        // 核心
        [HideInInspector]
        public GameObject core;
        // 内容
        [HideInInspector]
        public UILabel contentLabel;
        // 确定label
        [HideInInspector]
        public UILabel confirmLabel;
        // 取消label
        [HideInInspector]
        public UILabel cancelLabel;

        // 确认数据
        private object _confirmData = null;

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
            // The open animation starts in the same frame as the button captions are set.
            UIUtil.PlayOpenViewAni(this.core, UIUtil.EViewAniType.FullScreenView);
            this.confirmLabel.text = Language.GetLanguageById(10010001);
            this.cancelLabel.text = Language.GetLanguageById(10010002);
        }

        /// <summary>
        /// 主体内容
        /// </summary>
        public string Content
        {
            set { this.contentLabel.text = value; }
        }

        public object ConfirmData
        {
            set { this._confirmData = value; }
        }

        /// <summary>
        /// 点击确定
        /// </summary>
        public void ClickConfirmBtn()
        {
            if (this.confirmAction != null)
            {
                // The callback runs before the close animation starts, so it still sees this view
                // open.
                this.confirmAction(this._confirmData);
            }

            this.ReadyClose();
        }

        /// <summary>
        /// 点击取消
        /// </summary>
        public void ClickCancelBtn()
        {
            this.ReadyClose();
        }
        /// <summary>
        /// 点击关闭
        /// </summary>
        public void ClickCloseBtn()
        {
            this.ReadyClose();
        }

        /// <summary>
        /// 准备关闭
        /// </summary>
        private void ReadyClose()
        {
            // "RealClose" is passed as a string and must stay equal to the private method's name;
            // nothing in this class calls that method directly.
            UIUtil.PlayCloseViewAni(this.core, this.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }
        
        /// <summary>
        /// 真正关闭
        /// </summary>
        private void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// 重置动画
        /// </summary>
        public void ResetAnim()
        {
            TweenScale animColor = this.core.GetComponent<TweenScale>();
            // The tween is reset, disabled and destroyed immediately, so the core no longer
            // carries the scale animation afterwards.
            if (animColor != null) { animColor.ResetToBeginning(); animColor.enabled = false; UnityEngine.Object.DestroyImmediate(animColor); }
        }
    }
}
