/*
 * Controls the home house building. The shared Current points at the live instance. On load it
 * shows the models up to the saved level and loops an idle clip. A click plays the click clip, and
 * when that clip finishes the idle returns and an upgrade toolbar opens. The toolbar spends coins
 * to raise the level after confirmation. Upgrades from level 2 need any in-app purchase.
 */
using UnityEngine;
using System.Collections;

public class HomeHouse : MonoBehaviour {
	public static HomeHouse Current = null;

    /// <summary>
    /// Set only when a click clip starts. Completion callbacks from the looping idle clip therefore
    /// do not reopen the toolbar.
    /// </summary>
    private bool m_isClickedAni;
    private bool m_isToolbarShowing;

    private void Awake() 
	{
		Current = this;

		ShowHouseByLevel();

        gameObject.AddComponent<WJClickEffect>();                

        var pObject = transform.Find("sc_house_001_LV1").gameObject;
        // Only the LV1 model reports animation completion. The click-to-toolbar flow depends on
        // LV1 playing the click clip.
        var listener = pObject.AddComponent<WJAnimationEventDelegate>();
        listener.EventTarget = gameObject;
        listener.OnAnyAnimationCompleteMethod = "OnAnimationComplete";
    }
	private void OnDestroy() 
	{
		Current = null;
	}
	
	void OnClick() 
	{     
        Common.PlaySoundEffectOneShot("Home:1014");
        
        var buildName = Build.GetBuildNameByGameObjectName(name);
        var pBuildTemplate = BuildTemplate.Tem(buildName);
        if (pBuildTemplate != null)
        {
            var ani = pBuildTemplate.ClickAnimation;                    
            // Plays the click clip on every level model present. The flag is set only when at
            // least one model exists.
            for(int i = 1; i <= 3; i++)
            {                
                var pTransform = transform.Find("sc_house_001_LV" + i);
                if (pTransform)
                {
                    m_isClickedAni = true;
                    pTransform.animation.Play(ani);
                }
            }
        }
    }

    private void PlayIdleAni()
    {
        string housename = "Home";
        var pBuildTemplate = BuildTemplate.Tem(housename);
        if (pBuildTemplate != null)
        {
            var ani = pBuildTemplate.IdleAnimation;        
            if (!System.String.IsNullOrEmpty(ani))
            {
                var pObject = transform.Find("sc_house_001_LV1").gameObject;                
                pObject.animation[ani].wrapMode = WrapMode.Loop;                
                pObject.animation.clip = pObject.animation.GetClip(ani);                
                pObject.animation.Play();
            }
        }
        
        // Resetting here means only one completion follows each click and opens the toolbar.
        m_isClickedAni = false;
    }
    
    public void OnAnimationComplete()
    {                
        if(m_isClickedAni)
        {
            PlayIdleAni();
            ShowToolbar();
        }
    }
	
	void ShowHouseByLevel()
	{
		int houseLevel = DataManager.DataCenter.HomeHouseLevel;
		// LV1 is left as is, and models 2 through the saved level are enabled. For level 3, LV2
		// and LV3 are shown.
		for(int i = 2; i <= houseLevel; i++)
		{
			var pTransform = transform.Find("sc_house_001_LV" + i);
			if (pTransform)
				pTransform.gameObject.SetActive(true);
		}

        PlayIdleAni();
	}
    
    /// <summary>
    /// Reads the level after it has been incremented, so it shows the new level's particle first
    /// and that level's model 2 seconds later.
    /// </summary>
    IEnumerator UpgradeHouseToLevel()
    {
        int level = DataManager.DataCenter.HomeHouseLevel;
        var trans = transform.Find("sc_house_001_particle_LV" + level);
        trans.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        trans = transform.Find("sc_house_001_LV" + level);
        trans.gameObject.SetActive(true);
    }
    
    public void OnToolbarHouseClick()
    {
        Common.PlaySoundEffectOneShot("Home:1008");
        
        var level = DataManager.DataCenter.HomeHouseLevel;
        var name = UIButton.current.name;
        if(name == "ButtonUpgrade")
        {            
            // Level 2 without any purchase opens the store instead of upgrading.
            if (level == 2 && !Common.IsInAppPurchasedAny())
            {
                Store.ShowDialog(null);
                
                HideToolbar();
            }
            else
            {
                var coins = int.Parse(PropertiesTemplate.Tem("HomeHouesLevel" + level).Value);
                // Checks the coins before asking, then spends them only on Yes. A failed spend
                // leaves the level unchanged.
                if(DataManager.DataCenter.Coins.CanUseCoins(coins))
                {     
                    MessageBoxDialog.ShowMessageYesNo(MessageTemplate.Tem("C005").Text,
                        (MessageBoxDialog.MessageBoxResult result) =>
                        {
                            if (result == MessageBoxDialog.MessageBoxResult.Yes)
                            {
                                if (DataManager.DataCenter.Coins.UseCoins(coins))
                                {
                                    // Increments the captured level and saves it. Example: level 1
                                    // becomes 2, so the coroutine reveals LV2.
                                    DataManager.DataCenter.HomeHouseLevel = ++level;
                                    WJUtils.UmengEvent("houseLevelup", level.ToString());
                                    StartCoroutine("UpgradeHouseToLevel");
                                    HideToolbar();
                                }
                            }
                        });
                }
                else
                {
                    MessageBoxDialog.ShowMessage(MessageTemplate.Tem("C002").Text);
                }
            }
        }
        else if(name == "ButtonLock")
        {
            Store.ShowDialog(null);
            
            HideToolbar();
        }
    }
    
    void ShowToolbar()
    {
        // Points the toolbar's events and 3D follow at this house, so its buttons call
        // OnToolbarHouseClick here.
        var toolbar = GameObject.Find("UI Root/Screen_Center").transform.Find("ToolbarHouseUpgrade");
        toolbar.GetComponent<WJNGUIEventDelegate>().EventTarget = gameObject;
        var follow = toolbar.GetComponent<WJNGUIFollow3D>();
        follow.Follow3DTransform = transform;
        follow.Refresh();
        
        int level = DataManager.DataCenter.HomeHouseLevel;
        for(int i = 1; i <= 3; i++)
        {
            var pTransform = toolbar.Find("HouseBoard" + i);
            var pSprite = pTransform.GetComponent<UISprite>();
            // Highlights the board for the current level only.
            pSprite.spriteName = (i == level) ? "houes_board_02" : "houes_board_01";
            pSprite.MakePixelPerfect();
        }
        
        var isAnyInAppPurchased = Common.IsInAppPurchasedAny();
        if(isAnyInAppPurchased)
        {
            toolbar.Find("HouseBoard3").GetComponent<UISprite>().color = Color.white;
            toolbar.Find("HouseBoard3/House").GetComponent<UISprite>().color = Color.white;
            toolbar.Find("HouseBoard3/ButtonLock").gameObject.SetActive(false);
        }
        
        var pButtonUpgrade = toolbar.Find("ButtonUpgrade");
        int coins = int.Parse(PropertiesTemplate.Tem("HomeHouesLevel" + level).Value);
        // A cost of 0 for the current level hides the upgrade button entirely.
        if(coins == 0)
        {
            pButtonUpgrade.gameObject.SetActive(false);
        }            
        else
        {
            if (level == 2 && !isAnyInAppPurchased)
            {
                pButtonUpgrade.Find("Coins").GetComponent<UILabel>().text = "Lock";
            }
            else
            {
                pButtonUpgrade.Find("Coins").GetComponent<UILabel>().text = coins.ToString();
            }
        }

        toolbar.gameObject.SetActive(true);

        m_isToolbarShowing = true;
    }

    public void HideToolbar()
    {
        // The flag avoids the scene lookup when the toolbar is not open.
        if(m_isToolbarShowing)
        {                  
            var pToolbar = GameObject.Find("UI Root").transform.Find("Screen_Center").Find("ToolbarHouseUpgrade");
            if (pToolbar != null)
                pToolbar.gameObject.SetActive(false);
        
            m_isToolbarShowing = false;
        }
    }
}
