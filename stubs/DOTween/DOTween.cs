// Stand-in for DOTween (DG.Tweening): tweens that move a value over the stand-in clock, ticked by a runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, InQuint }
	public enum LoopType { Yoyo }
	public enum PathType { Linear }
	public enum PathMode { Full3D }

	public class Tween
	{
		internal object target;
		internal Action<float> apply;
		internal float duration, elapsed;
		internal int loops = 1;
		internal bool yoyo, killed;
		/// <summary>
		/// With no SetEase call the ease stays Linear here, while DOTween's default ease is
		/// OutQuad.
		/// </summary>
		internal Ease ease;
		internal Action onComplete;

		internal void Tick(float dt)
		{
			// As DOTween's safe mode does, a tween whose target was destroyed just stops.
			if (target is UnityEngine.Object o && o == null) { killed = true; return; }
			elapsed += dt;
			float t = elapsed / duration;
			bool done = loops >= 0 && t >= loops;
			int loop = done ? loops - 1 : (int)t;
			float p = done ? 1f : t - loop;
			// A Yoyo loop runs backwards on every second pass.
			if (yoyo && loop % 2 == 1) p = 1f - p;
			apply(ease == Ease.InQuint ? p * p * p * p * p : p);
			if (!done) return;
			killed = true;
			onComplete?.Invoke();
		}
	}

	public class Tweener : Tween { }

	public static class DOTween
	{
		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			// The start value is read here, when the tween is made; DOTween reads it when the
			// tween first starts playing, so a change made to the value in between is lost here.
			float from = getter();
			return Run(null, duration, p => setter(from + (endValue - from) * p));
		}

		public static Tweener To(Func<Color> getter, Action<Color> setter, Color endValue, float duration)
		{
			Color from = getter();
			return Run(null, duration, p => setter(Color.Lerp(from, endValue, p)));
		}

		internal static Tweener Run(object target, float duration, Action<float> apply)
		{
			return Runner.Add(new Tweener { target = target, duration = duration, apply = apply });
		}

		internal static void Kill(object target)
		{
			if (Runner.current != null) foreach (var t in Runner.current.tweens) if (ReferenceEquals(t.target, target)) t.killed = true;
		}

		class Runner : MonoBehaviour
		{
			internal static Runner current;
			internal readonly List<Tween> tweens = new List<Tween>();

			internal static Tweener Add(Tweener t)
			{
				if (current == null)
				{
					var go = new GameObject("[DOTween]");
					DontDestroyOnLoad(go);
					current = go.AddComponent<Runner>();
				}
				current.tweens.Add(t);
				return t;
			}

			void Update()
			{
				foreach (var t in tweens.ToArray()) if (!t.killed) t.Tick(Time.deltaTime);
				tweens.RemoveAll(t => t.killed);
			}
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		/// <summary>The stand-in's AnimationCurve holds no keys, so the tween keeps a linear ease.</summary>
		public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.ease = Ease.Linear; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.yoyo = loopType == LoopType.Yoyo; return t; }
		public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t) { t.killed = true; }
	}
}
