// Stand-in for the iTween animation library: moves along paths and tints renderers on game time.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween, added to its target while it runs and removed when it ends.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only linear is used, so every tween runs linearly.
	/// </summary>
	public enum EaseType
	{
		linear
	}

	// "move" or "color"; a new tween replaces a running one of the same kind on the target.
	string m_kind;
	Hashtable m_args;
	float m_time;
	float m_elapsed;

	// Move: the points and the distance from the start to each.
	Vector3[] m_path;
	float[] m_distances;
	bool m_orientToPath;

	// Color: the renderers of the target and its children, with their start and end colours.
	Renderer[] m_renderers;
	Color[] m_from;
	Color[] m_to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Moves along "path" (points or an iTweenPath name) in "time" seconds. With "movetopath"
	/// true (the default) the target first goes from where it stands to the first point; with
	/// false the path starts from where it stands.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		object pathArg = args["path"];
		Vector3[] given = pathArg is string ? iTweenPath.GetPath((string)pathArg) : (Vector3[])pathArg;
		Vector3 position = target.transform.position;
		Vector3[] path;
		if (args.Contains("movetopath") && !(bool)args["movetopath"])
		{
			path = (Vector3[])given.Clone();
			path[0] = position;
		}
		else
		{
			path = new Vector3[given.Length + 1];
			path[0] = position;
			given.CopyTo(path, 1);
		}

		iTween tween = Launch(target, "move", args);
		tween.m_path = path;
		tween.m_distances = new float[path.Length];
		for (int i = 1; i < path.Length; i++)
			tween.m_distances[i] = tween.m_distances[i - 1] + Vector3.Distance(path[i - 1], path[i]);
		tween.m_orientToPath = args.Contains("orienttopath") && (bool)args["orienttopath"];
	}

	public static void ColorTo(GameObject target, Color color, float time)
	{
		ColorTo(target, Hash("color", color, "time", time));
	}

	/// <summary>
	/// Tints the renderers of the target and its children to "color" in "time" seconds.
	/// </summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "color", args);
		for (int i = 0; i < tween.m_renderers.Length; i++)
			tween.m_to[i] = (Color)args["color"];
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		FadeTo(target, Hash("alpha", alpha, "time", time));
	}

	/// <summary>
	/// Fades the renderers of the target and its children to "alpha" in "time" seconds.
	/// </summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "color", args);
		for (int i = 0; i < tween.m_renderers.Length; i++)
		{
			Color color = tween.m_from[i];
			color.a = Convert.ToSingle(args["alpha"]);
			tween.m_to[i] = color;
		}
	}

	/// <summary>
	/// Called each frame: goes the share deltaTime/time of the way to the colour (all of it when
	/// time is 0).
	/// </summary>
	public static void ColorUpdate(GameObject target, Color color, float time)
	{
		float t = time > 0 ? Mathf.Clamp01(Time.deltaTime / time) : 1f;
		foreach (Renderer renderer in target.GetComponentsInChildren<Renderer>())
			renderer.material.color = Color.Lerp(renderer.material.color, color, t);
	}

	/// <summary>
	/// Called each frame: as ColorUpdate, for the alpha only.
	/// </summary>
	public static void FadeUpdate(GameObject target, float alpha, float time)
	{
		float t = time > 0 ? Mathf.Clamp01(Time.deltaTime / time) : 1f;
		foreach (Renderer renderer in target.GetComponentsInChildren<Renderer>())
		{
			Color color = renderer.material.color;
			color.a = Mathf.Lerp(color.a, alpha, t);
			renderer.material.color = color;
		}
	}

	/// <summary>
	/// Stops every tween on the target where it is, without oncomplete.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	// Adds the tween component with its time; colour tweens take their renderers' start colours.
	static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.m_kind == kind)
			{
				running.enabled = false;
				Destroy(running);
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_args = args;
		tween.m_time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		if (kind == "color")
		{
			tween.m_renderers = target.GetComponentsInChildren<Renderer>();
			tween.m_from = new Color[tween.m_renderers.Length];
			tween.m_to = new Color[tween.m_renderers.Length];
			for (int i = 0; i < tween.m_renderers.Length; i++)
				tween.m_from[i] = tween.m_renderers[i].material.color;
		}
		return tween;
	}

	void Update()
	{
		m_elapsed += Time.deltaTime;
		float t = m_time > 0 ? Mathf.Clamp01(m_elapsed / m_time) : 1f;

		if (m_kind == "move")
		{
			Vector3 position = PathPoint(t);
			if (m_orientToPath && position != transform.position)
				transform.LookAt(position);
			transform.position = position;
		}
		else
		{
			for (int i = 0; i < m_renderers.Length; i++)
				m_renderers[i].material.color = Color.Lerp(m_from[i], m_to[i], t);
		}

		if (t >= 1f)
		{
			enabled = false;
			Destroy(this);
			if (m_args.Contains("oncomplete"))
			{
				GameObject receiver = m_args.Contains("oncompletetarget") ? (GameObject)m_args["oncompletetarget"] : gameObject;
				receiver.SendMessage((string)m_args["oncomplete"], m_args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// The point reached after the share t of the path's length.
	Vector3 PathPoint(float t)
	{
		float distance = t * m_distances[m_distances.Length - 1];
		for (int i = 1; i < m_path.Length; i++)
		{
			if (distance <= m_distances[i] && m_distances[i] > m_distances[i - 1])
				return Vector3.Lerp(m_path[i - 1], m_path[i], (distance - m_distances[i - 1]) / (m_distances[i] - m_distances[i - 1]));
		}
		return m_path[m_path.Length - 1];
	}
}
