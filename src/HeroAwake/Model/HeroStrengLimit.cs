/*
 * Pairs a hero id with a strengthen limit, one per entry of the awakening table's AwakeLimit
 * column.
 */
namespace Zenlavio.HeroAwake.Model
{
    public class HeroStrengLimit
    {
        public uint heroID;
        public uint strengLimit;
    }
}
