/*
 * Shows one event's card: its dialogue text and picture and, when the event has a cost, the first
 * needed resource with the needed and owned counts. The two button handlers report the player's
 * choice through the controller's instance, with choose 2 for run away and 1 for fight.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.SearchDragonGetGold.Controller;
using Zenlavio.SearchDragonGetGold.Model;
using Zenlavio.UI.Component;
using UnityEngine;
namespace Zenlavio.SearchDragonGetGold.View
{
    public class SearchDragonGearView : MonoBehaviour
    {
        public UITexture gearTexture;
        public UILabel runLable;
        public UILabel fight;
        public UILabel gearDesc;
        public Transform needResIcon;
        public UILabel needResCount;
        /// <summary>
        /// Created on the first Init that has a cost and reused afterwards, so the icon is built
        /// under needResIcon only once.
        /// </summary>
        private GameResBigView bigView;
        public void Init(XunLongEventData data)
        {
            // A null event returns early and leaves whatever the previous call displayed.
            if(data == null)
            {
                return;
            }
            this.runLable.text = GameBase.Language.Language.GetLanguageById(14900012);
            this.fight.text = GameBase.Language.Language.GetLanguageById(14900013);
            this.gearDesc.text = Language.GetLanguageById(data.chatid);
            this.gearTexture.mainTexture = ResMgr.instance.Load<Texture>("texture/" + data.iconString);
            if (data.needRes != null && data.needRes.Count > 0)
            {
                if (bigView == null)
                {
                    bigView = GameResUtil.GetBaseResBigView(needResIcon);
                    bigView.Scale = 35;
                }
                // Only the first needed resource is shown, even when needRes holds several.
                bigView.GameResData = data.needRes[0];
                needResCount.gameObject.SetActive(true);
                // Text 14900014 receives the needed count first and then the player's current
                // count of that resource.
                needResCount.text =Language.GetLanguageById(14900014, 
                                                             data.needRes[0].count,
                                                            GameResUtil.GetGameResCount(data.needRes[0]));
               
            }
            else
            {
                // The count label is hidden here and shown again when Init runs for an event
                // that has a cost.
                needResCount.gameObject.SetActive(false);

            }
        }
        public void RunAwayHandler()
        {
            Controller.SearchDragonGetGoldController.instance.DoGetSearchEventDone(2, true);
        }
        public void FightHandler()
        {
            Controller.SearchDragonGetGoldController.instance.DoGetSearchEventDone(1, true);
        }
    }
}
