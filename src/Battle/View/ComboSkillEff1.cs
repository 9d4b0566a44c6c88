/*
 * Plays the effect for one or two queued combo skills by activating either the single or the
 * double sub-effect. When that effect's dispatcher reports the end, it closes its own prefab and
 * calls onEndAction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zenlavio.Hero.Model;
using Zenlavio.UI.Component;
namespace Zenlavio.Battle.View
{
    public class ComboSkillEff1 : MonoBehaviour
    {
        public Action onEndAction;
        public static string PrefabPath = "ui/battle/comboskilleff1";
        public ComboSkillEff1_1 comboSkillEff1_1;
        public ComboSkillEff1_2 comboSkillEff1_2;

        /// <summary>
        /// Holds the list from the last PlayComboSkill call; only its first one or two entries are
        /// played.
        /// </summary>
        public List<ComboSkillInfo> _cacheComboSkillInfoList;
        public void PlayComboSkill(List<ComboSkillInfo> cacheComboSkillInfoList)
        {
            _cacheComboSkillInfoList = cacheComboSkillInfoList;
            // Any count other than one or two skips the effect and reports completion at once
            // through onEndAction, if it is set.
            if (_cacheComboSkillInfoList.Count == 1)
            {
                comboSkillEff1_2.gameObject.SetActive(false);
                comboSkillEff1_1.gameObject.SetActive(true);
                comboSkillEff1_1.PlayComboSkill(_cacheComboSkillInfoList[0]);
                FxEventDispatcher fxEventDispatcher = comboSkillEff1_1.GetComponentInChildren<FxEventDispatcher>();
                // The handler is added on each play and removed in OnFxEndAction, so each finished
                // effect is handled once.
                fxEventDispatcher.onFxEndAction += OnFxEndAction;
            }
            else if (_cacheComboSkillInfoList.Count == 2)
            {
                comboSkillEff1_1.gameObject.SetActive(false);
                comboSkillEff1_2.gameObject.SetActive(true);
                comboSkillEff1_2.PlayComboSkill(_cacheComboSkillInfoList[0], _cacheComboSkillInfoList[1]);
                FxEventDispatcher fxEventDispatcher = comboSkillEff1_2.GetComponentInChildren<FxEventDispatcher>();
                fxEventDispatcher.onFxEndAction += OnFxEndAction;
            }
            else
            {
                if (onEndAction != null)
                {
                    onEndAction();
                }
                return;
            }

        }
        void OnFxEndAction(FxEventDispatcher fxEventDispatcher)
        {
            // Closes the prefab registered under PrefabPath before unsubscribing and notifying the
            // listener.
            UI.UIMgr.instance.Close(PrefabPath);
            fxEventDispatcher.onFxEndAction -= OnFxEndAction;
            if (onEndAction != null)
            {
                onEndAction();
            }
        }
    }
}
