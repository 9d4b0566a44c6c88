/*
 * Mail kinds; besides Null, only SystemMail (1) is named.
 */
namespace Zenlavio.Game
{
    public enum EMailType
    {
        Null,
        SystemMail,//系统邮件
    }
}
