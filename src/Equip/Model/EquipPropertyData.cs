/*
 * Plain record pairing a property type with a minimum and maximum value.
 */
using Zenlavio.Game;

namespace Zenlavio.Equip.Model
{
    /// <summary>
    /// 装备属性数据
    /// </summary>
    public class EquipPropertyData
    {
        public EPropertyType propertyType;
        public uint minValue;
        public uint maxValue;
    }
}
