/*
 * Lays out one VIP level's gift items on a circle of radius 140 around root. Awake builds a table
 * of starting angles by item count. SetInfo clears the previous items and places one copy of the
 * gift template per item, spaced evenly from that angle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zenlavio.Game.Model;
using GameBase;
using GameBase.Language;

namespace Zenlavio.RechargeShop.View
{    
    public class VIPGiftView : MonoBehaviour
    {        
        public UILabel title;		
		public UIGrid grid;
        public Transform root;
        public GiftTemplateView gift;
        public List<GiftTemplateView> giftList;

        /// <summary>
        /// Start angle in degrees, keyed by item count; counts not listed start at 0 because
        /// TryGetValue leaves beginPoint at 0.
        /// </summary>
        Dictionary<uint, float> _beginPointDic;

        void Awake()
        {
            _beginPointDic = new Dictionary<uint, float>();
            _beginPointDic.Add(3, 330);
            _beginPointDic.Add(4, 405);
            _beginPointDic.Add(5, 18);
            _beginPointDic.Add(6, 0);
        }


        public void SetInfo(GameResData[] datas,uint vipLevel)
        {            
            title.text = Language.GetLanguageById(10610004, vipLevel);

            Clear();
            int size = datas.Length;
            float beginPoint = 0;
            _beginPointDic.TryGetValue((uint)size,out beginPoint);
            for (int i = 0, len = size; i < len; i++)
            {
                // 360 / size is integer division, so 7 items step 51 degrees. 4 items start at
                // 405, which is 45, then go on to 135, 225 and 315. An empty array skips the loop,
                // so the division by zero is never reached.
                double angle = (beginPoint + 360 / size * i) * Math.PI / 180;
                float debrisX = (float)(Convert.ToDouble(140) * Math.Cos(angle));
                // At 45 degrees both offsets come to about 99.
                float debrisY = (float)(Convert.ToDouble(140) * Math.Sin(angle));
                GameObject item = CreateTemplate(gift.gameObject,root,debrisX,debrisY);
                GiftTemplateView giftView = item.GetComponent<GiftTemplateView>();
                giftView.SetInfo(datas[i], false);
                giftList.Add(giftView);
            }
        }

        void Clear()
        {
            if (null == this.giftList)
            {
                this.giftList = new List<GiftTemplateView>();
            }
            for (int i = 0, size = giftList.Count; i < size; i++)
            {
                GameObject.Destroy(giftList[i].gameObject);
            }
            giftList.Clear();
        }

        private GameObject CreateTemplate(GameObject template, Transform parent, float debrisX, float debrisY)
        {
            GameObject item = GameObject.Instantiate(template) as GameObject;
            item.SetActive(true);
            item.transform.SetParent(parent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(debrisX, debrisY);
            item.transform.localRotation = Quaternion.Euler(Vector3.zero);
            return item;
        }
    
    }
}
