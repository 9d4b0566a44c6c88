/*
 * Shows one degree tab. SetData stores the degree index and fills the icon and name from the
 * proxy. RefreshLockCondition then tints the button and the icon by whether the proxy reports the
 * degree as unlocked.
 */
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.OfficialRank.Model;

namespace Zenlavio.OfficialRank.View
{
    public class OfficialRankDegreeTemplate : MonoBehaviour
    {
        public UISprite iconSprite;
        public UILabel nameLabel;

        byte _index;
        /// <summary>
        /// The degree index given to SetData; it is 0 until SetData runs.
        /// </summary>
        public byte Index
        {
            get { return _index; }
        }

        public void SetData(byte index)
        {
            _index = index;
            iconSprite.atlas = UI.UIMgr.instance.GetAtlas("official_rank_icons");
            iconSprite.spriteName = OfficialRankProxy.instance.GetDegreeIconNameByDegreeIndex(_index);
            iconSprite.MakePixelPerfect();
            nameLabel.text = OfficialRankProxy.instance.GetDegreeNameByDegreeIndex(_index);
            RefreshLockCondition();
        }

        void RefreshLockCondition()
        {
            // This is true up to the next rank's degree, and for every degree when there is no
            // next rank.
            bool isUnlocked = OfficialRankProxy.instance.IsDegreeUnlocked(_index);
            if (isUnlocked)
            {
                UIUtil.ChangeButtonColor(true, GetComponent<UIButton>());
                iconSprite.color = UIUtil.BTN_ENABLE_COLOR;
            }else
            {
                UIUtil.ChangeButtonColor(false, GetComponent<UIButton>());
                iconSprite.color = UIUtil.BTN_DISABLE_COLOR;
            }
        }
    }
}
