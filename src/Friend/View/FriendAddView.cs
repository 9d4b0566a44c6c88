/*
 * Runs the add-friend dialog. Start plays the open animation and fills the title and confirm
 * labels from language ids. ClickConfim turns the typed text into a numeric id, sends the add
 * request through FriendController, and closes the dialog through UIMgr using the same prefab
 * path.
 */
using Zenlavio.Friend.Controller;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Friend.View
{
    public class FriendAddView : MonoBehaviour
    {
        public static string m_strPrefabPath = "ui/friend/friend_add_view";
        public GameObject core;                    //自身物体
        public UILabel m_titleLabel;               //标题文本
        public UILabel m_confimLabel;               //添加文本
        public UILabel m_inputLabel;              //输入文本
        void Start()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);

            m_titleLabel.text = GameBase.Language.Language.GetLanguageById(134000011);
            m_confimLabel.text = GameBase.Language.Language.GetLanguageById(134000012);
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// 点击确认添加好友
        /// </summary>
        public void ClickConfim()
        {
            string str = m_inputLabel.text;
            // Empty input and non-numeric input each show a different error text and keep the
            // dialog open; only a successful parse sends a request. Example: "1024" requests id
            // 1024 and closes, while "12a" or a value above int.MaxValue fails TryParse.
            if(str.Length > 0)
            {
                int id = 0;
                if(int.TryParse(str,out id))
                {
                    FriendController.instance.RequestAddFriendById((uint)id);
                    ClickClose();
                }
                else
                {
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(133900025));
                }
            }
            else
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(133900026));
            }
        }

        /// <summary>
        /// 点击关闭
        /// </summary>
        public void ClickClose()
        {
            UIMgr.instance.Close(m_strPrefabPath);
        }
    }
}
