/*
 * Popup that lists the jifen reward tasks. Start plays the open animation, hides the template row,
 * subscribes to reward-status updates from ServerWarProxy and builds the list. Each update clears
 * the grid and rebuilds every row from the proxy's list. Closing plays an animation first and then
 * closes the prefab through UIMgr.
 */
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.Task.Model;
using Zenlavio.ServerWar.Model;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.UI.Component;

namespace Zenlavio.ServerWar.View
{
    public class JifenRewardView : MonoBehaviour
    {
        public const string PREFAB_PATH = "ui/server_war/jifen_reward_view";

        public GameObject core;
        public UILabel titleLabel;
        public JifenRewardItemView templateItem;
        public UIGrid parentGrid;

        private void Start()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            titleLabel.text = Language.GetLanguageById(14810052);
            templateItem.gameObject.SetActive(false);
            // OnDestroy removes this handler. It checks the proxy for null first, because the
            // proxy may already be gone during teardown.
            ServerWarProxy.instance.updateRewardStatusHandler += UpdateRewardStatusHandler;
            SetData();
        }

        private void OnDestroy()
        {
            if (ServerWarProxy.instance != null)
            {
                ServerWarProxy.instance.updateRewardStatusHandler -= UpdateRewardStatusHandler;
            }
        }

        void UpdateRewardStatusHandler(TaskInfo taskInfo)
        {
            SetData();
        }

        void SetData()
        {
            parentGrid.transform.ClearChildren(true);
            // Sorts the proxy's own list in place, so the new order persists there. Unclaimed
            // tasks come first, then tasks by ascending uiId. For example, (claimed, 1),
            // (unclaimed, 5), (unclaimed, 2) becomes 2, 5, 1.
            ServerWarProxy.instance.JifenRewardList.Sort((a, b) =>
                {
                    if (!a.isGet && b.isGet)
                    {
                        return -1;
                    }
                    else if (a.isGet && !b.isGet)
                    {
                        return 1;
                    }
                    else
                    {
                        if (a.uiId < b.uiId)
                        {
                            return -1;
                        }
                        else if (a.uiId > b.uiId)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                });
            foreach (var taskInfo in ServerWarProxy.instance.JifenRewardList)
            {
                // Clones the inactive template. Each clone is activated only after its TaskInfo is
                // set, and the grid is repositioned once after every row is added.
                GameObject go = Instantiate(this.templateItem.gameObject) as GameObject;
                JifenRewardItemView templateView = go.GetComponent<JifenRewardItemView>();
                templateView.TaskInfo = taskInfo;
                go.SetActive(true);
                go.transform.SetParent(parentGrid.transform, false);
            }
            parentGrid.Reposition();
        }

        public void ClickClose()
        {
            // After the close animation, PlayCloseViewAni is given the method name "RealClose" to
            // call.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }
    }
}
