using UnityEngine;

public class QuestManager : MonoBehaviour
{
	public static QuestManager Instance;

	public GameObject levelPreview;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Levels are stored from 0 and shown from 1.
	/// </summary>
	public int GetCurrentDisplayLevel()
	{
		return PlayerPrefs.GetInt("QuestLevel", 0) + 1;
	}

	/// <summary>
	/// The tip flash covers the screen now, so the level's preview can go.
	/// </summary>
	public void OnPreviewPlayFinish()
	{
		levelPreview.SetActive(false);
	}
}
