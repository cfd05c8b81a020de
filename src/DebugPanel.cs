using UnityEngine;

public static class DebugPanel
{
	/// <summary>
	/// An alert meant for developers only.
	/// </summary>
	public static void ShowDevAlert(string message)
	{
		Debug.LogWarning("Dev alert: " + message);
	}
}
