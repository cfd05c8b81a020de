using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public static MusicManager Instance;

	public List<Track> tracks = new List<Track>();

	protected string trackId = string.Empty;
	protected int fadeCount;

	/// <summary>
	/// The track playing, empty for silence.
	/// </summary>
	public string TrackId { get { return trackId; } }

	void Awake()
	{
		Instance = this;
		foreach (Track track in tracks)
		{
			track.audioSource = gameObject.AddComponent<AudioSource>();
			track.audioSource.clip = track.clip;
			track.startVolume = track.audioSource.volume;
			track.audioSource.volume = 0;
		}
	}

	/// <summary>
	/// After delay seconds, fades the playing track out and track id in to its start volume over
	/// duration seconds. An empty id fades to silence. A newer fade stops an older one.
	/// </summary>
	public void FadeTo(string id, float delay, float duration)
	{
		fadeCount++;
		StartCoroutine(FadeCR(id, delay, duration, fadeCount));
	}

	IEnumerator FadeCR(string id, float delay, float duration, int fade)
	{
		yield return new WaitForSeconds(delay);
		if (fade != fadeCount)
		{
			yield break;
		}
		trackId = id;
		float[] fromVolumes = new float[tracks.Count];
		for (int i = 0; i < tracks.Count; i++)
		{
			fromVolumes[i] = tracks[i].audioSource.volume;
			if (tracks[i].id == id && !tracks[i].audioSource.isPlaying)
			{
				tracks[i].audioSource.Play();
			}
		}
		for (float timer = 0; fade == fadeCount; timer += Time.deltaTime)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				float to = (tracks[i].id == id) ? tracks[i].startVolume : 0;
				tracks[i].audioSource.volume = Easings.Apply(fromVolumes[i], to, timer, duration);
				if (timer >= duration && to == 0)
				{
					tracks[i].audioSource.Stop();
				}
			}
			if (timer >= duration)
			{
				yield break;
			}
			yield return null;
		}
	}
}
