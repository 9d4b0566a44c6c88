/*
 * One row of a strengthening route. Start sets its fixed texts and border, and the owner pushes
 * icon, text and progress through the setters. Progress drives the slider and hides the goto
 * button once complete, and clicks are passed to gotoBtnClickAction.
 */
using System;
using Zenlavio.Game;
using UnityEngine;

namespace Zenlavio.Stronger.View
{

    public class StrongerItemView : UnityEngine.MonoBehaviour
    {
        public UISprite iconSprite;
        public UISlider slider;
        public UIButton gotoBtn;
        public UILabel gotoLabel;
        public UILabel tipsLabel;
        public UILabel progressLabel;
        public UISprite iconBorder;
        /// <summary>
        /// Set by the owner. While it is null the goto click does nothing.
        /// </summary>
        public System.Action gotoBtnClickAction;

        /// <summary>
        /// Read through progress by StrongerUtil.SortStrongerItems.
        /// </summary>
        private float _progress;

        void Start()
        {
            gotoLabel.text = GameBase.Language.Language.GetLanguageById(14300005u);
            tipsLabel.text = GameBase.Language.Language.GetLanguageById(14300006u);
            iconBorder.spriteName = GameResUtil.GetFrameByQuality(EQuality.DarkGold);
        }

        /// <summary>
        /// 是否显示提示标签（突破丹丶魂印丶大量碎片丶看起来不错哦！）
        /// </summary>
        public bool showTipsLabel
        {
            set
            {
                tipsLabel.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// 强化之路进度
        /// </summary>
        public float progress
        {
            get
            {
                return _progress;
            }
            // At 1 or above the goto button is hidden. Setting a lower value later does not show
            // it again.
            set
            {
                _progress = value;
                slider.value = value;
                if (value>=1)
                {
                    gotoBtn.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 强化之路icon图集
        /// </summary>
        public UIAtlas iconAtlas
        {
            set
            {
                iconSprite.atlas = value;
            }
        }

        /// <summary>
        /// 强化之路icon name
        /// </summary>
        public string iconSpriteName
        {
            set
            {
                iconSprite.spriteName = value;
            }
        }

        /// <summary>
        /// 强化之路 content
        /// </summary>
        public string content
        {
            set
            {
                progressLabel.text = value;
            }
        }

        public void GotoBtnClickHandler()
        {
            if (gotoBtnClickAction != null)
            {
                gotoBtnClickAction.Invoke();
            }
        }
    }
}
