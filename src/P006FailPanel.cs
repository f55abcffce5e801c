/*
 * Hides a retry-or-home panel at startup with its animator frozen; each button disables itself
 * when clicked, then opens the game again or the home screen.
 */
using UnityEngine;

public class P006FailPanel : MonoBehaviour {

    public UIButton TryAgain;

    public UIButton Goback;

    public Animator Ani
    {
        get
        {
            return gameObject.GetComponent<Animator>();
        }
    }


    void Start()
    {
        Ani.speed = 0f;
        gameObject.SetActive(false);
    }

    public void OnClickTryAgain()
    {
        TryAgain.enabled = false;
        Common.OpenGame("P006", string.Empty, string.Empty);
    }

    public void OnClickGoback()
    {
        Goback.enabled = false;

        Common.OpenGame("Home", "P006", string.Empty);
    }
}
