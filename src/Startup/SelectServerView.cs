/*
 * Shows the server selection panel: localized titles, the second notice pair, the last-used server
 * and one list row per server in the config's server list. The list is rebuilt from GameProxy's
 * baseConfigVO on Start and again each time LoginServerController raises getedServerList.
 * OnDestroy removes that subscription. Clicking a row hands its ServerData to
 * selectedServerAction, if one was assigned, then closes the panel through UIMgr.
 */
using System;
using UnityEngine;
using GameBase.Language;
using Zenlavio.Util;

namespace Zenlavio.Startup
{
    public class SelectServerView : MonoBehaviour
    {
        /// <summary>
        /// Select server view prefab path.
        /// </summary>
        public static string PrefabPath = "ui/startup/select_server_view";

        /// <summary>
        /// 选中游戏服务器执行的Action.
        /// </summary>
        public Action<ServerData> selectedServerAction;

        /// <summary>
        /// Template row cloned once per server in SetData; each clone must carry a
        /// SelectServerItemView component.
        /// </summary>
        public GameObject serverItemModel;
        public GameObject serverItemModelParent;

        /// <summary>
        /// Bound to lastServerData; its ServerData setter hides it when that value is null.
        /// </summary>
        public SelectServerItemView lastServerItem;

        /// <summary>
        /// The title label 选择服务器 
        /// </summary>
        public UILabel titleLabel;

        /// <summary>
        /// The title label 服务器列表
        /// </summary>
        public UILabel titleLabelAllServer;

        /// <summary>
        /// 公告标题Label.
        /// </summary>
        public UILabel noticeTitleLabel;

        /// <summary>
        /// 公告内容Label.
        /// </summary>
        public UILabel noticeContentLabel;


        /// <summary>
        /// 服务器列表Grid.
        /// </summary>
        public UIGrid grid;

        public UIScrollView scrollView;

        /// <summary>
        /// 全部服务器Label.
        /// </summary>
        public UILabel allServerLabel;

        /// <summary>
        /// 上次登录服务器Label.
        /// </summary>
        public UILabel loginServerLabel;

        /// <summary>
        /// Start Unity CallBack.
        /// </summary>
        void Start()
        {
            titleLabel.text = Language.GetLanguageById(10230010);
            titleLabelAllServer.text = Language.GetLanguageById(10230002);
            allServerLabel.text = Language.GetLanguageById(10230002);
            loginServerLabel.text = Language.GetLanguageById(10230001);
            
            // Data is filled at once in case the list is already loaded, and the subscription
            // refreshes it when a later list arrives.
            SetData();
            LoginServerController.instance.getedServerList += SetData;
        }

        void OnDestroy()
        {
            // Unsubscribing stops the controller's event from calling SetData on a destroyed view.
            LoginServerController.instance.getedServerList -= SetData;
        }

        /// <summary>
        /// 设置View显示的数据.
        /// </summary>
        void SetData()
        {
            noticeTitleLabel.text = Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.noticeTitle2;
            noticeContentLabel.text = Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.noticeContent2;

            lastServerItem.ServerData = Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.lastServerData;

            // Existing rows are removed first, so repeated SetData calls replace the entries
            // rather than append to them.
            Zenlavio.Util.TransformUtil.ClearChildren(grid.transform,true);
			// With no list, the grid stays empty and no reposition is done.
			if ( Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.serverDataList != null)
			{
				for (int i = 0, iMax = Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.serverDataList.Count; i < iMax; i++)
				{
					GameObject bagItem = Instantiate(serverItemModel) as GameObject;
					// Clones are activated explicitly; the row's setter can still hide one whose
					// entry is null.
					bagItem.SetActive(true);
					bagItem.GetComponent<SelectServerItemView>().ServerData = Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.serverDataList[i];
					// Passing false keeps the clone's local position, rotation and scale relative
					// to the grid instead of preserving its world transform.
					bagItem.transform.SetParent(grid.transform, false);
				}

				// Layout runs once after all rows exist, then the scroll view snaps back to its
				// start.
				grid.Reposition();
				scrollView.ResetPosition();
			}
        }

        /// <summary>
        /// 服务器项点击.
        /// </summary>
        /// <param name="selectServerItemView">Select server item view.</param>
        public void ClickSelectServer(SelectServerItemView selectServerItemView)
        {
            // Without an assigned action, the click only closes the panel.
            if (selectedServerAction != null)
            {
                Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("Click_Choose_Server");

                selectedServerAction(selectServerItemView.ServerData);
            }

            // Closing runs on every click, so a selection logs both the choose event and the close
            // event.
            CloseHandler();
        }

        /// <summary>
        /// Event Handler:关闭界面.
        /// </summary>
        public void CloseHandler()
        {
            Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("Close_Choose_Server");

            Zenlavio.UI.UIMgr.instance.Close(PrefabPath);
        }
    }
}
