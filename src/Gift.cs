/*
 * Runs a pet dog that walks a looping path and a repeating gift cycle around it. The dog walks for
 * a random time, pauses for three random idle clips, then walks on. A timer picks a random gift
 * once enough hours have passed since the last one. The dog then runs to the gift and digs, and
 * the gift appears. A click opens it and an award is granted. The gift fades, the dog runs back,
 * and the cycle clears. The shared CurrentGiftIndex indexes GiftList, GiftColliderList and
 * DogGotoGiftTime in parallel, and it names the particles. -1 means no gift.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Path;
using Holoville.HOTween.Plugins;

public class Gift : MonoBehaviour
{    
	/// <summary>
	/// Bounds for the walk length, as fractions of DogWalkTime. With DogWalkTime 30 the dog walks
	/// between 9 and 60 seconds before stopping.
	/// </summary>
	private const float DOG_WAIT_TIME_MIN = 0.3f;
	private const float DOG_WAIT_TIME_MAX = 2f;
	
    public GameObject[] GiftList;
    public GameObject[] GiftColliderList;
    /// <summary>
    /// Run duration in seconds to each gift, indexed the same way as GiftList.
    /// </summary>
    public int[] DogGotoGiftTime;    
    public GameObject DogParent;
    public GameObject ButtonGift;
    
    private string[] DOG_IDLE_ANI = new string[]{ "an_dog_001_normal", "an_dog_001_incircles", "an_dog_001_olfactory", "an_dog_001_jump", "an_dog_001_sellmoe"};
    public float DogWalkTime = 30f;
    
    private enum DogStatus
    {
        sWalk,
        sIdle1,
        sIdle2,
        sIdle3,
        sGift
    }
    
    private enum GiftStatus
    {
        sWaitClick,
        sWaitDog,
        sWaitOpen,
        sDone
    }
    
    /// <summary>
    /// Tracks the idle sequence (sIdle1 to sIdle3) so each completed clip knows what to play next.
    /// sGift keeps idle handling inactive while the dog is on a gift trip.
    /// </summary>
    private DogStatus m_dogStatus;
    /// <summary>
    /// Gift cycle stage. OnGiftClick and the animation callback advance it, so it decides what a
    /// tap or a finished clip does.
    /// </summary>
    private GiftStatus m_giftStatus;
    private float m_giftHours;
    private GameObject m_dog;
	
	/// <summary>
	/// The order matters. Listeners are wired first, the dog starts walking, any gift still pending
	/// in saved data is resumed, and then the gift timer checks every 3 seconds after a 2-second
	/// delay.
	/// </summary>
	void Start() 
	{
        m_giftHours = float.Parse(PropertiesTemplate.Tem("GiftHours").Value);

        m_dog = DogParent.transform.Find("an_dog_001").gameObject;
        var evtListenerAni = m_dog.AddComponent<WJAnimationEventDelegate>();
        evtListenerAni.EventTarget = gameObject;
        evtListenerAni.OnAnyAnimationCompleteMethod = "OnDogAnimationCompleted";

        foreach (var pObject in GiftColliderList)
        {
            var evtListener = pObject.AddComponent<WJNGUIEventDelegate>();
            evtListener.EventTarget = gameObject;
            evtListener.OnClickMethod = "OnGiftClick";
        }    

        StartDogIdle();

        ShowCurrentGift();

        InvokeRepeating("OnGiftTimer", 2, 3);
    }
	
	/// <summary>
	/// Kills any running tween before building the infinite linear loop along the HOPath. This
	/// keeps two tweens from fighting over the dog's position.
	/// </summary>
	void StartDogIdle()
	{
        HOTween.Kill(DogParent.transform);
        HOPath path = DogParent.GetComponent<HOPath>();

        TweenParms pParms = new TweenParms()
            .Prop("position", path.MakePlugVector3Path().OrientToPath(0f, Axis.X | Axis.Z))
            .Ease(EaseType.Linear)
            .Loops(-1);
        HOTween.To(DogParent.transform, DogWalkTime, pParms);

        PlayDogAnimation("an_dog_001_walk", true);

        m_dogStatus = DogStatus.sWalk;

        // Schedules a stop after a random time. OnDogWalkStoped pauses the tween, so the walk
        // resumes from the same spot later.
        float time = UnityEngine.Random.Range(DogWalkTime * DOG_WAIT_TIME_MIN, DogWalkTime * DOG_WAIT_TIME_MAX);
        Invoke("OnDogWalkStoped", time);
    }
    
    void StartDogGotoGift()
    {
        HOTween.Kill(DogParent.transform);
        // Cancels the pending stop so an idle pause cannot interrupt the run to the gift.
        CancelInvoke("OnDogWalkStoped");

        Common.PlaySoundEffect3D(DogParent, "Home:1029");
        
        int index = DataManager.DataCenter.Gift.CurrentGiftIndex;
        var path = iTweenPath.GetPath(GiftList[index].name);
        // Puts the dog's current position in front of the stored path, so the run starts from
        // wherever the dog is. For example, a 4-point path becomes 5 points.
        var paths = new Vector3[path.Length + 1];
        paths[0] = DogParent.transform.position;
        path.CopyTo(paths, 1);

        PlugVector3Path pPath = new PlugVector3Path(paths, false, PathType.Curved).OrientToPath(0f, Axis.X | Axis.Z);
        TweenParms pParms = new TweenParms()
            .Prop("position", pPath)
            .Ease(EaseType.Linear).OnComplete(OnDogGotoGiftComplete);        
        HOTween.To(DogParent.transform, DogGotoGiftTime[index], pParms);

        PlayDogAnimation("an_dog_001_run", true);
        
        // Setting sGift makes the idle branches in OnDogAnimationCompleted ignore clip completions
        // during the trip.
        m_dogStatus = DogStatus.sGift;
    }
    
    void StartDogBack()
    {
        HOTween.Kill(DogParent.transform);

        int index = DataManager.DataCenter.Gift.CurrentGiftIndex;
        // Follows the gift's path reversed, with no current position prepended. When it completes,
        // StartDogIdle restarts the looping walk.
        var path = iTweenPath.GetPathReversed(GiftList[index].name);
        PlugVector3Path pPath = new PlugVector3Path(path, false, PathType.Curved).OrientToPath(0f, Axis.X | Axis.Z);
        TweenParms pParms = new TweenParms()
            .Prop("position", pPath)
            .Ease(EaseType.Linear).OnComplete(OnDogGotoBackComplete);
        HOTween.To(DogParent.transform, DogGotoGiftTime[index], pParms);

        PlayDogAnimation("an_dog_001_run", true);
    }
    
    void OnGiftTimer()
    {
        var giftData = DataManager.DataCenter.Gift;
        if (giftData.CurrentGiftIndex == -1)
        {   	
            var time = DateTime.Now;
            // Example: with GiftHours 4, a gift is chosen once 4.5 hours have passed since
            // LastGiftTime. The check only runs while no gift is active.
            if ((time - giftData.LastGiftTime).TotalHours > m_giftHours)
            {
                var index = WJUtils.RandomInt(GiftList.Length);
                giftData.CurrentGiftIndex = index;
                ShowCurrentGift();
            }
        }
    }

    void OnDogWalkStoped()
    {
        HOTween.Pause(DogParent.transform);

        PlayDogAnimation(DOG_IDLE_ANI[WJUtils.RandomInt(DOG_IDLE_ANI.Length)], false);
        m_dogStatus = DogStatus.sIdle1;
        
        Common.PlaySoundEffect3D(DogParent, "Home:1029");
    }
    
    /// <summary>
    /// The first block runs the idle sequence: second clip, third clip, then resume walking and
    /// schedule the next stop. The second block is independent. Any completion while waiting for
    /// the dog, such as the non-looping dig clip, reveals the gift and moves to sWaitOpen.
    /// </summary>
    void OnDogAnimationCompleted()
    {
        if (m_dogStatus == DogStatus.sIdle1)
        {
            PlayDogAnimation(DOG_IDLE_ANI[WJUtils.RandomInt(DOG_IDLE_ANI.Length)], false);
            m_dogStatus = DogStatus.sIdle2;
        }
        else if (m_dogStatus == DogStatus.sIdle2)
        {
            PlayDogAnimation(DOG_IDLE_ANI[WJUtils.RandomInt(DOG_IDLE_ANI.Length)], false);
            m_dogStatus = DogStatus.sIdle3;
        }
        else if (m_dogStatus == DogStatus.sIdle3)
        {
            m_dogStatus = DogStatus.sWalk;
            HOTween.Play(DogParent.transform);
            PlayDogAnimation("an_dog_001_walk", true);
            
            float time = UnityEngine.Random.Range(DogWalkTime * DOG_WAIT_TIME_MIN, DogWalkTime * DOG_WAIT_TIME_MAX);
            Invoke("OnDogWalkStoped", time);
        }

        if (m_giftStatus == GiftStatus.sWaitDog)
        {
            PlayDogAnimation("an_dog_001_jump", true);
            Common.PlaySoundEffect3D(DogParent, "Home:1029");
            int index = DataManager.DataCenter.Gift.CurrentGiftIndex;
            var pGiftObject = GiftList[index];
            pGiftObject.SetActive(true);
            // A gift collected before was faded out; it shows again at full alpha.
            iTween.FadeTo(pGiftObject, 1f, 0f);
            RemoveParticle("_particle_dig");
            ShowParticle("Particles/gift_to/gift_to", "_particle_to");
            m_giftStatus = GiftStatus.sWaitOpen;            
        }
    }
    
    /// <summary>
    /// Does nothing when no gift is active. It calls OnGiftClick itself, so the dog heads to the
    /// gift right away without a player tap.
    /// </summary>
    void ShowCurrentGift()
    {
        int index = DataManager.DataCenter.Gift.CurrentGiftIndex;
        if (index == -1)
            return;
            
        var pObject = GiftColliderList[index];
        pObject.SetActive(true);
        
        ShowParticle("Particles/gift_come/gift_come", "_particle_come");

        m_giftStatus = GiftStatus.sWaitClick;            
            
        OnGiftClick();

        WJNGUITools.FadeInChildren(ButtonGift, 0.5f, true, true);
    }
    
    /// <summary>
    /// Only moves the camera to centre on the gift collider. It does not change the gift stage.
    /// </summary>
    public void OnButtonGiftClick()
    {
        int index = DataManager.DataCenter.Gift.CurrentGiftIndex;
        if (index == -1)
            return;

        Common.PlaySoundEffectOneShot("Home:1008");
            
        var pObject = GiftColliderList[index];          
        WJMoveZoomScreen.Current.MoveScreenCenterTo(pObject.transform.position, 0.05f);
    }
    
    /// <summary>
    /// A tap in sWaitDog or sDone is ignored. In sWaitOpen, the stage moves to sDone first, so
    /// repeated taps cannot grant the award twice.
    /// </summary>
    void OnGiftClick()
    {
        if (m_giftStatus == GiftStatus.sWaitClick)
        {
            StartDogGotoGift();
            m_giftStatus = GiftStatus.sWaitDog;
        }
        else if (m_giftStatus == GiftStatus.sWaitOpen)
        {
            m_giftStatus = GiftStatus.sDone;

            int index = DataManager.DataCenter.Gift.CurrentGiftIndex;
            GiftList[index].animation.Play("sc_gift_box_open");
            RemoveParticle("_particle_to");
            ShowParticle("Particles/gift_open/gift_open", "_particle_open");                                    

            Invoke("AwardGift", 1);
            
            Common.PlaySoundEffectOneShot("Home:1016");
            Common.PlaySoundEffectOneShot("Home:1023");
            Common.PlaySoundEffect3D(DogParent, "Home:1029");
        }
    }
    
    /// <summary>
    /// A roll below 35 gives goods, found by walking the dictionary to the chosen position.
    /// Otherwise coins are given, from a "min:max" range in the Coins entry.
    /// </summary>
    void AwardGift()
    {
        int index = DataManager.DataCenter.Gift.CurrentGiftIndex;
        var pObject = GiftList[index];
        var pTable = GiftListTemplate.Dic();
        var value = WJUtils.RandomInt(100);
        if (value < 35)
        {
            value = WJUtils.RandomInt(pTable.Count - 1);
            int i = 0;
            foreach (var t in pTable)
            {
                if (i == value)
                {
                    DataManager.DataCenter.Repertory.AddGoods(t.Key, int.Parse(t.Value.Count), pObject.transform.position);
                    break;
                }
                
                i++;
            }
        }
        else
        {
            GiftListTemplate pCoinTemplate = pTable["Coins"];
            string[] pCoinsList = pCoinTemplate.Count.Split(':');
                       
            // The int Random.Range excludes its upper bound, hence the +1. For "10:50" the result
            // is anywhere from 10 to 50.
            int coins = UnityEngine.Random.Range(int.Parse(pCoinsList[0]), int.Parse(pCoinsList[1]) + 1);

            DataManager.DataCenter.Coins.AddCoins(coins, pObject.transform.position + new Vector3(0f, 0.5f, 0f), true, true, true);
        }

        Common.TakeGameAchievement("Gift");

        Invoke("AwardGiftComplete", 2);
    }
    
    void AwardGiftComplete()
    {
        int index = DataManager.DataCenter.Gift.CurrentGiftIndex;
        var pObject = GiftList[index];

        RemoveParticle("_particle_open");
        
        // Fades the gift to alpha 0 over 0.2 seconds, then calls HideGiftComplete on this object
        // by message.
        iTween.FadeTo(pObject, iTween.Hash("time", 0.2f, "alpha", 0, "oncompletetarget", gameObject, "oncomplete", "HideGiftComplete"));
    }
    
    void HideGiftComplete()
    {
        int index = DataManager.DataCenter.Gift.CurrentGiftIndex;
        GiftList[index].SetActive(false);
        GiftColliderList[index].SetActive(false);

        // StartDogBack reads CurrentGiftIndex, so it must run before the index is reset to -1. The
        // reset and timestamp then let OnGiftTimer start counting toward the next gift.
        StartDogBack();

        WJNGUITools.FadeOutChildren(ButtonGift, 0.5f, true, true);

        DataManager.DataCenter.Gift.CurrentGiftIndex = -1;
        DataManager.DataCenter.Gift.LastGiftTime = DateTime.Now;
    }
    
    void OnDogGotoGiftComplete(TweenEvent te)
    {
        Common.PlaySoundEffect3D(DogParent, "Home:1029");
        PlayDogAnimation("an_dog_001_digging", false);
        RemoveParticle("_particle_come");
        ShowParticle("Particles/dig/dig", "_particle_dig");
    }

    void OnDogGotoBackComplete()
    {
        StartDogIdle();
    }
    
    /// <summary>
    /// Non-looping clips use WrapMode.Default, so they end and fire the completion callback that
    /// drives the idle and gift logic.
    /// </summary>
    void PlayDogAnimation(string aniName, bool loop)
    {
        m_dog.animation[aniName].wrapMode = loop ? WrapMode.Loop : WrapMode.Default;
        m_dog.animation.Play(aniName);
    }           
    
    /// <summary>
    /// Particles are parented beside the gift and named gift name plus suffix. RemoveParticle finds
    /// them by that same name later.
    /// </summary>
    void ShowParticle(string particlePrefab, string name)
    {
        var index = DataManager.DataCenter.Gift.CurrentGiftIndex;
        var pObject = GiftList[index];                        
        var particles = Instantiate(Resources.Load(particlePrefab) as GameObject) as GameObject;
        particles.transform.parent = pObject.transform.parent;
        particles.transform.position = pObject.transform.position;
        particles.name = pObject.name + name;   
    }
    
    /// <summary>
    /// Expects a particle of this name, created earlier by ShowParticle. Emission stops first, and
    /// destruction waits 2 seconds so live particles can fade out. It handles both the legacy
    /// emitter and ParticleSystem.
    /// </summary>
    void RemoveParticle(string name)
    {
        var index = DataManager.DataCenter.Gift.CurrentGiftIndex;
        var pObject = GiftList[index];
        var pParticle = pObject.transform.parent.Find(pObject.name + name).gameObject;
        var pEmitter = pParticle.particleEmitter;
        if (pEmitter)
            pEmitter.emit = false;
        else
            pParticle.particleSystem.enableEmission = false;
        Destroy(pParticle, 2f);
    }
}
