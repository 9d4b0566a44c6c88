namespace Zenlavio.EquipNew.View
{
    // Tab indexes of EquipNewStrengthenRefineView (toggleList/contentsList order).
    public enum EquipNewStyleType
    {
        Refine = 1,
        Evolved = 2,
    }
}
