using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Daily replay bonus: one bonus per calendar day; playing on consecutive days raises the streak day.
/// </summary>
public class ReplayBonusManager
{
	const string dateKey = "ReplayBonusDate";
	const string dayKey = "ReplayBonusDay";
	const string dateFormat = "yyyy-MM-dd";
	// RewardPopUp knows six rewards; from the sixth day on the streak stays there.
	const int lastDay = 6;

	/// <summary>
	/// Returns the wait until the next bonus as "hh:mm:ss" when today's bonus was already given;
	/// otherwise records today as the bonus day and returns the streak day: 0 on a first day or
	/// after a missed day, one more for each day played in a row.
	/// </summary>
	public static string GetTimeDifference()
	{
		DateTime now = DateTime.Now;
		DateTime last;
		bool played = DateTime.TryParseExact(PlayerPrefs.GetString(dateKey), dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out last);

		if (played && last == now.Date)
		{
			TimeSpan left = now.Date.AddDays(1) - now;
			return string.Format("{0:00}:{1:00}:{2:00}", left.Hours, left.Minutes, left.Seconds);
		}

		int day = 0;
		if (played && last == now.Date.AddDays(-1))
		{
			day = Mathf.Min(PlayerPrefs.GetInt(dayKey) + 1, lastDay);
		}
		PlayerPrefs.SetString(dateKey, now.Date.ToString(dateFormat, CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt(dayKey, day);
		PlayerPrefs.Save();
		return day.ToString();
	}
}
