/*
 * Fills one result row: a times label, a result label whose text and colours depend on whether the
 * target debris is among the base rewards, small resource views for the other base rewards, and
 * big views for the shown rewards. TreasureFiveWarResultView calls it once per row on a fresh copy
 * of a template.
 */
namespace Zenlavio.Treasure.View
{
    using Zenlavio.UI.Component;
    using Zenlavio.Treasure.Model;
    using System.Collections.Generic;
    using UnityEngine;

    public class TreasureFiveWarTempletView : MonoBehaviour
    {
        public UILabel m_lbTimes;

        public UILabel m_lbResult;

        public UILabel m_lbDebrisName;

        public List<GameResSmallView> gameResSmallViewList;

        private List<GameResBigView> gameResBigViewList;

        public List<UILabel> smallViewNameList;
        public UIGrid root;

        private List<Game.Model.GameResData> _gameResSmallDataList;

        public void SetData(TreasureRewardInfo treasureRewardInfo, int index, uint debrisId)
        {
            // Holds only the base rewards that are not the target debris, and is rebuilt on every
            // call.
            _gameResSmallDataList = new List<Game.Model.GameResData>();

            m_lbResult.gameObject.SetActive(true);
            m_lbDebrisName.gameObject.SetActive(false);

            m_lbTimes.text = GameBase.Language.Language.GetLanguageById(14600401,index);
            m_lbResult.text = GameBase.Language.Language.GetLanguageById(14600403);
            // These are the default gradient and outline, and they are overwritten below if a base
            // reward matches debrisId.
            m_lbResult.gradientTop = new Color(254 / 255f, 254 / 255f, 233 / 255f, 1f);
            m_lbResult.gradientBottom = new Color(172 / 255f, 167 / 255f, 161 / 255f, 1f);
            m_lbResult.effectStyle = UILabel.Effect.Outline8;
            m_lbResult.effectColor = new Color(94 / 255f, 79 / 255f, 82 / 255f, 1f);

            for (int i = 0, Count = treasureRewardInfo.baseRewardList.Count; i < Count; ++i)
            {
                Game.Model.GameResData data = treasureRewardInfo.baseRewardList[i];
                // A base reward counts as the won debris when its subId equals debrisId. Its item
                // data then supplies the name text and a quality colour.
                if (data.subId == debrisId)
                {
                    Item.Model.ItemData itemData = Item.Model.ItemData.GetItemData(data.subId);
                    string name = GameBase.Language.Language.GetLanguageById(itemData.nameUiWordsId);
                    Color color = Game.GameUtil.GetColorByQuality(itemData.quality);

                    m_lbResult.gradientTop = new Color(255f / 255f, 178f / 255f, 132f / 255f, 1f);
                    m_lbResult.gradientBottom = new Color(246f / 255f, 232f / 255f, 54f / 255f, 1f);
                    m_lbResult.effectStyle = UILabel.Effect.Outline8;
                    m_lbResult.effectColor = new Color(101f / 255f, 7f / 255f, 40f / 255f, 1f);

                    m_lbResult.text = GameBase.Language.Language.GetLanguageById(14600405); ;
                    m_lbDebrisName.gameObject.SetActive(true);
                    m_lbDebrisName.text = name;
                    m_lbDebrisName.color = color;
                }
                else
                {
                    // Every other base reward goes to the small views, in list order.
                    _gameResSmallDataList.Add(data);
                }
            }

            for (int i = 0, Count = _gameResSmallDataList.Count; i < Count; ++i)
            {
                // Slots are used by index, so the number of non-debris base rewards must not
                // exceed gameResSmallViewList.Count or smallViewNameList.Count.
                GameResSmallView temp = gameResSmallViewList[i];
                temp.gameObject.SetActive(true);
                temp.useIncreaseAni = false;
                temp.GameResData = _gameResSmallDataList[i];
                string name = Game.GameResUtil.GetBaseResName(_gameResSmallDataList[i].subId);
                smallViewNameList[i].text = GameBase.Language.Language.GetLanguageById(14600406, name);
            }

            gameResBigViewList = new List<GameResBigView>();
            Util.TransformUtil.ClearChildren(root.transform, true);
            for (int i = 0, Count = treasureRewardInfo.showRewardList.Count; i < Count; ++i)
            {
                // Each big view is created under root with its name and count shown at scale 70.
                // The views are also kept in gameResBigViewList for the single-reward case below.
                GameResBigView tempHead = Game.GameResUtil.GetBaseResBigView(root.transform, false);
                tempHead.isShowName = true;
                tempHead.isShowCount = true;
                tempHead.Scale = 70f;
                tempHead.GameResData = treasureRewardInfo.showRewardList[i];
                gameResBigViewList.Add(tempHead);
            }
            root.Reposition();
            // A lone shown reward is placed at (20, 8) after Reposition, so the grid layout does
            // not override that position.
            if(treasureRewardInfo.showRewardList.Count == 1)
            {
                gameResBigViewList[0].transform.localPosition = new Vector3(20, 8);
            }
        }

    }
}
