/*
 * Fills one difficulty card shown before battle: its name, description, up to two reward icons and
 * the required power text, all taken from the controller for the given difficulty index.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Game.CommonComponents;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Uncharted.Controller;
using Zenlavio.Uncharted.Model;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Uncharted.View
{
    // 进入战斗前的难度选择界面中代表每个难度的UI
    // 包含该难度、可掉落的物品、需要的战斗力
    public class UnchartedDiffTemplate : MonoBehaviour
    {
        #region field

        public UILabel lbDiffName;
        public UILabel lbDesc;
        public UILabel lbPower;

        public UILabel lbFightBtn;

        public CommonCoinUI coinUI1;
        public CommonCoinUI coinUI2;

        private int _diffIndex;
        #endregion

        #region property
        public int DiffIndex
        {
            get
            {
                return _diffIndex;
            }
        }
        #endregion

        #region method
        void Start()
        {
            // The button label is set once when the component starts, separately from SetData.
            lbFightBtn.text = Language.GetLanguageById(15002113);
        }

        public void SetData(int diffIndex)
        {
            _diffIndex = diffIndex;
            // Text ids are consecutive per difficulty, offset from the first one by diffIndex. The
            // description receives the 1-based difficulty number.
            lbDiffName.text = Language.GetLanguageById((uint)(15002101 + diffIndex));

            lbDesc.text = Language.GetLanguageById(15002110, diffIndex + 1);

            GameResData[] rewardArr = UnchartedController.instance.GetCurrentRewardsByDiff(diffIndex);
            // Both reward slots are hidden first, so a null or short reward array leaves the
            // unused slots hidden, and entries past the second are never shown. For example, a
            // single reward shows only the first slot.
            coinUI1.gameObject.SetActive(false);
            coinUI2.gameObject.SetActive(false);
            if (rewardArr != null)
            {
                if (rewardArr.Length >= 1)
                {
                    coinUI1.gameObject.SetActive(true);
                    coinUI1.SetGameResType(rewardArr[0], 0, (int)rewardArr[0].count);
                }

                if (rewardArr.Length >= 2)
                {
                    coinUI2.gameObject.SetActive(true);
                    coinUI2.SetGameResType(rewardArr[1], 0, (int)rewardArr[1].count);
                }
            }

            lbPower.text = UnchartedController.instance.GetCurrentPowerByDiff(diffIndex);
        }
        #endregion
    }
}
