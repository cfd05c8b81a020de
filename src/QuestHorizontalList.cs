/*
 * Sizes a horizontal scroll area to its list's content, capped at maxWidth, and uses spaceForTwo
 * as spacing when exactly two items are active.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestHorizontalList : MonoBehaviour {
	public float maxWidth = 610;
	public float spaceForTwo = -1f;

	protected RectTransform rtScroll;
	protected RectTransform rtList;
	protected HorizontalLayoutGroup hlgList;
	protected float origSpacing;

	bool ready;
	
	public void Awake(){
		rtScroll = GetComponent<RectTransform>();
		rtList = transform.GetChild(0).GetComponent<RectTransform>();
		hlgList = rtList.GetComponent<HorizontalLayoutGroup>();
		origSpacing = hlgList.spacing;
		ready = true;
	}

	public void OnEnable(){
		Vector2 pos = rtList.anchoredPosition;
		pos.x = 0;
		rtList.anchoredPosition = pos;
	}

	public void FixList(){
		// The cached components exist only after Awake.
		if (!ready) {
			return;
		}
		hlgList.spacing = origSpacing;
		if (spaceForTwo > 0) {
			int count = 0;
			foreach(Transform t in hlgList.transform) {
				if(t.gameObject.activeSelf) {
					count++;
				}
			}

			if(count == 2) {
				hlgList.spacing = spaceForTwo;
			}
		}

		// Forces layout so rtList.rect.width reflects the new spacing before it is read; a
		// 700-wide list gives a 610-wide scroll area.
		Canvas.ForceUpdateCanvases();
		
		Vector2 size = rtScroll.sizeDelta;
		size.x = Mathf.Min(maxWidth, rtList.rect.width);
		rtScroll.sizeDelta = size;
	}
}
