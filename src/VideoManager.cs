using UnityEngine;

// SKELETON
public class VideoManager : MonoBehaviour, IVideo
{
	public event VideoComplete onVideoComplete;
	public void TriggerVideoCompleteEvent() { }
	public void ShowVideo() { }
	public void DestroyVideo() { }
}
