/*
 * Shows a code-entry activity and submits the entered text as the claim string for this activity,
 * with index 0. Start loads the two character materials and the background, and fills the static
 * labels. SetData stores the activity id, clears the input, and computes how many seconds remain
 * until the activity's value when compared with the server time in seconds. While that number is
 * positive, the input shows a formatted countdown. CountDown refreshes the countdown every second
 * and stops itself once it reaches zero.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Activity.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.Hero;

namespace Zenlavio.Activity.View
{
    public class ActivityPasswordView : ActivityBaseView
    {
        public const string TEXTURE_BG = "huodongbeijing";
        public const string m_strPrefabPath  = "ui/activity/password_view";

        public UILabel m_labelTitle;
        public UILabel m_labelTip1;
        public UILabel m_labelTip2;
        public UILabel m_labelGet;
        public UILabel m_labelInputValue;
        public UIInput m_input;
        public UILabel m_labelDesc1;
        public UILabel m_labelDesc2;
        public UITexture m_textureBg;
        public UITexture m_leftTexture;
        public UITexture m_rightTexture;
        public UILabel titleDesc;

        /// <summary>
        /// Seconds left in the countdown; each CountDown call lowers it by one.
        /// </summary>
        int m_backward = 0;
        uint m_id;

        void Start()
        {
            m_leftTexture.material = HeroUtil.LoadHeroBodyMat("body_nvshen");
            m_rightTexture.material = HeroUtil.LoadHeroBodyMat("body_nanshen");
            m_textureBg.mainTexture = ResMgr.instance.Load<Texture>("texture/huodongbeijing");
            m_labelTitle.text = Language.GetLanguageById(137000061);
            m_labelTip1.text = Language.GetLanguageById(137000062);
            m_labelTip2.text  = Language.GetLanguageById(137000063);
            m_labelDesc1.text = Language.GetLanguageById(137000064);
            m_labelDesc2.text = Language.GetLanguageById(137000065);
            m_labelGet.text = Language.GetLanguageById(137000066);
            titleDesc.text = Language.GetLanguageById(137000137);
        }

        public override void SetData(ClientActivity data)
        {
            base.SetData(data);
            m_id = data.id;
            m_labelInputValue.text = string.Empty;
            m_input.value = string.Empty;
            // Example: value 1000 and server time 940 give 60 seconds. Zero or less skips the
            // countdown and leaves the input empty.
            m_backward = (int)((long)data.value - GameProxy.instance.ServerTimeTicksSEC);
            if (m_backward > 0)
            {
                m_labelInputValue.text = Language.GetLanguageById(10130020,TimeUtil.FormatTimeToHMS(m_backward));
                m_input.value = m_labelInputValue.text;
                // The immediate call already decrements, so with 60 seconds the label shows 59 at
                // once. InvokeRepeating then calls CountDown by name every second after a
                // one-second delay.
                this.CountDown();
                this.InvokeRepeating("CountDown", 1, 1);
            }
        }

        public void ClickButton()
        {
            // The current label text is sent as the code string, with 0 as the index.
            ActivityController.instance.RequestActivityReward(m_id, 0, m_labelInputValue.text);
        }

        private void CountDown()
        {
            m_backward -= 1;
            // Below 1 the text is cleared and the repeat is cancelled. CancelInvoke and
            // InvokeRepeating both use the method name as a string, so renaming CountDown breaks
            // them.
            if (m_backward < 1)
            {
                m_labelInputValue.text = string.Empty;
                this.CancelInvoke("CountDown");
            }
            else
            {
                m_labelInputValue.text = Language.GetLanguageById(10130020,TimeUtil.FormatTimeToHMS(m_backward));
            }
            // The input value mirrors the label after every tick, including the final clear.
            m_input.value = m_labelInputValue.text;
        }

    }
}
