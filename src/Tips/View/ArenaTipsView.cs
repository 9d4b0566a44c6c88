/*
 * Fills the tip panel for an arena opponent with portrait, VIP mark, level, name, rank, win
 * streak, fighting power and a grid of the opponent's heroes. SetTemplateValue reads everything
 * from a single ClientArenaOpponent and rebuilds the hero grid on each call.
 */
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.Protocol;
using Zenlavio.UI.Component;
using Zenlavio.UI;
using Zenlavio.Game;


namespace Zenlavio.Tips.View
{
    public class ArenaTipsView : MonoBehaviour
    {
        //英雄头像
        public UISprite spriteIcon;
        //VIP
        public UISprite spriteVip;
        //等级
        public UILabel labelLV;
        //名字
        public UILabel labelName;
        //排名
        public UILabel labelRank;
        //连胜
        public UILabel labelWinSum;
        //战力
        public UILabel labelFight;
        //英雄相关
        public UIGrid grid;

        public void SetTemplateValue(ClientArenaOpponent enemy)
        {
            UIUtil.SetHeroPhoto(spriteIcon, enemy.battle_player.photo);
            // The VIP sprite is shown only when the opponent's VIP level is 1 or above.
            if (enemy.battle_player.vipLevel >= 1)
            {
                spriteVip.enabled = true;
            }
            else
            {
                spriteVip.enabled = false;
            }
            labelLV.text = enemy.battle_player.charLevel.ToString();
            labelName.text = enemy.battle_player.charName;
            labelRank.text = GameBase.Language.Language.GetLanguageById(13370001, enemy.rank);
            labelWinSum.text = GameBase.Language.Language.GetLanguageById(13370002, enemy.totalWin);
            labelFight.text = GameBase.Language.Language.GetLanguageById(13370003, enemy.battle_player.effect);
            // Hero icons left from an earlier opponent are cleared before the grid is rebuilt.
            grid.transform.ClearChildren(true);
            for (int i = 0, max = enemy.battle_player.hero.Count; i < max; i++)
            {
                // Each hero gets a one-count HERO resource keyed by its template id; this picks
                // the icon to draw.
                Game.Model.GameResData gameResData = new Game.Model.GameResData();
                gameResData.eGameResType = Game.EGameResType.HERO;
                gameResData.subId = enemy.battle_player.hero[i].templateId;
				gameResData.count = 1;
                GameResBigView view = grid.transform.GetBaseResBigView(false);
                // Icons are drawn at scale 70 with the name and details shown, and the formation
                // and support markers hidden.
                view.IsShowDetail = true;
                view.Scale = 70;
                view.isShowName = true;
                view.heroRes.IsShowFormation = false;
                view.heroRes.IsShowSupport = false;
                view.GameResData = gameResData;
                // SetInfo then passes in the opponent's own hero record, so the icon shows that
                // hero's state and not only the template.
                view.heroRes.SetInfo(enemy.battle_player.hero[i]);
            }
            // Reposition lays out the grid once all the hero icons have been added.
            grid.Reposition();
        }
    }
}
