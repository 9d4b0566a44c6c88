/*
 * One row in the guild application list. SetData copies a member's avatar, VIP level, level, name
 * and power into the row and keeps the member, so the approve and reject buttons can send an
 * approval request for that member's charid with 1 or 0.
 */
using GameBase;
using Language = GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Guild.View {
  public class GuildApplicationTemplate : MonoBehaviour {
    public UISprite headSprite;
    public GameObject vipMark;
    public UILabel levelLabel;
    public UILabel nameLabel;
    public UILabel powerLabel;
    public UISprite vipDecadeSprite;
    public UISprite vipUnitSprite;
    public UILabel lbAgreeBtn;
    public UILabel lbDeclineBtn;

    private uint _operationType;
    private ClientGuildMember _info;

    public void Awake() {
      lbAgreeBtn.text = Language.Language.GetLanguageById(14401120);
      lbDeclineBtn.text = Language.Language.GetLanguageById(14401121);
    }

    /// <summary>
    /// SetData must run before either click handler, because both read _info.charid.
    /// </summary>
    public void SetData(ClientGuildMember info) {
      this._info = info;
      UIUtil.SetHeroPhoto(headSprite, info.photo);
      // The VIP mark is hidden only for vip 0; the level sprites are set either way.
      vipMark.SetActive(info.vip != 0);
      levelLabel.text = info.level.ToString();
      nameLabel.text = info.name;
      powerLabel.text = Language.Language.GetLanguageById(14401107,info.effect);

      UIUtil.SetVIPLevelSprite(info.vip, vipDecadeSprite, vipUnitSprite);
      // Naming the object after charid gives each row in the list a distinct name.
      gameObject.name = info.charid.ToString();
    }

    public void ClickApprove() {
      GuildController.instance.SendApprovalRequest(_info.charid, 1);
    }

    public void ClickReject() {
      GuildController.instance.SendApprovalRequest(_info.charid, 0);
    }
  }
}
