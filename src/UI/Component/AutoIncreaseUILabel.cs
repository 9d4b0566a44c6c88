/*
 * Animates a UILabel counting from its current number to a new one. Setting Value reads the shown
 * number as the start, blanks the label and arms the animation, and Update then steps the number
 * each frame until it reaches the target.
 */
using UnityEngine;
using System.Text;


namespace Zenlavio.UI.Component
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(UILabel))]
    public class AutoIncreaseUILabel : MonoBehaviour
    {
        UILabel _uiLabel;
        long _fromValue;
        long _toValue;
        long _currentValue;
        float _progressing = 1; // 0~1
        /// <summary>
        /// Progress added per frame is speed × 0.001, so the default 50 adds 0.05 and a count takes
        /// about 20 frames.
        /// </summary>
        public byte speed = 50; //%

        public UILabel UILabel
        {
            get { return _uiLabel; }
        }

        void Awake()
        {
            _uiLabel = GetComponent<UILabel>();
        }

        void Update()
        {
            if (_progressing == 1) return;
            _progressing += speed * 0.001f;
            if (_progressing >= 1)
            {
                _progressing = 1;
                _currentValue = _toValue;
            }
            else
            {
                // Example: going from 100 to 300, after the first frame progress 0.05 gives 100 +
                // (long)(200 * 0.05) = 110.
                _currentValue = _fromValue + (long)((_toValue - _fromValue) * _progressing);
            }
            _uiLabel.text = _currentValue.ToString();
        }

        public string ValueString
        {
            set
            {
                _progressing = 1;
                _uiLabel.text = value;
            }
        }

        public long Value
        {
            get
            {
                // Reading Value resets progress to 0, and the setter relies on this to start the
                // animation. Text that isn't a number reads as 0.
                _progressing = 0;
                long value;
                return long.TryParse(_uiLabel.text, out value) ? value : 0;
            }
            set
            {
                _fromValue = Value;
                // Fills the label with two spaces per digit of the target, e.g. 1234 gives eight
                // spaces, until Update writes the first number.
                int num = value.ToString().Length;
                StringBuilder sb = new StringBuilder();
                while (num-- > 0)
                {
                    sb.Append("  ");
                }
                _uiLabel.text = sb.ToString();
                _toValue = value;
            }
        }
    }
}
