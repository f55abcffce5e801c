/*
 * Cow pen: supplies the name "Cow", game P005, feed item S015 and its sound key to RailingAnimal.
 */
using UnityEngine;

public class RailingCow : RailingAnimal {
	public RailingCow() : base()
	{
	}

	protected override string GetRailingName ()
	{
		return "Cow";
	}
	
	protected override string GetGameName ()
	{
		return "P005";
	}

	protected override string GetAnimalFeedGoodsId() {
		return "S015";
	}
	
	protected override string GetAnimalSoundEffectKey() {
		return "Home:1026";
	}
}
