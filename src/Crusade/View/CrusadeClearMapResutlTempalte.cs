/*
 * Shows one sweep result row: the level label and one icon per award, laid out by the grid. After
 * callFinishedTimer seconds it tells the owning sweep view that the row is done, which lets the
 * view ask for the next sweep fight.
 */
using GameBase;
using Zenlavio;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using System.Collections.Generic;
using UnityEngine;
 
namespace Zenlavio.Crusade.View
{
    public class CrusadeClearMapResutlTempalte : MonoBehaviour
    {
        public CrusadeClearMapView clearMapView;
 
        public UIGrid grid;
        public UILabel levleIndex;
 
        public float callFinishedTimer=1;
 
        public void SetInfo(uint index, List<GameResData> awardList)
        {
            levleIndex.text = GameBase.Language.Language.GetLanguageById(10510004, index );
            for (int i = 0, max = awardList.Count; i < max; i++)
            {
                CloneTemplate(awardList[i]);
            }
            grid.Reposition();
            // Invoke finds OnFinsh by name, so this string must match that method's name.
            Invoke("OnFinsh", callFinishedTimer);
        }
 
        void CloneTemplate(GameResData grd)
        {
            // Each award gets its own icon under the grid, at scale 75, with tip, collider and
            // count turned on.
            GameResBigView resView = GameResUtil.GetBaseResBigView(grid.transform, false);
            resView.isShowTip = true;
            resView.isEnabledCollider = true;
            resView.isShowCount = true;
            resView.Scale = 75;
            resView.GameResData = grd;
        }
 
        void OnFinsh()
        {
            if (clearMapView != null)
            {
                clearMapView.ClearMapFinsh();
            }
        }
    }
}
