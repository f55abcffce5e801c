using UnityEngine;
using System.Collections;

/// <summary>
/// The result panel: the hearts kept, the score and the coins won, which jump up to their values.
/// </summary>
public class P006SuccessedPanel : MonoBehaviour
{
    public delegate void EventShowed();
    public event EventShowed OnShowed;

    public UISprite[] Hearts = new UISprite[0];
    public JumpyNumber Score;
    public JumpyNumber Rewards;

    public Animator Ani
    {
        get
        {
            return gameObject.GetComponent<Animator>();
        }
    }

    void Start()
    {
        // Freezes the animator and hides the panel until the game ends.
        Ani.speed = 0f;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// After the delay shows the hearts kept and sets the numbers jumping; OnShowed follows once
    /// they have had time to reach their values.
    /// </summary>
    public void ShowResult(float delay, int heartCount, int score, int rewards)
    {
        StartCoroutine(DoShowResult(delay, heartCount, score, rewards));
    }

    protected IEnumerator DoShowResult(float delay, int heartCount, int score, int rewards)
    {
        yield return new WaitForSeconds(delay);

        for (int i = 0; i < Hearts.Length; ++i)
        {
            Hearts[i].gameObject.SetActive(i < heartCount);
        }
        Score.ResultValue = score;
        Rewards.ResultValue = rewards;

        yield return new WaitForSeconds(1.5f);

        if (OnShowed != null)
        {
            OnShowed();
        }
    }
}
