/*
 * Shows one training item. Assigning GameResData creates or reuses the icon view, looks up the
 * experience the item grants in the training-item table, and reads the owned count from ItemProxy.
 * UpdateShow then shows that count, or greys the icon when none is owned. HeroViewTrain reads Exp
 * and refreshes the item by reassigning GameResData.
 */
namespace Zenlavio.Hero.View
{
    using GameBase;
    using GameBase.Language;
    using Zenlavio;
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.Item.Model;
    using Zenlavio.UI.Component;
    using Zenlavio.Util;
    using UnityEngine;

    public class HeroViewTrainItem : MonoBehaviour
    {
        public GameObject itemGo;
        private GameResData _gameResData;
        public UILabel expNum;
        public UILabel expName;
        public Transform iconRoot;
        private uint _exp;
        private uint _itemNum;
        private GameResBigView resBigView;

        /// <summary>
        /// Scans the whole table and takes the count of the last entry whose subId matches, or 0
        /// when none matches.
        /// </summary>
        private uint GetItemAddExp(uint id)
        {
            uint num = 0;
            GameResData[] trainingItemList = GameData.GetGameData().TrainingItemList;
            int index = 0;
            int length = trainingItemList.Length;
            while (index < length)
            {
                if (trainingItemList[index].subId == id)
                {
                    num = trainingItemList[index].count;
                }
                index++;
            }
            return num;
        }

        /// <summary>
        /// The icon view is created once, and only that first call clears iconRoot's children.
        /// Later calls only swap the data.
        /// </summary>
        private void LoadGameResBigView(GameResData res)
        {
            if (this.resBigView == null)
            {
                TransformUtil.ClearChildren(this.iconRoot, true);
                this.resBigView = GameResUtil.GetGameResBigView();
                this.resBigView.transform.parent = this.iconRoot;
                this.resBigView.transform.localPosition = Vector3.zero;
                this.resBigView.transform.localRotation = Quaternion.identity;
                this.resBigView.transform.localScale = Vector3.one;
                this.resBigView.isShowCount = true;
                this.resBigView.Scale = 80f;
            }
            this.resBigView.GameResData = res;
        }

        /// <summary>
        /// Relies on resBigView, which the GameResData setter creates.
        /// </summary>
        public void UpdateShow()
        {
            if (this._itemNum > 0)
            {
                this.resBigView.SetNormal();
                this.resBigView.count.text = this._itemNum.ToString();
            }
            else
            {
                this.resBigView.count.text = string.Empty;
                this.resBigView.SetGray();
            }
        }

        public uint ItemNum
        {
            get
            {
                return this._itemNum;
            }
            // Updates only the count text; the normal or grey state is changed by UpdateShow.
            set
            {
                this._itemNum = value;
                if (value > 0)
                {
                    this.resBigView.count.text = value.ToString();
                }
                else
                {
                    this.resBigView.count.text = string.Empty;
                }
            }
        }

        public uint Exp =>
            this._exp;

        public GameResData GameResData
        {
            get
            {
                return this._gameResData;
            }
            set
            {
                this._gameResData = value;
                ItemData itemData = ItemData.GetItemData(this._gameResData.subId);
                // Runs before the count is read so that UpdateShow has a view to write to.
                this.LoadGameResBigView(value);
                this._exp = this.GetItemAddExp(this._gameResData.subId);
                this.expName.text = itemData.NameWithColor;
                this.expNum.text = Language.GetLanguageById(0x9A1F54, new object[] { this._exp });
                ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(this._gameResData.subId);
                // A missing item info and a zero count are both shown as 0 owned.
                if ((itemInfo != null) && (itemInfo.m_uiCount != 0))
                {
                    this._itemNum = itemInfo.m_uiCount;
                }
                else
                {
                    this._itemNum = 0;
                }
                this.UpdateShow();
            }
        }
    }
}
