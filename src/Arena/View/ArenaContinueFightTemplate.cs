/*
 * Fills one fast-fight result row. It sets the win or lose text, sprite and title color, then
 * shows the amounts for source ids 103 and 105 on the gold and sport-coin labels. It can also show
 * one reward icon for a source of type 2. The icon view is built once under resRoot and reused
 * when the row is set again.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Arena.View
{
    public class ArenaContinueFightTemplate : MonoBehaviour
    {
        public UILabel m_goldLabel;

        public UILabel m_sportCoinLabel;

        public UILabel m_resultTipLabel;

        public UISprite titleSprite;

        private GameResBigView m_gameRes;

        public Transform resRoot;
        public UILabel titleLable;

        public UISprite winOrLoseSprite;
        public UISprite grayIcon;

        void Start()
        {
            titleLable.text = GameBase.Language.Language.GetLanguageById(13340020);
        }
        public void SetData(Zenlavio.Protocol.FastFightResult result, int index)
        {
            if (result.iswin)
            {
                m_resultTipLabel.text = GameBase.Language.Language.GetLanguageById(13360031);

                titleSprite.color = UIUtil.NormalColor;

                winOrLoseSprite.spriteName = "jjc_win";
            }
            else
            {
                m_resultTipLabel.text = GameBase.Language.Language.GetLanguageById(13360032);

                titleSprite.color = UIUtil.GrayColor;

                winOrLoseSprite.spriteName = "jjc_lose";
            }

            // Both amounts default to 0 when the result has no matching source. If an id appears
            // more than once, the last entry wins.
            uint goldNum = 0;
            uint sportCoinNum = 0;
            int addIntCardIndex = -1;
            for (int i = 0, length = result.sources.Count; i < length; i++)
            {
                uint sourceId = result.sources[i].sourceId;
                uint sourceNum = result.sources[i].sourceNum;
                if (sourceId == 103)
                {
                    goldNum = sourceNum;
                }
                else if (sourceId == 105)
                {
                    sportCoinNum = sourceNum;
                }
                // If several sources have type 2, only the last one is shown.
                if(result.sources[i].sourceType == 2)
                {
                    addIntCardIndex = i;
                }
            }
            // grayIcon is optional. It is hidden first and shown again only when there is no
            // reward icon.
            if (grayIcon != null) grayIcon.gameObject.SetActive(false);
            m_goldLabel.text = goldNum.ToString();
            m_sportCoinLabel.text = sportCoinNum.ToString();
            // Created on the first call only, so calling SetData again replaces the shown resource
            // instead of adding another view.
            if (m_gameRes == null)
            {
                m_gameRes = GameResUtil.GetBaseResBigView(resRoot.transform, true);
                m_gameRes.isShowCount = true;
                m_gameRes.isShowTip = true;
                m_gameRes.isEnabledCollider = true;
                m_gameRes.isShowName = true;
                m_gameRes.Scale = 80;
            }
            if (m_gameRes != null)
            {
                // resRoot is hidden when no type 2 source exists. The gray placeholder then takes
                // its place.
                resRoot.gameObject.SetActive(addIntCardIndex != -1);
                if (addIntCardIndex != -1)
                {
                    m_gameRes.GameResData = new GameResData(result.sources[addIntCardIndex]);
                }
                else
                {
                    if(grayIcon != null)
                    {
                        grayIcon.gameObject.SetActive(true);
                        grayIcon.color = UIUtil.GrayColor;

                    }
                }
                    
                    
            }
        }
    }
}
