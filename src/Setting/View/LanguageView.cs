/*
 * Language picker popup. Start titles the view, clones the row template once per language in
 * PreCompileLanguageTypeList, greys out the current language and lays out the grid. Clicking a row
 * assigns that language as current. Closing plays an animation that calls RealClose by name.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Util;

namespace Zenlavio.Setting.View
{
    public class LanguageView : MonoBehaviour
    {
        public const string PREFAB_PATH = "ui/setting/language_view";
        
        public GameObject core;

        public GameObject languageItemViewGo;
        public UIGrid parentGrid;

        public UILabel titleLabel;
		
		void Start ()
		{
            titleLabel.text = Language.GetLanguageById(13_8000_036);

            for (int i = 0, j = Language.instance.PreCompileLanguageTypeList.Count; i < j; ++i)
            {
                ELanguageType eLanguageType = Language.instance.PreCompileLanguageTypeList[i];

                LanguageItemView languageItemView = ((GameObject)MonoBehaviour.Instantiate(languageItemViewGo)).transform.GetComponent<LanguageItemView>();

                // Each clone is activated explicitly, so it shows even if the template object is
                // inactive.
                languageItemView.gameObject.SetActive(true);
                // Passing false keeps the clone's local transform relative to the grid instead of
                // its world position.
                languageItemView.transform.SetParent(parentGrid.transform, false);
                languageItemView.ELanguageType = eLanguageType;

                if (eLanguageType == Language.instance.CurrentLanguage)
                {
                    languageItemView.nameLabel.color = Color.gray;
                }
            }
            parentGrid.Reposition();
		}
		
		public void ClickLanguageItemView(LanguageItemView languageItemView)
		{
            // The new language is set at once; the grey marking made in Start is not redrawn here.
            Language.instance.CurrentLanguage = languageItemView.ELanguageType;
		}
		
		public void ClickClose()
		{
			UIUtil.PlayCloseViewAni(core, base.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
		}
		
		void RealClose()
		{
			UIMgr.instance.Close(PREFAB_PATH);
		}
	}
}
