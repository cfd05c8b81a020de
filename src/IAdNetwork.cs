using System;
using UnityEngine.Advertisements;

/// <summary>
/// One ad network as AdManager sees it.
/// </summary>
public interface IAdNetwork
{
	int BannerHeight();
	bool IsReady(AdType type);
	void Show(AdType type, Action<ShowResult> onResult);
	void Hide();
	string GetName();
	void OnApplicationPause(bool pauseStatus);
}
