/*
 * First-recharge kinds; ActivityFirstRecharge is pinned at 12, leaving 3 to 11 unnamed.
 */
namespace Zenlavio.Game
{
    public enum EFirstRechargeType
    {
        Null,
        TaiwanFirstRecharge,//台湾首冲
        GlobalFirstRecharge,//全球首冲
		ActivityFirstRecharge = 12,//积分首冲
    }
}
