/*
 * Names the three seven-day award variants, numbered from zero.
 */
namespace Zenlavio.SevendaysAward.View
{
    public enum SevenDayType
    {
        Server,        //服交互七天
        IndividualityOne,  //个性一七天
        IndividualityTwo,  //个性二七天
    }
}
