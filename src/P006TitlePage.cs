using UnityEngine;

/// <summary>
/// The first dialog of the game: Play starts it at the chosen track speed, Cancel goes home.
/// </summary>
public class P006TitlePage : MonoBehaviour
{
    public UIButton Play;
    public UIButton Cancel;
    public P006Speed SpeedMode = P006Speed.normal;

    public void Close()
    {
        WJAction.ActionHideDialog(gameObject, WJAction.DialogAnimationType.ScaleEaseBack);
    }
}
