/*
 * Pig pen that supplies its railing name, game name, feed goods id and sound key to RailingAnimal.
 * A click during the FeedAnimalP001 guide phase stops the guide mask centre from taking clicks.
 * Half a second later, the mask moves onto this pig's toolbar button, which is found as "Button"
 * plus the game name.
 */
using UnityEngine;

/// <summary>
/// This class controls the pig.
/// </summary>
public class RailingPig : RailingAnimal
{
	#region Property and indexer

    protected override string GetRailingName()
	{
		return "Pig";
	}

    protected override string GetGameName()
    {
        return "P001";
    }

    protected override string GetAnimalFeedGoodsId()
    {
        return "S014";
    }

    protected override string GetAnimalSoundEffectKey()
    {
        return "Home:1027";
    }


	#endregion


	#region Methods

    protected override void OnRailingClick()
    {
		base.OnRailingClick();

        // Game guide processing.
        if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.FeedAnimalP001)
        {
            GameGuide.Current.SetMaskCenterClickable(false);

            Invoke("GameGuidePrompt", 0.5f);
        }
    }

    private void GameGuidePrompt()
    {
        string buttonName = "Button" + GetGameName();
        Vector3 pos = m_toolbarTrans.Find(buttonName).position;
        GameGuide.InitAndShow().MaskMoveToNgui(pos, new Vector3(0.5f, 0.5f, 1), 0.5f);
    }
	#endregion

}
