/*
 * Extension methods that start a named clip forward from its start or backward from its end,
 * freeze it at a clamped normalized time, or run it as a coroutine that reports completion.
 * PlayToEnd counts elapsed time itself. With useTimeScale false it adds real time and sets the
 * clip time by hand each frame, so the clip still advances when game time is stopped.
 */
using UnityEngine;
using System;
using System.Collections;

public static class AnimationExtensions {

	public static void PlayRegular(this Animation animation, string name) {
		animation.PlayRegularSpeed(name, 1f);
	}

	public static void PlayRegularSpeed(this Animation animation, string name, float speed) {
		// The sign comes from the method and not the argument, so PlayRegularSpeed with -2 still
		// plays forward at speed 2.
		animation[name].speed = Mathf.Abs(speed);
		animation[name].time = 0f;
		animation.Play(name);
	}

	public static void PlayReverse(this Animation animation, string name) {
		animation.PlayReverseSpeed(name, -1f);
	}

	public static void PlayReverseSpeed(this Animation animation, string name, float speed) {
		animation[name].speed = -Mathf.Abs(speed);
		animation[name].time = animation[name].length;
		animation.Play(name);
	}

	public static void PlayStopedAtTimeArtificialLoop(this Animation animation, string name, float time, float min, float max) {
		animation.Play(name);
		animation[name].speed = 0f;
		// min and max are normalized bounds in 0..1; with speed 0 the clip holds that frame.
		animation[name].normalizedTime = Mathf.Clamp(time, min, max);
	}

	public static IEnumerator Play(this Animation animation, string name, bool useTimeScale, Action<bool> onComplete) {
		return PlayToEnd(animation, name, 1f, useTimeScale, onComplete);
	}

	public static IEnumerator Reverse(this Animation animation, string name) {
		return PlayToEnd(animation, name, -1f, true, null);
	}

	public static IEnumerator Reverse(this Animation animation, string name, bool useTimeScale, Action<bool> onComplete) {
		return PlayToEnd(animation, name, -1f, useTimeScale, onComplete);
	}

	static IEnumerator PlayToEnd(Animation animation, string name, float speed, bool useTimeScale, Action<bool> onComplete) {
		AnimationState state = animation[name];
		if (speed > 0) {
			animation.PlayRegularSpeed(name, speed);
		} else {
			animation.PlayReverseSpeed(name, speed);
		}
		float played = 0f;
		float lastRealTime = Time.realtimeSinceStartup;
		// The wait lasts state.length seconds of counted time whatever the speed, and onComplete
		// gets true once it ends.
		while (played < state.length) {
			yield return null;
			played += useTimeScale ? Time.deltaTime : Time.realtimeSinceStartup - lastRealTime;
			lastRealTime = Time.realtimeSinceStartup;
			if (!useTimeScale) {
				// Reverse play mirrors the count: 0.3 s into a 1 s clip sets time to 0.7.
				state.time = Mathf.Clamp(speed > 0 ? played : state.length - played, 0f, state.length);
			}
		}
		if (onComplete != null) {
			onComplete(true);
		}
	}
}
