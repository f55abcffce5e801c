/// <summary>
/// The scenes that PBase serves: the home farm and the mini-games. The names are used as keys of
/// the templates (GameInfoTemplate, GameDubTemplate, AnimalRoamTemplate) and of UserData.
/// </summary>
public enum PageNumber
{
    HomeScene,
    P001,
    P002,
    P003,
    P004,
    P005,
    P006,
    P007,
    P008,
    P009,
    P010,
}
