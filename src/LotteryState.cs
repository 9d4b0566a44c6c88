/*
 * Holds a lottery type value on a GameObject.
 */
using UnityEngine;

public class LotteryState : MonoBehaviour
{
    public Zenlavio.Lottery.View.eLotteryType type;
}
