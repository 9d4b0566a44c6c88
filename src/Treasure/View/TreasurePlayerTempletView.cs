/*
 * Fills one row of the rob list for a player. The row shows button labels, name, level, a
 * probability text styled by the debris quality, and a head icon for each hero whose templateId is
 * nonzero. TreasureListView calls SetData on each copied row.
 */
namespace Zenlavio.Treasure.View
{
    using GameBase;
    using Zenlavio.Game;
    using Zenlavio.Item.Model;
    using Zenlavio.Protocol;
    using Zenlavio.UI.Component;
    using System.Collections.Generic;
    using UnityEngine;

    public class TreasurePlayerTempletView : MonoBehaviour
    {
        private const int _robChipLv1 = -5;

        private const int _robChipLv2 = 5;

        public UILabel m_lbFiveWarBtn;

        public UILabel m_lbOneWarBtn;

        public UILabel m_lbPlayerName;

        public UILabel m_lbPlayerLevel;

        public UILabel m_lbProbability;

        public UIGrid m_gridHeroHead;

        public UIScrollView m_scrollView;

        public UIButton m_btnFiveWarBtn;

        public ulong charId;

        /// <summary>
        /// The two colour tables and languageIds are indexed by quality minus EQuality.Green, so
        /// the debris quality must lie within the four steps from Green upward.
        /// </summary>
        private UnityEngine.Color[] _colorEffct = new Color[]
        {
            new Color(10f/255,13f/255,71f/255),
            new Color(17f/255,17f/255,39f/255),
            new Color(98f/255,13f/255,5f/255),
            new Color(67f/255,6f/255,73f/255)
        };
        private UnityEngine.Color[] _colorStr = new Color[]
        {
            new Color(178f/255,222f/255,238f/255),
            new Color(163f/255,170f/255,253f/255),
            new Color(248f/255,167f/255,83f/255),
            new Color(243f/255,56f/255,86f/255)
        };

        /// <summary>
        /// Each row holds two language ids, and the column is playerInfo.isRobot, which therefore
        /// must be 0 or 1.
        /// </summary>
        private uint[][] languageIds = new uint[][]
        {
            new uint[]{ 14600263, 14600262},
            new uint[]{ 14600261, 14600260},
            new uint[]{ 14600260, 14600259},
            new uint[]{ 14600258, 14600257},
        };

        public void SetData(Model.TreasurePlayerInfo playerInfo, uint debrisId)
        {
            // charId is kept on the row so the player's id stays available after SetData returns.
            charId = playerInfo.charId;
            m_lbFiveWarBtn.text = GameBase.Language.Language.GetLanguageById(14600255);
            m_lbOneWarBtn.text = GameBase.Language.Language.GetLanguageById(14600256);

            m_lbPlayerName.text = (string)playerInfo.name;
            m_lbPlayerLevel.text = GameBase.Language.Language.GetLanguageById(14600251, playerInfo.level);

            // The five-times button is shown only when isRobot is 1.
            bool isShow = playerInfo.isRobot == 1 ? true : false;
            m_btnFiveWarBtn.gameObject.SetActive(isShow);

            ItemData itemData = ItemData.GetItemData(debrisId);

            uint languageId;
            Color colorEffct = _colorEffct[(int)itemData.quality - (int)EQuality.Green];
            Color colorStr = _colorStr[(int)itemData.quality - (int)EQuality.Green];
            // For example, a debris of quality Green + 2 with isRobot 1 takes languageIds[2][1]
            // and the third colour of each table.
            languageId = languageIds[(int)itemData.quality - (int)EQuality.Green][(int)playerInfo.isRobot];
            m_lbProbability.text = GameBase.Language.Language.GetLanguageById(languageId);
            m_lbProbability.color = colorStr;
            m_lbProbability.effectStyle = UILabel.Effect.Outline8;
            m_lbProbability.effectColor = colorEffct;

            List<ClientBattleHero> clientBattleHeroList = playerInfo.heroFateList;
            for (int i = 0, Count = clientBattleHeroList.Count; i < Count; ++i)
            {
                ClientBattleHero temp = clientBattleHeroList[i];
                // Heroes with templateId 0 are skipped and get no head icon.
                if (temp.templateId == 0)
                {
                    continue;
                }
                Zenlavio.Game.Model.GameResData data = new Zenlavio.Game.Model.GameResData();
                data.count = 0;
                data.eGameResType = EGameResType.HERO;
                data.subId = temp.templateId;
                GameResBigView tempHead = Game.GameResUtil.GetBaseResBigView(m_gridHeroHead.transform, false);
                tempHead.Scale = 80f;
                tempHead.GameResData = data;
            }
            m_gridHeroHead.Reposition();
        }
    }
}
