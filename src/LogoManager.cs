using UnityEngine;

/// <summary>
/// Shows the developer logo GameManager has just instantiated: the object carrying LogoClosed, whose
/// animation event (LogoClosed.TriggerLogoClosed) reports the end of the logo animation.
/// </summary>
public class LogoManager : MonoBehaviour, ILogo
{
	public event LogoAnimationComplete onLogoAnimationComplete;

	private GameObject logo;

	public void TriggerLogoAnimationCompleteEvent()
	{
		if (onLogoAnimationComplete != null) onLogoAnimationComplete();
	}

	/// <summary>
	/// Puts the logo before the GUI camera; its animation plays on its own.
	/// </summary>
	public void ShowLogo()
	{
		logo = ((LogoClosed)FindObjectOfType(typeof(LogoClosed))).gameObject;
		logo.transform.position = new Vector3(0, CameraManagerGlobal.guiCamera.transform.position.y, 0);
	}

	public void DestroyLogo()
	{
		if (logo) Destroy(logo);
		logo = null;
	}
}
