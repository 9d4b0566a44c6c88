/*
 * Shows the stage about to be fought, with the opponent's name and portrait, plus one template per
 * difficulty. Each template gets its list index as its difficulty, and clicking one asks the
 * controller to start the battle at that difficulty. SetData fills the header for a given stage.
 */
using System.Collections.Generic;

using Zenlavio.Game;
using Zenlavio.UI;
using Zenlavio.Util;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Arena.Model;
using Zenlavio.Uncharted.Controller;
using Zenlavio.Uncharted.Model;

namespace Zenlavio.Uncharted.View
{
    // 选择难度比较界面，进入战斗前
    public class UnchartedChooseDiffView : BaseView
    {
        public const string PrefabPath = "ui/uncharted/uncharted_choose_diff_view";

        #region field

        public UILabel lbTitle;
        public UISprite spEnemyHead;
        public UILabel lbStageAndEnemyName;
        public UITexture texBg;

        // 3个难度的UI
        public List<UnchartedDiffTemplate> goDiffs;

        #endregion

        protected override void InitFixedObjects()
        {
            lbTitle.text = Language.GetLanguageById(15002001);
            
            texBg.mainTexture = ResMgr.instance.Load<UnityEngine.Texture>("texture/panjun_bg");

            InitDiffs();
        }

        protected override void RegisterDelegates()
        {

        }

        protected override void UnregisterDelegates()
        {

        }

        #region other methods

        internal void SetData(int stageIndex)
        {
            // The header uses the difficulty 0 robot of the stage for the name and portrait,
            // whichever difficulty is chosen later.
            PlayerRobotData prd = PlayerRobotData.
                GetArenaPlayerRobotData(
                    UnchartedController.instance.GetRobotId(stageIndex, 0), false);
            // The stage number is shown 1-based, so stageIndex 0 reads as stage 1.
            lbStageAndEnemyName.text = Language.GetLanguageById(15002002,
                UnchartedProxy.instance.GetChapterNameById(
                    UnchartedController.instance.GetCurrentChapterId()),
                        stageIndex + 1, prd.GetRobotName(Language.instance.CurrentLanguage));
            UIUtil.SetHeroPhoto(spEnemyHead, (uint)prd.playerPhotoID);
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        // 通过数据初始化难度列表
        void InitDiffs()
        {
            UnchartedDiffTemplate dt;
            for (int i = 0, imax = goDiffs.Count; i < imax; i++)
            {
                dt = goDiffs[i].GetComponent<UnchartedDiffTemplate>();
                // List order sets the difficulty, so the first template is difficulty 0.
                dt.SetData(i);
            }
        }

        // 点击某一个难度前往战斗
        public void ClickDiff(int diffIndex)
        {
            UnchartedController.instance.TryStartBattle(diffIndex);
        }
        #endregion
    }
}
