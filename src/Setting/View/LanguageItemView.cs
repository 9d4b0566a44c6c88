/*
 * One row of the language list; assigning ELanguageType stores the value and writes that
 * language's display name into the label.
 */
using UnityEngine;
using GameBase.Language;

namespace Zenlavio.Setting.View
{
    public class LanguageItemView : MonoBehaviour
    {
        public UILabel nameLabel;

        ELanguageType _eLanguageType;
        public ELanguageType ELanguageType
        {
            get
            {
                return _eLanguageType;
            }
            set
            {
                _eLanguageType = value;
                nameLabel.text = Language.GetLanguageName(_eLanguageType);
            }
        }
    }
}
