// Stand-in for the iTween animation library: a named list of points that tweens can follow.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enabled paths are found by name (any case) through GetPath.
/// </summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	static List<iTweenPath> s_paths = new List<iTweenPath>();

	void OnEnable()
	{
		s_paths.Add(this);
	}

	void OnDisable()
	{
		s_paths.Remove(this);
	}

	/// <summary>
	/// A copy of the named path's points, or null when no enabled path has that name.
	/// </summary>
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath path in s_paths)
		{
			if (string.Equals(path.pathName, requestedName, StringComparison.OrdinalIgnoreCase))
				return path.nodes.ToArray();
		}
		Debug.Log("iTweenPath: no enabled path named " + requestedName);
		return null;
	}

	public static Vector3[] GetPathReversed(string requestedName)
	{
		Vector3[] points = GetPath(requestedName);
		if (points != null)
			Array.Reverse(points);
		return points;
	}
}
