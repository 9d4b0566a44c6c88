using UnityEngine;
using GameBase.Language;


namespace Zenlavio.Startup
{
    /// <summary>
    /// Shows the notice board title and text; closing it opens the server list when no last-used
    /// server is known.
    /// </summary>
    public class NoticeBoardView : MonoBehaviour
    {
        /// <summary>
        /// Notice board view prefab path.
        /// </summary>
        public static string PrefabPath = "ui/startup/noticeboard_view";

        /// <summary>
        /// The confirm button.
        /// </summary>
        public UIButton confirmBtn;

        /// <summary>
        /// The label title.
        /// </summary>
        public UILabel labelTitle;

        /// <summary>
        /// The label content.
        /// </summary>
        public UILabel labelContent;

        /// <summary>
        /// Start Unity CallBack.
        /// </summary>
        void Start()
        {
            // Only the button's label comes from the language table; title and content are set
            // from outside through SetTitle and SetContent.
            confirmBtn.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10010001);
        }
                
        /// <summary>
        /// 设置顶部Title.
        /// </summary>
        public void SetTitle(string value)
        {
            labelTitle.text = @value;
        }
        
        /// <summary>
        /// 设置中央 内容说明.
        /// </summary>
        public void SetContent(string value)
        {
            labelContent.text = @value;
        }

        /// <summary>
        /// Event Handler:关闭点击.
        /// </summary>
        public void CloseHandler()
        {
			Zenlavio.UI.UIMgr.instance.Close(PrefabPath);

            Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("Close_BulletinBoard");

            // A player with no last-used server has nothing preselected, so closing the notice
            // leads straight into picking a server.
            if (Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.lastServerData == null)
            {
                Startup.instance.LoginView.ClickSelectServersHandler();
            }
        }

    }
}
