// Stand-in for DOTween's shortcut methods (DG.Tweening) on Transform, Graphic, Material and CanvasGroup, and its DOTweenAnimation/DOTweenPath components.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Color Alpha(Color c, float a) { c.a = a; return c; }

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			float from = target.color.a;
			return DOTween.Run(target, duration, p => target.color = Alpha(target.color, Mathf.Lerp(from, endValue, p)));
		}

		public static Tweener DOFade(this Material target, float endValue, float duration)
		{
			float from = target.color.a;
			return DOTween.Run(target, duration, p => target.color = Alpha(target.color, Mathf.Lerp(from, endValue, p)));
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			float from = target.alpha;
			return DOTween.Run(target, duration, p => target.alpha = Mathf.Lerp(from, endValue, p));
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			// Like DOTween.To here, each shortcut reads its start value when it is called, not on
			// the tween's first update as DOTween does.
			Vector3 from = target.localScale;
			return DOTween.Run(target, duration, p => target.localScale = Vector3.Lerp(from, endValue, p));
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.localPosition;
			return DOTween.Run(target, duration, p => target.localPosition = Vector3.Lerp(from, endValue, p));
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			float from = target.localPosition.x;
			return DOTween.Run(target, duration, p => { var v = target.localPosition; v.x = Mathf.Lerp(from, endValue, p); target.localPosition = v; });
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			float from = target.localPosition.y;
			return DOTween.Run(target, duration, p => { var v = target.localPosition; v.y = Mathf.Lerp(from, endValue, p); target.localPosition = v; });
		}

		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
		{
			return Path(target, target.position, path, duration, v => target.position = v);
		}

		public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
		{
			return Path(target, target.localPosition, path, duration, v => target.localPosition = v);
		}

		/// <summary>A linear path from the start through every waypoint at even speed.</summary>
		static Tweener Path(Transform target, Vector3 start, Vector3[] waypoints, float duration, Action<Vector3> set)
		{
			var points = new Vector3[waypoints.Length + 1];
			points[0] = start;
			waypoints.CopyTo(points, 1);
			var reached = new float[points.Length];
			for (int i = 1; i < points.Length; i++) reached[i] = reached[i - 1] + Vector3.Distance(points[i - 1], points[i]);
			return DOTween.Run(target, duration, p =>
			{
				float d = p * reached[points.Length - 1];
				int i = 1;
				while (i < points.Length - 1 && reached[i] < d) i++;
				float length = reached[i] - reached[i - 1];
				set(length > 0f ? points[i - 1] + (points[i] - points[i - 1]) * ((d - reached[i - 1]) / length) : points[i]);
			});
		}

		public static void DOKill(this Component target)
		{
			DOTween.Kill(target);
		}
	}

	/// <summary>The inspector-made tween of this component is not part of the stand-in; only its transform's tweens are reached.</summary>
	public class DOTweenAnimation : MonoBehaviour
	{
		public void DOPlay() { }
		public void DOKill() { DOTween.Kill(transform); }
	}

	/// <summary>
	/// This component plays nothing here; DOTween's DOTweenPath moves its object along the path set
	/// up in the inspector.
	/// </summary>
	public class DOTweenPath : MonoBehaviour { }
}
