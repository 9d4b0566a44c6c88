/*
 * Preview entry component whose SetData takes nothing and does nothing.
 */
using UnityEngine;

namespace Zenlavio.Guild.View {
  public class GuildBattleRewardPreviewTemplate : MonoBehaviour {
    public void SetData() {}
  }
}
