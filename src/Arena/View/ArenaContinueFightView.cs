/*
 * Shows fast arena fight results one row per second. Each row is a clone of the hidden template,
 * filled by ArenaContinueFightTemplate. SetFastFightResult starts one delayed coroutine per result
 * and opens the win view straight away. Rows land at -index × cellHeight after a 0.4 second slide
 * from x = -506.
 */
using Zenlavio.Arena.Controller;
using Zenlavio.Arena.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using System.Collections;
using UnityEngine;

namespace Zenlavio.Arena.View
{
    public class ArenaContinueFightView : MonoBehaviour
    {
        public const string PrefabPath = "ui/arena/arena_continue_fight_view";

        public GameObject core;

        public GameObject template;

        public UIGrid m_grid;

        public UIScrollView scrollView;

        public Transform trans;

        void Start()
        {
            template.gameObject.SetActive(false);
        }

        public IEnumerator CreateTemplate(Transform trans, Zenlavio.Protocol.FastFightResult result, int index)
        {
            // The delay grows with the index: row 0 appears at once and row 3 after three seconds.
            yield return new WaitForSeconds(index * 1f);
            GameObject item = Instantiate(template.gameObject) as GameObject;
            item.SetActive(true);
            item.transform.localPosition = new Vector3(-506f, -(index * m_grid.cellHeight));
            item.transform.localScale = Vector3.one;
            item.transform.SetParent(trans, false);
            ArenaContinueFightTemplate script = item.GetComponent<ArenaContinueFightTemplate>();
            script.SetData(result, index);
            TweenPosition.Begin(item, 0.4f, new Vector3(0f, -(index * m_grid.cellHeight)));
            m_grid.Reposition();
            scrollView.ResetPosition();
            // Once more than four rows exist, the view jumps to the bottom to keep the newest row
            // visible.
            if (index > 3)
            {
                scrollView.SetDragAmount(1, 1, false);
            }
        }

        public void SetFastFightResult(Zenlavio.Protocol.LOBBY2CLIENT_ArenaFastFight_Ret ret)
        {
            for (int i = 0; i < ret.items.Count; i++)
            {
                StartCoroutine(CreateTemplate(trans, ret.items[i], i));
            }
            ArenaProxy.instance.OpenWinView();
        }

        public void ClickClose()
        {
            // RealClose is passed by name, so that string and the method name must match.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        private void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
