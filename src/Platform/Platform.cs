/*
 * Numbers seventeen platform targets from SINA at 0 to TENCENT_WEIBO at 16 in listed order, with
 * no explicit values.
 */
namespace Zenlavio.Platform
{
    public enum Platform
    {
        SINA,
        WEIXIN,
        WEIXIN_CIRCLE,
        QQ,
        QZONE,
        RENREN,
        DOUBAN,
        LAIWANG,
        LAIWANG_CIRCLE,
        YIXIN,
        YIXIN_CIRCLE,
        FACEBOOK,
        TWITTER,
        INSTAGRAM,
        SMS,
        EMAIL,
        TENCENT_WEIBO
    }
}
