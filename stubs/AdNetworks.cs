// Stand-in for the three ad network SDKs (Unity Ads, AdMob, ironSource) behind the game's
// IAdNetwork: no ad is fetched. A network is ready once its delay of game time has passed, a full
// screen ad plays for AD_SECONDS of game time and answers with its result, and a banner shows
// until hidden. The most recent network of each name is in Latest, where a test may set its
// result or mark it not ready.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public abstract class StandInAdNetwork : IAdNetwork
{
	public static readonly Dictionary<string, StandInAdNetwork> Latest = new Dictionary<string, StandInAdNetwork>();
	public const int BANNER_HEIGHT = 150;
	public const float AD_SECONDS = 1;

	public ShowResult result = ShowResult.Finished;
	public bool notReady;

	readonly string networkName;
	readonly float readyTime;
	bool bannerShown;
	AdPlayer player;

	protected StandInAdNetwork(string networkName, float delay)
	{
		this.networkName = networkName;
		readyTime = Time.time + delay;
		Latest[networkName] = this;
	}

	public string GetName()
	{
		return networkName;
	}

	public bool IsReady(AdType type)
	{
		return !notReady && Time.time >= readyTime;
	}

	public void Show(AdType type, Action<ShowResult> onResult)
	{
		if (type == AdType.Banner)
		{
			bannerShown = true;
			return;
		}
		// As the SDKs do, callbacks come from an object of the network's own.
		if (player == null)
		{
			player = new GameObject(networkName + "Callbacks").AddComponent<AdPlayer>();
		}
		player.StartCoroutine(Play(onResult));
	}

	IEnumerator Play(Action<ShowResult> onResult)
	{
		yield return new WaitForSeconds(AD_SECONDS);
		onResult(result);
	}

	public int BannerHeight()
	{
		return bannerShown ? BANNER_HEIGHT : 0;
	}

	public void Hide()
	{
		bannerShown = false;
	}

	public void OnApplicationPause(bool pauseStatus)
	{
		// No SDK session here to pause or resume.
	}
}

public class AdPlayer : MonoBehaviour
{
}

public class UnityAds : StandInAdNetwork
{
	public UnityAds() : base("UnityAds", 0)
	{
	}
}

public class AdmobAds : StandInAdNetwork
{
	public AdmobAds(float delay) : base("Admob", delay)
	{
	}
}

public class IronSourceAds : StandInAdNetwork
{
	public IronSourceAds(float delay) : base("IronSource", delay)
	{
	}
}
