/*
 * Base component for activity views. SetData fills the optional end-time, prize-time and
 * description labels from a ClientActivity, and subclasses extend it. SetPanleDepthAndSortOrder
 * places the view's own panels above a parent panel. Awake turns the configured activity types
 * into a bit mask.
 */
using System.Collections.Generic;
using UnityEngine;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.Util;
namespace Zenlavio.Activity.View
{
    public class ActivityBaseView : MonoBehaviour
    {
        public UIPanel panle;
        public List<EActivityType> eActivityTypeList;
        private int typeIndex;

        public UILabel activityEndTime;
        public UILabel activityGetPrizeTime;
        public UILabel m_labelDesc;

        void Awake()
        {
            if (eActivityTypeList != null)
            {
                for (int i = 0, c = eActivityTypeList.Count; i < c; i++)
                {
                    // Each type adds bit (type & 31), so types 3 and 5 give 8 + 32 = 40.
                    typeIndex += 1 << ((int)eActivityTypeList[i] & 31);
                }
            }
        }
        /// <summary>
        /// GetComponentsInChildren also finds this object's own panel and inactive children. Each
        /// panel gets a depth and sort order one higher than the one before, so parent depth 10
        /// with three panels gives 11, 12, 13.
        /// </summary>
        public void SetPanleDepthAndSortOrder(UIPanel parentPanel)
        {
            int depth = parentPanel.depth;
            int sortOrder = parentPanel.sortingOrder;
            UIPanel[] panles = base.GetComponentsInChildren<UIPanel>(true);
            for (int i = 0, c = panles.Length; i < c; i++)
            {
                panles[i].depth = ++depth;
                panles[i].sortingOrder = ++sortOrder;
            }
        }
        public virtual void SetData(ClientActivity data)
        {
            if (data == null)
            {
                return;
            }
            // Labels left unassigned are skipped. The end-time label is shown only when endTime is
            // nonzero, and the prize-time label only when showEndTime is nonzero.
            if (activityEndTime != null)
            {
                bool hasEndtime = data.endTime != 0;
                if (hasEndtime)
                {
                    activityEndTime.text = Language.GetLanguageById(137000074, TimeUtil.FormatDateToYYYYMMDD(data.endTime));
                }
                activityEndTime.gameObject.SetActive(hasEndtime);
            }
            if (activityGetPrizeTime != null)
            {
                bool hasDrawTime = data.showEndTime != 0;
                activityGetPrizeTime.gameObject.SetActive(hasDrawTime);
                if (hasDrawTime)
                {
                    activityGetPrizeTime.text = Language.GetLanguageById(137000075, TimeUtil.FormatDateToYYYYMMDD(data.showEndTime));
                }
            }
            if (m_labelDesc != null)
            {
                m_labelDesc.text = Language.GetLanguageFromI18N(data.desc_l);
            }
        }
    }
}
