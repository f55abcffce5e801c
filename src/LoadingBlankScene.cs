using UnityEngine;
using System;

/// <summary>
/// This class is a loading blank scene, it will release the resources.
/// </summary>
public class LoadingBlankScene : MonoBehaviour
{
	#region Methods

	// Use this for initialization
	private void Start()
    {
        Debug.Log("Loading Blank Scene: release resources.");

		// This scene is loaded between scenes so assets no longer referenced can be unloaded
		// before the next scene loads.
		Resources.UnloadUnusedAssets();

        // GC can reduce more memory, and fix the "allocated growth watermark" issue
        GC.Collect();
    }

	#endregion
}
