using UnityEngine;

// SKELETON
public class LogoManager : MonoBehaviour, ILogo
{
	public event LogoAnimationComplete onLogoAnimationComplete;
	public void TriggerLogoAnimationCompleteEvent() { }
	public void ShowLogo() { }
	public void DestroyLogo() { }
}
