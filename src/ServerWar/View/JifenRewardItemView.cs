/*
 * Draws one row of the jifen reward list from a TaskInfo. The TaskInfo setter does all the work:
 * it sets the fixed button texts, the icon and description, one small resource view per reward,
 * the progress text and bar, and picks one of three states: already claimed, claimable, or still
 * in progress. ClickItem passes the row's task to ServerWarController to claim the reward.
 */
using UnityEngine;

using Zenlavio.Task.Model;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.ServerWar.Controller;
using Zenlavio.Game;


namespace Zenlavio.ServerWar.View
{
    public class JifenRewardItemView : MonoBehaviour
    {
        public UISprite iconSprite;
        public UILabel nameLabel;
        public UILabel rewardLabel;
        public UITable baseResTable;
        public UIProgressBar progressBar;
        public UILabel progressLabel;
        public GameObject canRewardGo;
        public GameObject getedRewardGo;

        private TaskInfo _taskInfo;

        public TaskInfo TaskInfo
        {
            get { return _taskInfo; }
            set
            {
                Zenlavio.Util.UIUtil.SetText(canRewardGo.transform, GameBase.Language.Language.GetLanguageById(14810064));
                Zenlavio.Util.UIUtil.SetText(getedRewardGo.transform, GameBase.Language.Language.GetLanguageById(14810065));
                this.rewardLabel.text = GameBase.Language.Language.GetLanguageById(14810063);
                _taskInfo = value;
                // The value must not be null; the setter reads _taskInfo.data straight away.
                iconSprite.atlas = UIMgr.instance.GetAtlas(_taskInfo.data.iconAtlas);
                iconSprite.spriteName = _taskInfo.data.iconName;
                nameLabel.text = Language.GetLanguageById(_taskInfo.data.taskDesWordsID, _taskInfo.data.targetVal1, _taskInfo.data.targetVal2);

                var length = _taskInfo.data.taskReward.Length;
                // Reward icons are appended to the table without clearing it first.
                // JifenRewardView creates a fresh item on every refresh, so each item is assigned
                // only once.
                for (int i = 0; i < length; ++i)
                {
                    var gameResData = _taskInfo.data.taskReward[i];
                    GameResSmallView gameResSmallView = GameResUtil.GetGameResSmallView();
                    gameResSmallView.SetLabelColor(new Color(0f, 0f, 0f, 1f));
                    gameResSmallView.useIncreaseAni = false;
                    gameResSmallView.GameResData = gameResData;
                    gameResSmallView.icon.width = 32;
                    gameResSmallView.icon.height = 32;
                    gameResSmallView.transform.SetParent(baseResTable.transform, false);
                }
                baseResTable.Reposition();

                // targetVal2 is the goal. For example, curCount 3 and targetVal2 10 give "3/10"
                // and a bar at 0.3. With a goal of 0, the float division yields Infinity or NaN,
                // and any count counts as complete.
                var maxCount = _taskInfo.data.targetVal2;
                this.progressLabel.text = string.Format("{0}/{1}", _taskInfo.curCount, maxCount);
                this.progressBar.value = _taskInfo.curCount / (float)maxCount;

                // A claimed reward shows only the claimed marker. Otherwise a count at or past the
                // goal (12 of 10, say) shows the claim marker, and anything lower shows the
                // progress text.
                if (_taskInfo.isGet)
                {
                    getedRewardGo.SetActive(true);
                    canRewardGo.SetActive(false);
                    progressLabel.gameObject.SetActive(false);
                }
                else
                {
                    getedRewardGo.SetActive(false);
                    if (_taskInfo.curCount >= maxCount)
                    {
                        canRewardGo.SetActive(true);
                        progressLabel.gameObject.SetActive(false);
                    }
                    else
                    {
                        canRewardGo.SetActive(false);
                        progressLabel.gameObject.SetActive(true);
                    }
                }
            }
        }

        public void ClickItem()
        {
            ServerWarController.instance.DoGetJifenWarReward(_taskInfo);
        }
    }
}
