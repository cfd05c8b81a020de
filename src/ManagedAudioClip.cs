/*
 * Serializable pairing of a named audio clip with a playback volume from 0 to 1.
 */
using UnityEngine;

[System.Serializable]
public class ManagedAudioClip
{
	public string name;
	public AudioClip clip;
	[Range(0f, 1f)]
	public float volume = 1f;

}
