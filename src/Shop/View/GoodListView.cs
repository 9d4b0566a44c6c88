/*
 * Builds and animates the scrolling grid of goods for the current shop. RefreshAllGoods clears the
 * grid and clones one hidden GoodView for each entry of ShopController.instance.CurrentGoodsList,
 * keyed by goodIndex. It then lays out the grid and starts a coroutine that waits briefly, then
 * refreshes each cell's restriction and sold-out state, shows it and plays its enter tween in
 * ShopController's sort order. RefreshOneGood updates a single cell through the same dictionary,
 * so the dictionary has to match the cells that InitGoods created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.ChargeShop.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Controller;
using Zenlavio.Item.Model;
using Zenlavio.Shop.Controller;
using Zenlavio.Shop.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Shop.View
{
    public class GoodListView : MonoBehaviour
    {
        public GameObject goodParent;
        public GameObject goodTemplate;
        public Transform gridTrans;
        public UIScrollView scrollView;
        public UIGrid grid;

        /// <summary>
        /// Maps goodIndex to its cloned cell; Add throws on a duplicate key, which is why
        /// RefreshAllGoods clears it before InitGoods runs.
        /// </summary>
        private Dictionary<uint, GoodView> _cloneGoodsViewDic = new Dictionary<uint, GoodView>();
        private int _toggleGroupIndex;

        public float time = 0.5f;
        public float distance = 500;
        public float delayInterval = 0.2f;

        public Dictionary<uint, GoodView> CloneGoodsViewDic
        {
            get
            {
                return _cloneGoodsViewDic;
            }
        }

        void Awake()
        {
            // Hides the template that every cell is cloned from; clones are also created inactive,
            // and the coroutine shows them later.
            goodTemplate.SetActive(false);
            this.grid.onCustomSort = new Comparison<Transform>(ShopController.CustomSortForGoodsList);
        }

        public void RefreshOneGood(GoodsInfo goodsInfo)
        {
            // Throws KeyNotFoundException if the last InitGoods did not create a cell for this
            // goodIndex.
            _cloneGoodsViewDic[goodsInfo.goodIndex].SetGoodData(goodsInfo);
        }

        public void RefreshAllGoods()
        {
            ClearGoodsData();

            InitGoods();
            grid.Reposition();
            this.scrollView.ResetPosition();

            // Started by name so that StopRefreshEffect can stop it by the same name.
            StartCoroutine("PlayGoodsEffectCoroutine");
        }

        IEnumerator PlayGoodsEffectCoroutine()
        {
            var wait = new WaitForSeconds(0.3f);

            var list = new List<GoodView>(_cloneGoodsViewDic.Values);
            // Sorted with the same comparison the grid uses, so the cells appear in their layout
            // order.
            list.Sort(new Comparison<GoodView>(ShopController.CustomSortForGoodsList));

            yield return wait;

            for (int i = 0, l = list.Count; i < l; ++i)
            {
                var item = list[i];
                if (null != item)
                {
                    item._goodInfo.UpdateRestrict();
                    item.UpdateGoodsRestriction();
                    item.UpdateGoodsSoldoutStat();

                    item.gameObject.SetActive(true);
                    item.enterTween.ResetToBeginning();
                    // Each finished tween re-lays out the grid and resets the scroll, so cells
                    // settle after their scale animation.
                    var ed = new EventDelegate(this, "OnFinishModelMove");
                    item.enterTween.onFinished.Add(ed);
                    item.enterTween.PlayForward();
                }
            }

            // Shop input is enabled again once every tween has started, not after they finish.
            ShopController.instance.EnableOperation(true);
        }

        public void OnFinishModelMove()
        {
            grid.Reposition();
            this.scrollView.ResetPosition();
        }

        public void InitGoods()
        {
            for (int i = 0, c = ShopController.instance.CurrentGoodsList.Count; i < c; i++)
            {
                GoodsInfo item = ShopController.instance.CurrentGoodsList[i];

                GameObject goodView = GameObject.Instantiate(goodTemplate) as GameObject;
                goodView.SetActive(false);
                goodView.transform.SetParent(gridTrans, false);
                GoodView gView = goodView.GetComponent<GoodView>();
                gView.SetGoodData(item);

                this._cloneGoodsViewDic.Add(item.goodIndex, gView);
            }
        }

        public void ClearGoodsData()
        {
            TransformUtil.ClearChildren(grid.transform);

            grid.Reposition();
            this.scrollView.ResetPosition();
            this._cloneGoodsViewDic.Clear();
        }

        internal void StopRefreshEffect()
        {
            StopCoroutine("PlayGoodsEffectCoroutine");
        }
    }
}
