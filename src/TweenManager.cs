/*
 * Builds iTween tweens for the game: three MakeTween overloads cover move, scale and rotate, fade,
 * and colour, and two ValueTo overloads feed interpolated values to a method on a target object.
 * The class has no state of its own, so its methods can be called in any order. Each tween is
 * attached to the GameObject it is given, and iTween then drives it frame by frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The game's tweens on iTween: each call passes its arguments to the matching iTween tween as a hash.
/// A null completion target leaves iTween's default, the tweened object. Tweens run on real time, so
/// popups opened while the game is paused (timeScale 0) still slide in.
/// </summary>
public class TweenManager : ITweenAnimation
{
	/// <summary>
	/// Every default value is 1, so a call that leaves them out tweens to (1, 1, 1). For RotateBy,
	/// iTween reads x, y and z as fractions of a full turn, so 0.5 turns by 180 degrees. isLocal
	/// makes MoveTo work in the parent's space, as Truck uses it for the wheel colliders.
	/// </summary>
	public void MakeTween(MoveTween tweenType, GameObject objToTween, float customX = 1, float customY = 1, float customZ = 1, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, bool isLocal = false, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0, string customTweenName = "")
	{
		Hashtable args = iTween.Hash("x", customX, "y", customY, "z", customZ, "time", customTime, "easetype", easeType, "islocal", isLocal,
			"oncomplete", OnCompleteMethod, "oncompletetarget", onCompleteTarget, "delay", customTweenDelay, "name", customTweenName, "ignoretimescale", true);
		// A MoveTween value not listed here starts no tween.
		switch (tweenType) {
			case MoveTween.MoveTo: iTween.MoveTo(objToTween, args); break;
			case MoveTween.MoveFrom: iTween.MoveFrom(objToTween, args); break;
			case MoveTween.ScaleTo: iTween.ScaleTo(objToTween, args); break;
			case MoveTween.ScaleFrom: iTween.ScaleFrom(objToTween, args); break;
			case MoveTween.RotateTo: iTween.RotateTo(objToTween, args); break;
			case MoveTween.RotateFrom: iTween.RotateFrom(objToTween, args); break;
			case MoveTween.RotateBy: iTween.RotateBy(objToTween, args); break;
		}
	}

	/// <summary>
	/// For FadeTo, customAlpha is the end alpha. For FadeFrom, it is the start alpha, and the
	/// object fades back to its current alpha.
	/// </summary>
	public void MakeTween(FadeTween tweenType, GameObject objToTween, float customAlpha = 1, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0, string customTweenName = "")
	{
		Hashtable args = iTween.Hash("alpha", customAlpha, "time", customTime, "easetype", easeType,
			"oncomplete", OnCompleteMethod, "oncompletetarget", onCompleteTarget, "delay", customTweenDelay, "name", customTweenName, "ignoretimescale", true);
		if (tweenType == FadeTween.FadeTo) iTween.FadeTo(objToTween, args);
		else iTween.FadeFrom(objToTween, args);
	}

	/// <summary>
	/// No completion target is passed, so the completion message goes to the tweened object. The
	/// ease type is given here as a string.
	/// </summary>
	public void MakeTween(Color customColor, ColorTween tweenType, GameObject objToTween = null, float customTime = 1, string easeType = "linear", string OnCompleteMethod = "OnCompleteColorTween", string name = "")
	{
		iTween.ColorTo(objToTween, iTween.Hash("color", customColor, "time", customTime, "easetype", easeType, "oncomplete", OnCompleteMethod, "name", name, "ignoretimescale", true));
	}

	/// <summary>
	/// The tween runs on onUpdateTarget. Each frame, iTween sends the current value to its onupdate
	/// method.
	/// </summary>
	public void ValueTo(float from, float to, float time, string onupdate, GameObject onUpdateTarget, GameObject onCompleteTarget = null, string OnCompleteMethod = "OnCompleteTween")
	{
		iTween.ValueTo(onUpdateTarget, iTween.Hash("from", from, "to", to, "time", time, "onupdate", onupdate, "onupdatetarget", onUpdateTarget,
			"oncomplete", OnCompleteMethod, "oncompletetarget", onCompleteTarget, "ignoretimescale", true));
	}

	/// <summary>
	/// This overload has no completion callback.
	/// </summary>
	public void ValueTo(Vector3 from, Vector3 to, float time, string onupdate, GameObject onUpdateTarget)
	{
		iTween.ValueTo(onUpdateTarget, iTween.Hash("from", from, "to", to, "time", time, "onupdate", onupdate, "onupdatetarget", onUpdateTarget, "ignoretimescale", true));
	}

	/// <summary>
	/// The completion target the defaults name: nothing to do.
	/// </summary>
	public void OnCompleteTween()
	{
	}
}
