using Zenlavio.Game;
using Zenlavio.Protocol;

namespace Zenlavio.Equip.Model
{
    /// <summary>
    /// 装备熔炼
    /// </summary>
    public class Smelt
    {
        // 熔炼属性类型
        public EPropertyType propertyType;
        // 熔炼加成的值
        public uint smeltValue;
        // 熔炼进度值
        public uint progressValue;
    }
}
