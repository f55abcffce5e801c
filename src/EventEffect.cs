/*
 * Plays a one-shot sound, keyed by EnableEffectKey, whenever enabled.
 */
using UnityEngine;

public class EventEffect : MonoBehaviour 
{
	
	public string EnableEffectKey = "Home:1015_2";
	
	void OnEnable() 
	{
		Common.PlaySoundEffectOneShot(EnableEffectKey);
	}
	
}
