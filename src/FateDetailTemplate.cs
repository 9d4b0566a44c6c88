/*
 * Fills one fate-detail row for a hero. The title shows the hero's full name, tinted by the
 * quality that matches the hero's star level. The body shows fate text computed against the
 * formation's hero IDs. NGUITools then adds a collider sized to the row's widgets.
 */
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

public class FateDetailTemplate : MonoBehaviour
{
    public UILabel labelTitle;
    public UILabel labelFateDetail;

    public void setInfo(HeroInfo heroInfo, List<uint> heroIDsInFormation)
    {
        string fullName = heroInfo.FullName;
        labelTitle.text = fullName;
        labelTitle.color = Color.clear;
        labelTitle.color = GameUtil.GetColorByQuality((EQuality)heroInfo.StarLevel);
        labelFateDetail.color = new Color(1, 1, 1);
        labelFateDetail.text = UIUtil.GetHeroFateShowDetail(heroInfo, heroIDsInFormation);
        NGUITools.AddWidgetCollider(this.gameObject);
    }
}
