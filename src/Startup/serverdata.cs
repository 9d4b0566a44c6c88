/*
 * Describes one game server entry (id, name, login flag, status) and turns its status into
 * localized display text.
 */
using GameBase.Language;

namespace Zenlavio.Startup
{
    /// <summary>
    /// 游戏服务器数据类.
    /// </summary>
    public class ServerData
    {
        /// <summary>
        /// 服务器ID.
        /// </summary>
        public ushort serverId;

        /// <summary>
        /// 服务器名称.
        /// </summary>
        public string serverName;

        /// <summary>
        /// 是否能登录（未使用）.
        /// </summary>
        public bool canLogin;

        /// <summary>
        /// 服务器状态.
        /// </summary>
        public EServerStatus eServerStatus;

        /// <summary>
        /// 服务器状态.
        /// </summary>
        public string StatusName
        {
            get
            {
                // Each status maps to its own language id; Normal and any unlisted value share the
                // same id, so an unknown status reads the same as a normal one.
                switch (eServerStatus)
                {
                    case EServerStatus.Hot:
                        return Language.GetLanguageById(10230004);
                    case EServerStatus.Latest:
                        return Language.GetLanguageById(10230005);
                    case EServerStatus.Maintain:
                        return Language.GetLanguageById(10230006);
                    case EServerStatus.Normal:
                        return Language.GetLanguageById(10230003);
                    default:
                        return Language.GetLanguageById(10230003);
                }
            }
        }
    }

}
