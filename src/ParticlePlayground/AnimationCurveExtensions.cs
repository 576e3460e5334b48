/*
 * Extension methods that replace an AnimationCurve's keys with a two-key straight line from time 0
 * to time 1. Reset holds the curve at 0, Reset1 holds it at 1, and Reset01 rises from 0 to 1.
 */
using UnityEngine;

namespace ParticlePlayground{
	public static class AnimationCurveExtensions{

		public static void Reset( this AnimationCurve animationCurve ){
			if (animationCurve == null) {
				animationCurve = new AnimationCurve();
			}
			// Assigning keys swaps in the whole array, so any earlier keys are discarded rather
			// than merged.
			animationCurve.keys = new Keyframe[2] {
				new Keyframe(0.0f, 0.0f),
				new Keyframe(1.0f, 0.0f)
			};
		}

		public static void Reset1( this AnimationCurve animationCurve ){
			if (animationCurve == null) {
				animationCurve = new AnimationCurve();
			}
			animationCurve.keys = new Keyframe[2] {
				new Keyframe(0.0f, 1.0f),
				new Keyframe(1.0f, 1.0f)
			};
		}

		public static void Reset01( this AnimationCurve animationCurve ){
			if (animationCurve == null) {
				animationCurve = new AnimationCurve();
			}
			animationCurve.keys = new Keyframe[2] {
				new Keyframe(0.0f, 0.0f),
				new Keyframe(1.0f, 1.0f)
			};
		}

	}

}
