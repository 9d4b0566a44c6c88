/*
 * Shows the player's VIP state and lets them browse VIP levels. Start fills the header from the
 * player's real level and experience, then builds the body for the browsed level. The vipLevel
 * setter is the only path that writes _vipLevel and _vipInfoData. It clamps the level and loads
 * that level's info, so it must run before SetInfo, which reads both. The arrow handlers move the
 * browsed level by one and rebuild the body, and closing plays an animation that ends in
 * RealClose.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Vip.Model;
using Zenlavio.RechargeShop.Model;
using Zenlavio.UI;
using Zenlavio.Util;

namespace Zenlavio.RechargeShop.View
{
    public class RechargeVipDetailView : MonoBehaviour
    {
        public static string PrefabPath = "ui/recharge_shop/recharge_vip_detail_view";

        public GameObject core;
        public UITable table;
        public UILabel rechargeLabel;
        public UISprite vipLevelUnit;
        public UISprite vipLevelDecade;

        public UISprite currVipLevelUnit;
        public UISprite currVipLevelDecade;

        public UISprite nextVipLevelUnit;
        public UISprite nextVipLevelDecade;

        public UILabel rechargeVipDes1;
        public UILabel rechargeProgress;
        public UISlider recahrgeSlider;
        public Transform centerLabelT;
        public UIButton lastLevelBtn;
        public UIButton nextLevelBtn;
       
        public GameObject vipInfoBottomGO;
        public GameObject vipInfoTopGO;

        public VIPCopyView copy;
        public VIPPrivilegeView privilege;       
        public VIPGiftView gift;

        public UITable m_talbe;
        public UIScrollView scrollView;

        private VipInfoData _vipInfoData;
        /// <summary>
        /// Privilege copies made by SetInfo; Clear destroys them before each rebuild.
        /// </summary>
        private List<GameObject> vipInfoList;

        public Transform root;
        private uint _vipLevel;

        void Start()
        {
            UIUtil.SetText(centerLabelT, Language.GetLanguageById(10610041));
            UpdateVIPInfo();
            SetInfo();
        }
        void UpdateVIPInfo()
        {
            uint level = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            // Assigning through the setter also moves the browsed level to the player's own level
            // and loads its info, so the first SetInfo shows the current level.
            vipLevel = level;

            uint nlevel = level;
            SetVIPLevelSprite(level, currVipLevelDecade, currVipLevelUnit);

            // At the maximum level there is no next level: the bar is full, and the remaining-exp
            // text and the next-level digits are hidden.
            if (level >= VipData.GetVipMaxLV())//满级
            {
                rechargeProgress.text = Language.GetLanguageById(10610016);
                recahrgeSlider.value = 1;
                rechargeVipDes1.gameObject.SetActive(false);
                nextVipLevelDecade.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                nlevel++;
                SetVIPLevelSprite(nlevel, nextVipLevelDecade, nextVipLevelUnit);

                VipData vipData = VipData.GetVipData(nlevel);
                uint currVipExp = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipExp);
                uint nextVipExp = vipData.buyVal - currVipExp;
                rechargeProgress.text = currVipExp + "/" + vipData.buyVal;
                // Ratio of experience to the next level's requirement, e.g. 300 of 1000 gives 0.3;
                // it is capped at 1 so extra experience cannot overfill the bar.
                float value = (float)currVipExp * 1 / (float)vipData.buyVal;
                if (value > 1)
                {
                    value = 1;
                }
                recahrgeSlider.value = value;              

                rechargeVipDes1.text = Language.GetLanguageById(10610002, nextVipExp, nlevel);
            }
        }
        /// <summary>
        /// Draws a level as two digit sprites. Below 10 the tens sprite is hidden and the ones
        /// sprite shows the level. From 10 up the tens sprite shows the icon for 1 and the ones
        /// sprite shows level % 10, so 12 shows 1 and 2.
        /// </summary>
        private void SetVIPLevelSprite(uint level, UISprite decadeSprite, UISprite unitSprite)
        {
            //处理VIP界面上等级显示闪烁问题。
            if (level < 10)
            {
                decadeSprite.gameObject.SetActive(false);
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level);
            }
            else if (level >= 10)
            {
                decadeSprite.gameObject.SetActive(true);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(1);
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level % 10);
            }
        }

        public VipInfoData VIPData
        {
            set
            {
                _vipInfoData = value;
            }
        }
        public uint vipLevel
        {
            set
            {

                _vipLevel = value;

                if (_vipLevel < 0)
                {
                    _vipLevel = 0;
                }
                // Caps the level at VipData's maximum, so ClickNextLevelHandler at the top level
                // leaves it unchanged; e.g. with a maximum of 15, 16 becomes 15.
                _vipLevel = (uint)Mathf.Min((float)_vipLevel, VipData.GetVipMaxLV());
                SetVIPLevelSprite(_vipLevel, vipLevelDecade, vipLevelUnit);

                VIPData = VipInfoData.GetVipInfoData(_vipLevel);
            }
        }

        private void SetInfo()
        {
            Clear();
            VIPGiftView vipGiftView = gift.GetComponent<VIPGiftView>();            
            EGender gender = (EGender)(int)GameProxy.instance.GetBaseRes(EBaseResType.PlayerGender);            
            // Male players get manPresent and every other gender gets womanPresent; the gift view
            // clears and refills itself.
            vipGiftView.SetInfo(gender == EGender.Male ? _vipInfoData.manPresent : _vipInfoData.womanPresent, this._vipLevel);

            // Only the privilege copy is tracked in vipInfoList, since the gift view removes its
            // own items.
            GameObject newPrivilege = CreateTemplate(privilege.gameObject, root);
            vipInfoList.Add(newPrivilege);
            VIPPrivilegeView vipPrivilegeView = newPrivilege.GetComponent<VIPPrivilegeView>();
            vipPrivilegeView.SetInfo(_vipInfoData.vipdes, this._vipLevel);
            // Gives the copy a collider matching its widget bounds.
            NGUITools.AddWidgetCollider(newPrivilege);


            // Table and scroll view are reset after the copy is added, so the new content is laid
            // out and scrolled back to the start.
            m_talbe.Reposition();
            scrollView.ResetPosition();
        }

        void Clear()
        {
            // Created lazily because the list has no initializer.
            if (null == this.vipInfoList)
            {
                this.vipInfoList = new List<GameObject>();
            }
            for (int i = 0, size = vipInfoList.Count; i < size; i++)
            {
                GameObject.DestroyImmediate(vipInfoList[i]);//不用Destroy的原因是瞬间会残留，导致点击两下按钮才有反应
            }
            vipInfoList.Clear();
        }

        private GameObject CreateTemplate(GameObject template, Transform parent)
        {
            GameObject item = GameObject.Instantiate(template) as GameObject;
            item.SetActive(true);
            // SetParent keeps the world position, so the local scale, position and rotation are
            // reset below to place the copy at the parent's origin.
            item.transform.SetParent(parent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.Euler(Vector3.zero);
            return item;
        }

        //点击左侧箭头事件
        public void ClickLastLevelHandler()
        {
            // Level 0 is not decremented, which also keeps the unsigned level from wrapping; the
            // body is rebuilt either way.
            if (_vipLevel > 0)
            {
                vipLevel = _vipLevel - 1;               
            }
            SetInfo();
        }

        //点击右侧箭头事件
        public void ClickNextLevelHandler()
        {
            vipLevel = _vipLevel + 1;           
            SetInfo();
        }

        /// <summary>
        /// Refreshes only the header (own level, progress, next level) and resets the browsed level
        /// as well; the body is not rebuilt here.
        /// </summary>
        void UpdateVIPInfoHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            UpdateVIPInfo();
        }

        public void ClickClose()
        {
            // RealClose is passed by name, so renaming that method means changing this string too.
            UIUtil.PlayCloseViewAni(core, this.gameObject, "RealClose",UIUtil.EViewAniType.NormalView);
        }

        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
