using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with fresh prefs and services, and reads the game's log.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		EngineHost.Reset();
		ProductTester.Instance = null;
		IAPManager.Instance.NoAds = false;
		FirebaseHelper.values.Clear();
		GDPRValidation.error = null;
		GDPRValidation.isEU = false;
		StandInAdNetwork.Latest.Clear();
		Economics.EconomicsMode = Economics.Mode.None;
		ResizeBySafeAreaTop.DEBUG = false;
		InfoPanel.height = 0;
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected string Log { get { return log.ToString(); } }

	protected static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.1f)
		{
			EngineHost.Step(0.1f);
		}
	}

	/// <summary>
	/// Moves the last ad back, as if that many minutes of wall time had passed since it.
	/// </summary>
	protected static void MinutesPass(AdManager ads, double minutes)
	{
		FieldInfo last = typeof(AdManager).GetField("lastAdTime", BindingFlags.NonPublic | BindingFlags.Instance);
		last.SetValue(ads, ((DateTime)last.GetValue(ads)).AddMinutes(-minutes));
	}

	/// <summary>
	/// The main scene of a returning player whose first run was the given hours ago, on 3.6.0.
	/// </summary>
	protected static MainScene Scene(double hoursSinceFirstRun = 48)
	{
		GameUtils.SetPrefsDate("firstRunTime", DateTime.UtcNow.AddHours(-hoursSinceFirstRun));
		PlayerPrefs.SetString("firstVersion", "3.6.0");
		MainScene scene = MainScene.Build();
		scene.Activate();
		EngineHost.Step(0.1f);
		return scene;
	}
}
