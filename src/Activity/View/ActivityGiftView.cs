// 语言
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Activity.Model;
using Zenlavio.Hero;
using Zenlavio.UI.Component;
using UnityEngine;
using Zenlavio.Activity.Controller;
using Zenlavio.Protocol;

namespace Zenlavio.Activity.View
{
    /// <summary>
    /// 活动中，领礼包界面，该界面出现后，玩家便可输入礼包码进行礼包领取
    /// </summary>
    public class ActivityGiftView : ActivityBaseView
    {
        // 界面prefab路径
        public const string m_strPrefabPath = "ui/activity/gift_view";

        /// <summary>
        /// Name of the background texture, loaded from the texture folder in Start.
        /// </summary>
        readonly string TEXTURE_BG = "huodongbeijing";

        // 标题
        public UILabel m_labelTitleTip;
        // 输入区域
        public UILabel m_labelContent;
        /// <summary>
        /// Receives default placeholder text in Start; the code submitted in ClickConfirm is read
        /// from m_labelContent, not from this input.
        /// </summary>
        public UIInput m_input;
        public UITexture m_leftTexture;
        public UITexture m_rightTexture;

        public UILabel m_labelTitle;
        public UILabel m_labelConfirm;
		// 活动id
		uint m_id;
        public UITexture texture_bg;
        /// <summary>
        /// Sets the textures and all fixed texts once; SetData later only stores the activity id.
        /// </summary>
        void Start()
        {
            texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            // 显示角色立绘
            m_leftTexture.material = HeroUtil.LoadHeroBodyMat( "body_diaochan" );
            m_rightTexture.material = HeroUtil.LoadHeroBodyMat( "body_caiwenji" );
            // 赋值标题提示
            m_labelTitleTip.text = Language.GetLanguageById( 137000011 );
            m_input.defaultText = Language.GetLanguageById( 137000059 );
            m_labelConfirm.text = Language.GetLanguageById( 137000134 );
            m_labelTitle.text = Language.GetLanguageById( 137000132 );
		}
		public override void SetData (ClientActivity data)
		{
			base.SetData (data);

			// Kept for ClickConfirm; a click before SetData sends the field's default value of 0.
			m_id = data.id;
		}
        /// <summary>
        /// 领取礼包
        /// </summary>
        public void ClickConfirm()
        {
            // An empty code sends nothing.
            if ( m_labelContent.text.Length > 0 )
            {
				// The code text is passed as the third argument, with index 0.
				ActivityController.instance.RequestActivityReward(m_id, 0, m_labelContent.text);
            }
        }
    }
}
