using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public enum RenderQuality
{
	Low,
	High
}

/// <summary>
/// The game's main object: first run data, analytics, the slime's graphics, the bottom panels and
/// the notification.
/// </summary>
public class Slimer : MonoBehaviour
{
	public static Slimer Instance;
	public static RenderQuality renderQuality = RenderQuality.High;

	public GameObject slimeGraphics;
	public GameObject notification;
	public Text notificationText;
	public Image notificationIcon;
	public List<RectTransform> bottomPanels = new List<RectTransform>();

	public string displayLabel = string.Empty;
	public string canisterID = string.Empty;

	[NonSerialized]
	public DateTime firstRunTime;

	protected bool isFirstRun;
	protected List<float> panelBottoms = new List<float>();
	protected int notificationCount;

	public bool IsFirstRun { get { return isFirstRun; } }

	void Awake()
	{
		Instance = this;
		isFirstRun = !PlayerPrefs.HasKey("firstRunTime");
		firstRunTime = GameUtils.GetPrefsDate("firstRunTime", DateTime.UtcNow);
		if (isFirstRun)
		{
			GameUtils.SetPrefsDate("firstRunTime", firstRunTime);
			PlayerPrefs.SetString("firstVersion", Application.version);
		}
		// Each install draws its test variants once; later runs read them back from PlayerPrefs.
		if (ProductTester.Instance == null)
		{
			new ProductTester();
		}
		foreach (RectTransform panel in bottomPanels)
		{
			panelBottoms.Add(panel.offsetMin.y);
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			GameUtils.SetPrefsDate("lastSessionTime", DateTime.UtcNow);
		}
	}

	/// <summary>
	/// Installs from before the first version was recorded count as older than any version.
	/// </summary>
	public bool IsFirstVersionBefore(string version)
	{
		return new Version(PlayerPrefs.GetString("firstVersion", "0.0.0")) < new Version(version);
	}

	public static void AnalyticsEvent(string eventName, Dictionary<string, object> parameters)
	{
		Analytics.CustomEvent(eventName, parameters);
	}

	public void DisableSlimeGraphics()
	{
		slimeGraphics.SetActive(false);
	}

	public void EnableSlimeGraphics()
	{
		slimeGraphics.SetActive(true);
	}

	/// <summary>
	/// Raises the bottom of each bottom panel above the banner, or back down when it is hidden.
	/// </summary>
	public void ResizePanels()
	{
		for (int i = 0; i < bottomPanels.Count; i++)
		{
			Vector2 offset = bottomPanels[i].offsetMin;
			offset.y = panelBottoms[i] + AdManager.BannerHeight;
			bottomPanels[i].offsetMin = offset;
		}
	}

	public void ShowNotification(string text, bool keepOpen, Image icon, float seconds)
	{
		notificationText.text = text;
		notificationIcon.enabled = icon != null;
		if (icon != null)
		{
			notificationIcon.sprite = icon.sprite;
		}
		notification.SetActive(true);
		notificationCount++;
		if (!keepOpen)
		{
			StartCoroutine(HideNotificationCR(seconds, notificationCount));
		}
	}

	IEnumerator HideNotificationCR(float seconds, int count)
	{
		yield return new WaitForSeconds(seconds);
		// A newer notification keeps the panel for its own time.
		if (count == notificationCount)
		{
			notification.SetActive(false);
		}
	}

	public Texture GetSlimeIconTexture()
	{
		return slimeGraphics.GetComponent<Renderer>().material.mainTexture;
	}
}
