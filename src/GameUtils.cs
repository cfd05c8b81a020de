using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class GameUtils
{
	static GameObject indexedCanvas;
	static Dictionary<string, GameObject> canvasIndex;

	/// <summary>
	/// Dates are kept in PlayerPrefs as UTC round-trip text.
	/// </summary>
	public static DateTime GetPrefsDate(string key, DateTime defaultDate)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultDate;
		}
		return DateTime.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}

	public static void SetPrefsDate(string key, DateTime date)
	{
		PlayerPrefs.SetString(key, date.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// The T on the first descendant with that name, inactive ones included.
	/// </summary>
	public static T DeepChild<T>(GameObject go, string name) where T : Component
	{
		GameObject child = FindDeepChild(go, name);
		return (child == null) ? null : child.GetComponent<T>();
	}

	public static GameObject FindDeepChild(GameObject go, string name)
	{
		if (canvasIndex != null && go == indexedCanvas)
		{
			GameObject indexed;
			canvasIndex.TryGetValue(name, out indexed);
			return indexed;
		}
		foreach (Transform child in go.transform)
		{
			if (child.name == name)
			{
				return child.gameObject;
			}
			GameObject found = FindDeepChild(child.gameObject, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Indexes every name under the Canvas once, so start-up lookups from the Canvas do not walk
	/// the whole UI each time. FindInCanvasFinalize drops the index.
	/// </summary>
	public static void FindInCanvasInit()
	{
		indexedCanvas = GameObject.Find("Canvas");
		if (indexedCanvas == null)
		{
			return;
		}
		canvasIndex = new Dictionary<string, GameObject>();
		IndexChildren(indexedCanvas.transform);
	}

	static void IndexChildren(Transform parent)
	{
		foreach (Transform child in parent)
		{
			if (!canvasIndex.ContainsKey(child.name))
			{
				canvasIndex[child.name] = child.gameObject;
			}
			IndexChildren(child);
		}
	}

	public static void FindInCanvasFinalize()
	{
		canvasIndex = null;
		indexedCanvas = null;
	}

	public static void Enable(CanvasGroup cg, bool enable)
	{
		cg.alpha = enable ? 1 : 0;
		cg.interactable = enable;
		cg.blocksRaycasts = enable;
	}

	public static string Base64UriSafeEncode(byte[] bytes)
	{
		return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
	}

	public static void SetCurrentSceneDirty()
	{
#if UNITY_EDITOR
		if (!Application.isPlaying)
		{
			UnityEditor.SceneManagement.EditorSceneManager.MarkSceneDirty(UnityEngine.SceneManagement.SceneManager.GetActiveScene());
		}
#endif
	}

	public static string CleanObjName(string name)
	{
		return name.Replace(" (Instance)", string.Empty).Replace("(Clone)", string.Empty);
	}

	public static void SetAlpha(this Graphic graphic, float alpha)
	{
		Color color = graphic.color;
		color.a = alpha;
		graphic.color = color;
	}
}
