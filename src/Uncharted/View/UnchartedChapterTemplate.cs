/*
 * Draws one chapter card: name, reward text, star progress, level gate and a hero portrait used as
 * both the main and the background texture. A chapter present in the proxy counts as unlocked and
 * shows its earned stars in normal colours. Otherwise the card falls back to config data, zero
 * stars and dimmed colours.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Uncharted.Model;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Uncharted.View
{
    public class UnchartedChapterTemplate : MonoBehaviour
    {
        #region field
        public UILabel lbName;
        public UILabel lbStars;

        public UILabel lbRewardWord;
        public UILabel lbRewardName;
        public UILabel lbRequireLevel;

        public UITexture texMain;
        public UITexture texBg;

        private int _chapterId;
        #endregion

        #region property
        public int ChapterId
        {
            get
            {
                return _chapterId;
            }
        }

        internal void SetData(int chapterId)
        {
            _chapterId = chapterId;
            lbName.text = UnchartedProxy.instance.GetChapterNameById(_chapterId);
            lbRewardWord.text = Language.GetLanguageById(15001101);
            RefreshData();
        }

        void RefreshData()
        {
            int stars = 0;
            // Looks up progress first; null means the player has not reached this chapter yet.
            UnchartedChapterInfo info = UnchartedProxy.instance.GetChapterInfoById(_chapterId);
            UnchartedChapterData chapterData;
            // 如果有该章节的记录
            if (info != null)
            {
                chapterData = info.Data;
                stars = info.TotalStarCount;
                texMain.color = UIUtil.BTN_ENABLE_COLOR;
                texBg.color = UIUtil.BTN_ENABLE_COLOR;
            }
            else
            {
                chapterData = UnchartedChapterData.GetDataById(_chapterId);
                texMain.color = UIUtil.BTN_DISABLE_COLOR;
                texBg.color = UIUtil.BTN_DISABLE_COLOR;
            }

            // The level notice appears only while the player is below the chapter's required
            // level, whether or not the chapter is unlocked.
            if (chapterData.requiredLevel > 
                GameProxy.instance.GetBaseRes(EBaseResType.Level))
            {
                lbRequireLevel.text = Language.GetLanguageById(15001103, chapterData.requiredLevel);
                lbRequireLevel.gameObject.SetActive(true);
            }
            else
            {
                lbRequireLevel.gameObject.SetActive(false);
            }

            HeroData hd = HeroData.GetHeroData(chapterData.chapterBgHeroId);
            // Both textures use the same half-body material of the chapter's background hero.
            texMain.material = HeroUtil.LoadHeroBodyMat(hd.halfBody);
            texBg.material = HeroUtil.LoadHeroBodyMat(hd.halfBody);

            lbRewardName.text = Language.GetLanguageById(chapterData.rewardNameId);

            // The maximum is three stars per stage, so a chapter with 10 stages shows earned stars
            // out of 30.
            lbStars.text = Language.GetLanguageById(15001102, stars, chapterData.stageCount * 3);
        }
        #endregion
    }
}
