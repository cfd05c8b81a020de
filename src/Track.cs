/*
 * Pairs an id with a clip, plus runtime fields hidden from the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Track
{
    public string id; 
    public AudioClip clip;
    [HideInInspector]
    public AudioSource audioSource;
    [HideInInspector]
    public float startVolume;
}
