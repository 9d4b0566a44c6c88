/*
 * Runs a settings panel of nine rows, each a SettingItemTemplate whose on/off value is saved in
 * PlayerPrefs under the matching SettingView.SettingKey entry. SettingView.Start localizes its
 * labels, shows the language button only when more than one language exists, and calls SetData on
 * each row by index. A row's ClickButton flips its value, applies it to sound or opens an SDK
 * page, saves it, then re-runs SetData to rebuild the label and sprite from the saved value.
 */
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.Mgr;
using Zenlavio.Platform.Sdk;

namespace Zenlavio.Setting.View
{
    public class SettingItemTemplate : MonoBehaviour
    {
        public UILabel m_labelTitle;
        public UILabel m_labenBtnName;
        public UIButton m_button;

        /// <summary>
        /// 1 means on. SetData treats any other stored value as off, and treats a missing key as 1.
        /// </summary>
        private int m_switchState = 0;
        /// <summary>
        /// Row position, also the index into SettingView.SettingKey; only SetData sets it, so it
        /// stays 0 until SetData runs.
        /// </summary>
        private uint m_index = 0;

        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// Example: row 0 at state 1 flips to 0, turns background sound off, stores 0 under
        /// SettingKey1, and SetData then shows text 138000011 with sprite btn_red_7d. Rows 2 and 3
        /// also flip and store a value; rows 4 and up only store it.
        /// </summary>
        public void ClickButton()
        {

            m_switchState = m_switchState == 1 ? 0 : 1;
            if (m_index == 0)
            {
                SoundMgr.BgEnable = m_switchState == 1;
            }
            else if (m_index == 1)
            {
                SoundMgr.EffEnable = m_switchState == 1;
            }
            else if (m_index == 2)
            {
                SdkBase.instance.ShowUserCenter();
            }
            else if (m_index == 3)
            {
                SdkBase.instance.ShowCustomerService();
            }

            // Saving before SetData matters because SetData reloads m_switchState from
            // PlayerPrefs.
            PlayerPrefs.SetInt(SettingView.SettingKey[m_index], m_switchState);
            SetData(m_index);
        }

        /// <summary>
        /// An index of 9 or more throws at the SettingKey lookup before any label changes.
        /// </summary>
        public void SetData(uint index)
        {
            m_index = index;
            if (PlayerPrefs.HasKey(SettingView.SettingKey[m_index]))
            {
                m_switchState = PlayerPrefs.GetInt(SettingView.SettingKey[m_index], 1);
            }
            else
            {
                m_switchState = 1;
                GameBase.MDebug.LogError("key not exist,key=" + index);
            }

            // The title text id is 138000001 plus the row index, so row 3 reads id 138000004.
            uint titleLangId = 138000001u + index;
            m_labelTitle.text = GameBase.Language.Language.GetLanguageById(titleLangId);

            // Rows 0, 1 and 4 to 8 are toggles whose text and sprite follow the state; rows 2 and
            // 3 get fixed text and keep their sprite.
            if (index == 0 || index == 1)
            {
                m_labenBtnName.text = GameBase.Language.Language.GetLanguageById((uint)(m_switchState != 1 ? 138000011 : 138000010));
                m_button.normalSprite = m_switchState != 1 ? "btn_red_7d" : "btn_red";
            }
            else if (index == 2)
            {
                m_labenBtnName.text = GameBase.Language.Language.GetLanguageById((uint)138000012);
            }
            else if (index == 3)
            {
                m_labenBtnName.text = GameBase.Language.Language.GetLanguageById((uint)138000013);
            }
            else if (index < SettingView.SettingKey.Length)
            {
                m_labenBtnName.text = GameBase.Language.Language.GetLanguageById((uint)(m_switchState != 1 ? 138000015 : 138000014));
                m_button.normalSprite = m_switchState != 1 ? "btn_red_7d" : "btn_red";
            }
        }
    }

    public class SettingView : MonoBehaviour
    {
        /// <summary>
        /// Shared by both classes. Its length (9) sets how many rows Start fills, and its order
        /// decides which saved value each row reads.
        /// </summary>
        public static string[] SettingKey = new string[] { "SettingKey1", "SettingKey2", "SettingKey3", "SettingKey4", "SettingKey5", "SettingKey6", "SettingKey7", "SettingKey8", "SettingKey9" };
        public static string m_strPrefabPath = "ui/setting/setting_view";
        public GameObject m_goCore = null;
        public UILabel m_labelTitle;
        public UILabel m_labelPush;
        public GameObject[] m_gameobject;
        public UIButton logOutBtn;
        public UIButton languageBtn;
        public UILabel m_labelLogOut;
        // Use this for initialization

        void Start()
        {
            m_labelTitle.text = GameBase.Language.Language.GetLanguageById(138000016);
            m_labelPush.text = GameBase.Language.Language.GetLanguageById(138000017);
            m_labelLogOut.text = GameBase.Language.Language.GetLanguageById(138000035);
            if(GameBase.Language.Language.instance.PreCompileLanguageTypeList.Count > 1)
            {
                languageBtn.GetComponentInChildren<UILabel>().text = GameBase.Language.Language.GetLanguageById(138000036);
                languageBtn.gameObject.SetActive(true);
            }
            else
            {
                languageBtn.gameObject.SetActive(false);
            }
            // m_gameobject needs at least SettingKey.Length entries, each with a
            // SettingItemTemplate, or this loop throws.
            for (int i = 0; i < SettingView.SettingKey.Length; i++)
            {
                SettingItemTemplate template = m_gameobject[i].GetComponent<SettingItemTemplate>();
                template.SetData((uint)i);
            }
        }

        public void ClickClose()
        {
            // The string "RealClose" matches the method below, which does the actual close;
            // renaming that method would leave the string out of step.
            UIUtil.PlayCloseViewAni(m_goCore, this.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        public void ClickLogout()
        {
            SdkBase.instance.SwitchAccount();
        }

        public void ClickLanguage()
        {
            UIMgr.instance.Open("ui/setting/language_view");
        }

        public void RealClose()
        {
            UIMgr.instance.Close(m_strPrefabPath);
        }
    }
}
