/*
 * Displays one server row from a ServerData: name, status sprite and status text, with maintenance
 * shown in gray and dark colors. Assigning ServerData both stores the value and refreshes the row,
 * and hides the whole GameObject when the value is null.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.Util;

namespace Zenlavio.Startup
{
    /// <summary>
    /// 单个服务器列表View.
    /// </summary>
    public class SelectServerItemView : MonoBehaviour
    {
        /// <summary>
        /// 服务器名称Label.
        /// </summary>
        public UILabel serverNameLabel;

        /// <summary>
        /// 服务器状态Sprite（维护中，火爆，新服）.
        /// </summary>
        public UISprite serverStatusSprite;

        /// <summary>
        /// 服务器状态Label（维护中，火爆，新服）.
        /// </summary>
        public UILabel serverStatusLabel;

        /// <summary>
        /// 服务器数据.
        /// </summary>
        private ServerData _serverData = null;

        /// <summary>
        /// 服务器数据.
        /// </summary>
        public ServerData ServerData
        {
            get
            {
                return _serverData;
            }
            set
            {
                _serverData = value;
                
                // Null hides the row without touching the labels, so they keep whatever text they
                // last showed.
                if (_serverData == null)
                {
                    this.gameObject.SetActive(false);
                }
                else
                {
                    this.gameObject.SetActive(true);
                    
                    serverNameLabel.text = _serverData.serverName;
                    serverStatusSprite.spriteName = UIUtil.GetStatusSpriteName(_serverData.eServerStatus);
                    serverStatusLabel.text = _serverData.StatusName;
                    
                    // Colors change only for Maintain; other statuses keep whatever colors the
                    // widgets already had, including after the row is reassigned.
                    if (_serverData.eServerStatus == EServerStatus.Maintain)
                    {
                        serverStatusSprite.color = UIUtil.GrayColor;
                        serverStatusLabel.color = UIUtil.DarkColor;
                        serverNameLabel.color = UIUtil.DarkColor;
                    }
                }
            }
        }

    }
}
