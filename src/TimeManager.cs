using System;
using UnityEngine;

public static class TimeManager {

	/// <summary>
	/// The clock's current local time.
	/// </summary>
	public static DateTime GetCurrentDateTime() {
		return DateTime.Now;
	}
}
