/*
 * Raises the logo manager's animation-complete event when called.
 */
using UnityEngine;

public class LogoClosed : MonoBehaviour
{
	public void TriggerLogoClosed()
    {
        Singleton<GameManager>.Instance.GetLogoManager().TriggerLogoAnimationCompleteEvent();
    }
}
