/*
 * Turns a chat string into a row of child widgets and keeps their look in step with four style
 * properties. Awake copies the label template's style into private fields and hides both
 * templates. Setting text calls Build, which destroys the previous children, clones new ones, lays
 * them out and then calls Refresh to push the stored style onto every label. Each style setter
 * only stores its value and calls Refresh, so it restyles existing labels without rebuilding the
 * layout. Face sprites keep whatever look the face template gives them.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Zenlavio.UI;

namespace Zenlavio.Chat.View
{
    /// <summary>
    /// One chat line: text runs become labels cloned from the label template and "@xx" faces of the
    /// "chat" atlas become sprites cloned from the face template, laid out left to right; the
    /// background is sized to fit them.
    /// </summary>
    public class ChatItemView : MonoBehaviour
    {
        private static readonly Regex FacePattern = new Regex(@"\@\w\w");

        public UILabel label;
        public UISprite face;
        public UISprite back;
        /// <summary>
        /// Space in pixels added on every side of the content when the background is sized.
        /// </summary>
        public int padding = 10;

        /// <summary>
        /// Labels made by the last Build, in left-to-right order; Refresh walks this list.
        /// </summary>
        public List<UILabel> LabelCur = new List<UILabel>();
        private List<UISprite> _faceCur = new List<UISprite>();
        private bool _bbCode;
        private Color _textColor;
        private Color _effectColor;
        private UILabel.Effect _effectStyle;
        private string _text = string.Empty;

        public bool BbCode
        {
            set { _bbCode = value; Refresh(); }
        }

        public Color TextColor
        {
            set { _textColor = value; Refresh(); }
        }

        public Color EffectColor
        {
            set { _effectColor = value; Refresh(); }
        }

        public UILabel.Effect EffectStyle
        {
            set { _effectStyle = value; Refresh(); }
        }

        public string text
        {
            get { return _text; }
            // Null becomes an empty string so Build can always call Matches and Substring on it.
            set { _text = value ?? string.Empty; Build(); }
        }

        void Awake()
        {
            // Seeding the style fields from the template means a clone styled by Refresh looks
            // like the template until a setter changes something.
            _bbCode = label.supportEncoding;
            _textColor = label.color;
            _effectColor = label.effectColor;
            _effectStyle = label.effectStyle;
            // Templates are hidden so only the clones show; each clone is activated as it is made.
            label.gameObject.SetActive(false);
            if (face != null)
                face.gameObject.SetActive(false);
        }

        private void Build()
        {
            // Destroying the previous clones first means each assignment to text replaces the line
            // rather than appending to it.
            for (int i = 0; i < LabelCur.Count; i++)
                Destroy(LabelCur[i].gameObject);
            for (int i = 0; i < _faceCur.Count; i++)
                Destroy(_faceCur[i].gameObject);
            LabelCur.Clear();
            _faceCur.Clear();

            // Without a face template no atlas is fetched, every match is skipped below, and the
            // whole string stays text.
            UIAtlas atlas = face != null ? UIMgr.instance.GetAtlas("chat") : null;
            float x = 0f;
            // Height starts at the font size and grows only when a face sprite is taller.
            int height = label.fontSize;
            // Index just past the last face placed; the text between it and the next accepted
            // match becomes one label.
            int start = 0;
            foreach (Match m in FacePattern.Matches(_text))
            {
                // Codes with no sprite in the atlas are left in place, so they end up inside the
                // surrounding text run.
                if (atlas == null || atlas.GetSprite(m.Value) == null)
                    continue;
                // For "a@xxb" with that code in the atlas, this adds label "a" at x = 0, the
                // sprite at the label's printed width, and the call after the loop adds "b" after
                // the sprite.
                x = AddLabel(_text.Substring(start, m.Index - start), x);
                UISprite sprite = NGUITools.AddChild(gameObject, face.gameObject).GetComponent<UISprite>();
                sprite.gameObject.SetActive(true);
                sprite.atlas = atlas;
                sprite.spriteName = m.Value;
                sprite.transform.localPosition = new Vector3(x, 0f, 0f);
                x += sprite.width;
                height = Mathf.Max(height, sprite.height);
                _faceCur.Add(sprite);
                start = m.Index + m.Length;
            }
            // The tail after the last face; AddLabel skips it when empty unless no label exists
            // yet.
            x = AddLabel(_text.Substring(start), x);
            if (LabelCur.Count == 0)
                AddLabel(string.Empty, x);
            // New clones are styled here because AddLabel copies only the template, not values
            // given through the setters.
            Refresh();
            if (back != null)
            {
                // Width is the summed widths rounded up plus padding on both sides, e.g. x = 120.4
                // with padding 10 gives 141.
                back.width = Mathf.CeilToInt(x) + padding * 2;
                back.height = height + padding * 2;
            }
        }

        private float AddLabel(string segment, float x)
        {
            // An empty run adds nothing once a label exists, but the first label is always made,
            // so even an empty line has one label to style.
            if (segment.Length == 0 && LabelCur.Count > 0)
                return x;
            UILabel lab = NGUITools.AddChild(gameObject, label.gameObject).GetComponent<UILabel>();
            lab.gameObject.SetActive(true);
            // ResizeFreely makes the label grow to fit its text, so printedSize.x is the run's
            // width and places whatever follows it.
            lab.overflowMethod = UILabel.Overflow.ResizeFreely;
            lab.text = segment;
            lab.transform.localPosition = new Vector3(x, 0f, 0f);
            LabelCur.Add(lab);
            return x + lab.printedSize.x;
        }

        /// <summary>
        /// Applies the stored style to labels only; face sprites are not touched.
        /// </summary>
        private void Refresh()
        {
            for (int i = 0; i < LabelCur.Count; i++)
            {
                LabelCur[i].supportEncoding = _bbCode;
                LabelCur[i].color = _textColor;
                LabelCur[i].effectColor = _effectColor;
                LabelCur[i].effectStyle = _effectStyle;
            }
        }
    }
}
