/*
 * Shows how many chest openings remain and what the next one costs, refreshing whenever the
 * controller raises refreshBoxTimesDelegate. Both opening and closing are handed to the
 * controller; only RealClose removes the prefab.
 */
using UnityEngine;
using Zenlavio.Uncharted.Model;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Uncharted.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;

namespace Zenlavio.Uncharted.View
{
    public class UnchartedOpenBoxView :BaseView
    {
        public const string PrefabPath = "ui/uncharted/uncharted_open_box_view";

        public UILabel lbTitle;
        public UILabel lbOpenBtn;
        public UILabel lbFreeOpen;
        public GameObject goPayToOpenNode;
        public UILabel lbOpenCost;
        public UILabel lbRemainTimes;

        protected override void InitFixedObjects()
        {
            lbTitle.text = Language.GetLanguageById(15003001);
            lbFreeOpen.text = Language.GetLanguageById(15003002);
            lbOpenBtn.text = Language.GetLanguageById(15003003);
        }

        protected override void RegisterDelegates()
        {
            UnchartedController.instance.refreshBoxTimesDelegate += RefreshTimes;
            RefreshTimes();
        }

        protected override void UnregisterDelegates()
        {
            UnchartedController.instance.refreshBoxTimesDelegate -= RefreshTimes;
        }

        /// <summary>
        /// Closing is left to the controller's TryActionWhenQuitOpenBoxView instead of closing
        /// here.
        /// </summary>
        public override void ClickClose()
        {
            UnchartedController.instance.TryActionWhenQuitOpenBoxView();
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }


        public void ClickOpen()
        {
            UnchartedController.instance.TryOpenChest();
        }

        // 刷新次数
        void RefreshTimes()
        {
            uint usedTimes;
            uint currentCost;
            UnchartedController.instance.ReadOpenBoxTimes(out usedTimes, out currentCost);
            // A cost of 0 shows the free label and hides the paid node. Any other cost is written
            // into the paid node, which is shown instead.
            if (currentCost == 0)
            {
                lbFreeOpen.gameObject.SetActive(true);
                goPayToOpenNode.SetActive(false);
            }
            else
            {
                lbOpenCost.text = currentCost.ToString();
                lbFreeOpen.gameObject.SetActive(false);
                goPayToOpenNode.SetActive(true);
            }
            // The remaining count is the configured maximum minus the used count, e.g. a maximum
            // of 5 with 2 used shows 3.
            lbRemainTimes.text = Language.GetLanguageById(15003004, GameData.GetGameData().unchartedOpenBoxMaxTimes - usedTimes);
        }
    }
}
