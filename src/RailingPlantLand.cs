/*
 * Runs one plot of farm land whose saved record, DataCenter.LandPlant(LandNo), holds the land
 * status (None, Dirty or Plant) and the plant's name, stage and start time. A repeating one-second
 * timer moves a planted crop through its stages by elapsed time. Every stage change goes through
 * SetPlantStatus, which saves it and rebuilds the visuals in RefreshLandShowing. A click opens a
 * seed, broom or progress toolbar depending on the land status, or reaps a mature crop at once.
 * Reaping blocks clicks until its animation ends, then pays rewards and turns the land Dirty or
 * None.
 */
using UnityEngine;

/// <summary>
/// This class controls a piece of land. The land is free, dirty or planted. Clicking free land offers the seeds to plant, and the land then shows the growing plant.
/// A mature plant can be reaped for rewards, after which the land turns dirty or free again.
/// </summary>
public class RailingPlantLand : RailingBase
{
	#region Field

    /// <summary>
    /// Plant names are saved as PlantName, used as template keys, and form the start of prefab
    /// names.
    /// </summary>
    private const string PLANT_NAME_WHEAT = "plant_wheat";
    private const string PLANT_NAME_CARROTS = "plant_carrots";
    private const string PLANT_NAME_CORN = "plant_corn";

    public int LandNo;

    /// <summary>
    /// True from the start of a reap until OnReapPlantComplete, so clicks during the reap animation
    /// are ignored.
    /// </summary>
    private bool m_isPaused;

	#endregion


	#region Property and indexer

    protected override string GetRailingName()
	{
		return "Land" + LandNo;
	}

	#endregion


	#region Methods

	protected override void OnStart()
	{
		base.OnStart();

        Store.OnStorePurchasedCallback += OnStoreCallback;
        // If a purchase was already made before this land started, the callback runs right away so
        // the bulletin is removed without waiting for a new purchase.
        if (Common.IsInAppPurchasedAny())
            OnStoreCallback();

        RefreshPlantStatus();
        // The first check has already run just above; after that the stage is checked every
        // second.
        InvokeRepeating("RefreshPlantStatus", 1, 1);	// Refresh the plant tree

        RefreshLandShowing();
	}

    void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnStoreCallback;
    }

    void OnStoreCallback()
    {
        Transform bulletin = transform.Find("bulletin");
        if (bulletin)
            Destroy(bulletin.gameObject);
    }

    protected override void OnRailingClick()
    {
        if (m_isPaused)
            return;

        // While the bulletin child exists, a click opens the store instead of any toolbar.
        if (transform.Find("bulletin")) {
            Store.ShowDialog();
            return;
        }

	    DataCenter.LandPlantData data = DataManager.DataCenter.LandPlant(LandNo);
	    DataCenter.LandStatus status = data.LandStatus;
		// Each land status picks its own toolbar, and the toolbar fields are set before
		// base.OnRailingClick runs at the end.
		if (status == DataCenter.LandStatus.None)
	    {
            m_toolbarTrans = GameObject.Find("UI Root/Screen_Center").transform.Find("ToolbarPlant");
            m_toolbarFollow = m_toolbarTrans.GetComponent<WJNGUIFollow3D>();
            m_toolbarEvent = m_toolbarTrans.GetComponent<WJNGUIEventDelegate>();
	    }
        else if (status == DataCenter.LandStatus.Dirty)
        {
            m_toolbarTrans = GameObject.Find("UI Root/Screen_Center").transform.Find("ToolbarPlantBroom");
            m_toolbarFollow = m_toolbarTrans.GetComponent<WJNGUIFollow3D>();
            m_toolbarEvent = m_toolbarTrans.GetComponent<WJNGUIEventDelegate>();
        }
        else if (status == DataCenter.LandStatus.Plant)
        {
            DataCenter.PlantStatus plantStatus = data.PlantStatus;
            if (plantStatus == DataCenter.PlantStatus.Mature)
            {
                // A mature crop is reaped straight from the click, without showing a toolbar.
                ReapPlant();
                return;
            }

            m_toolbarTrans = GameObject.Find("UI Root/Screen_Center").transform.Find("ToolbarPlantProgress");
            m_toolbarFollow = m_toolbarTrans.GetComponent<WJNGUIFollow3D>();
            m_toolbarEvent = m_toolbarTrans.GetComponent<WJNGUIEventDelegate>();

            RailingToolbarProgress progress = m_toolbarTrans.GetComponent<RailingToolbarProgress>();
            // The bar runs over the stage-2 NeedTime, the same time after which RefreshPlantStatus
            // marks the crop Mature, so the bar fills as the crop ripens.
            progress.StartByStartTimeEndTime(data.PlantStartTime, P008PlantTimeTemplate.Tem(data.PlantName, 2).NeedTime);
        }
        else
	    {
	        return;
	    }

	    base.OnRailingClick();
	}

	public override void OnToolbarClick()
	{
		if (!m_isToolbarShowing)
			return;

		base.OnToolbarClick();

	    DataCenter.LandPlantData landPlantData = DataManager.DataCenter.LandPlant(LandNo);

		string buttonName = UIButton.current.name;

        if (buttonName == "ButtonWheat")
        {
            SetPlantStatus(DataCenter.PlantStatus.Seed, PLANT_NAME_WHEAT);
        }
        else if (buttonName == "ButtonCorn")
        {
            SetPlantStatus(DataCenter.PlantStatus.Seed, PLANT_NAME_CORN);
        }
        else if (buttonName == "ButtonCarrots")
        {
            SetPlantStatus(DataCenter.PlantStatus.Seed, PLANT_NAME_CARROTS);
        }
        else if (buttonName == "ButtonSickle")
        {
            ReapPlant();
        }
        else if (buttonName == "ButtonBroom")
        {
            // The broom opens game P007 with this land number; the land status is not changed
            // here.
            Common.OpenGame("P007", LandNo.ToString(), string.Empty);
        }

        HideToolbar();
	}

    /// <summary>
    /// Always marks the land as planted. A null name keeps the saved one, so stage updates pass
    /// only the stage. Only Seed resets the start time, and all later stage timings count from that
    /// time.
    /// </summary>
    private void SetPlantStatus(DataCenter.PlantStatus plantStatus, string plantName = null)
    {
        DataCenter.LandPlantData landPlantData = DataManager.DataCenter.LandPlant(LandNo);
        landPlantData.LandStatus = DataCenter.LandStatus.Plant;
        landPlantData.PlantStatus = plantStatus;
        if (!string.IsNullOrEmpty(plantName))
            landPlantData.PlantName = plantName;

        if (plantStatus == DataCenter.PlantStatus.Seed)
        {
            landPlantData.PlantStartTime = System.DateTime.Now;
        }

        RefreshLandShowing();
    }

	/// <summary>
	/// Compares the seconds since planting with the plant's three NeedTime thresholds, largest
	/// first. Example: with thresholds of 10, 20 and 30 seconds, 25 seconds gives Middle and 31
	/// gives Mature, while under 10 the Seed stage stays. A stage is written only when it changes,
	/// so the plant is not rebuilt every second.
	/// </summary>
	private void RefreshPlantStatus()
	{
        DataCenter.LandPlantData landPlantData = DataManager.DataCenter.LandPlant(LandNo);
        if (landPlantData.LandStatus != DataCenter.LandStatus.Plant)
            return;

		DataCenter.PlantStatus status = landPlantData.PlantStatus;
        if (status == DataCenter.PlantStatus.Mature)
            return;

		double delta = (System.DateTime.Now - landPlantData.PlantStartTime).TotalSeconds;

		string name = landPlantData.PlantName;
        if (delta > P008PlantTimeTemplate.Tem(name, 2).NeedTime)
		{
			if (status != DataCenter.PlantStatus.Mature)
			{
				SetPlantStatus(DataCenter.PlantStatus.Mature);
                // A progress toolbar left open on this land is closed once the crop is mature.
                if (ShowingToolbarInstance == this)
					HideToolbar();
			}
	    }
        else if (delta > P008PlantTimeTemplate.Tem(name, 1).NeedTime)
		{
			if (status != DataCenter.PlantStatus.Middle)
			{
				SetPlantStatus(DataCenter.PlantStatus.Middle);
			}
	    }
        else if (delta > P008PlantTimeTemplate.Tem(name, 0).NeedTime)
	    {
	        if (status != DataCenter.PlantStatus.Small)
	        {
                SetPlantStatus(DataCenter.PlantStatus.Small);
	        }
	    }
	}

    private void RefreshLandShowing()
    {
        DataCenter.LandPlantData landPlantData = DataManager.DataCenter.LandPlant(LandNo);
        DataCenter.LandStatus landStatus = landPlantData.LandStatus;

        // Starts from a bare plot, with the rubbish hidden and any old plant destroyed, then adds
        // what the current status needs.
        transform.Find("rubbish").gameObject.SetActive(false);

        // Remove plant
        Transform plant = transform.Find("plant");
        if (plant)
            Destroy(plant.gameObject);

        if (landStatus == DataCenter.LandStatus.Dirty)
        {
            transform.Find("rubbish").gameObject.SetActive(true);
        }
        else if (landStatus == DataCenter.LandStatus.Plant)
        {
            DataCenter.PlantStatus plantStatus = landPlantData.PlantStatus;

            // Add plant
            string prefabResourcePath = "Entity/Plant/Prefab/";
            if (plantStatus == DataCenter.PlantStatus.Seed)
            {
                prefabResourcePath += "plant_seeds";
            }
            else
            {
                // Later stages load the plant name plus the stage value padded to three digits, so
                // a stage value of 2 for corn gives plant_corn_002.
                prefabResourcePath += landPlantData.PlantName + string.Format("_{0:D3}", (int)plantStatus);
            }
            GameObject plantPrefab = Instantiate(Resources.Load(prefabResourcePath) as GameObject) as GameObject;
            plantPrefab.name = "plant";
            plantPrefab.transform.parent = transform;
            plantPrefab.transform.localPosition = Vector3.zero;

            if (plantPrefab.animation)
            {
                plantPrefab.animation.wrapMode = WrapMode.Loop;
                plantPrefab.animation.Play();
            }

            // Add plant done effect
            if (plantStatus == DataCenter.PlantStatus.Mature && !transform.Find("plantdone"))
            {
                // The ripe effect is added only once; ReapPlant later stops its emission instead
                // of removing it.
                GameObject prefab = Instantiate(Resources.Load("Particles/plantdone/plantdone") as GameObject) as GameObject;
                prefab.name = "plantdone";
                prefab.transform.parent = transform;
                prefab.transform.localPosition = Vector3.zero;
            }
        }

    }

    /// <summary>
    /// Does nothing unless the crop is mature. Otherwise it blocks clicks, swaps in a fresh mature
    /// plant, stops the ripe effect and plays the plant's animation once. The completion event then
    /// calls OnReapPlantAnimationComplete on this object.
    /// </summary>
    private void ReapPlant()
    {
		DataCenter.PlantStatus status = DataManager.DataCenter.LandPlant(LandNo).PlantStatus;
		if (status != DataCenter.PlantStatus.Mature)
			return;

        m_isPaused = true;

		DataCenter.LandPlantData data = DataManager.DataCenter.LandPlant(LandNo);

	    Transform trans;
        // Remove last plant
        trans = transform.Find("plant");
        if (trans)
            Destroy(trans.gameObject);

        // Stop plant done effect
        trans = transform.Find("plantdone");
        if (trans)
            trans.particleEmitter.emit = false;


		DataCenter.PlantStatus plantStatus = DataCenter.PlantStatus.Mature;
		string prefabResourcePath = "Entity/Plant/Prefab/" + data.PlantName + string.Format("_{0:D3}", (int)plantStatus);
		GameObject plantPrefab = Instantiate(Resources.Load(prefabResourcePath) as GameObject) as GameObject;
		plantPrefab.name = "plant";
		plantPrefab.transform.parent = transform;
        plantPrefab.transform.localPosition = Vector3.zero;

		Common.PlaySoundEffectOneShot("Home:1034");

        WJAnimationEventDelegate animEvent = plantPrefab.AddComponent<WJAnimationEventDelegate>();
	    animEvent.EventTarget = this.gameObject;
		// This string must match the method name of OnReapPlantAnimationComplete below.
		animEvent.OnAnyAnimationCompleteMethod = "OnReapPlantAnimationComplete";

        if (plantPrefab.animation)
		{
			plantPrefab.animation.wrapMode = WrapMode.Once;
			plantPrefab.animation.Play();
		}
    }

    public void OnReapPlantAnimationComplete()
    {
        // Give player the rewards.
        DataCenter.LandPlantData data = DataManager.DataCenter.LandPlant(LandNo);

        // Rewards come from the crop template for the saved plant name: coins and goods are added
        // at this land's position, plus the page P008 game rewards.
        P008PlantCropTemplate p008 = P008PlantCropTemplate.Tem(data.PlantName);

        DataManager.DataCenter.Coins.AddCoins(p008.Coins, transform.position, true, true, true);

        DataManager.DataCenter.Repertory.AddGoods(p008.GoodsId, p008.GoodsCount, transform.position);

        Common.TakeGameRewards(PageNumber.P008, Vector3.zero, string.Empty);


        // Remove plant
        Transform plant = transform.Find("plant");
        if (plant)
            Destroy(plant.gameObject, 1.1f);

        // ChangeToLandDirty decides whether the plot becomes Dirty or None.
        if (data.ChangeToLandDirty())
            data.LandStatus = DataCenter.LandStatus.Dirty;
        else
            data.LandStatus = DataCenter.LandStatus.None;

        Invoke("OnReapPlantComplete", 1.1f);
    }

    private void OnReapPlantComplete()
    {
        RefreshLandShowing();
        m_isPaused = false;
    }

    #endregion

}
