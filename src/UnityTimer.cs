using UnityEngine;

/// <summary>
/// Measures real time, from its start or its last Reset.
/// </summary>
public class UnityTimer
{
	protected float startTime;

	public static UnityTimer Start()
	{
		UnityTimer timer = new UnityTimer();
		timer.startTime = Time.realtimeSinceStartup;
		return timer;
	}

	public float Duration { get { return Time.realtimeSinceStartup - startTime; } }

	public float Total { get { return Duration; } }

	public float Reset()
	{
		float total = Total;
		startTime = Time.realtimeSinceStartup;
		return total;
	}
}
