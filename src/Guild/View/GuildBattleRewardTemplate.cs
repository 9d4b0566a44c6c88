/*
 * Chest cell for guild battle clear rewards. SetData treats a GuildMapItem with charid above zero
 * as claimed. A claimed chest shows the open sprite, the claimant's name and the reward in a big
 * view under root. An unclaimed one shows the closed sprite and hides the name node. IsOpened lets
 * the parent window refuse clicks on claimed chests.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Controller;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Guild.View {
  public class GuildBattleRewardTemplate : MonoBehaviour {
    public UISprite chestIcon;
    public UILabel rewardNameLabel;
    public GameObject rewardNameNode;

    private bool _isOpened;
    private GameResData resData;

    public Transform root;

    private GameResBigView bigView;

    public bool IsOpened {
      get {
        return _isOpened;
      }
    }

    internal void SetData(GuildMapItem item) {
      if (item.charid > 0) {
        _isOpened = true;
        chestIcon.spriteName = "icon_baoxiang_kai3";
        chestIcon.MakePixelPerfect();
        rewardNameNode.SetActive(true);
        rewardNameLabel.text = item.name;
        resData = GameResUtil.ConvertGameResDataFromClientSource(item.source);
        // The big view is created on the first claimed SetData and reused afterwards; later calls
        // only swap its GameResData.
        if(bigView == null) {
          bigView = GameResUtil.GetBaseResBigView(root);
          bigView.Scale = 78;
          bigView.isShowTip = true;
          bigView.isEnabledCollider = true;
          bigView.isShowCount = true;
          bigView.isShowName = true;
        }
        bigView.GameResData = resData;
      }
      else {
        _isOpened = false;
        chestIcon.spriteName = "icon_baoxiang_guan3";
        chestIcon.MakePixelPerfect();
        rewardNameNode.SetActive(false);
      }
    }
  }
}
