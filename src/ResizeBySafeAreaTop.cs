using UnityEngine;

public class ResizeBySafeAreaTop : MonoBehaviour
{
	/// <summary>
	/// Acts as a notch device with a top inset of DEBUG_INSET.
	/// </summary>
	public static bool DEBUG = false;
	const float DEBUG_INSET = 80;

	/// <summary>
	/// Lowers the chosen edges by the screen's top inset.
	/// </summary>
	public static void ResizeBySafeArea(RectTransform rt, bool lowerTop, bool lowerBottom)
	{
		float inset = DEBUG ? DEBUG_INSET : Screen.height - Screen.safeArea.yMax;
		if (lowerTop)
			rt.offsetMax -= new Vector2(0, inset);
		if (lowerBottom)
			rt.offsetMin -= new Vector2(0, inset);
	}
}
