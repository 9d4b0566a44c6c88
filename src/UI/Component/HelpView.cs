/*
 * Help popup: SetContent fills the body from a text ID, Start sets a fixed title and plays the
 * open animation on core, and ClickClose plays the close animation with RealClose, which closes
 * the view through UIMgr.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.Util;

namespace Zenlavio.UI.Component
{
    public class HelpView : MonoBehaviour
    {
        public const string PREFAB_PATH = "ui/help_view";

        public GameObject core;
        public UILabel labelTitle;
        public UILabel labelContent;

        public void SetContent(uint contentWordId)
        {
            labelContent.text = Language.GetLanguageById(contentWordId);
        }

        void Start()
        {
            labelTitle.text = Language.GetLanguageById(10010003);

            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
        }

        public void ClickClose()
        {
            // The method name "RealClose" is passed as a string, so it must match the method
            // below.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        private void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }
    }
}
