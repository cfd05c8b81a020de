/*
 * Resizes each direct child to a square whose side is this rect's height, capped by maxSize unless
 * it is zero. Sizing is redone only when the rect changes, including in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResizeChildrenByHeight : MonoBehaviour
{
	public float maxSize = 0f;

	private RectTransform rt;
	private Rect rect;

	void Start()
	{
		rt = transform.GetComponent<RectTransform>();
		rect = Rect.zero;
	}

	void Update()
	{
		if (rt.rect != rect)
		{
			rect = rt.rect;
			float size = (maxSize != 0f) ? Mathf.Min(maxSize, rect.height) : rect.height;
			foreach (Transform child in transform)
			{
				RectTransform crt = child.GetComponent<RectTransform>();
				crt.sizeDelta = new Vector2(size, size);
			}
		}
	}
}
