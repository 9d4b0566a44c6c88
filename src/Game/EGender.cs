namespace Zenlavio.Game
{
    public enum EGender
    {
        Null,
        Male,//男
        Female,//女
        /// <summary>
        /// All is 3, after Male 1 and Female 2. Null is 0.
        /// </summary>
        All,//两种都可以
    }
}
