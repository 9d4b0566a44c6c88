/*
 * Sweep result view: each won level adds a row that slides into the grid, and when a row finishes
 * it asks for the next sweep fight until the sweep is stopped, closed or past the last level. The
 * mask is shown while rows are being added and hidden by StopClear. Closing takes two steps: a
 * ClickClose during a run only marks the close and changes the label, and a later one closes the
 * view once the run has finished. Destroying the view calls CrusadeProxy.CloseClear so the proxy
 * ends the sweep.
 */
using Zenlavio;
using Zenlavio.Crusade.Controller;
using Zenlavio.Crusade.Model;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
namespace Zenlavio.Crusade.View
{
    public class CrusadeClearMapView : MonoBehaviour
    {
        public GameObject core;
        public CrusadeClearMapResutlTempalte template;
 
        public GameObject mask;
 
        public UILabel titleLable;
        public UILabel finshClearLable;
        public UIGrid grid;
 
        public UIScrollView scrollView;
        public UIButton finshClearBtn;

        bool _isFinsh;
        bool _isClose;
        public float duration = 0.4f;
        public float waitTime = 0.3f;
         
        public static string PrefabPath = "ui/crusade/crusade_clear_map_view";
 
        void Awake()
        {
            template.gameObject.SetActive(false);
            mask.gameObject.SetActive(false);
        }
 
        void Start()
        {
            _isClose = false;
            titleLable.text = GameBase.Language.Language.GetLanguageById(10170027);
            finshClearLable.text = GameBase.Language.Language.GetLanguageById(10510025);
        }
 
        void OnDestroy()
        {
            CrusadeProxy.instance.CloseClear();
        }
 

        public void SetCrusadeClear(uint starChapterID, uint chapterID, List<GameResData> rewardList )
        {
            // The row index is the distance from the sweep start, e.g. start 3 and level 5 give
            // row 2.
            uint index = chapterID - starChapterID;
            StartCoroutine(CreateTemplate(index, chapterID, rewardList));
        }
 
        public IEnumerator CreateTemplate(uint index, uint chapterID, List<GameResData> rewardList)
        {
            // The first row appears at once; later rows wait waitTime seconds.
            yield return new WaitForSeconds(index == 0?(float)index  :waitTime);
            mask.gameObject.SetActive(true);
            _isFinsh =false;
            GameObject go = Instantiate(template.gameObject) as GameObject;
            // Each row starts at x -506 at its row height and tweens to x 0 over duration seconds.
            float height = -index * grid.cellHeight;
            go.SetActive(true);
            go.transform.localPosition = new Vector3(-506, height);
            go.transform.localScale = Vector3.one;
            go.transform.SetParent(grid.transform, false);
            go.GetComponent<CrusadeClearMapResutlTempalte>().SetInfo(chapterID, rewardList);
            TweenPosition.Begin(go, duration, new Vector3(0, height));
            grid.Reposition();
            scrollView.ResetPosition();
            // From the fourth row on, the scroll view is moved to its end so the newest row stays
            // in view.
            if (index > 2)
            {
                scrollView.SetDragAmount(1, 1,false);
            }
        }

        public void ClickClose()
        {
            // Closes only when the run has finished and a close was already requested; otherwise
            // it just records the request.
            if (!_isFinsh || !_isClose)
            {
                _isClose = true;
                finshClearLable.text = GameBase.Language.Language.GetLanguageById(10170052);
            }
            else
            {
                UIMgr.instance.Close(PrefabPath);
            }
        }
 
        /// <summary>
        /// Called by a row when its delay ends: stops when a close was requested, the sweep was
        /// turned off, or the level before the current one is already the last; otherwise requests
        /// the sweep fight for CurrLevelIndex.
        /// </summary>
        public void ClearMapFinsh()
        {
            _isFinsh = true;
            if (_isClose)
            {
                StopClear();
                return;
            }
            if (!CrusadeProxy.instance.OpenClear)
            {
                StopClear();
                return;
            }
            if (CrusadeProxy.instance.CurrLevelIndex - 1 >= CrusadeProxy.instance.TotalCount)
            {
                StopClear();
                return;
            }
            CrusadeController.instance.DoCrusadeResult(CrusadeProxy.instance.CurrLevelIndex, true, true, false);
        }
 
        public void StopClear()
        {
            finshClearLable.text = GameBase.Language.Language.GetLanguageById(10170052);
            mask.gameObject.SetActive(false);
        }
    }
}
