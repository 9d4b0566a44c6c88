/*
 * Lists the bag items a hero can fit into one part slot and equips the one the player picks. Open
 * stores the part type and then assigns Hero, whose setter builds the list, so the type must be
 * set first. A pick goes through SelectEquipHandler, which asks CheckIsReplace for an item already
 * in that slot, unequips it, equips the new one and closes the view through UIMgr by PrefabPath.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.EquipNew.Model;
using Zenlavio.Hero.Model;
using Zenlavio.EquipNew.Controller;
using GameBase;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.Item.Model;
using Zenlavio.Equip.Controller;
using Zenlavio.UI;

namespace Zenlavio.EquipNew.View
{
    public class EquipNewBagView : MonoBehaviour
    {
        public GameObject core;

        public UIGrid grid;

        public EquipNewBagTemplateView template;

        public List<EquipNewBagTemplateView> equipList;

        private HeroInfo _hero;

        public static string PrefabPath = "ui/equipnew/equip_new_list_view";

        private EEquipNewType equipType;

        /// <summary>
        /// Write-only. A non-null hero rebuilds the list for the stored equipType, while null only
        /// clears the reference and leaves the existing rows in place.
        /// </summary>
        public HeroInfo Hero
        {
            set
            {
                _hero = value;
                if (value != null)
                {
                    InitAllEquip(equipType);
                }
            }
           
        }

        public void Open(HeroInfo hero, EEquipNewType type)
        {
            this.equipType = type;
            Hero = hero;
        }

        public void CloseHandler()
        {
            if (core != null)
            {
                // The close animation calls back by method name, so renaming RealClose breaks
                // closing whenever core is set.
                Zenlavio.Util.UIUtil.PlayCloseViewAni(core, this.gameObject, "RealClose", Zenlavio.Util.UIUtil.EViewAniType.NormalView);
            }
            else
            {
                RealClose();
            }
        }

        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void SelectEquipHandler(EquipNewInfo equip)
        {
            // Picking an item the hero already wears only logs and returns, and the view stays
            // open.
            if (EquipNewProxy.instance.HeroNewEquipDic.ContainsKey(_hero.guid))
            {
                var equipinfo = EquipNewProxy.instance.GetEquipInfo(equip.Guid);
                if (EquipNewProxy.instance.HeroNewEquipDic[_hero.guid].Contains(equipinfo))
                {
                    MDebug.Log("英雄装备此装备");
                    return;
                }
            }
            ulong guid = 0;
            // The item already in the same slot is unequipped before the new one is fitted, so the
            // two requests go out in that order.
            if (CheckIsReplace(equip, out guid))
            {
                EquipNewController.instance.DoUnEquip((uint)_hero.guid, guid);
            }
            EquipNewController.instance.DoOutfitEquip((uint)_hero.guid, equip.Guid);
            RealClose();
        }

        private bool CheckIsReplace(EquipNewInfo equip, out ulong guid)
        {
            // Returns the guid of the first worn item whose part type matches. With no match, or
            // no entry for this hero, guid stays 0 and the result is false.
            guid = 0;
            if (EquipNewProxy.instance.HeroNewEquipDic.ContainsKey(_hero.guid))
            {
                var equips = EquipNewProxy.instance.HeroNewEquipDic[_hero.guid];
                for (int i = 0, max = equips.Count; i < max; i++)
                {
                    if (equips[i].Data.partType == equip.Data.partType)
                    {
                        guid = equips[i].Guid;
                        return true;
                    }
                }
            }
            return false;
        }

        private EquipNewBagTemplateView Create(EquipNewInfo equip)
        {
            // The template is cloned and its local position, rotation and scale are reset, so the
            // row sits under the grid with an identity transform.
            GameObject go = Instantiate(template.gameObject) as GameObject;
            go.SetActive(true);
            go.transform.parent = grid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            go.transform.localScale = Vector3.one;
            EquipNewBagTemplateView temp = go.GetComponent<EquipNewBagTemplateView>();
            temp.SetInfo(equip);
            return temp;
        }

        private void InitAllEquip(EEquipNewType type)
        {
            List<EquipNewInfo> list = new List<EquipNewInfo>();
            list = EquipNewProxy.instance.EquipList;
            // Rows follow CompareEquipInfo order. Only items not yet fitted and of the requested
            // part type get a row, and rows are appended to equipList without clearing earlier
            // ones.
            list.Sort(EquipNewUtil.CompareEquipInfo);
            for (int i = 0, max = list.Count; i < max; i++)
            {
                if (!list[i].IsFitOut && list[i].Data.partType == type)
                {
                    equipList.Add(Create(list[i]));
                }
            }

        }
    }
}
