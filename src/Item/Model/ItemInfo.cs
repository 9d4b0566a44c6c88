using Zenlavio.Item.Model;
using Zenlavio.NewHand.Controller;

namespace Zenlavio.Item.Model
{
    /// <summary>
    /// 物品动态信息结构
    /// </summary>
    public class ItemInfo
    {
        #region init
        /// <summary>
        /// 新获取的/更新获取的 进行初始化
        /// </summary>
        public ItemInfo(uint uiCfgId, uint uiCount)
        {
            this.data = ItemData.GetItemData(uiCfgId);
            this.m_uiCount = uiCount;
        }

        /// <summary>
        /// 服务器发送过来的数据进行初始化
        /// </summary>
        public ItemInfo()
        {

        }
        #endregion

        /// <summary>
        /// 物品数量
        /// </summary>
        public uint m_uiCount;
        /// <summary>
        /// 静态数据
        /// </summary>
        public ItemData data;
    }
}
