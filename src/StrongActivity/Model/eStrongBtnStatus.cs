/*
 * Names four button states; Null is zero, so it is the default value.
 */
namespace Zenlavio.StrongActivity.Model
{
    public enum eStrongBtnStatus
    {
        Null,
        GoPay,
        CanGetReward,
        AlReadyGot
    }
}
