/*
 * Holds references for the combo skill effect prefab at PrefabPath. The ComboNum setter chooses
 * which of two effect objects is visible, and the hero model and effect anchors are exposed as
 * fields.
 */
using GameBase.ObjectPool;
using Zenlavio.Battle.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.Hero.View;

namespace Zenlavio.Battle.View
{
    public class ComboSkillEff2: MonoBehaviour
    {
        public static string PrefabPath = "ui/battle/comboskilleff2";
        
        public int ComboNum
        {
            // A value of 1 shows only comboOneEff and 2 shows only comboTwoEff; any other value,
            // including 0, hides both.
            set
            {
                if (value == 1)
                {
                    comboOneEff.gameObject.SetActive(true);
                    comboTwoEff.gameObject.SetActive(false);
                }
                else if(value == 2)
                {
                    comboOneEff.gameObject.SetActive(false);
                    comboTwoEff.gameObject.SetActive(true);
                }
                else
                {
                    comboOneEff.gameObject.SetActive(false);
                    comboTwoEff.gameObject.SetActive(false);
                }
            }
        }
        public Transform heroModelParent1_1;
        public Transform heroModelParent2_1;
        public Transform heroModelParent2_2;
        public Transform configEffParent1_1;
        public Transform configEffParent2_1;
        public Transform configEffParent2_2;
        public GameObject comboOneEff;
        public GameObject comboTwoEff;
    }
}
