using UnityEngine;

// SKELETON
public class TweenManager : ITweenAnimation
{
	public void MakeTween(MoveTween tweenType, GameObject objToTween, float customX = 1, float customY = 1, float customZ = 1, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, bool isLocal = false, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0, string customTweenName = "") { }
	public void MakeTween(FadeTween tweenType, GameObject objToTween, float customAlpha = 1, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0, string customTweenName = "") { }
	public void MakeTween(Color customColor, ColorTween tweenType, GameObject objToTween = null, float customTime = 1, string easeType = "linear", string OnCompleteMethod = "OnCompleteColorTween", string name = "") { }
	public void ValueTo(float from, float to, float time, string onupdate, GameObject onUpdateTarget, GameObject onCompleteTarget = null, string OnCompleteMethod = "OnCompleteTween") { }
	public void ValueTo(Vector3 from, Vector3 to, float time, string onupdate, GameObject onUpdateTarget) { }
	public void OnCompleteTween() { }
}
