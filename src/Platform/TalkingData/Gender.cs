/*
 * Declares Gender, numbered 0 to 2, and AccountType, whose named accounts run from 0 to 5 and
 * whose TYPE1 to TYPE10 take 11 to 20. This leaves 6 to 10 without a member.
 */
namespace Zenlavio.Platform.TalkingData
{
    public enum Gender
    {
        UNKNOW,
        MALE,
        FEMALE
    }
    public enum AccountType
    {
        ANONYMOUS,
        REGISTERED,
        SINA_WEIBO,
        QQ,
        QQ_WEIBO,
        ND91,
        TYPE1 = 11,
        TYPE2 = 12,
        TYPE3 = 13,
        TYPE4 = 14,
        TYPE5 = 15,
        TYPE6 = 16,
        TYPE7 = 17,
        TYPE8 = 18,
        TYPE9 = 19,
        TYPE10 = 20
    }
}
