// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine's Canvas and CanvasGroup, and
// UnityEngine.EventSystems): the components keep their state; Canvas lays out horizontal groups.
using System;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Shadow : Behaviour { }

	public class Button : Behaviour { }

	public class HorizontalLayoutGroup : Behaviour
	{
		public float spacing;
	}
}

namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public sealed class Canvas : Behaviour
	{
		/// <summary>
		/// Each active HorizontalLayoutGroup (innermost first) gets the width of its active children
		/// plus the spacing between them.
		/// </summary>
		public static void ForceUpdateCanvases()
		{
			var groups = GameObject.live.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<HorizontalLayoutGroup>()).Where(g => g.enabled)
				.OrderByDescending(g => Depth(g.transform)).ToList();
			foreach (HorizontalLayoutGroup group in groups)
			{
				float width = 0;
				int count = 0;
				foreach (Transform child in group.transform)
				{
					if (!child.gameObject.activeSelf) continue;
					width += child is RectTransform rt ? rt.rect.width : 0;
					count++;
				}
				var own = (RectTransform)group.transform;
				own.sizeDelta = new Vector2(width + group.spacing * Math.Max(count - 1, 0), own.sizeDelta.y);
			}
		}

		static int Depth(Transform t)
		{
			int depth = 0;
			for (; t.parent != null; t = t.parent) depth++;
			return depth;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
