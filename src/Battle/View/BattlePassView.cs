/*
 * On start, fills a battle reward panel: sets the title text, looks up the reward set of the map
 * the current battle began on, adds one reward icon per entry under a grid, then widens the
 * background to fit that row.
 */
using Zenlavio.Game.Model;
using Zenlavio.Map.Model;
using Zenlavio.Battle.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.Game;
using GameBase.Language;

namespace Zenlavio.Battle.View
{
    public    class BattlePassView : MonoBehaviour
    {
        public    UILabel titleLabel;
        public    UIGrid rewardParent;     
        public UISprite bgSprite;
        public static string PrefabPath = "ui/battle/battle_pass_view";

        void Start() {
            titleLabel.text = Language.GetLanguageById(10310401);
            MapRewardData templete = MapRewardData.GetMapRewardData(BattleProxy.instance.BattleStartInfo.mapData.mapRewardID);
            GameResData[] datas = templete.FdRewardResData;
            // Clears existing children so the grid holds only the icons created below.
            TransformUtil.ClearChildren(rewardParent.transform,true);
            for (int i = 0; i < datas.Length;i++ )
            {               
                GameResBigView bigView = Zenlavio.Game.GameResUtil.GetBaseResBigView(rewardParent.transform,false);
                bigView.isShowTip = true;
                bigView.isEnabledCollider = true;
                bigView.isShowCount = true;
                bigView.isShowName = true;
                bigView.GameResData = datas[i];               
            }
            this.rewardParent.Reposition();

            // Despite its name, this is a pixel width: with cellWidth 100 and 3 icons it is 300,
            // so the background becomes 340.
            int childCount = (int)(this.rewardParent.cellWidth * this.rewardParent.transform.childCount);

            bgSprite.width = childCount + 40;
        }
    }
}
