/*
 * Drives the ad manager of a built scene through its public calls and checks the log lines, player
 * prefs and scene state that follow. Each test takes a scene from the inherited Scene helper and
 * advances game time with Frames or EngineHost.Step. Wall-clock timers are moved with MinutesPass
 * or by rewriting stored dates through GameUtils.SetPrefsDate. The FirebaseHelper.values weights
 * steer which network is picked, and each StandInAdNetwork entry's notReady and result fields
 * decide whether that network can show and how its ad ends. Remote values set with
 * RemoteSettings.Set are applied here by building the scene afterwards or by calling
 * RemoteSettings.ForceUpdate.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : GameTest
{
	/// <summary>
	/// Returns the text between the last "network=" and the next closing brace, so it names the
	/// network of the newest logged ad event; the 8 skips the length of "network=". For example,
	/// "...flow=PlaySlime, network=Admob}" gives "Admob".
	/// </summary>
	static string LastNetwork(string log)
	{
		log = log.Substring(log.LastIndexOf("network=") + 8);
		return log.Substring(0, log.IndexOf('}'));
	}

	/// <summary>
	/// Sets notReady on every network in StandInAdNetwork.Latest, so no network can show until this
	/// is called again with false.
	/// </summary>
	static void AllNotReady(bool notReady)
	{
		foreach (StandInAdNetwork net in StandInAdNetwork.Latest.Values)
		{
			net.notReady = notReady;
		}
	}

	[Fact]
	public void InterstitialPacingPerFlow()
	{
		MainScene scene = Scene();
		int done = 0;
		// Taken before the ad so the same source can be checked after the ad stops the music and
		// brings it back.
		AudioSource theme = scene.music.tracks[0].audioSource;
		// As the timings in DataTests.Music show, the second and third arguments act as the delay
		// and the fade length, so the theme starts at once and fades in over half a second.
		scene.music.FadeTo("theme", 0, 0.5f);
		Frames(1);

		// A Scene()-built scene starts with AdCreateCounter at 2 (see RemoteAdSettings), which is
		// the due step here. The ad shows, and after it ends the counter reads 0.
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Create, () => done++));
		Assert.Contains("AdShow {placement=Interstitial, flow=Create", Log);
		Assert.False(scene.slimer.slimeGraphics.activeSelf);
		Frames(0.7f);
		// During the ad the music is stopped: no track id and zero volume. After the AD_SECONDS
		// run, the slime graphics, the track and the full volume are all back, and the callback
		// has run once.
		Assert.Equal("", scene.music.TrackId);
		Assert.Equal(0, theme.volume);
		Frames(StandInAdNetwork.AD_SECONDS);
		Assert.Equal(1, done);
		Assert.True(scene.slimer.slimeGraphics.activeSelf);
		Assert.Equal("theme", scene.music.TrackId);
		Assert.Equal(1, theme.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("AdCreateCounter"));

		// Held back by the delay between ads, then due again once the counter has come round.
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Create));
		// A call refused because of the delay between ads leaves the counter where it was.
		Assert.Equal(0, PlayerPrefs.GetInt("AdCreateCounter"));
		MinutesPass(scene.ads, 1.5);
		// Once the delay is over, each refused call steps the counter, from 0 to 1 and then from 1
		// to 2. The third call finds it at the due step and shows.
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Create));
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Create));
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Create));

		// Quest ads step the create counter but hold at the due step below display level 4.
		MinutesPass(scene.ads, 1.5);
		PlayerPrefs.SetInt("QuestLevel", 2);
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Quest));
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Quest));
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Quest));
		// Three refused Quest calls leave the counter at 2, not 3, because it holds at the due
		// step.
		Assert.Equal(2, PlayerPrefs.GetInt("AdCreateCounter"));
		PlayerPrefs.SetInt("QuestLevel", 3);
		// At QuestLevel 3 the held due step is used at once, and the counter resets to 0.
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Quest));
		Assert.Contains("AdShow {placement=Interstitial, flow=Quest", Log);
		Assert.Equal(0, PlayerPrefs.GetInt("AdCreateCounter"));
	}

	[Fact]
	public void RewardedAdsAndTheirQuota()
	{
		MainScene scene = Scene();
		string calls = "";

		Assert.True(scene.ads.IsAvailable(AdFlow.BuySlime));
		// BuySlime is a rewarded flow, so its ad is placed as Rewarded rather than Interstitial.
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.BuySlime, () => calls += "ok "));
		Assert.Contains("AdShow {placement=Rewarded, flow=BuySlime", Log);
		// Only the next ad from the network that just showed returns Skipped. The BuySlime ad
		// already running still reports success, as the "ok " that comes first shows.
		StandInAdNetwork.Latest[LastNetwork(Log)].result = ShowResult.Skipped;
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Guess, () => calls += "ok ", null, () => calls += "skip "));
		Frames(StandInAdNetwork.AD_SECONDS + 0.2f);
		Assert.Equal("ok skip ", calls);
		Assert.Contains("AdDone {result=Skipped, placement=Rewarded, flow=Guess", Log);

		// Two per period: the third waits.
		Assert.False(scene.ads.IsAvailable(AdFlow.GetEnergy));
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.GetEnergy, () => calls += "ok "));

		// Moving the last rewarded time an hour back frees the quota for one more ad.
		GameUtils.SetPrefsDate("AdRewardedLastTime", DateTime.UtcNow.AddHours(-1));
		StandInAdNetwork.Latest[LastNetwork(Log)].result = ShowResult.Failed;
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.GetEnergy, () => calls += "ok ", () => calls += "error "));
		Frames(StandInAdNetwork.AD_SECONDS + 0.2f);
		// A Failed result calls only the error callback when one is given.
		Assert.Equal("ok skip error ", calls);
		GameUtils.SetPrefsDate("AdRewardedLastTime", DateTime.UtcNow.AddHours(-1));
		// The quota window is cleared again, yet GetEnergy stays unavailable because a failure
		// blocks rewarded ads for a stretch of game time (see RewardedQuotaPeriodAndFailureBlock).
		Assert.False(scene.ads.IsAvailable(AdFlow.GetEnergy));
	}

	[Fact]
	public void NetworkChoice()
	{
		// Set before the scene is built, so three rewarded shows in a row are within quota.
		RemoteSettings.Set("AD_REWARDED_PER_PERIOD", 10);
		MainScene scene = Scene();
		FirebaseHelper.values["AdProb_UnityAds"] = 0;
		FirebaseHelper.values["AdProb_Admob"] = 0;
		FirebaseHelper.values["AdProb_IronSource"] = 100;

		Assert.True(scene.ads.ShowIfAvailable(AdFlow.GetEnergy));
		Assert.Equal("IronSource", LastNetwork(Log));
		// With the only positively weighted network not ready, the choice falls back to UnityAds
		// even though its weight is 0.
		StandInAdNetwork.Latest["IronSource"].notReady = true;
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.GetEnergy));
		Assert.Equal("UnityAds", LastNetwork(Log));
		// A weight of -1 bars UnityAds entirely, which leaves Admob. Compare
		// NetworkFallbackSkipsBannedNetworks, where -0.05 and -0.1 do not bar a network.
		FirebaseHelper.values["AdProb_UnityAds"] = -1;
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.GetEnergy));
		Assert.Equal("Admob", LastNetwork(Log));
	}

	[Fact]
	public void PlayBanner()
	{
		MainScene scene = Scene();
		// Baseline bottom offset of the panel, used to check that the banner pushes the panel up
		// and Hide puts it back.
		float bottom = scene.bottomPanel.offsetMin.y;

		Assert.True(scene.ads.ShowIfAvailable(AdFlow.PlaySlime));
		Assert.Contains("AdShow {placement=Banner, flow=PlaySlime, network=UnityAds}", Log);
		Assert.Equal(StandInAdNetwork.BANNER_HEIGHT, AdManager.BannerHeight);
		Assert.Equal(bottom + StandInAdNetwork.BANNER_HEIGHT, scene.bottomPanel.offsetMin.y);

		// A banner network that stops being ready is replaced on the next frames.
		StandInAdNetwork.Latest["UnityAds"].notReady = true;
		// The first step ends the banner on the network that is no longer ready, and the second
		// step shows the banner again on Admob at the same height.
		EngineHost.Step(0.1f);
		Assert.Contains("AdDone {result=Finished, placement=Banner, flow=PlaySlime, network=UnityAds}", Log);
		EngineHost.Step(0.1f);
		Assert.Equal("Admob", LastNetwork(Log));
		Assert.Equal(StandInAdNetwork.BANNER_HEIGHT, AdManager.BannerHeight);

		scene.ads.Hide();
		Assert.Equal(0, AdManager.BannerHeight);
		Assert.Equal(bottom, scene.bottomPanel.offsetMin.y);
		Assert.Contains("AdDone {result=Finished, placement=Banner, flow=PlaySlime, network=Admob}", Log);
	}

	[Fact]
	public void RemoteAdSettings()
	{
		MainScene scene = Scene();
		// A Scene()-built scene starts the create counter at 2.
		Assert.Equal(2, PlayerPrefs.GetInt("AdCreateCounter"));

		RemoteSettings.Set("AD_CREATE_COUNTER_MAX", 5);
		RemoteSettings.Set("AD_REWARDED_PER_PERIOD", 4);
		RemoteSettings.ForceUpdate();
		// After ForceUpdate with a create max of 5, the counter reads 4, one below the new max.
		// The AdSettings event then logs every ad setting, including the ones left unchanged.
		Assert.Equal(4, PlayerPrefs.GetInt("AdCreateCounter"));
		Assert.Contains("Analytics event AdSettings {AD_CREATE_COUNTER_MAX=5, AD_CHANGE_COUNTER_MAX=5, AD_FUN_COUNTER_MAX=3, AD_IGNORE_CANCELS=True, AD_SHOW_PLAY_BANNER=True, AD_BANNER_MIN_HOURS=0, AD_REWARDED_PER_PERIOD=4, AD_REWARDED_PERIOD_MINUTES=20}", Log);
	}

	[Fact]
	public void NoAdsPurchase()
	{
		MainScene scene = Scene();
		IAPManager.Instance.NoAds = true;

		// Every AdFlow value is refused for both availability and showing, with no AdShow logged
		// and no banner. The create counter also stays at 2, so these refusals do not step
		// counters.
		foreach (AdFlow flow in Enum.GetValues(typeof(AdFlow)))
		{
			Assert.False(scene.ads.IsAvailable(flow));
			Assert.False(scene.ads.ShowIfAvailable(flow));
		}
		Frames(1);
		Assert.DoesNotContain("AdShow", Log);
		Assert.Equal(0, AdManager.BannerHeight);
		Assert.Equal(2, PlayerPrefs.GetInt("AdCreateCounter"));
	}

	[Fact]
	public void EuConsentStatus()
	{
		GDPRValidation.error = "timeout";
		MainScene scene = Scene();
		Frames(0.2f);
		// A validation error is logged with isEU=False, and the status stays Waiting rather than
		// No.
		Assert.Contains("Analytics event AdGDPR {isEU=False, error=timeout}", Log);
		Assert.Equal(AdManager.EUStat.Waiting, scene.ads.GetUserEUStatus());

		GDPRValidation.error = null;
		GDPRValidation.isEU = true;
		// With the error cleared, the status is still Waiting at 59.2 s of game time and Yes by
		// 60.7 s, so the next check falls between those times.
		Frames(59);
		Assert.Equal(AdManager.EUStat.Waiting, scene.ads.GetUserEUStatus());
		Frames(1.5f);
		Assert.Equal(AdManager.EUStat.Yes, scene.ads.GetUserEUStatus());
	}

	[Fact]
	public void SkipOfACreateAd()
	{
		MainScene scene = Scene();
		// With the default AD_IGNORE_CANCELS=True logged in RemoteAdSettings, Cancel moves the
		// create counter from 2 back to 1. One refused call is then needed before the next ad
		// shows.
		scene.ads.Cancel(AdFlow.Create);
		Assert.Equal(1, PlayerPrefs.GetInt("AdCreateCounter"));
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Create));
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Create));
	}

	[Fact]
	public void AdCountersWrapAndKeepADueSlot()
	{
		MainScene scene = Scene();
		// Starting values in a Scene()-built scene are Change counter 4 and fun counter 1.
		Assert.Equal(4, PlayerPrefs.GetInt("AdChangeCounter"));
		Assert.Equal(1, PlayerPrefs.GetInt("AdFunCounter"));

		AllNotReady(true);
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Change));
		Assert.Contains("Analytics event AdNotReady {placement=Interstitial, flow=Change}", Log);
		// A Change refused only because no network is ready logs AdNotReady and keeps the counter
		// at its due step of 4.
		Assert.Equal(4, PlayerPrefs.GetInt("AdChangeCounter"));
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Colorize));
		// Colorize steps the fun counter from 1 to 2. Greenscreen later shows from that same
		// counter and resets it to 0.
		Assert.Equal(2, PlayerPrefs.GetInt("AdFunCounter"));

		AllNotReady(false);
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Change));
		Assert.Equal(0, PlayerPrefs.GetInt("AdChangeCounter"));
		MinutesPass(scene.ads, 1.5);
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Greenscreen));
		Assert.Equal(0, PlayerPrefs.GetInt("AdFunCounter"));
	}

	[Fact]
	public void AdCountersFollowRemoteMaxAndSessions()
	{
		MainScene scene = Scene();
		RemoteSettings.Set("AD_CHANGE_COUNTER_MAX", 2);
		RemoteSettings.Set("AD_IGNORE_CANCELS", false);
		// Called twice before the Change counter is read, and the counter ends at 1, one below the
		// new max of 2.
		RemoteSettings.ForceUpdate();
		RemoteSettings.ForceUpdate();
		Assert.Equal(1, PlayerPrefs.GetInt("AdChangeCounter"));
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Change));
		Assert.Equal(0, PlayerPrefs.GetInt("AdChangeCounter"));
		scene.ads.Cancel(AdFlow.Create);
		// With AD_IGNORE_CANCELS false, Cancel leaves the create counter at 2.
		Assert.Equal(2, PlayerPrefs.GetInt("AdCreateCounter"));

		// A pause stores the session time; counters reset only after more than 4 hours away.
		EngineHost.Pause(true);
		EngineHost.Pause(false);
		// A pause and resume with no time away leave the counter at 0, as Change just showed.
		Assert.Equal(0, PlayerPrefs.GetInt("AdChangeCounter"));
		EngineHost.Pause(true);
		GameUtils.SetPrefsDate("lastSessionTime", DateTime.UtcNow.AddHours(-4.1));
		EngineHost.Pause(false);
		// More than 4 hours away puts the counter back at 1, one below the Change max of 2.
		Assert.Equal(1, PlayerPrefs.GetInt("AdChangeCounter"));
	}

	[Fact]
	public void RewardedQuotaPeriodAndFailureBlock()
	{
		MainScene scene = Scene();
		int ok = 0;

		// Two per 20 minutes of wall clock: one each 10 minutes.
		GameUtils.SetPrefsDate("AdRewardedLastTime", DateTime.UtcNow.AddMinutes(-9));
		Assert.False(scene.ads.IsAvailable(AdFlow.GetEnergyBackup));
		GameUtils.SetPrefsDate("AdRewardedLastTime", DateTime.UtcNow.AddMinutes(-11));
		StandInAdNetwork.Latest["UnityAds"].result = ShowResult.Failed;
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.GetEnergyBackup, () => ok++));
		// The stored time reads about one minute ago, not now. That fits the stored time moving
		// forward by one 10-minute slot, from 11 minutes ago to 1 minute ago.
		Assert.InRange((DateTime.UtcNow - GameUtils.GetPrefsDate("AdRewardedLastTime", DateTime.MinValue)).TotalMinutes, 0.9, 1.1);
		Frames(StandInAdNetwork.AD_SECONDS + 0.2f);
		// A Failed ad given no error callback still runs its success callback.
		Assert.Equal(1, ok);

		// 90 s of game time without rewarded ads; interstitials go on.
		GameUtils.SetPrefsDate("AdRewardedLastTime", DateTime.UtcNow.AddHours(-1));
		// Together with the ad's run time, this is still short of 90 s since the failure, so both
		// rewarded flows stay blocked while Create remains possible.
		Frames(88);
		Assert.False(scene.ads.IsAvailable(AdFlow.BuySlime));
		Assert.False(scene.ads.IsAvailable(AdFlow.GetEnergyBackup));
		MinutesPass(scene.ads, 1.5);
		Assert.True(scene.ads.IsAvailable(AdFlow.Create));
		Frames(3);
		Assert.True(scene.ads.IsAvailable(AdFlow.BuySlime));

		// A remote count of 0 becomes 1: one ad per 20 minutes.
		RemoteSettings.Set("AD_REWARDED_PER_PERIOD", 0);
		RemoteSettings.ForceUpdate();
		Assert.Contains("Error: AD_REWARDED_PER_PERIOD can't be 0.  Changed to 1.", Log);
		Assert.True(scene.ads.IsAvailable(AdFlow.BuySlime));
	}

	[Fact]
	public void NetworkFallbackSkipsBannedNetworks()
	{
		RemoteSettings.Set("AD_REWARDED_PER_PERIOD", 10);
		MainScene scene = Scene();
		// Small negative weights such as -0.05 still let a network serve as a fallback, while -1
		// bars it. IronSource is not ready, so UnityAds is used.
		FirebaseHelper.values["AdProb_UnityAds"] = -0.05f;
		FirebaseHelper.values["AdProb_Admob"] = -1;
		FirebaseHelper.values["AdProb_IronSource"] = 50;
		StandInAdNetwork.Latest["IronSource"].notReady = true;

		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Guess));
		Assert.Equal("UnityAds", LastNetwork(Log));
		StandInAdNetwork.Latest["UnityAds"].notReady = true;
		// With UnityAds also not ready and Admob barred, no rewarded network is left, so Guess is
		// unavailable.
		Assert.False(scene.ads.IsAvailable(AdFlow.Guess));
		FirebaseHelper.values["AdProb_Admob"] = -0.1f;
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.Guess));
		Assert.Equal("Admob", LastNetwork(Log));
	}

	[Fact]
	public void BannerOnlyForInstallsFrom360()
	{
		MainScene scene = Scene();
		// Installs whose first version is 3.5.9 get no PlaySlime banner, while 3.6.1 does.
		PlayerPrefs.SetString("firstVersion", "3.5.9");
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.PlaySlime));
		PlayerPrefs.SetString("firstVersion", "3.6.1");
		Assert.True(scene.ads.ShowIfAvailable(AdFlow.PlaySlime));
		Assert.Equal(StandInAdNetwork.BANNER_HEIGHT, AdManager.BannerHeight);
	}

	[Fact]
	public void FirstRunInstall()
	{
		// Built without the Scene helper, so the counters hold their first-install values: 1, 2
		// and 1.
		MainScene scene = MainScene.Build();
		scene.Activate();
		EngineHost.Step(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("AdCreateCounter"));
		Assert.Equal(2, PlayerPrefs.GetInt("AdChangeCounter"));
		Assert.Equal(1, PlayerPrefs.GetInt("AdFunCounter"));

		// Admob and IronSource wait 20 s of game time; interstitials 20 s of wall clock.
		StandInAdNetwork.Latest["UnityAds"].notReady = true;
		// Admob is available only after more than 19.5 s of game time, once UnityAds is not ready.
		Frames(19.5f);
		Assert.False(scene.ads.IsAvailable(AdFlow.BuySlime));
		Frames(1);
		Assert.True(scene.ads.IsAvailable(AdFlow.BuySlime));
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Change));
		Assert.Equal(2, PlayerPrefs.GetInt("AdChangeCounter"));
		MinutesPass(scene.ads, 0.4);
		// After 24 s of wall clock the interstitial wait is over. The call is still refused, but
		// it steps the Change counter from 2 to 3.
		Assert.False(scene.ads.ShowIfAvailable(AdFlow.Change));
		Assert.Equal(3, PlayerPrefs.GetInt("AdChangeCounter"));
		Assert.Equal(AdManager.EUStat.No, scene.ads.GetUserEUStatus());
	}
}
