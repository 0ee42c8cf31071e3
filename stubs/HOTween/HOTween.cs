// Stand-in for HOTween (Holoville.HOTween): tweens that move named properties or fields of an object
// from their current values to the given ones over a duration, then call OnComplete. A component on
// an object kept across scene loads, made on the first tween, advances them each frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseInSine
	}

	/// <summary>What a tween changes, how it eases and what it calls at the end (chained setters).</summary>
	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType ease = EaseType.Linear;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string propName, object endVal)
		{
			props.Add(new KeyValuePair<string, object>(propName, endVal));
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback function)
		{
			onComplete = function;
			return this;
		}
	}

	public static class HOTween
	{
		static List<Tween> tweens = new List<Tween>();
		static GameObject driverObject;

		/// <summary>Starts moving target's properties named in parms to their end values over duration seconds.</summary>
		public static void To(object target, float duration, TweenParms parms)
		{
			if (target == null || parms == null)
				return;
			Tween tween = new Tween { target = target, duration = duration, ease = parms.ease, onComplete = parms.onComplete };
			foreach (KeyValuePair<string, object> prop in parms.props)
			{
				Channel channel = Channel.Make(target, prop.Key, prop.Value);
				if (channel != null)
					tween.channels.Add(channel);
			}
			tweens.Add(tween);
			ensureDriver();
		}

		/// <summary>Stops every tween, without calling their OnComplete.</summary>
		public static void Kill()
		{
			tweens.Clear();
		}

		/// <summary>The driver is made on the first tween; a fresh engine (tests) has forgotten it, so it is made again.</summary>
		static void ensureDriver()
		{
			if (driverObject != null && new List<GameObject>(Engine.allObjects()).Contains(driverObject))
				return;
			driverObject = new GameObject("HOTween");
			driverObject.AddComponent<HOTweenComponent>();
			UnityEngine.Object.DontDestroyOnLoad(driverObject);
		}

		/// <summary>One frame of every tween. Tweens run on unscaled time, so a paused game
		/// (Time.timeScale 0) cannot hold a popup's OnComplete back for ever.</summary>
		internal static void step(float deltaTime)
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (!tweens.Contains(tween))
					continue;
				UnityEngine.Object unityTarget = tween.target as UnityEngine.Object;
				if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
				{
					tweens.Remove(tween);
					continue;
				}
				tween.elapsed += deltaTime;
				float t = tween.duration <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
				float eased = tween.ease == EaseType.EaseInSine ? 1f - (float)Math.Cos(t * Math.PI / 2) : t;
				foreach (Channel channel in tween.channels)
					channel.apply(t >= 1f ? 1f : eased);
				if (t < 1f)
					continue;
				tweens.Remove(tween);
				if (tween.onComplete != null)
				{
					try
					{
						tween.onComplete();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
		}

		class Tween
		{
			public object target;
			public float duration;
			public float elapsed;
			public EaseType ease;
			public TweenDelegate.TweenCallback onComplete;
			public readonly List<Channel> channels = new List<Channel>();
		}

		/// <summary>One property or field of the target, moved from its value at the start to the end value.</summary>
		class Channel
		{
			object target;
			PropertyInfo property;
			FieldInfo field;
			object from;
			object to;

			public static Channel Make(object target, string name, object endValue)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				Channel c = new Channel { target = target, to = endValue };
				c.property = target.GetType().GetProperty(name, flags);
				if (c.property != null && c.property.CanRead && c.property.CanWrite)
					c.from = c.property.GetValue(target, null);
				else
				{
					c.property = null;
					c.field = target.GetType().GetField(name, flags);
					if (c.field == null)
					{
						Debug.LogWarning("HOTween: " + target.GetType().Name + " has no property or field '" + name + "' to tween");
						return null;
					}
					c.from = c.field.GetValue(target);
				}
				return c;
			}

			public void apply(float t)
			{
				object value = t >= 1f ? to : between(from, to, t);
				if (property != null)
					property.SetValue(target, value, null);
				else
					field.SetValue(target, value);
			}

			/// <summary>Vectors and numbers move smoothly; any other value changes at the end.</summary>
			static object between(object a, object b, float t)
			{
				if (a is Vector3 && b is Vector3)
					return Vector3.Lerp((Vector3)a, (Vector3)b, t);
				if (a is float && b is IConvertible)
					return (float)a + (Convert.ToSingle(b) - (float)a) * t;
				return a;
			}
		}
	}

	/// <summary>Advances the tweens once a frame.</summary>
	internal class HOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			HOTween.step(Time.unscaledDeltaTime);
		}
	}
}

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
