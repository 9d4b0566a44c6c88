/*
 * Shows a result panel whose entries are built from rewardList and slid into the grid one at a
 * time. InitRewardList starts one delayed coroutine per entry. Each coroutine copies the hidden
 * template, fills it through TreasureFiveWarTempletView.SetData and scrolls the view. The entry
 * with the last index starts ShowCompleteBtn. The complete button is greyed and disabled in Start
 * and becomes usable only 0.3 seconds after that last entry appears.
 */
namespace Zenlavio.Treasure.View
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Zenlavio.Treasure.Model;
    using Zenlavio.Util;

    public class TreasureFiveWarResultView : MonoBehaviour
    {
        public const string PrefabPath = "ui/treasure/treasure_five_war_result_view";

        public uint debrisId { get; set; }

        public GameObject core;

        public UIGrid m_gridReward;

        public UILabel m_lbTitle;

        public UIScrollView m_scrollView;

        public TreasureFiveWarTempletView m_treasureFiveWarTempletView;

        public UIButton m_btnComplete;

        public UILabel m_lbBtnComplete;

        void Start()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);

            m_treasureFiveWarTempletView.gameObject.SetActive(false);

            m_lbTitle.text = GameBase.Language.Language.GetLanguageById(14600404); ;

            m_lbBtnComplete.text = GameBase.Language.Language.GetLanguageById(14700407);
            m_btnComplete.defaultColor = UIUtil.GrayColor;
            m_btnComplete.enabled = false;
        }
        public void InitRewardList(List<TreasureRewardInfo> rewardList)
        {
            TransformUtil.ClearChildren(m_gridReward.transform, true);
            for (int i = 0, count = rewardList.Count; i < count; ++i)
            {
                // With an empty list no coroutine starts, so the complete button stays disabled.
                StartCoroutine(AddTempToList(rewardList, i));
            }
        }


        private IEnumerator AddTempToList(List<TreasureRewardInfo> rewardList, int index)
        {
            // The delay grows with the index, so entry 2 waits 1.4 s and entries appear 0.7 s
            // apart in list order.
            yield return new WaitForSeconds(index * 0.7f);
            // The row offset is capped at 4, so index 6 starts at y = -4 * cellHeight just like
            // index 4.
            int position = index >= 4 ? 4 : index;
            GameObject gameObj = Instantiate(m_treasureFiveWarTempletView.gameObject) as GameObject;
            gameObj.SetActive(true);
            // The copy starts 506 units to the left, and the tween below slides it to x = 0 over
            // 0.3 s.
            gameObj.transform.localPosition = new Vector3(-506, -(position * m_gridReward.cellHeight));
            gameObj.transform.SetParent(m_gridReward.transform, false);
            TreasureFiveWarTempletView fiveWarTempletView = gameObj.GetComponent<TreasureFiveWarTempletView>();
            fiveWarTempletView.SetData(rewardList[index], (index + 1), debrisId);
            TweenPosition.Begin(gameObj, 0.3f, new Vector3(0, -(position * m_gridReward.cellHeight)));
            m_gridReward.Reposition();

            // The first three entries keep the scroll view at its start. Later ones drag it to the
            // end so the newest row stays in view.
            if (index < 3)
            {
                m_scrollView.ResetPosition();
            }
            else
            {
                m_scrollView.SetDragAmount(1, 1, false);
            }

            if ((index + 1) == rewardList.Count)
            {
                StartCoroutine("ShowCompleteBtn");
            }
        }

        IEnumerator ShowCompleteBtn()
        {
            yield return new WaitForSeconds(0.3f);
            m_btnComplete.defaultColor = UIUtil.NormalColor;
            m_btnComplete.enabled = true;
        }

        public void ClickCloseHandler()
        {
            UIUtil.PlayCloseViewAni(core, this.gameObject, "CloseViewHandler", UIUtil.EViewAniType.NormalView);
        }

        /// <summary>
        /// This method is referred to only by the string in ClickCloseHandler, so its name and that
        /// string must stay in step.
        /// </summary>
        void CloseViewHandler()
        {
            UI.UIMgr.instance.Close(PrefabPath);
        }
    }
}
