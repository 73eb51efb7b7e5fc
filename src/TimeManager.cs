using UnityEngine;

/// <summary>
/// The level clock, on scaled time: counts down from the time StartTimer was given and stops at 0,
/// or counts up from 0, while it runs.
/// </summary>
public class TimeManager : MonoBehaviour, ITimer
{
	private float startTime;
	private float currentTime;
	private bool positive = true;
	private bool running;

	/// <summary>
	/// Whole seconds as "mm:ss", rounded up, so a countdown shows 00:00 only once time is up.
	/// </summary>
	public static string FormatTime(float seconds)
	{
		int total = Mathf.CeilToInt(Mathf.Max(seconds, 0));
		return string.Format("{0:00}:{1:00}", total / 60, total % 60);
	}

	/// <summary>
	/// Switching the direction starts the count again: from 0 up, or from the start time down.
	/// </summary>
	public void SetPositiveOrNegativeCounter(bool positive = true)
	{
		this.positive = positive;
		ResetTimer();
	}

	/// <summary>
	/// Adds value seconds to the clock (a negative value takes them off).
	/// </summary>
	public void UpdateTime(float value)
	{
		currentTime = Mathf.Max(currentTime + value, 0);
	}

	public void ResetTimer()
	{
		currentTime = positive ? 0 : startTime;
	}

	public void StartTimer(float time)
	{
		startTime = time;
		ResetTimer();
		running = true;
	}

	public void PauseTimer()
	{
		running = false;
	}

	public void ResumeTimer()
	{
		running = true;
	}

	public void StopTimer()
	{
		running = false;
		ResetTimer();
	}

	public float GetFloatTime()
	{
		return currentTime;
	}

	public string GetFormatedTime(float timeInSeconds = -1)
	{
		return FormatTime(timeInSeconds < 0 ? currentTime : timeInSeconds);
	}

	private void Update()
	{
		if (!running)
		{
			return;
		}
		if (positive)
		{
			currentTime += Time.deltaTime;
		}
		else
		{
			currentTime = Mathf.Max(currentTime - Time.deltaTime, 0);
		}
	}
}
