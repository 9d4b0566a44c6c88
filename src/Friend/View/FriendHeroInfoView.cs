/*
 * Shows one hero from another player's formation. SetInfo stores the hero and the formation, hands
 * the hero to the equipment panel, fills the fate labels and spawns a rotatable model in
 * modelContainer. Fate activation is worked out from the ids of the heroes in otherFormation and
 * ohterSupportFormation, so the formation must be stored before the labels are filled, which is
 * the order SetInfo uses. ClickFateDetail opens the fate detail view with the same data, and
 * closing plays an animation before closing by PrefabPath.
 */
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Map.View;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.EquipNew.Model;
using Zenlavio.Protocol;
using Zenlavio.Helper;
using GameBase.Language;
namespace Zenlavio.Friend.View
{
    public class FriendHeroInfoView : MonoBehaviour
    {
        public GameObject core;
        public HeroViewNewEquip equip = null;
        public static string PrefabPath =  "ui/friend/friend_hero_info_view";
        public const string TEXTURE_BG_1 = "wujiang_bg";
        private HeroInfo otherHeroInfo;
        public GameObject modelContainer;
        public UIPanel parentPanel;
        public UITexture bg1;
        private List<HeroInfo> otherFormation = new List<HeroInfo>();
        private List<HeroInfo> ohterSupportFormation = new List<HeroInfo>();
        void Awake()
        {
            bg1.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG_1);
        }
        public List<UILabel> fateNameList = new List<UILabel>();
        /// <summary>
        /// 设置要显示的英雄
        /// </summary>
        /// <param name="clientHeroInfo"></param>
        /// <param name="formation"></param>
        public void SetInfo(HeroInfo clientHeroInfo, List<HeroInfo> formation)
        {
            // A null formation keeps the previous list, which is empty on first use, so the fate
            // check then sees no teammate ids.
            if (formation != null)
            {
                otherFormation = formation;
            }
            otherHeroInfo = clientHeroInfo;
            equip.OtherHeroInfo = otherHeroInfo;
            SetFateLabelList(otherHeroInfo);
            CreateModel();
        }
        //创建英雄的模型
        private void CreateModel()
        {
            var instance = Battle.Soldier.SoldierInstance.CreateSoldierInstance(otherHeroInfo, "show");
            // The model's own name label is hidden in this view.
            instance.SoldierHeadView.ShowNameLabel(false);
            instance.transform.SetParent(modelContainer.transform, false);
            instance.ShowWeaponEff = true;
            ParticleSystemScaler.SetParticleSystemScale(instance.gameObject, 4);
            // The model is given a sorting order one below parentPanel, the opposite of
            // FriendDetailInfoView, which uses one above.
            instance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(parentPanel.sortingOrder - 1);
            HeroPlayAniAndRotate model = instance.gameObject.AddComponent<HeroPlayAniAndRotate>();
            model.isDrag = true;
            model.isUI = true;
            instance.ShowCapsuleCollider(true);
            TransformUtil.SetLayerRecursion(instance.transform, LayerMask.NameToLayer("NGUI"));
        }
        /// <summary>
        /// 打开缘分详情
        /// </summary>
        public void ClickFateDetail()
        {
            var view = UIMgr.instance.Open<FateDetailView>("ui/map/fate_detail_view");
            view.SetFateDetail(otherHeroInfo, otherFormation, ohterSupportFormation); 
        }
        /// <summary>
        /// 设置缘分列表
        /// </summary>
        /// <param name="otherHeroInfo"></param>
        private void SetFateLabelList(HeroInfo otherHeroInfo)
        {
            // Copies the hero's fate ids so the loop reads its own list.
            List<uint> fateIDArr = new List<uint>(otherHeroInfo.data.fateIDArr);
            bool isActivatedFate = false;
            List<FateData> activatedFateArr = new List<FateData>();
            List<FateData> unActivatedFateArr = new List<FateData>();
            List<uint> formationIDList = new List<uint>();
            // Collects the template ids of every formation member, which CheckActivateFate
            // receives together with the hero.
            for (int i = 0; i < otherFormation.Count; i++)
            {
                formationIDList.Add(otherFormation[i].data.id);
            }
            for (int i = 0; i < ohterSupportFormation.Count; i++)
            {
                formationIDList.Add(ohterSupportFormation[i].data.id);
            }
            for (int i = 0, len = fateIDArr.Count; i < len; ++i)
            {
                // Scanning stops once more than 6 fates are activated, so at most 7 activated
                // fates are kept, and fates after that point are not listed as unactivated either.
                if (activatedFateArr.Count > 6)
                {
                    break;
                }
                FateData fateData = FateData.GetFateData(fateIDArr[i]);
                isActivatedFate = HeroUtil.CheckActivateFate(fateData, otherHeroInfo, formationIDList);
                if (isActivatedFate)
                {
                    activatedFateArr.Add(fateData);
                }
                else
                {
                    unActivatedFateArr.Add(fateData);
                }
            }
            int activatedCount = activatedFateArr.Count;
            int unActivatedCount = unActivatedFateArr.Count;
            // Labels take activated fates first, wrapped in an extra language template, then
            // unactivated ones, then blank text. Example: with 5 labels, 2 activated and 4
            // unactivated fates, labels 0-1 get the activated ones, labels 2-4 get the first three
            // unactivated ones, and the fourth unactivated fate is not shown.
            for (int i = 0, len = fateNameList.Count; i < len; i++)
            {
                if (activatedCount > i)
                {
                    fateNameList[i].text = Language.GetLanguageById(10100591, Language.GetLanguageById(activatedFateArr[i].desUIWordID));
                }
                else if (unActivatedCount > (i - activatedCount))
                {
                    fateNameList[i].text = Language.GetLanguageById(unActivatedFateArr[i - activatedCount].desUIWordID);
                }
                else
                {
                    fateNameList[i].text = string.Empty;
                }
            }
        }
        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        public void CloseHandler()
        {
            // Uses the full-screen close animation style and names RealClose as the step to run
            // when it finishes.
            UIUtil.PlayCloseViewAni(core,gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
