/*
 * Pig, cow and sheep pen classes that set IsFriendScene to true when constructed.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;
using LitJson;

public class RailingAnimalPig : RailingPig
{
	public RailingAnimalPig()
	{
		IsFriendScene = true;
	}
}

public class RailingAnimalCow : RailingCow
{
	public RailingAnimalCow()
	{
		IsFriendScene = true;
	}
}

public class RailingAnimalSheep : RailingSheep
{
	public RailingAnimalSheep()
	{
		IsFriendScene = true;
	}
}
