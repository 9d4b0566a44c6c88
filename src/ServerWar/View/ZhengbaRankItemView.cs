/*
 * One row of the zhengba reward ranking, filled by ZhengbaRankView. SetData hides the row if
 * either argument is null. Otherwise it shows the row, writes the rank, server and name, and
 * rebuilds the reward grid with one big resource icon per reward entry.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.UI.Component;
using Zenlavio.ServerWar.Model;
using Zenlavio.Game;
using Zenlavio.Protocol;

namespace Zenlavio.ServerWar.View
{
    public class ZhengbaRankItemView : MonoBehaviour
    {
        public UILabel labelServer;
        public UILabel labelName;
        public UILabel labelRank;
        public UIGrid rewardGrid;

        ClientServerWarPlayer _clientServerWarPlayer;
        ServerWarRankData _serverWarRankData;

        public void SetData(ServerWarRankData serverWarRankData, ClientServerWarPlayer clientServerWarPlayer)
        {
            if (serverWarRankData == null || clientServerWarPlayer == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                _clientServerWarPlayer = clientServerWarPlayer;
                _serverWarRankData = serverWarRankData;
                
                labelRank.text  = Language.GetLanguageById(14810074, _clientServerWarPlayer.rank);
                labelServer.text = _clientServerWarPlayer.battle_player.server_name;
                labelName.text = _clientServerWarPlayer.battle_player.charName;
                // Old icons are cleared first, so calling SetData again replaces the rewards
                // instead of adding to them.
                TransformUtil.ClearChildren(rewardGrid.transform, true);
                // Each reward's name label is placed 65 units below its icon and set to font size
                // 26.
                Vector3 vector3 = new Vector3(0, -65, 0);
                for (int i = 0, cnt = _serverWarRankData.rewards.Length; i < cnt; ++i)
                {
                    GameResBigView view = GameResUtil.GetBaseResBigView(rewardGrid.transform, false);
                    view.isShowCount = true;
                    view.isShowName = true;
                    view.nameLabel.transform.localPosition = vector3;
                    view.nameLabel.fontSize = 26;
                    view.GameResData = _serverWarRankData.rewards[i];
                }
                // Repositioning comes after every icon is added, so the grid lays out the complete
                // set once.
                rewardGrid.Reposition();
            }
        }
    }
}
