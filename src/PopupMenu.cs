/*
 * Handles popup menu clicks: it plays a click sound, runs the store, more-games, rating or
 * leaderboard actions, then forwards the click to ButtonClickTarget by SendMessage. It hides the
 * store button once any purchase exists, checking at Start and again on each store purchase
 * callback.
 */
using UnityEngine;

public class PopupMenu : MonoBehaviour
{
    public GameObject ButtonClickTarget;
    public string ButtonClickTargetMethod;

    void Start()
    {
        // Subscribed here and removed in OnDestroy, so the static event stops calling into this
        // menu after it is gone.
        Store.OnStorePurchasedCallback += OnStoreCallback;
        LBPopupMenu.Current.RemoveButton("icon_gamecenter");
        RefreshButtons();
    }

    void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnStoreCallback;
    }

    private void OnStoreCallback()
    {
        RefreshButtons();
    }

    private void RefreshButtons()
    {
        if (Common.IsInAppPurchasedAny())
        {
            LBPopupMenu.Current.RemoveButton("but_store");
        }
    }

    public void OnPopupMenuClick(LBPopupMenu popupMenu)
    {
        var btnName = UIButton.current.name;
        // The camera and menu buttons have their own sounds, home plays none here, and every other
        // button plays the generic click.
        if (btnName == "but_pic")
        {
            WJSound2D.PlayEffectOneShot("Audio/2d/camera");
        }
        else if (btnName == "but_meue")
        {
            Common.PlaySoundEffectOneShot("Home:1009");
        }
        else if (btnName != "but_home")
        {
            Common.PlaySoundEffectOneShot("Home:1008");
        }

        if (btnName == "but_store")
        {
            Store.ShowDialog();
        }
        else if (btnName == "but_mgame")
        {
            WJUtils.ShowMoreGameDialog("YOUR_MORE_GAMES_APP_ID", "market://search?q=examplestudio&c=apps");
        }
        else if (btnName == "but_app")
        {
            WJUtils.PromptForRating(string.Empty,
                "If you like this game please rate it to keep free updates coming. Thanks!",
                "market://details?id=com.example.farmgame");
        }
        else if (btnName == "icon_gamecenter")
        {
            WJUtils.GameCenterShowLeaderBoard();
        }

        // send message
        if (ButtonClickTarget != null && !string.IsNullOrEmpty(ButtonClickTargetMethod))
        {
            ButtonClickTarget.SendMessage(ButtonClickTargetMethod, popupMenu, SendMessageOptions.DontRequireReceiver);
        }
    }
}
