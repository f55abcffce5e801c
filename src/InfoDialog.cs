/*
 * Shows an information dialog built from the InfoDialog prefab, which ShowDialog adds as a child
 * of the scene's "UI Root" object. On Start the dialog swaps its children's sprite atlas, then
 * scales its "Content" child in with a sound. Hide scales that child out and destroys the whole
 * dialog only once the animation's callback fires. Buttons are told apart by the clicked button's
 * name.
 */
using UnityEngine;

/// <summary>
/// This class display some information about the company or product.
/// </summary>
public class InfoDialog : MonoBehaviour
{
    #region Methods

    public static void ShowDialog()
    {
        GameObject root = GameObject.Find("UI Root");
        NGUITools.AddChild(root, Resources.Load("UI/Common/Prefabs/InfoDialog") as GameObject);
    }

    void Start()
    {
        WJNGUITools.ChangeChildrenUISpriteAtlas(this.gameObject, Common.GetLoadingAndroidAtlas());

		Show();
	}

    public void Show()
    {
        Common.PlaySoundEffectOneShot("Home:1011");

        GameObject go = transform.Find("Content").gameObject;
        WJAction.ActionShowDialog(go, WJAction.DialogAnimationType.Scale);
    }
    
    public void Hide()
    {
        Common.PlaySoundEffectOneShot("Home:1011_1");

        GameObject go = transform.Find("Content").gameObject;
        // The destroy runs in the completion callback, so the object lives until the closing
        // animation has finished.
        WJAction.ActionHideDialog(go, WJAction.DialogAnimationType.Scale, delegate(GameObject p)
        {
            Destroy(this.gameObject);
        });
    }

    public void OnButtonClick()
    {
        string name = UIButton.current.name;

        if (name == "ButtonClose")
        {
            Hide();
        }
        else if (name == "ButtonFacebook")
        {
            Common.PlaySoundEffectOneShot("Home:1008");
            WJUtils.OpenURL("http://www.facebook.com/ExampleStudioGames");
        }
        else if (name == "ButtonEmail")
        {
            Common.PlaySoundEffectOneShot("Home:1008");
            // The argument ends with the app's version name, read from GetThisAppVerName.
            WJUtils.SendEMail("contact@studio.example|Feedback about Little Dream Farm!(Android) V" + WJUtils.GetThisAppVerName());
        }
        else if (name == "ButtonRate")
        {
            Common.PlaySoundEffectOneShot("Home:1008");
            WJUtils.PromptForRating(string.Empty, "If you like this game please rate it to keep free updates coming. Thanks!", "market://details?id=com.examplestudio.littledreamfarm");
        }
    }

    #endregion

}
