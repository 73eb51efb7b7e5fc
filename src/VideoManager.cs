using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the publisher video full screen. The engine holds the game while the movie plays, so the
/// video is over when the game runs again: onVideoComplete comes on the next frame.
/// </summary>
public class VideoManager : MonoBehaviour, IVideo
{
	private const string videoFile = "PublisherVideo.mp4";

	public event VideoComplete onVideoComplete;

	public void TriggerVideoCompleteEvent()
	{
		if (onVideoComplete != null) onVideoComplete();
	}

	public void ShowVideo()
	{
		Handheld.PlayFullScreenMovie(videoFile, Color.black, FullScreenMovieControlMode.CancelOnInput);
		StartCoroutine(VideoEnded());
	}

	private IEnumerator VideoEnded()
	{
		yield return null;
		TriggerVideoCompleteEvent();
	}

	public void DestroyVideo()
	{
		Destroy(this);
	}
}
