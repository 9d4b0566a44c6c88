namespace Zenlavio.Game
{
    /// <summary>
    /// Null is 0, so Get is 1, Activate is 2 and Unactivated is 3.
    /// </summary>
    public enum EHeroFashionType
    {
        Null,
        Get,//获得
        Activate,//激活
        Unactivated//未激活
    }
}
