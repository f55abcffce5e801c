// Stand-in for the HOTween tween library: a tween of one target's fields and properties.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	// Sets the named fields or properties of its target by reflection, from their start values
	// (read when the delay is over) to the end values, along the ease.
	public class Tweener : ABSTweenComponent
	{
		// One tweened member; values are kept as float components (Quaternions as euler angles).
		class PropTween
		{
			public string name;
			public object endValue;
			public bool relative;
			public PropertyInfo property;
			public FieldInfo field;
			public Type type;
			public float[] from;
			public float[] to;
			public PlugVector3Path path;
		}

		internal readonly object target;
		readonly float m_duration;
		readonly EaseType m_ease;
		readonly List<PropTween> m_props = new List<PropTween>();

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			m_duration = duration;
			m_ease = parms.ease;
			delay = parms.delay;
			loops = parms.loops;
			onComplete = parms.onComplete;
			onCompleteWParms = parms.onCompleteWParms;
			onCompleteParms = parms.onCompleteParms;
			foreach (var p in parms.props)
			{
				PropTween prop = new PropTween { name = p.name, endValue = p.endValue, relative = p.relative };
				// The most derived public member of that name.
				for (Type t = target.GetType(); t != null && prop.type == null; t = t.BaseType)
				{
					const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
					prop.property = t.GetProperty(p.name, flags);
					if (prop.property != null)
					{
						prop.type = prop.property.PropertyType;
						break;
					}
					prop.field = t.GetField(p.name, flags);
					if (prop.field != null)
						prop.type = prop.field.FieldType;
				}
				if (prop.type == null)
					Debug.LogWarning("HOTween: " + target.GetType().Name + " has no field or property \"" + p.name + "\"");
				else
					m_props.Add(prop);
			}
		}

		internal override float loopDuration { get { return m_duration; } }

		internal override bool HasTarget(object t)
		{
			return ReferenceEquals(target, t);
		}

		internal override void Render(float time)
		{
			// A tween whose target was destroyed ends, without its callbacks.
			UnityEngine.Object o = target as UnityEngine.Object;
			if (!ReferenceEquals(o, null) && o == null)
			{
				Kill();
				return;
			}
			base.Render(time);
		}

		internal override void Startup()
		{
			foreach (PropTween prop in m_props.ToArray())
			{
				object start = prop.property != null ? prop.property.GetValue(target, null) : prop.field.GetValue(target);
				prop.path = prop.endValue as PlugVector3Path;
				if (prop.path != null && start is Vector3)
				{
					prop.path.Startup((Vector3)start);
					continue;
				}
				prop.from = ToFloats(start);
				prop.to = ToFloats(prop.endValue);
				if (prop.path != null || prop.from == null || prop.to == null)
				{
					Debug.LogWarning("HOTween: cannot tween \"" + prop.name + "\" of " + target.GetType().Name + " to " + prop.endValue);
					m_props.Remove(prop);
					continue;
				}
				float[] to = new float[prop.from.Length];
				for (int i = 0; i < to.Length; i++)
				{
					float end = i < prop.to.Length ? prop.to[i] : prop.from[i];
					if (prop.relative)
						end += prop.from[i];
					else if (prop.type == typeof(Quaternion))
						end = prop.from[i] + DeltaAngle(prop.from[i], end);
					to[i] = end;
				}
				prop.to = to;
			}
		}

		internal override void ApplyLoopTime(float t)
		{
			float e = Ease(m_ease, m_duration > 0f ? t / m_duration : 1f);
			foreach (PropTween prop in m_props)
			{
				object value;
				if (prop.path != null)
				{
					value = prop.path.GetPoint(e);
				}
				else
				{
					float[] v = new float[prop.from.Length];
					for (int i = 0; i < v.Length; i++)
						v[i] = prop.from[i] + (prop.to[i] - prop.from[i]) * e;
					value = FromFloats(v, prop.type);
				}
				if (prop.property != null)
					prop.property.SetValue(target, value, null);
				else
					prop.field.SetValue(target, value);
				if (prop.path != null && target is Transform)
					prop.path.Orient((Transform)target, prop.name == "localPosition", e);
			}
		}

		// Signed shortest turn from one angle to another, in degrees.
		static float DeltaAngle(float from, float to)
		{
			float d = (to - from) % 360f;
			if (d > 180f)
				d -= 360f;
			else if (d < -180f)
				d += 360f;
			return d;
		}

		static float[] ToFloats(object v)
		{
			if (v is float)
				return new float[] { (float)v };
			if (v is int)
				return new float[] { (int)v };
			if (v is double)
				return new float[] { (float)(double)v };
			if (v is Vector2)
			{
				Vector2 a = (Vector2)v;
				return new float[] { a.x, a.y };
			}
			if (v is Vector3)
			{
				Vector3 a = (Vector3)v;
				return new float[] { a.x, a.y, a.z };
			}
			if (v is Quaternion)
			{
				Vector3 a = ((Quaternion)v).eulerAngles;
				return new float[] { a.x, a.y, a.z };
			}
			if (v is Color)
			{
				Color c = (Color)v;
				return new float[] { c.r, c.g, c.b, c.a };
			}
			// Any other type gives null here, so Startup drops that member with a warning. HOTween
			// itself also tweens Vector4, Rect, Color32 and string values through its own plugins.
			return null;
		}

		static object FromFloats(float[] v, Type type)
		{
			if (type == typeof(float))
				return v[0];
			if (type == typeof(int))
				return (int)Math.Round(v[0]);
			if (type == typeof(double))
				return (double)v[0];
			if (type == typeof(Vector2))
				return new Vector2(v[0], v[1]);
			if (type == typeof(Vector3))
				return new Vector3(v[0], v[1], v[2]);
			if (type == typeof(Quaternion))
				return Quaternion.Euler(v[0], v[1], v[2]);
			return new Color(v[0], v[1], v[2], v[3]);
		}

		// Eased fraction of a fraction of time (0 to 1); Back eases overshoot.
		static float Ease(EaseType ease, float t)
		{
			const float s = 1.70158f;
			switch (ease)
			{
				case EaseType.EaseOutQuad:
					return -t * (t - 2f);
				case EaseType.EaseOutSine:
					return (float)Math.Sin(t * Math.PI / 2.0);
				case EaseType.EaseInOutSine:
					return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
				case EaseType.EaseInBack:
					return t * t * ((s + 1f) * t - s);
				case EaseType.EaseOutBack:
					t -= 1f;
					return t * t * ((s + 1f) * t + s) + 1f;
				default:
					return t;
			}
		}
	}
}
