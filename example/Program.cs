// Plays the host's part that Unity plays on a device: builds the main scene, steps frames and
// delivers a short fixed run of a player's inputs, printing after each what the screen shows.
// The game's own log lines go to the console as they are written.
using System;
using UnityEngine;

static class Program
{
	static MainScene scene;

	static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 1f / 30)
		{
			EngineHost.Step(1f / 30);
		}
	}

	static void Screenshot(string input)
	{
		Console.WriteLine("--- after: " + input);
		Console.WriteLine("    notification: " + (scene.slimer.notification.activeSelf ? scene.slimer.notificationText.text : "(hidden)"));
		AlbumCard zoomed = scene.zoom.zoomedCard;
		Console.WriteLine("    zoom view: " + (zoomed.gameObject.activeInHierarchy && zoomed.Element != null ? zoomed.Element.name : "(closed)"));
		Console.WriteLine("    banner height: " + AdManager.BannerHeight + ", bottom panel bottom: " + scene.bottomPanel.offsetMin.y);
		Console.WriteLine("    music: " + (scene.music.TrackId == string.Empty ? "(silent)" : scene.music.TrackId)
			+ ", slime shown: " + scene.slimer.slimeGraphics.activeSelf);
	}

	static void Main()
	{
		// The device's PlayerPrefs: a returning player, first run two days ago on version 3.6.0.
		GameUtils.SetPrefsDate("firstRunTime", DateTime.UtcNow.AddDays(-2));
		PlayerPrefs.SetString("firstVersion", "3.6.0");

		scene = MainScene.Build();
		scene.Activate();
		Frames(0.5f);
		// The title screen starts its music.
		MusicManager.Instance.FadeTo("theme", 0, 0.5f);
		Frames(1);
		scene.card.Set(CreateData.Instance.allProtos["Glitter"]);
		CreateData.Instance.allProtos["Glitter"].IsNew = true;
		CreateElementDeco beads = CreateData.Instance.allDecos["Beads"];
		beads.IsLockedInAlbum = true;
		scene.lockedCard.Set(beads);
		Frames(0.1f);
		Screenshot("start");

		scene.card.Zoom();
		Frames(0.1f);
		Screenshot("tap on the Glitter card");

		scene.lockedCard.Zoom();
		Frames(0.1f);
		Screenshot("tap on the locked Beads card");
		Frames(1);

		bool shown = scene.ads.ShowIfAvailable(AdFlow.Create, () => Console.WriteLine("    Create ad done, the slime is made"));
		Console.WriteLine("    Create ad shown: " + shown);
		Frames(0.6f);
		Screenshot("create a slime, the ad playing");
		Frames(1.5f);
		Screenshot("create a slime, the ad over");

		scene.ads.ShowIfAvailable(AdFlow.PlaySlime);
		Frames(0.1f);
		Screenshot("play with the slime");
		scene.ads.Hide();
		Frames(0.1f);
		Screenshot("leave play");

		EngineHost.Pause(true);
		EngineHost.Pause(false);
		Frames(0.1f);
		Screenshot("pause and resume");
		Console.WriteLine("Product tests: " + ProductTester.Instance.GetTestSummaryString());
	}
}
