using UnityEngine;

public class AlbumCardZoom : MonoBehaviour
{
	public static AlbumCardZoom Instance;

	public AlbumCard zoomedCard;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the card's element on the zoomed card, which itself cannot be zoomed.
	/// </summary>
	public void ZoomIn(AlbumCard card)
	{
		gameObject.SetActive(true);
		zoomedCard.Set(card.Element);
		zoomedCard.DisableZoom();
	}
}
