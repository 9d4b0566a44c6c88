/*
 * Shows the arena-bonus activity. Start sets up a fixed hero image and button label. SetData fills
 * in the title, a description built from the activity's threshold values, and one item view for
 * every reward item. The button handler requests arena info when the arena function is open.
 */
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Activity.Model;
using Zenlavio.Arena.Controller;
using Zenlavio.Hero;
using Zenlavio.Protocol;
using Zenlavio.StrongActivity.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
namespace Zenlavio.Activity.View
{
    public class ActivityArenaBonusView : ActivityBaseView
    {
        public const string m_strPrefabPath = "ui/activity/arena_view";

        const string TEXTURE_BG = "huodongbeijing";

        public UITexture heroTexture;
        public UILabel btnLabel;
        public UILabel titleLabel;
        public UILabel descLabel;
        public UITable tableRewards;

        void Start()
        {
            heroTexture.material = HeroUtil.LoadHeroBodyMat("body_caocao");
            btnLabel.text = Language.GetLanguageById(137000103);
        }

        public override void SetData(ClientActivity ca)
        {
            base.SetData(ca);
            string value = string.Empty;
            // Joins the tier values with commas, e.g. [1, 10, 50] becomes "1,10,50", which is then
            // placed into the first child description as its format argument.
            for (int index = 0, count = ca.values.Count; index < count; index++)
            {
                if (index > 0)
                {
                    value += ",";
                }
                value = value + ca.values[index];
            }
            if (ca.childDesc_l.Count > 0)
            {
                descLabel.text = string.Format(Language.GetLanguageFromI18N(ca.childDesc_l[0]), value);
            }
            else
            {
                descLabel.text = string.Empty;
            }
            titleLabel.text = Language.GetLanguageFromI18N(ca.name_l);

            // Old item views are removed and the table is laid out again before new ones are
            // added, then laid out once more after all have been added.
            TransformUtil.ClearChildren(tableRewards.transform,true);
            tableRewards.Reposition();
            for (int i = 0; i < ca.rewards.Count; i++)
            {
                // Items from every reward group go into the same table, each shown with a tooltip,
                // an active collider, a count and a scale of 80.
                List<ClientSource> rewardList = ca.rewards[i].source;
                foreach (var item in rewardList)
                {
                    Zenlavio.Game.Model.GameResDataForSorting gameRes = new Zenlavio.Game.Model.GameResDataForSorting(item);//转换为框架中可用的奖励结构
                    GameResBigView view = Game.GameResUtil.GetBaseResBigView(tableRewards.transform, false);
                    view.isShowTip = true;
                    view.isEnabledCollider = true;
                    view.isShowCount = true;
                    view.Scale = 80;
                    view.GameResData = gameRes;
                }
            }

            tableRewards.Reposition();
        }
        //前往竞技场按钮
        public void ClickGoArena()
        {
            // When the arena function is not open, the click does nothing.
            if (Game.Model.GameProxy.instance.FunctionIsOpen(Game.FunctionType.Arena))
            {
                ArenaController.instance.C2SGetArenaInfo();
            }
        }
    }
}
