/*
 * Shows one selectable hero head on the creation screen, with an icon view that is created lazily
 * and then scaled and tinted by selection state.
 */
using UnityEngine;
using Zenlavio.UI.Component;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;

namespace Zenlavio.CreatePlayer.View {
    public class RoleHeadView : MonoBehaviour {
        public UISprite flowSprite;

        public Transform headSpriteRoot;

        private GameResBigView resBigView;

        private bool _isChecked;

        public bool isChecked {
            get {
                return _isChecked;
            }
            set {
                // A checked head shows the highlight sprite at scale 120 in full colour; an
                // unchecked one hides it and drops to 88 with a grey tint. ResData must be
                // assigned first, since the icon view is null until then.
                _isChecked = value;
                flowSprite.gameObject.SetActive(value);
                if (value) {
                    resBigView.Scale = 120;
                    resBigView.icon.color = Color.white;
                } else {
                    resBigView.Scale = 88;
                    resBigView.icon.color = new Color32(129, 121, 121, 255);
                }
            }
        }

        public bool isMale = true;

        public GameResData ResData {
            set {
                _resData = value;
                if (resBigView == null) {
                    resBigView = GameResUtil.GetBaseResBigView(headSpriteRoot, true);
                }
                resBigView.GameResData = _resData;
            }
        }
        private GameResData _resData;
    }
}
