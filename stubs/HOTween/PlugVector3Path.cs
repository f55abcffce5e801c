// Stand-in for the HOTween tween library: the path plug-in that moves a Vector3 along points.
using System;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween.Plugins.Core
{
	// Base of the plug-ins TweenParms.Prop takes in place of an end value.
	public abstract class ABSTweenPlugin
	{
	}
}

namespace Holoville.HOTween.Plugins
{
	// Moves a Vector3 from its start value through the points at an even speed, on straight
	// lines or a Catmull-Rom curve; it can also turn the target to face the way it goes.
	public class PlugVector3Path : ABSTweenPlugin
	{
		// Samples per segment used to measure lengths.
		const int Steps = 10;

		readonly Vector3[] m_points;
		readonly bool m_relative;
		readonly PathType m_pathType;
		bool m_orient;
		float m_lookAhead;
		Axis m_lockRotation;
		// The start value followed by the points.
		Vector3[] m_path;
		// Length from the start of the path at each sample.
		float[] m_lengths;

		// Relative points are offsets from the start value.
		public PlugVector3Path(Vector3[] points, bool isRelative, PathType pathType)
		{
			m_points = points;
			m_relative = isRelative;
			m_pathType = pathType;
		}

		public PlugVector3Path OrientToPath()
		{
			return OrientToPath(0f, Axis.None);
		}

		// lookAhead is the fraction of the path ahead to look at; the locked axes keep their rotation.
		public PlugVector3Path OrientToPath(float lookAhead, Axis lockRotation)
		{
			m_orient = true;
			m_lookAhead = lookAhead;
			m_lockRotation = lockRotation;
			return this;
		}

		internal void Startup(Vector3 start)
		{
			m_path = new Vector3[m_points.Length + 1];
			m_path[0] = start;
			for (int i = 0; i < m_points.Length; i++)
				m_path[i + 1] = m_relative ? start + m_points[i] : m_points[i];
			m_lengths = new float[m_points.Length * Steps + 1];
			Vector3 prev = start;
			for (int i = 1; i < m_lengths.Length; i++)
			{
				Vector3 p = PointAt((float)i / Steps);
				m_lengths[i] = m_lengths[i - 1] + (p - prev).magnitude;
				prev = p;
			}
		}

		// The point at a path parameter: segment index plus the fraction through that segment.
		Vector3 PointAt(float u)
		{
			int last = m_path.Length - 1;
			if (last == 0)
				return m_path[0];
			int i = Math.Min((int)u, last - 1);
			float t = u - i;
			Vector3 p1 = m_path[i];
			Vector3 p2 = m_path[i + 1];
			if (m_pathType == PathType.Linear)
				return p1 + (p2 - p1) * t;
			// Catmull-Rom, the end points doubled.
			Vector3 p0 = m_path[Math.Max(i - 1, 0)];
			Vector3 p3 = m_path[Math.Min(i + 2, last)];
			return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t)
				+ (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
		}

		// The point at a fraction of the path's length.
		internal Vector3 GetPoint(float fraction)
		{
			float total = m_lengths[m_lengths.Length - 1];
			if (total <= 0f)
				return m_path[m_path.Length - 1];
			float d = Math.Max(0f, Math.Min(1f, fraction)) * total;
			int k = 1;
			while (k < m_lengths.Length - 1 && m_lengths[k] < d)
				k++;
			float step = m_lengths[k] - m_lengths[k - 1];
			float f = step > 0f ? (d - m_lengths[k - 1]) / step : 0f;
			return PointAt((k - 1 + f) / Steps);
		}

		// Turns the transform to face along the path (its local rotation for a local position).
		internal void Orient(Transform tf, bool local, float fraction)
		{
			if (!m_orient)
				return;
			float ahead = m_lookAhead > 0f ? m_lookAhead : 0.001f;
			fraction = Math.Max(0f, Math.Min(1f, fraction));
			Vector3 dir = fraction + ahead <= 1f
				? GetPoint(fraction + ahead) - GetPoint(fraction)
				: GetPoint(fraction) - GetPoint(fraction - ahead);
			if (dir.sqrMagnitude < 1e-10f)
				return;
			Vector3 euler = Quaternion.LookRotation(dir).eulerAngles;
			Vector3 current = (local ? tf.localRotation : tf.rotation).eulerAngles;
			if ((m_lockRotation & Axis.X) != 0)
				euler.x = current.x;
			if ((m_lockRotation & Axis.Y) != 0)
				euler.y = current.y;
			if ((m_lockRotation & Axis.Z) != 0)
				euler.z = current.z;
			if (local)
				tf.localRotation = Quaternion.Euler(euler);
			else
				tf.rotation = Quaternion.Euler(euler);
		}
	}
}
