/*
 * Fills the combo-skill panel for one hero: one description row per combo skill id in the hero's
 * data, a background sized to those rows, and one row of participating heroes per skill. Rows are
 * cloned from template prefabs that sit inside the same containers, so ClearRows spares the
 * template. Each template is switched on only while its clones are made. With no combo skills, the
 * table is hidden and a prompt is shown instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Lottery.View
{
    public class ComboSkillPreviewView : MonoBehaviour
    {
        public UIScrollView comboSkillScrollView;

        //All Combo Skill Table
        public UITable comboSkillTable;

        public UILabel comboSkillTitleLabel;

        public UITable comboSkillItemTable;
        public UISprite comboSkillItemsBG;

        public ComboSkillItemView comboSkillItemViewPrefab;

        public UILabel comboSkillHeroesTitleLabel;
        public UIGrid comboSkillHeroesGrid;
        public ComboSkillHeroesItemView comboSkillHeroesItemViewPrefab;

        public UILabel prompt;

        private void Start()
        {
            comboSkillTitleLabel.text = GameBase.Language.Language.GetLanguageById(139000401);
            comboSkillHeroesTitleLabel.text = GameBase.Language.Language.GetLanguageById(139000402);
        }

        public void SetData(Zenlavio.Hero.Model.HeroData heroData)
        {
            List<uint> comboSkillIdList = new List<uint>(heroData.combosSkillIDArr);
            int comboSkillSum = comboSkillIdList.Count;

            if (comboSkillSum > 0)
            {
                //ComboSkill Item
                prompt.text = string.Empty;
                comboSkillTable.gameObject.SetActive(true);
                // Rows from a previous SetData are removed first, so calling SetData again for
                // another hero does not stack rows.
                ClearRows(comboSkillItemTable.transform, comboSkillItemViewPrefab.gameObject);
                ClearRows(comboSkillHeroesGrid.transform, comboSkillHeroesItemViewPrefab.gameObject);

                // Clones copy the template's active state, so the template is enabled during
                // cloning and disabled again afterwards.
                comboSkillItemViewPrefab.gameObject.SetActive(true);
                float itemsBGHeight = 0;
                for (int i = 0; i < comboSkillSum; i++)
                {
                    Zenlavio.Hero.Model.ComboSkillData temp = Zenlavio.Hero.Model.ComboSkillData.GetComboSkillData(comboSkillIdList[i]);
                    GameObject go = NGUITools.AddChild(comboSkillItemTable.gameObject, comboSkillItemViewPrefab.gameObject);
                    ComboSkillItemView csi = go.GetComponent<ComboSkillItemView>();
                    csi.SetInfo(temp);
                    // Each row adds its description label height plus 10 to the background height,
                    // and 25 is added at the end; label heights 40 and 60 give 50 + 70 + 25 = 145.
                    itemsBGHeight += csi.comboSkillDesLabel.localSize.y + 10;
                }
                comboSkillItemViewPrefab.gameObject.SetActive(false);
                comboSkillItemTable.Reposition();

                comboSkillItemsBG.transform.localPosition = comboSkillItemTable.transform.localPosition;
                comboSkillItemsBG.height = (int)itemsBGHeight + 25;



                //ComboSkill Heroes Item
                comboSkillHeroesItemViewPrefab.gameObject.SetActive(true);
                for (int i = 0; i < comboSkillSum; i++)
                {
                    Zenlavio.Hero.Model.ComboSkillData temp = Zenlavio.Hero.Model.ComboSkillData.GetComboSkillData(comboSkillIdList[i]);
                    GameObject go = NGUITools.AddChild(comboSkillHeroesGrid.gameObject, comboSkillHeroesItemViewPrefab.gameObject);
                    ComboSkillHeroesItemView csi = go.GetComponent<ComboSkillHeroesItemView>();
                    List<uint> heroIdList = new List<uint>(temp.heroArr);
                    csi.SetData(heroIdList);
                }
                comboSkillHeroesItemViewPrefab.gameObject.SetActive(false);
                // The inner containers are repositioned before the outer table, and the scroll
                // view is reset last, so the outer layout sees the final child sizes.
                comboSkillHeroesGrid.Reposition();
                comboSkillTable.Reposition();
                comboSkillScrollView.ResetPosition();
            }
            else
            {
                comboSkillTable.gameObject.SetActive(false);
                prompt.text = GameBase.Language.Language.GetLanguageById(139000505);
            }
        }

        private void ClearRows(Transform parent, GameObject template)
        {
            // Walks backwards because children are detached inside the loop. Detaching first takes
            // them out of childCount and layout at once, since Destroy only takes effect later in
            // the frame.
            for (int i = parent.childCount - 1; i >= 0; i--)
            {
                Transform child = parent.GetChild(i);
                if (child.gameObject != template)
                {
                    child.parent = null;
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
