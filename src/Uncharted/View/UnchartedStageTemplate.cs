/*
 * Displays one stage slot of the current uncharted chapter: its name, the enemy's name and head,
 * and whether the stage is open, cleared or locked. UnchartedMainView calls RefreshStageAt with
 * the slot's position, and the template asks the controller which stage sits there. When the
 * controller reports a changed stage index, a reset effect plays and the display refreshes a
 * second later.
 */
using UnityEngine;
using Zenlavio.Uncharted.Controller;
using Zenlavio.Uncharted.Model;
using Zenlavio.Arena.Model;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Protocol;

namespace Zenlavio.Uncharted.View
{
    public class UnchartedStageTemplate : MonoBehaviour
    {
        // 战关名
        public UILabel lbStageName;
        // 敌人名
        public UILabel lbEnemyName;
        public UISprite spEnemyHead;
        // 当前状态
        public TweenScale tsCurrentMark;
        public GameObject goClearMark;
        public UILabel lbClearMark;
        // 阵型背景
        public UISprite spBg1;
        public UISprite spBg2;
        // 章节重置特效
        public GameObject resetEffect;
        /// <summary>
        /// Holds the stage id returned by GetCurrentStageIdAt, which Refresh passes back to the
        /// controller.
        /// </summary>
        private int _stageIndex;

        public int StageIndex
        {
            get
            {
                return _stageIndex;
            }
        }

        private void Start()
        {
            lbClearMark.text = Language.GetLanguageById(15001108);
        }

        internal void RefreshStageAt(int i)
        {
            int stageId = UnchartedController.instance.GetCurrentStageIdAt(i);
            if (UnchartedController.instance.HasChangedStageIndex)
            {
                _stageIndex = stageId;
                PlayResetEffect();
                // Invoke finds Refresh by its name, so renaming that method would stop the delayed
                // refresh without a compile error.
                Invoke("Refresh", 1.0f);
            }
            else
            {
                _stageIndex = stageId;
                // When nothing changed, the effect is hidden and the labels update at once.
                resetEffect.gameObject.SetActive(false);
                this.Refresh();
            }
        }

        private void Refresh()
        {
            // The shown number is one above _stageIndex, e.g. 0 shows as 1.
            lbStageName.text = Language.GetLanguageById(15001201, _stageIndex + 1);
            PlayerRobotData prd = PlayerRobotData.GetArenaPlayerRobotData(UnchartedController.instance.GetRobotId(_stageIndex, 0), false);
            lbEnemyName.text = prd.GetRobotName(Language.instance.CurrentLanguage);
            UIUtil.SetHeroPhoto(spEnemyHead, (uint)prd.playerPhotoID);

            // An openable stage pulses its mark and uses enabled colors. A cleared stage shows the
            // clear mark with enabled colors. Any other stage is greyed with disabled colors.
            if (UnchartedController.instance.CanOpenStageAt(_stageIndex))
            {
                tsCurrentMark.enabled = true;
                goClearMark.SetActive(false);
                spBg1.color = Zenlavio.Util.UIUtil.BTN_ENABLE_COLOR;
                spBg2.color = Zenlavio.Util.UIUtil.BTN_ENABLE_COLOR;
                spEnemyHead.color = Zenlavio.Util.UIUtil.BTN_ENABLE_COLOR;
            }
            else
            {
                tsCurrentMark.enabled = false;
                if (UnchartedController.instance.IsStageAlreadyCleared(_stageIndex))
                {
                    goClearMark.SetActive(true);
                    spBg1.color = Zenlavio.Util.UIUtil.BTN_ENABLE_COLOR;
                    spBg2.color = Zenlavio.Util.UIUtil.BTN_ENABLE_COLOR;
                    spEnemyHead.color = Zenlavio.Util.UIUtil.BTN_ENABLE_COLOR;
                }
                else
                {
                    goClearMark.SetActive(false);
                    spBg1.color = Zenlavio.Util.UIUtil.BTN_DISABLE_COLOR;
                    spBg2.color = Zenlavio.Util.UIUtil.BTN_DISABLE_COLOR;
                    spEnemyHead.color = Zenlavio.Util.UIUtil.BTN_DISABLE_COLOR;
                }
            }

        }

        public void PlayResetEffect()
        {
            // Deactivating first means each call activates the object anew, even when it was
            // already active.
            resetEffect.SetActive(false);
            resetEffect.SetActive(true);
        }

    }
}
