/*
 * Bundles a game object, an audio name and a delay, 0.8 by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineupData
{
	public GameObject obj;
	public string audioName;
	public float delay = 0.8f;
}
