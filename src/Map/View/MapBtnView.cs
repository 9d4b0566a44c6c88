/*
 * Sets up one stage button on a map screen from a MapInfo: index label, name, unlock text, icon,
 * boss-map mask, stars, stamina cost and selection marks. SetTempletValue clears the selection
 * marks and fills the shared fields. It then hands off to a setup for the map type, which decides
 * whether the lock, stars and stamina are shown. Afterwards, SelectCurrBtn, CancleSelectCurrBtn
 * and SetBgColorAsChosen change only how the selection looks.
 */
using System;
using UnityEngine;
using Zenlavio;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Map.Model;
using Zenlavio.Game;
using Zenlavio.Util;

namespace Zenlavio.Map.View
{
    public class MapBtnView : MonoBehaviour
    {
        public MapInfo m_MapInfo;
        public UISprite m_spBG;
        public UILabel m_lbMapIdx, m_lbMapName;
        public UISprite[] m_arrStar;
        public UISprite m_spLock;
        public UISprite m_spMapIcon;
        public UISprite m_spBossMapMask; // 精英副本图标
        public UILabel m_lbUnlockCondition;
        public GameObject consumeStaminaNode;
        public UILabel m_lbConsumeStamina, m_lbStaminaCost;

        public GameObject currentChosenStageMark;
        public GameObject m_goNewMapIndicator;

        public void SetTempletValue(MapInfo mi, EMapSubType mapType)
        {
            m_MapInfo = mi;

            currentChosenStageMark.gameObject.SetActive(false);
            m_goNewMapIndicator.gameObject.SetActive(false);

            m_lbConsumeStamina.text = Language.GetLanguageById(10170006);
            uint chapterId = m_MapInfo.data.chapterID;
            // Only chapter stages get a chapter-index label, and the index is made 1-based. A
            // stage at index 2 in chapter 4 reads 4-3. Such a stage shows the new-map indicator
            // when it is unlocked but has 0 stars.
            if (mi.data.mapSubType != EMapSubType.Activity && mi.data.mapSubType != EMapSubType.GodChallenge)
            {
                ChapterInfo chapterInfo = MapProxy.instance.GetChapterInfo(chapterId);
                int index = (int)(1 + chapterInfo.GetMapIdxByType(m_MapInfo.data.mapSubType, m_MapInfo.data.mapID));
                m_lbMapIdx.text = chapterId.ToString() + '-' + index.ToString();

                if (!m_MapInfo.m_bLock && m_MapInfo.m_uiStar == 0)
                {
                    m_goNewMapIndicator.SetActive(true);
                }
            }
            SetBgColorAsChosen(false);
            m_lbMapName.text = Language.GetLanguageById(m_MapInfo.data.nameWordsID);
            m_lbUnlockCondition.text = Language.GetLanguageById(10170004, m_MapInfo.data.enterPlayerLv);

            // SetMapMark runs before the type setup, so the Activity and GodChallenge setups hide
            // the index label again even when there is no icon.
            SetMapMark(m_MapInfo.data.mapMarkAtlas, m_MapInfo.data.mapIcon);
            setBossMapMask(mi.data.isBossMap);
            // Subtypes outside these cases get no type setup, so the lock, stars and stamina node
            // keep whatever state they already had.
            switch (mi.data.mapSubType)
            {
                case EMapSubType.Normal:
                case EMapSubType.Hard:
                case EMapSubType.Epic:
                    InitNormalHardMap();
                    break;
                case EMapSubType.Activity:
                    InitActivityMap();
                    break;
                case EMapSubType.GodChallenge:
                    InitGodChallengeMap();
                    break;
            }

            m_lbStaminaCost.text = m_MapInfo.data.tokenCost.ToString();

        }
        public void SelectCurrBtn()
        {
            currentChosenStageMark.SetActive(true);
        }

        public void CancleSelectCurrBtn()
        {
            currentChosenStageMark.SetActive(false);
        }

        /// <summary>
        /// A locked stage shows no stars instead of its stored count. The lock sprite and unlock
        /// text stay hidden either way, and the stamina cost is always shown.
        /// </summary>
        private void InitNormalHardMap()
        {
            m_spLock.gameObject.SetActive(false);
            m_lbUnlockCondition.gameObject.SetActive(false);
            consumeStaminaNode.SetActive(true);

            if (m_MapInfo.m_bLock)
            {
                SetStar(0);
            }
            else
            {
                SetStar(m_MapInfo.m_uiStar);
            }
        }

        /// <summary>
        /// Shows no stars, and replaces the stamina cost with the lock reason while the stage is
        /// locked.
        /// </summary>
        private void InitActivityMap()
        {
            m_lbMapIdx.gameObject.SetActive(false);
            m_lbMapName.gameObject.SetActive(true);

            m_spLock.gameObject.SetActive(false);
            SetStar(0);

            m_lbUnlockCondition.text = m_MapInfo.LockReason;
            m_lbUnlockCondition.gameObject.SetActive(m_MapInfo.m_bLock);
            consumeStaminaNode.SetActive(!m_MapInfo.m_bLock);
        }

        /// <summary>
        /// Follows the same layout rules as InitActivityMap.
        /// </summary>
        private void InitGodChallengeMap()
        {
            m_lbMapIdx.gameObject.SetActive(false);
            m_lbMapName.gameObject.SetActive(true);
            m_spLock.gameObject.SetActive(false);
            SetStar(0);

            m_lbUnlockCondition.text = m_MapInfo.LockReason;
            m_lbUnlockCondition.gameObject.SetActive(m_MapInfo.m_bLock);
            consumeStaminaNode.SetActive(!m_MapInfo.m_bLock);
        }

        /// <summary>
        /// Shows the first uiStarCount star sprites and hides the rest. With three sprites, 2 shows
        /// stars 1 and 2, and any count above 3 shows all of them.
        /// </summary>
        private void SetStar(uint uiStarCount)
        {
            for (int i = 0; i < m_arrStar.Length; i++)
            {
                if ((i + 1) <= uiStarCount)
                {
                    m_arrStar[i].gameObject.SetActive(true);
                }
                else
                {
                    m_arrStar[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// An icon name of "0" means no icon, and the index label is shown instead. Otherwise the
        /// atlas is swapped unless it is "Main", in which case the sprite keeps its current atlas.
        /// The depth comes from UIUtil.ArrangeIconDepthByAtlas with a base of 21.
        /// </summary>
        private void SetMapMark(string strAtlas, string strIcon)
        {
            if (strIcon.Equals("0"))
            {
                //无资源，暂隐
                m_lbMapIdx.gameObject.SetActive(true);
                m_spMapIcon.gameObject.SetActive(false);
            }
            else
            {
                if (!strAtlas.Equals("Main"))
                {
                    m_spMapIcon.atlas = UIMgr.instance.GetAtlas(strAtlas);
                }
                m_spMapIcon.depth = UIUtil.ArrangeIconDepthByAtlas(strAtlas, 21);
                m_spMapIcon.spriteName = strIcon;
                m_spMapIcon.gameObject.SetActive(true);
            }
        }

        void setBossMapMask(bool isBossMap)
        {
            m_spBossMapMask.gameObject.SetActive(isBossMap);
        }

        //被选和取消选中的背景颜色遮罩
        internal void SetBgColorAsChosen(bool chosen)
        {
            // SetTempletValue always starts a button in the grey, unchosen state.
            if (chosen)
            {
                m_spBG.color = Color.white;
            }
            else
            {
                m_spBG.color = new Color(0.58f, 0.58f, 0.58f);
            }
        }
    }
}
