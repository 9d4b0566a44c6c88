/*
 * Wraps the static config row for one equipment template. The row is found either from the
 * templateId of a server HeroEquipInfo or from a plain id. If the id is not in the table, an error
 * is logged and data stays null, so callers must check it before use.
 */
using GameBase;
using Zenlavio.Protocol;


namespace Zenlavio.Equip.Model
{
    /// <summary>
    /// 装备详细数据
    /// </summary>
    public class EquipInfo
    {
        public EquipData data;


        public EquipInfo(HeroEquipInfo equipInfo)
        {
            data = EquipData.GetEquipData(equipInfo.templateId);
            if (data == null)
            {
                MDebug.LogError("HeroEquipInfo id=" + equipInfo.templateId + " not exists");
            }
        }

        public EquipInfo(uint dataID)
        {
            this.data = EquipData.GetEquipData(dataID);
            if (data == null)
            {
                MDebug.LogError("HeroEquipInfo id=" + dataID + " not exists");
            }
        }
    }
}
