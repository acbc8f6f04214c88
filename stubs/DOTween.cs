// A small working replacement for DOTween: only the calls that the scripts make. Tweens move on
// as frames pass, from the Update of a kept object that the engine stand-in steps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum RotateMode { LocalAxisAdd }
	public enum LoopType { Restart }
	public enum Ease { OutQuad, Linear }

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) => Tweener.Rotate(target, endValue, duration);
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) => Tweener.Rotate(target, endValue, duration);
	}

	public class Tweener
	{
		static TweenRunner runner;
		Transform target;
		Vector3 by;
		float duration, time, done;
		int loops;
		Ease ease;
		Action complete;

		internal static Tweener Rotate(Transform target, Vector3 by, float duration)
		{
			if (runner == null) {
				var g = new GameObject("DOTween");
				UnityEngine.Object.DontDestroyOnLoad(g);
				runner = g.AddComponent<TweenRunner>();
			}
			var tween = new Tweener { target = target, by = by, duration = duration };
			runner.tweens.Add(tween);
			return tween;
		}

		public Tweener OnComplete(Action action) { complete = action; return this; }
		public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; return this; }
		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }

		// Adds this frame's share of the rotation on the local axes; false once the tween has ended.
		internal bool Advance()
		{
			if (target == null) {
				return false;
			}
			float t = Math.Min((time += Time.deltaTime) / duration, 1), eased = ease == Ease.Linear ? t : t * (2 - t);
			target.localRotation *= Quaternion.Euler(by * (eased - done));
			done = eased;
			if (t < 1) {
				return true;
			}
			if (loops == -1) {
				time -= duration;
				done = 0;
				return true;
			}
			complete?.Invoke();
			return false;
		}
	}

	class TweenRunner : MonoBehaviour
	{
		internal List<Tweener> tweens = new List<Tweener>();

		void Update()
		{
			foreach (var tween in tweens.ToList().Where(t => !t.Advance())) {
				tweens.Remove(tween);
			}
		}
	}
}
