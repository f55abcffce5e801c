/*
 * Sheep pen that only supplies RailingAnimal with its railing name, game name, feed goods id and
 * sound effect key.
 */
using UnityEngine;

/// <summary>
/// This class controls the sheep.
/// </summary>
public class RailingSheep : RailingAnimal
{
	#region Property and indexer

    protected override string GetRailingName()
	{
		return "Sheep";
	}

    protected override string GetGameName()
    {
        return "P004";
    }

    protected override string GetAnimalFeedGoodsId()
    {
        return "S013";
    }

    protected override string GetAnimalSoundEffectKey()
    {
        return "Home:1025";
    }


	#endregion

}
