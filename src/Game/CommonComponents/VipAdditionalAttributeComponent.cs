/*
 * Shows the VIP bonus attributes for one game mode. It picks that mode's value and percent tables
 * from VipData for the player's VIP level, turns them into name and value pairs, and writes them
 * into one label. The root stays hidden at VIP 0 or when no property is nonzero. Awake subscribes
 * to base resource changes so the text is redrawn when the VIP level changes, and OnDestroy
 * unsubscribes.
 */
using UnityEngine;
using Zenlavio.Vip.Model;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using System.Collections.Generic;

namespace Zenlavio.Game.CommonComponents
{
    public class VipAdditionalAttributeComponent : MonoBehaviour
    {
        /// <summary>
        /// These values serve only as switch keys here. Any other value leaves all four
        /// dictionaries null when they are passed to GetPropertyValue.
        /// </summary>
        public enum EAvailableFunctionTypes
        {
            Crusade = 40,
            Arena = 25,
            RebelArmy = 43,
            GuildWar = 54
        }
        public EAvailableFunctionTypes type;

        public UILabel lbVipAttribute;
        public GameObject rootNode;
        public int langID = 100102001;          //演武战记和保卫长安后面提示id

        // Use this for initialization
        void Awake()
        {
            GameProxy.instance.setBaseResHandler += this.UpdateVipLevel;
        }

        void Start()
        {
            DisplayAttributes();
        }


        void OnDestroy()
        {
            GameProxy.instance.setBaseResHandler -= this.UpdateVipLevel;
        }

        void DisplayAttributes()
        {
            PlayerInfo player = GameProxy.instance.PlayerInfo;
            uint vipLevel = player.GetBaseRes(EBaseResType.VipLevel);
            // The root is hidden first so that every early return leaves it hidden.
            rootNode.SetActive(false);
            if (vipLevel == 0)
            {
                //  不是VIP，不要显示添加属性
                return;
            }

            string strValue = string.Empty;
            VipData data = VipData.GetVipData(vipLevel);

            Dictionary<EPropertyType, float> dicBase = null;
            Dictionary<EPropertyType, float> dicAdd = null;
            Dictionary<EPropertyType, float> dicBaseRate = null;
            Dictionary<EPropertyType, float> dicAddRate = null;

            switch (type)
            {
                case EAvailableFunctionTypes.Crusade:
                    // dicBase merges the base and add tables through CalProperty, while dicAdd
                    // keeps the add table alone. GetPropertiesNotZero drops every zero entry.
                    dicBase = PropertyData.CalProperty(data.bloodyBattleBaseValue, data.bloodyBattleAddValue).GetPropertiesNotZero();
                    dicAdd = data.bloodyBattleAddValue.GetPropertiesNotZero();
                    dicBaseRate = PropertyData.CalProperty(data.bloodyBattleBasePercent, data.bloodyBattleAddPercent).GetPropertiesNotZero();
                    dicAddRate = data.bloodyBattleAddPercent.GetPropertiesNotZero();
                    break;
                case EAvailableFunctionTypes.Arena:
                    dicBase = PropertyData.CalProperty(data.arenaBattleBaseValue, data.arenaBattleAddValue).GetPropertiesNotZero();
                    dicAdd = data.arenaBattleAddValue.GetPropertiesNotZero();
                    dicBaseRate = PropertyData.CalProperty(data.arenaBattleBasePercent, data.arenaBattleAddPercent).GetPropertiesNotZero();
                    dicAddRate = data.arenaBattleAddPercent.GetPropertiesNotZero();
                    break;
                case EAvailableFunctionTypes.RebelArmy:
                    dicBase = PropertyData.CalProperty(data.worldBossBattleBaseValue, data.worldBossBattleAddValue).GetPropertiesNotZero();
                    dicAdd = data.worldBossBattleAddValue.GetPropertiesNotZero();
                    dicBaseRate = PropertyData.CalProperty(data.worldBossBattleBasePercent, data.worldBossBattleAddPercent).GetPropertiesNotZero();
                    dicAddRate = data.worldBossBattleAddPercent.GetPropertiesNotZero();
                    break;
                case EAvailableFunctionTypes.GuildWar:
                    dicBase = PropertyData.CalProperty(data.guildWarBaseValue, data.guildWarAddValue).GetPropertiesNotZero();
                    dicAdd = data.guildWarAddValue.GetPropertiesNotZero();
                    dicBaseRate = PropertyData.CalProperty(data.guildWarBasePercent, data.guildWarAddPercent).GetPropertiesNotZero();
                    dicAddRate = data.guildWarAddPercent.GetPropertiesNotZero();
                    break;
            }
            List<string> listPropertyNames;
            List<string> listPropertyValues;
            // Names and values come back as parallel lists with matching indexes.
            UIUtil.GetPropertyValue(dicBase, dicBaseRate, dicAdd, dicAddRate, out listPropertyNames, out listPropertyValues);
            if (listPropertyNames.Count == 0)
            {
                //如果vip等级不够，那么不显示属性列表
                return;
            }

            rootNode.SetActive(true);
            // Entries are joined with a comma only between them, so three entries give two commas.
            for (int i = 0, length = listPropertyNames.Count; i < length; ++i)
            {
                strValue += Language.GetLanguageById(10410035, listPropertyNames[i], listPropertyValues[i]);
                if (i < length - 1)
                {
                    strValue += ",";
                } 
            }
            // The langID template takes the VIP level and the joined entries. Its default is
            // 100102001.
            lbVipAttribute.text = Language.GetLanguageById((uint)langID, vipLevel, strValue);
        }

        void UpdateVipLevel(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            // Changes to any other base resource are ignored.
            if (eBaseResType != EBaseResType.VipLevel)
            {
                return;
            }
            DisplayAttributes();
        }
    }
}
