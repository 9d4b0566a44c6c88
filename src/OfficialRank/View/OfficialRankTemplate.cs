/*
 * Draws one rank slot in a degree page. SetData fills the icon, backgrounds and tip for a rank
 * row, then RefreshUnlockStat colours the slot as next, unlocked or locked. The tip node is shown
 * only while the slot is pressed, except on the last slot of the list, whose tip stays visible.
 */
using UnityEngine;
using Zenlavio.OfficialRank.Model;

namespace Zenlavio.OfficialRank.View
{
    public class OfficialRankTemplate : MonoBehaviour
    {
        public GameObject tipsNode;
        public UISprite iconSprite;
        public UILabel tipsLabel;
        public UITexture textureBg1;
        public UITexture textureBg2;
        public GameObject unlockedEffect;
        OfficialRankData _data;
        public OfficialRankData RankData
        {
            get { return _data; }
        }

        /// <summary>
        /// The last slot keeps its tip shown, so Press and Release leave that slot alone.
        /// </summary>
        bool _isLastOneInList;

        internal void SetData(OfficialRankData officialRankData, UISprite line, GameObject currentRankEffect,bool isLastOneInList)
        {
            _isLastOneInList = isLastOneInList;
            tipsNode.SetActive(false);
            _data = officialRankData;
            iconSprite.atlas = UI.UIMgr.instance.GetAtlas("official_rank_icons");
            iconSprite.spriteName = _data.iconName;
            iconSprite.MakePixelPerfect();

            textureBg1.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/shengxing_pingtai1");
            textureBg2.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/shengxing_pingtai2");

            // The tip may be empty when the rank has no reward, stat or star tip.
            tipsLabel.text = OfficialRankProxy.instance.GetRankTipsByRankID(_data.id);

            RefreshUnlockStat(line,currentRankEffect);
        }

        public void Press()
        {
            if (!_isLastOneInList)
            {
                tipsNode.SetActive(true);
            }
        }

        public void Release()
        {
            if (!_isLastOneInList)
            {
                tipsNode.SetActive(false);
            }
        }

        void RefreshUnlockStat(UISprite line, GameObject currentRankEffect)
        {
            if (_isLastOneInList)
            {
                tipsNode.SetActive(true);
            }
            // The next rank is tested first. It can never also be unlocked, because unlocked means
            // an id at or below the current one.
            if (OfficialRankProxy.instance.IsNextRank(_data.id))
            {
                textureBg1.color = Color.white;
                textureBg2.color = new Color(1, 0.765f, 0.471f);
                iconSprite.color = Color.white;
                // line is optional; when it is null, no connector is tinted.
                if (line != null)
                {
                    line.color = Color.white;
                }
                // currentRankEffect is one object shared by the slots. It is moved under whichever
                // slot is next and keeps its local transform.
                currentRankEffect.transform.SetParent(transform, false);
                currentRankEffect.SetActive(true);
                unlockedEffect.SetActive(false);
            }else if(OfficialRankProxy.instance.IsUnlockedRank(_data.id))
            {
                textureBg1.color = Color.white;
                textureBg2.color = new Color(0.455f, 0.855f, 0.984f);
                iconSprite.color = Color.white;
                if (line != null)
                {
                    line.color = Color.white;
                }
                unlockedEffect.SetActive(true);
            }else
            {
                // Locked slots get one tint across the backgrounds, the icon and the line.
                Color c = new Color(0, 1, 1);
                textureBg1.color = c;
                textureBg2.color = c;
                iconSprite.color = c;
                if (line != null)
                {
                    line.color = c;
                }
                unlockedEffect.SetActive(false);
            }
        }
    }
}
