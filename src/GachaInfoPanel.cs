/*
 * Registers the gacha info panel as Instance on Awake and hands out its envelope icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaInfoPanel : MonoBehaviour
{
	public static GachaInfoPanel Instance;

	public Image envelopeIcon;

	void Awake()
	{
		Instance = this;
	}

	public Image GetEnvelopeIcon()
	{
		return envelopeIcon;
	}
}
