/*
 * Fills the fate-detail popup with FateDetailTemplate rows and a count of activated fates. Both
 * SetFateDetail overloads build one ID list from all sortie heroes and then all support heroes, so
 * each row's fate text is judged against the whole formation. They then lay out the table again,
 * reset the scroll and call HeroUtil.CalHeroFateDetail, using only its activated-fate output. The
 * first overload shows a row for every sortie hero and the total count; the second shows one given
 * hero and only that hero's count.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio;
using GameBase.Language;
using Zenlavio.Hero.Model;
using Zenlavio.Hero;
using Zenlavio.UI;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Map.View
{
    public class FateDetailView : MonoBehaviour
    {
        public const string PrefabPath = "ui/map/fate_detail_view";

        public UILabel label_current_formation_fate;
        public UILabel label_activated_fate;
        public GameObject fateDetailTemplatesRoot;
        public FateDetailTemplate fateDetailTemplatePrefab;

        public UIScrollView scrollView;
        public UITable table;

        private void Awake()
        {
            label_current_formation_fate.text = Language.GetLanguageById(13380101);
        }

        /// <summary>
        /// Adds the clone under fateDetailTemplatesRoot, activates it and fills it. This class
        /// never removes rows, so each SetFateDetail call adds to any rows already there.
        /// </summary>
        private void CloneFateDetailTemplate(HeroInfo heroInfo, List<uint> heroIDsInFormation)
        {
            GameObject clone = NGUITools.AddChild(fateDetailTemplatesRoot, fateDetailTemplatePrefab.gameObject);
            clone.SetActive(true);
            FateDetailTemplate script_CloneObj = clone.GetComponent<FateDetailTemplate>();
            script_CloneObj.setInfo(heroInfo, heroIDsInFormation);
        }

        public void SetFateDetail(List<HeroInfo> sortieHeroInfoList, List<HeroInfo> supportHeroInfoList)
        {
            List<uint> heroIDsInFormation = new List<uint>();
            int sortieHeroInfoListCount = sortieHeroInfoList.Count;
            for (int i = 0; i < sortieHeroInfoListCount; i++)
            {
                heroIDsInFormation.Add(sortieHeroInfoList[i].data.id);
            }
            int supportHeroInfoListCount = supportHeroInfoList.Count;
            for (int i = 0; i < supportHeroInfoListCount; ++i)
            {
                heroIDsInFormation.Add(supportHeroInfoList[i].data.id);
            }
            // Support heroes add IDs to the list but get no row of their own.
            for (int i = 0; i < sortieHeroInfoListCount; ++i)
            {
                this.CloneFateDetailTemplate(sortieHeroInfoList[i], heroIDsInFormation);
            }
            // Reposition runs after every row exists so the table stacks them all, and then the
            // scroll view goes back to its start.
            table.Reposition();
            scrollView.ResetPosition();
            Dictionary<uint, PropertyData> HeroWithFateAddition;
            Dictionary<uint, PropertyData> FateFixedAddition;
            List<FateData> ActivatedFateData;
            Dictionary<uint, List<FateData>> HeroWithActivatedFateData;
            List<FateData> other_fate_List;
            HeroUtil.CalHeroFateDetail(sortieHeroInfoList, supportHeroInfoList,
                out HeroWithFateAddition, out FateFixedAddition,
                out ActivatedFateData, out HeroWithActivatedFateData, out other_fate_List);
            // Counts all activated fates in the formation; three activated fates puts 3 into the
            // label text.
            int num = ActivatedFateData.Count;
            label_activated_fate.text = Language.GetLanguageById(13380102, num);
        }

        public void SetFateDetail(HeroInfo hero, List<HeroInfo> sortieHeroInfoList, List<HeroInfo> supportHeroInfoList)
        {
            List<uint> heroIDsInFormation = new List<uint>();
            int sortieHeroInfoListCount = sortieHeroInfoList.Count;
            for (int i = 0; i < sortieHeroInfoListCount; i++)
            {
                heroIDsInFormation.Add(sortieHeroInfoList[i].data.id);
            }
            int supportHeroInfoListCount = supportHeroInfoList.Count;
            for (int i = 0; i < supportHeroInfoListCount; ++i)
            {
                heroIDsInFormation.Add(supportHeroInfoList[i].data.id);
            }
            this.CloneFateDetailTemplate(hero, heroIDsInFormation);
            table.Reposition();
            scrollView.ResetPosition();
            Dictionary<uint, PropertyData> HeroWithFateAddition;
            Dictionary<uint, PropertyData> FateFixedAddition;
            List<FateData> ActivatedFateData;
            Dictionary<uint, List<FateData>> HeroWithActivatedFateData;
            List<FateData> other_fate_List;
            HeroUtil.CalHeroFateDetail(sortieHeroInfoList, supportHeroInfoList,
                out HeroWithFateAddition, out FateFixedAddition,
                out ActivatedFateData, out HeroWithActivatedFateData, out other_fate_List);
            // A hero missing from the activated-fate map shows 0 instead of failing on lookup.
            int num=0;
            if(HeroWithActivatedFateData.ContainsKey(hero.data.id))
            {
               num = HeroWithActivatedFateData[hero.data.id].Count;
            }
            
            label_activated_fate.text = Language.GetLanguageById(13380102, num);
        }

        public void OnClickClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
