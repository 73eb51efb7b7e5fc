using UnityEngine;

// SKELETON
public class TimeManager : MonoBehaviour, ITimer
{
	public static string FormatTime(float seconds) { return ""; }
	public void SetPositiveOrNegativeCounter(bool positive = true) { }
	public void UpdateTime(float value) { }
	public void ResetTimer() { }
	public void StartTimer(float time) { }
	public void PauseTimer() { }
	public void ResumeTimer() { }
	public void StopTimer() { }
	public float GetFloatTime() { return 0; }
	public string GetFormatedTime(float timeInSeconds = -1) { return ""; }
}
