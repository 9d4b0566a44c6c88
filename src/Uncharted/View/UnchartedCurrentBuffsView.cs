/*
 * Read-only panel that lists the buff properties gained so far. When fixed objects are
 * initialised, it reads the controller's combined base and percent totals and clones one label
 * from the template for each property pair. It then lays out the grid and resets the scroll view.
 */
using System;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.UI;
using Zenlavio.Uncharted.Controller;
using UnityEngine;

namespace Zenlavio.Uncharted.View
{
    public class UnchartedCurrentBuffsView : BaseView
    {
        public const string PrefabPath = "ui/uncharted/uncharted_current_buffs_view";

        public UILabel lbTitle;
        public UIGrid gdProps;
        public UIScrollView svProps;
        // 已获得的buff属性列表
        public GameObject goPropTemplate;

        protected override void InitFixedObjects()
        {
            lbTitle.text = Language.GetLanguageById(15007001);

            RefreshCurrentBuffs();
        }

        // 刷新已获得的属性
        void RefreshCurrentBuffs()
        {
            // 刷新属性列表
            GameObject go;
            List<string> valueNameList, valueList;
            Util.UIUtil.ReadPropertyValue(out valueNameList, out valueList,
                UnchartedController.instance.CurrentBaseProp, UnchartedController.instance.CurrentPercentProp);
            // The name and value lists are read in step, so each row shows the i-th name with the
            // i-th value.
            for (int i = 0, imax = valueNameList.Count; i < imax; i++)
            {
                go = UnityEngine.Object.Instantiate(goPropTemplate) as GameObject;
                go.transform.SetParent(gdProps.transform, false);
                go.GetComponent<UILabel>().text = Language.GetLanguageById(15004006,
                    valueNameList[i], valueList[i]);
                go.SetActive(true);
            }

            // Repositioning after all rows are added lays them out once. Resetting the scroll view
            // then moves it back to the start of the new content.
            gdProps.Reposition();
            svProps.ResetPosition();
        }

        protected override void RegisterDelegates()
        {

        }

        protected override void UnregisterDelegates()
        {

        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
