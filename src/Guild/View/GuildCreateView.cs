/*
 * Panel for founding a guild: the player types a name and picks one of three emblems, and
 * ClickCreate sends both to GuildController. Awake fills the localized texts and the cost, builds
 * the emblem grid when it is empty, and places spChosenMark under emblem 1. Each emblem object is
 * named with its emblem number by GenerateEmblems, and ClickEmblem parses that name back, so the
 * two must stay in step. Closing only hides the object, so the built grid and the current choice
 * are still there on the next Show.
 */
using UnityEngine;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Guild.Controller;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.Helper;

namespace Zenlavio.Guild.View
{
    public class GuildCreateView : MonoBehaviour
    {
        public UILabel titleLabel;
        public UILabel createGuildLabel;
        public UILabel guildNameLabel;
        public UILabel guildEmblemLabel;
        public UILabel costLabel;

        public UIInput inputGuildName;

        public GameObject guildEmblemTemplate;

        public UIScrollView scrollViewEmblem;
        public UIGrid gridEmblem;

        public UISprite spChosenMark;
        /// <summary>
        /// Emblem id sent with the create request; it starts at 1 to match the emblem that
        /// GenerateEmblems marks first.
        /// </summary>
        private uint _chosenEmblemId = 1;

        #region Implementation

        private void Awake()
        {
            InitFixedObjects();
        }

        private void InitFixedObjects()
        {
            KeyboardMover.Do(gameObject);
            spChosenMark.atlas = UIMgr.instance.GetAtlas("guild_icon");
            spChosenMark.spriteName = "qiandao_gou";
            titleLabel.text = Language.GetLanguageById(14400009);
            createGuildLabel.text = Language.GetLanguageById(14400002);
            guildNameLabel.text = Language.GetLanguageById(14400006);
            guildEmblemLabel.text = Language.GetLanguageById(14400007);
            // The name input starts with a localized default text, which is sent unchanged if the
            // player does not edit it.
            inputGuildName.value = Language.GetLanguageById(14409927);
            costLabel.text = Language.GetLanguageById(14400008, GameData.GetGameData().createGuildCost);
            // Emblems are created only when the grid has no children, so any existing children are
            // reused instead of being duplicated.
            if (gridEmblem.transform.childCount <= 0)
            {
                GenerateEmblems();
            }
            gridEmblem.Reposition();
            scrollViewEmblem.ResetPosition();
        }

        internal void Show()
        {
            gameObject.SetActive(true);
        }

        private void GenerateEmblems()
        {
            GameObject go;
            UISprite uisp;
            // Ids 1 to 3 serve as both the object name and the sprite name in the guild_icon
            // atlas; for example, emblem 2 is named "2" and shows sprite "2".
            for (uint i = 1; i <= 3; i++)
            {
                go = Instantiate(guildEmblemTemplate) as GameObject;
                go.transform.SetParent(gridEmblem.transform, false);
                go.name = i.ToString();
                go.SetActive(true);
                uisp = TransformUtil.FindChildAccurately(go.transform, "Sprite Icon").GetComponent<UISprite>();
                uisp.atlas = UIMgr.instance.GetAtlas("guild_icon");
                uisp.spriteName = i.ToString();
                // The mark is reparented into the chosen emblem, so it follows that emblem's
                // position without being placed separately.
                if (i == 1)
                {
                    spChosenMark.transform.SetParent(go.transform, false);
                    _chosenEmblemId = i;
                }
            }
        }

        #endregion Implementation

        #region Custom Logic

        public void ClickCreate()
        {
            string name = inputGuildName.value;
            GuildController.instance.SendCreateGuildRequest(name, _chosenEmblemId);
        }

        public void ClickEmblem(GameObject go)
        {
            // uint.Parse throws on a name that is not a number, so only objects named by
            // GenerateEmblems should reach this method.
            uint id = uint.Parse(go.name);
            // Clicking the emblem that is already chosen changes nothing.
            if (id != _chosenEmblemId)
            {
                _chosenEmblemId = id;
                spChosenMark.transform.SetParent(go.transform, false);
            }
        }

        public void ClickClose()
        {
            // Hides without destroying, so Awake does not run again on the next Show and the
            // previous name and emblem choice remain.
            gameObject.SetActive(false);
        }

        #endregion Custorm Logic
    }
}
