// Stand-in for DOTween (DG.Tweening): DOScale and DORotate reach their end value over the
// duration, frame by frame on the engine stand-in's virtual time.
using System;
using UnityEngine;

namespace DG.Tweening {

	public class Tweener {
		private Func<Vector3> get;
		private Action<Vector3> set;
		private Vector3 from;
		private Vector3 to;
		private float duration;
		private float elapsed;

		internal Tweener(Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration) {
			this.get = get;
			this.set = set;
			this.to = to;
			this.duration = duration;
			from = get();
			Runtime.tweens.Add(this);
		}

		internal void Advance(float dt) {
			elapsed += dt;
			float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
			set(Vector3.Lerp(from, to, t));
			if (t >= 1) {
				Runtime.tweens.Remove(this);
			}
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			return new Tweener(() => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) {
			return new Tweener(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
		}
	}
}
