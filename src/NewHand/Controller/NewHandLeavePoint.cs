namespace Zenlavio.NewHand.Controller
{
    // Leave points of the guide steps 500-800 reported by NewHandController.SyncLeavePoint; numbered like
    // the literal points of the other steps (9 + step group + 00 + point).
    public enum NewHandLeavePoint : uint
    {
        EnterBattle = 900200100,
        OpenedSelectBattleTypeView = 900200200,
        OpenedSelectChapterView = 900200300,
        OpenedChapterInfo = 900200400,
        OpenedArrangeHeroMainView = 900200500,
        ClosedArrangeHeroMainView = 900200600,
        FirstDaZhaoDone = 900300100,
        SeconedDaZhaoDone = 900300200,
        BattleWin = 900300300,
        OpenedLevelupView = 900300400,
        OpenedTaskView = 900400100,
        ClosedTaskView = 900400200,
        GetTaskAwardView = 900400300,
        OpenedHeroView = 900700100,
        ClosedHeroView = 900700200,
        HeroViewChangeToggle = 900700300,
        SetExpLevel = 900700400,
    }
}
