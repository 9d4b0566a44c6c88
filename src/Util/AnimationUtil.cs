/*
 * Builds and plays a one-off legacy clip that moves a transform from a start to an end position,
 * overshooting by an offset on the way.
 */
using UnityEngine;

namespace Zenlavio.Util
{
	public static class AnimationUtil
	{

		public static void PlayEasyInAnimation(Animation anim, Vector2 startPos, Vector2 endPos, Vector2 shakeOffset, float shakeTime, float length)
		{
			var ac = new AnimationClip();
			ac.legacy = true;
			// Each axis has three keys: start at time 0, end plus shakeOffset at shakeTime, and
			// end at length. For example, an end x of 100 with an offset of 10 reaches 110 at
			// shakeTime and settles at 100.
			ac.SetCurve(string.Empty, typeof(Transform), "localPosition.x", new AnimationCurve(new[] { new Keyframe(0, startPos.x), new Keyframe(shakeTime, endPos.x + shakeOffset.x), new Keyframe(length, endPos.x) }));
			ac.SetCurve(string.Empty, typeof(Transform), "localPosition.y", new AnimationCurve(new[] { new Keyframe(0, startPos.y), new Keyframe(shakeTime, endPos.y + shakeOffset.y), new Keyframe(length, endPos.y) }));
			// The random suffix gives each added clip its own name, so separate calls seldom reuse
			// a name.
			var clipName = "EasyIn" + Random.Range(0, int.MaxValue).ToString();
			anim.AddClip(ac, clipName);
			anim.Play(clipName);
		}
	}
}
