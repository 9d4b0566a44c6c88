/*
 * Lists the stat rows of the total bonus panel. RefreshProp clears the table and adds one row for
 * each stat index from 0 to TOTAL_PROP_NUMS - 1, and each row is filled by
 * OfficialRankPropTemplate.
 */
using UnityEngine;
using Zenlavio.OfficialRank.Model;
using Zenlavio.Util;
using GameBase.Language;

namespace Zenlavio.OfficialRank.View
{
    public class OfficialRankTotalPropertySubView : MonoBehaviour
    {
        public UITable table;
        public GameObject templateProp;
        public UILabel propTitleLabel;
        public UISprite propBg;

        void Awake()
        {
            propTitleLabel.text = Language.GetLanguageById(14600010);
            propBg.height = 320;
        }

        public void RefreshProp()
        {
            // Old rows are removed first, so repeated refreshes do not stack rows.
            TransformUtil.ClearChildren(table.transform, true);
            table.repositionNow = true;

            for (byte i = 0; i < OfficialRankProxy.TOTAL_PROP_NUMS; i++)
            {
                GameObject go = Object.Instantiate(templateProp) as GameObject;
                go.transform.SetParent(table.transform, false);
                go.GetComponent<OfficialRankPropTemplate>().SetData(i);
                go.SetActive(true);
            }
            // The flag is set again after the rows are added, so that the table lays out the new
            // rows.
            table.repositionNow = true;
        }
    }
}
