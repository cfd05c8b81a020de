using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class AdManager : MonoBehaviour {

	public enum EUStat {
		Waiting,
		No,
		Yes
	}
	private const string AD_IS_EU_KEY = "AdIsEU";
	private const string ADMOB_PUBLISHER_ID = "pub-0000000000000000";
	public static readonly bool DEBUG_ADS_FORCE_SHOW = false;
	int debugNetCounter = 0;

	
	/// Show interstitial every X times level is created.
	private const string AD_CHANGE_COUNTER_KEYNAME = "AdChangeCounter";
	private const string AD_CREATE_COUNTER_KEYNAME = "AdCreateCounter";
	private const string AD_FUN_COUNTER_KEYNAME = "AdFunCounter";


	public static AdManager Instance {
		get { return instance; }
	}

	static AdManager instance;  //We are sure no more than one instance (gameobject) of this class will be there.

	private bool AD_IGNORE_CANCELS = true;
	private int AD_CREATE_COUNTER_MAX;

	private int AD_CHANGE_COUNTER_MAX;
	private int AD_FUN_COUNTER_MAX;
	private int AD_CREATES_BEFORE_FIRST_AD;
	private int AD_CHANGES_BEFORE_FIRST_AD;
	private int AD_FUN_BEFORE_FIRST_AD;
	private float AD_DELAY_MINUTES;
	private float AD_INITIAL_DELAY_MINUTES;
	bool AD_SHOW_PLAY_BANNER = true;
	int AD_BANNER_MIN_HOURS;
	int AD_REWARDED_PER_PERIOD;
	float AD_REWARDED_PERIOD_MINUTES;


	Dictionary<AdFlow, AdType> FlowToType;

	List<IAdNetwork> networks;
	float nextAllowedRewardedTime =0;
	DateTime lastAdTime;
	IAdNetwork activeBannerNet; //Leave this network active, and don't show others. (IN addition to only showing on change screen).
	bool bannerRequested;
	AdFlow bannerFlow;
	protected bool isPlayingAd;

	public bool IsPlayingAd => isPlayingAd;


	public static int BannerHeight {
		get {
			if (instance != null && instance.activeBannerNet != null)
				return instance.activeBannerNet.BannerHeight ();
			return 0;
		}
	}


	void Awake() {
		// A second AdManager logs an error and stays uninitialised, but its Start still runs.
		if (instance != null) {
			Debug.LogError ("Multiple AdManager objects found in: " + gameObject.name);
			return;
		}
		instance = this;
		InitEUStatus ();
		FlowToType = new Dictionary<AdFlow, AdType>() {
			{ AdFlow.Change, AdType.Interstitial },
			{ AdFlow.Create, AdType.Interstitial },
			{ AdFlow.Quest, AdType.Interstitial },
			{ AdFlow.Colorize, AdType.Interstitial },
			{ AdFlow.Greenscreen, AdType.Interstitial },
			{ AdFlow.BuySlime, AdType.Rewarded },
			{ AdFlow.Guess, AdType.Rewarded },
			{ AdFlow.GetEnergy, AdType.Rewarded },
			{ AdFlow.GetEnergyBackup, AdType.Interstitial },
			{ AdFlow.PlaySlime, AdType.Banner },
		};
	}

	
	// Use this for initialization
	void Start () {

		//Create network objects:
		float delay = (Slimer.Instance.IsFirstRun) ? 20 : 0;
		networks = new List<IAdNetwork> () {
			new UnityAds (),
			new AdmobAds (delay),
			new IronSourceAds (delay),
		};

		RemoteSettings.Updated += RemoteSettingsUpdated;

		if (DEBUG_ADS_FORCE_SHOW) {
			DebugPanel.ShowDevAlert ("DEBUG_ADS_FORCE_SHOW");
		}
		InitAds ();

		//Init initial variables:
		lastAdTime = DateTime.UtcNow.AddMinutes (AD_INITIAL_DELAY_MINUTES - AD_DELAY_MINUTES);
		if (Application.isEditor)
			lastAdTime = lastAdTime.AddMinutes (-5);
	}


	public void Update() {
		// Polls every frame without sending failure events, so missing banners do not flood
		// analytics.
		UpdateBannerView (false);
	}


	public void UpdateBannerView(bool sendFailureEvents = true) {
		bool hideBanner = false;
		if (bannerRequested) {
			if (activeBannerNet == null) {
				// Passes performChanges as false, so banner checks never touch the counters.
				IAdNetwork readyNet = GetNetworkIfAvailable (bannerFlow, false, sendFailureEvents);
				if (readyNet != null) {
					AdShowEvent (bannerFlow, readyNet);
					readyNet.Show (AdType.Banner, null);
					activeBannerNet = readyNet;
					Slimer.Instance.ResizePanels ();
				}
			} else if (!activeBannerNet.IsReady (AdType.Banner)) {
				hideBanner = true;
			}

		} else if (!bannerRequested && activeBannerNet != null) {
			hideBanner = true;
		}
		if (hideBanner) {
			// Banner close is logged as Finished because banners have no show result.
			AdDoneEvent (bannerFlow, activeBannerNet, UnityEngine.Advertisements.ShowResult.Finished);
			activeBannerNet.Hide ();
			activeBannerNet = null;
			Slimer.Instance.ResizePanels ();
		}    
	}

	void AdShowEvent(AdFlow flow, IAdNetwork net) {
		AdType type = FlowToType [flow];
		string eventName = "AdShow";
		var par = new Dictionary<string, object> {
			{ "placement", type.ToString () },
			{ "flow", flow.ToString () },
			{ "network", net.GetName () },
		};
		Slimer.AnalyticsEvent (eventName, par);
	}

	void AdDoneEvent(AdFlow flow, IAdNetwork net, UnityEngine.Advertisements.ShowResult result) {
		AdType type = FlowToType [flow];
		string netName = (net != null) ? net.GetName () : "None";
		string eventName = "AdDone";
		var par = new Dictionary<string, object> {
			{ "result", result.ToString() },
			{ "placement", type.ToString () },
			{ "flow", flow.ToString () },
			{ "network", netName },
		};
		Slimer.AnalyticsEvent (eventName, par);
	}

	public void RemoteSettingsUpdated() {
		InitAds ();
		string eventName = "AdSettings";
		var par = new Dictionary<string, object> {
			{ "AD_CREATE_COUNTER_MAX", AD_CREATE_COUNTER_MAX.ToString () },
			{ "AD_CHANGE_COUNTER_MAX", AD_CHANGE_COUNTER_MAX.ToString () },
			{ "AD_FUN_COUNTER_MAX", AD_FUN_COUNTER_MAX.ToString () },
			{ "AD_IGNORE_CANCELS", AD_IGNORE_CANCELS.ToString () },
			{ "AD_SHOW_PLAY_BANNER", AD_SHOW_PLAY_BANNER.ToString () },
			{ "AD_BANNER_MIN_HOURS", AD_BANNER_MIN_HOURS.ToString () },
			{ "AD_REWARDED_PER_PERIOD", AD_REWARDED_PER_PERIOD.ToString () },
			{ "AD_REWARDED_PERIOD_MINUTES", AD_REWARDED_PERIOD_MINUTES.ToString () },
		};
		Slimer.AnalyticsEvent (eventName, par);
	}

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			//Pause
		}
		else {
			//Resume
			InitAds ();
		}
		if (networks != null) {
			foreach (IAdNetwork net in networks) {
				net.OnApplicationPause (pauseStatus);
			}
		}
	}

	/// <summary>
	/// When a remote max changes, the stored counter is shifted by the same amount so the number of
	/// steps left before the next ad is kept. Example: max 3 to 5 with counter 1 gives counter 3,
	/// still two steps before the trigger at max - 1. A previous max of 0 means nothing has been
	/// read yet, so no shift happens.
	/// </summary>
	protected void ReadMaxAndFixCounter(ref int max, int maxDef, string maxKey, string counterKey) {
		int prevMax = max;
		max = RemoteSettings.GetInt (maxKey, maxDef);
		//Remote setting change, fix counter:
		if (prevMax != 0 && prevMax != max && PlayerPrefs.HasKey (counterKey))
			PlayerPrefs.SetInt (counterKey, PlayerPrefs.GetInt (counterKey) + (max - prevMax));
	}

	public void InitAds(){
		double hoursSinceFirstRun = (DateTime.UtcNow - Slimer.Instance.firstRunTime).TotalHours;

		ReadMaxAndFixCounter (ref AD_CREATE_COUNTER_MAX, 3, "AD_CREATE_COUNTER_MAX", AD_CREATE_COUNTER_KEYNAME);
		ReadMaxAndFixCounter (ref AD_CHANGE_COUNTER_MAX, 5, "AD_CHANGE_COUNTER_MAX", AD_CHANGE_COUNTER_KEYNAME);
		ReadMaxAndFixCounter (ref AD_FUN_COUNTER_MAX, 3, "AD_FUN_COUNTER_MAX", AD_FUN_COUNTER_KEYNAME);

		AD_IGNORE_CANCELS = RemoteSettings.GetBool ("AD_IGNORE_CANCELS", true);
		AD_SHOW_PLAY_BANNER = RemoteSettings.GetBool ("AD_SHOW_PLAY_BANNER", true);
		AD_BANNER_MIN_HOURS = RemoteSettings.GetInt ("AD_BANNER_MIN_HOURS", 0);
		AD_REWARDED_PER_PERIOD = RemoteSettings.GetInt ("AD_REWARDED_PER_PERIOD", 2);
		AD_REWARDED_PERIOD_MINUTES = RemoteSettings.GetFloat ("AD_REWARDED_PERIOD_MINUTES", 20);

		// A count of 0 would divide by zero in the rewarded quota check.
		if (AD_REWARDED_PER_PERIOD == 0) {
			AD_REWARDED_PER_PERIOD = 1;
			Debug.LogError ("AD_REWARDED_PER_PERIOD can't be 0.  Changed to 1.");
		}

		AD_CREATES_BEFORE_FIRST_AD = 2;
		AD_CHANGES_BEFORE_FIRST_AD = 3;
		AD_FUN_BEFORE_FIRST_AD = 2;
		AD_DELAY_MINUTES = 1.3f;
		AD_INITIAL_DELAY_MINUTES = 0.33333334f;

		if (hoursSinceFirstRun > 8) {
			AD_CREATES_BEFORE_FIRST_AD = 1;
			AD_CHANGES_BEFORE_FIRST_AD = 1;
			AD_INITIAL_DELAY_MINUTES = 0;
		}

		double hoursSinceLastSession = (DateTime.UtcNow.Subtract (GameUtils.GetPrefsDate ("lastSessionTime", DateTime.UtcNow)).TotalHours);

		// Initialize counter of create / change (if missing):
		if (!PlayerPrefs.HasKey (AD_CREATE_COUNTER_KEYNAME) || hoursSinceLastSession > 4) {
			// Counters start at max minus the "before first ad" value, so the first ad comes that
			// many steps in. Example: create max 3 and 2 before first ad gives a start of 1, and
			// the ad is due on the second create. They reset when missing or after a gap of more
			// than 4 hours since the last session.
			PlayerPrefs.SetInt (AD_CREATE_COUNTER_KEYNAME, AD_CREATE_COUNTER_MAX - AD_CREATES_BEFORE_FIRST_AD);
			PlayerPrefs.SetInt (AD_CHANGE_COUNTER_KEYNAME, AD_CHANGE_COUNTER_MAX - AD_CHANGES_BEFORE_FIRST_AD);
			PlayerPrefs.SetInt (AD_FUN_COUNTER_KEYNAME, AD_FUN_COUNTER_MAX - AD_FUN_BEFORE_FIRST_AD);
		}
	}

	bool RequestAdChange (bool modifyCounters, IAdNetwork readyNet) {
		if (DEBUG_ADS_FORCE_SHOW) {
			return true;
		}
		//Create increment counter:
		int cidx = PlayerPrefs.GetInt(AD_CHANGE_COUNTER_KEYNAME, 0);
		// The ad triggers once the counter reaches max - 1, so with max 5 every fifth call returns
		// true. The counter wraps to 0 after that.
		bool res = (cidx >= (AD_CHANGE_COUNTER_MAX - 1));

		if (modifyCounters) {
			// When an ad is due but no network is ready, the counter stays put so the next call
			// tries again instead of losing the slot.
			if (res && readyNet == null); //Wanted to show an ad, but couldn't, so don't simulate an ad display and don't reset.
			else { //Guaranteed ad of failure => reset counter.
				cidx++;
				if (cidx >= AD_CHANGE_COUNTER_MAX)
					cidx = 0;
				PlayerPrefs.SetInt (AD_CHANGE_COUNTER_KEYNAME, cidx);
			}
		}
		return res;
	}
	bool RequestAdCreate (bool modifyCounters, IAdNetwork readyNet) {
		if (DEBUG_ADS_FORCE_SHOW) {
			return true;
		}
		//Create increment counter:
		int cidx = PlayerPrefs.GetInt(AD_CREATE_COUNTER_KEYNAME, 0);
		bool res = (cidx >= (AD_CREATE_COUNTER_MAX - 1));

		if (modifyCounters) {
			if (res && readyNet == null); //Wanted to show an ad, but couldn't, so don't simulate an ad display and don't reset.
			else { //Guaranteed ad of failure => reset counter.
				cidx++;
				if (cidx >= AD_CREATE_COUNTER_MAX)
					cidx = 0;
				PlayerPrefs.SetInt (AD_CREATE_COUNTER_KEYNAME, cidx);
			}
		}
		return res;
	}
	bool RequestAdFun (bool modifyCounters, IAdNetwork readyNet) {
		if (DEBUG_ADS_FORCE_SHOW) {
			return true;
		}
		//Create increment counter:
		int cidx = PlayerPrefs.GetInt(AD_FUN_COUNTER_KEYNAME, 0);
		bool res = (cidx >= (AD_FUN_COUNTER_MAX - 1));

		if (modifyCounters) {
			if (res && readyNet == null); //Wanted to show an ad, but couldn't, so don't simulate an ad display and don't reset.
			else { //Guaranteed ad of failure => reset counter.
				cidx++;
				if (cidx >= AD_FUN_COUNTER_MAX)
					cidx = 0;
				PlayerPrefs.SetInt (AD_FUN_COUNTER_KEYNAME, cidx);
			}
		}
		return res;
	}
	bool RequestAdRewarded(bool modifyCounters, IAdNetwork readyNet) {
		if (readyNet == null)
			return false;
		if (Time.time < nextAllowedRewardedTime)
			return false;

		DateTime dtNow = DateTime.UtcNow;

		DateTime dtMax = dtNow.AddMinutes (-AD_REWARDED_PERIOD_MINUTES);
		DateTime dtLastAd = GameUtils.GetPrefsDate("AdRewardedLastTime", dtMax);
		if (dtLastAd < dtMax)
			dtLastAd = dtMax;
		Debug.Log (">>>>>>>>>>>> TotalMinutes: " + (dtNow - dtLastAd).TotalMinutes);
		// Allows one rewarded ad per period / count minutes, with unused time capped at one full
		// period. Example: 20 minutes and 2 ads gives 10 minutes per ad; after a long gap the
		// stored time moves forward by 10 from (now - 20), so one more ad is allowed right away.
		if ((dtNow - dtLastAd).TotalMinutes >= AD_REWARDED_PERIOD_MINUTES / AD_REWARDED_PER_PERIOD) {
			if (modifyCounters) {
				dtLastAd = dtLastAd.AddMinutes (AD_REWARDED_PERIOD_MINUTES / AD_REWARDED_PER_PERIOD);
				GameUtils.SetPrefsDate ("AdRewardedLastTime", dtLastAd);
			}
			return true;
		}

		return false;
	}
	bool RequestAdQuest(bool modifyCounters, IAdNetwork readyNet) {
		///Implies: level, level complete.
		if (QuestManager.Instance.GetCurrentDisplayLevel () < 4) {
			readyNet = null;
			// Below display level 4, the create counter still advances, but because the network is
			// passed as null it never resets on a due ad, and no ad is shown.
			RequestAdCreate (modifyCounters, readyNet);
			return false;
		}
		return RequestAdCreate (modifyCounters, readyNet);
	}

	public void Cancel (AdFlow flow) {
		if (AD_IGNORE_CANCELS) {
			if (flow == AdFlow.Create) { //Move counter back (this represents a skip, and we want max).
				// A skipped create moves the counter back by one, so it can go negative and the
				// next ad comes a step later.
				int wc = PlayerPrefs.GetInt (AD_CREATE_COUNTER_KEYNAME, 0) - 1;
				PlayerPrefs.SetInt (AD_CREATE_COUNTER_KEYNAME, wc);
			}
		
		}
	}

    private bool IsAdAllowed(AdFlow flow, bool performChanges) {
        if (IAPManager.Instance.NoAds)
            return false;
        if (flow == AdFlow.PlaySlime) { //Wrong flow direction. Whatever :\
            if (Slimer.Instance.IsFirstVersionBefore("3.6.0")) {
                return false;
            }
            else
                return AD_SHOW_PLAY_BANNER;

		}
        AdType adType = FlowToType[flow];
		//Rewarded ads skip the delay check:
		if (adType == AdType.Rewarded || flow == AdFlow.GetEnergyBackup)
			return true;
		//Check time is big enough:
		if (Application.isEditor) {
			TimeSpan difEd = DateTime.UtcNow - lastAdTime;
			return difEd.TotalMinutes >= 0.1f;
		}
		return (DateTime.UtcNow - lastAdTime).TotalMinutes >= AD_DELAY_MINUTES;
	}
	IAdNetwork GetNetworkIfAvailable(AdFlow flow, bool performChanges, bool sendFailureEvents = true) {
		AdType adType = FlowToType[flow];

		if (!DEBUG_ADS_FORCE_SHOW) { //In dev mode we want to see failures too, or very few ads
			if (!IsAdAllowed(flow, performChanges))
				return null;
		}

		//Get random ads network:
		IAdNetwork readyNet = null;
		float [] randProb = new float[networks.Count];
		float randRoll = Random.Range (0f, 100f);
		for (int i = 0; i < networks.Count; i++) {
			randProb[i] = FirebaseHelper.GetFloat ("AdProb_" + networks[i].GetName(), 100f);
		}
		for (int i = 0; i < networks.Count; i++) { //Only folks with probabilities in their favor:
			// Weighted pick in list order. Example: roll 30 with probs 20 and 100 skips the first
			// (30 > 20, roll drops to 10) and picks the second.
			if (randProb[i] > 0 && randRoll <= randProb[i]) { //Found net for roll.
				if (networks [i].IsReady (adType))
					readyNet = networks [i];
				// Stops at the first network whose share covers the roll, even when that network
				// is not ready, leaving the fallback loop to find one.
				break;
			} else { //No net for roll, continue.
				randRoll -= Mathf.Max (randProb[i], 0);
			}
		}
		if (DEBUG_ADS_FORCE_SHOW) {
			if (networks[debugNetCounter].IsReady (adType))
				readyNet = networks [debugNetCounter];
			debugNetCounter = (debugNetCounter + 1) % networks.Count;
		}


		if (readyNet == null) { // not result from RANDOM network
			//Find next readt net with no preference:
			for (int i = 0; i < networks.Count; i++) {
				// A probability below -0.1 excludes a network from the fallback; a value of 0 only
				// keeps it out of the weighted roll.
				if (randProb[i] < -0.1f)
					continue; //Banned.
				IAdNetwork net = networks [i];
				if (net.IsReady (adType)) {
					readyNet = net;
					break;
				}
			}
		}

		//Check quotas
		if (flow == AdFlow.Create && !RequestAdCreate(performChanges, readyNet))
			return null;
		if (flow == AdFlow.Change && !RequestAdChange (performChanges, readyNet))
			return null;
		
		if ((flow == AdFlow.Colorize || flow == AdFlow.Greenscreen) && !RequestAdFun (performChanges, readyNet))
			return null;

		if (flow == AdFlow.Quest && !RequestAdQuest (performChanges, readyNet))
			return null;

		if (flow == AdFlow.GetEnergyBackup || adType == AdType.Rewarded) {
			if (!RequestAdRewarded (performChanges, readyNet))
				return null;
		}

		if (sendFailureEvents) {
			if (readyNet == null) {
				string eventName = "AdNotReady";
				var par = new Dictionary<string, object> {
					{ "placement", FlowToType [flow].ToString () },
					{ "flow", flow.ToString () },
				};
				Slimer.AnalyticsEvent (eventName, par);
			}
		}
    
		return readyNet;
	}

	/// <summary>
	/// Checks if an ad is available for the flow, without changing counters.
	/// </summary>
	/// <returns><c>true</c>, if an ad can be shown, <c>false</c> if no ad was located.</returns>
	public bool IsAvailable(AdFlow flow) {
		return GetNetworkIfAvailable(flow, false) != null;
	}

	public bool ShowIfAvailable (AdFlow flow, Action actionOk = null, Action actionError = null, Action actionSkip = null) {
		if (actionOk == null)
			actionOk = delegate() { };
		AdType adType = FlowToType[flow];

		//Don't show when ad not available

		if (adType == AdType.Banner) {
			//The notch doesn't read Safe Area at app start or while banner is running!
			//Causes screen resolution change...
			if (!DEBUG_ADS_FORCE_SHOW) {
				// Banners are not shown on notched or safe-area devices, because the safe area is
				// not read correctly while a banner runs.
				if (AndroidUtils.IsNotch || Screen.safeArea.yMin > 0 || ResizeBySafeAreaTop.DEBUG) {
					Debug.Log ("Still ignoring banner in notch device.");
					return false;
				}
                if ((DateTime.UtcNow - Slimer.Instance.firstRunTime).TotalHours < AD_BANNER_MIN_HOURS)
                    return false;
            }
            if (!IsAdAllowed(flow, false))
                return false;
            bannerFlow = flow;
            bannerRequested = true;
            UpdateBannerView (true);
			return true;


		}

		//Decide on network and show quotas:
		IAdNetwork readyNet = GetNetworkIfAvailable(flow, true);
		if (readyNet == null)
			return false;

		Slimer.Instance.DisableSlimeGraphics ();
		isPlayingAd = true;
		// The music track is captured before the fade-out below, so it can be restored when
		// the ad ends.
		string musicTrackId = MusicManager.Instance.TrackId;
		readyNet.Show (adType, delegate(ShowResult res) {
			HandleAdResult(flow, res, readyNet, actionOk, actionError, actionSkip, musicTrackId);
		});
		AdShowEvent (flow, readyNet);

		// The interstitial delay counts from show time, not from when the ad ends.
		lastAdTime = DateTime.UtcNow;
        MusicManager.Instance.FadeTo(string.Empty, 0f, .5f);

        return true;
	}
	public void Hide() { //Called instead of showing (on level transition too)
		bannerRequested = false;
		UpdateBannerView (true);
	}

	void HandleAdResult(AdFlow flow, ShowResult result, IAdNetwork net, Action actionOk, Action actionError, Action actionSkip, string musicTrackId) {
		isPlayingAd = false;
        MusicManager.Instance.FadeTo(musicTrackId, 0f, .5f);

        AdType adType = FlowToType[flow];
		if (adType != AdType.Banner)
			Slimer.Instance.EnableSlimeGraphics ();
		AdDoneEvent (flow, net, result);

		if (result == ShowResult.Failed) {
			//Stop this network from giving rewarded ads for some time:
			nextAllowedRewardedTime = Time.time + 90;

			//On error apply error action (typically equal to ok => skip):
			if (actionError == null)
				actionError = actionOk;
			actionError ();
		} else if (result == ShowResult.Skipped) {
			//Same for skip action:
			if (actionSkip == null)
				actionSkip = actionOk;
			actionSkip ();
		} else { //Finished
			actionOk ();
		}
	}


	void InitEUStatus() {
		if (!PlayerPrefs.HasKey (AD_IS_EU_KEY)) {
			GDPRValidation.GDPRStatusCheck (GetComponent<AdManager> (), ADMOB_PUBLISHER_ID, (bool isEU, string error) => {
				string eventName = "AdGDPR";
				var par = new Dictionary<string, object> {
					{"isEU", isEU},
					{"error", error} };
				Slimer.AnalyticsEvent (eventName, par);
				if (string.IsNullOrEmpty (error)) {
					PlayerPrefs.SetInt (AD_IS_EU_KEY, isEU ? 1 : 0);
				} else {
					//Retry later
					Instance.StartCoroutine (DelayedRetryInitEUStatusCR ());
				}
			});
		}
	}

	IEnumerator DelayedRetryInitEUStatusCR() {
		yield return new WaitForSeconds (60.0f);
		InitEUStatus ();
	}

    public EUStat GetUserEUStatus() {
		// Waiting means no check has succeeded yet.
		if (!PlayerPrefs.HasKey (AD_IS_EU_KEY))
			return EUStat.Waiting;
		else
			return (PlayerPrefs.GetInt (AD_IS_EU_KEY) == 1) ? EUStat.Yes : EUStat.No;
	}


	public void DebugMessage(string message) {
		GetComponent<Slimer>().ShowNotification(message, false, null, 0.5f);
	}
}
