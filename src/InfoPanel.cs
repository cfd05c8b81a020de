using UnityEngine;

/// <summary>
/// The info banner at the top; panels below it move down by its height.
/// </summary>
public class InfoPanel : MonoBehaviour
{
	public static float height;

	void Start()
	{
		height = GetComponent<RectTransform>().rect.height;
	}
}
