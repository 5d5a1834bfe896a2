// Stand-in for Unity's UI (engine not rebuilt): widgets hold their values; nothing is drawn; a Button calls onClick when the host clicks it.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public virtual Material material { get; set; }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public Font font { get; set; }
		public TextAnchor alignment { get; set; }
	}

	public class Image : MaskableGraphic
	{
		float fill = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
		/// <summary>Sizes the rect to the sprite's pixel size.</summary>
		public override void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		/// <summary>Sizes the rect to the texture's pixel size.</summary>
		public override void SetNativeSize() { if (texture != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height); }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		/// <summary>The Image this control tints: the one on its own object.</summary>
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && interactable) onClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		float current;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		/// <summary>Kept within minValue..maxValue.</summary>
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class ScrollRect : UIBehaviour
	{
		public float horizontalNormalizedPosition { get; set; }
		public float verticalNormalizedPosition { get; set; }
		public Vector2 velocity { get; set; }
	}

	public class RectMask2D : UIBehaviour { }
}

namespace UnityEngine
{
	public class Canvas : Behaviour { }

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	// Anchors are taken to sit at the parent's pivot and the pivot at the rect's centre, so
	// anchoredPosition is localPosition's x and y and the rect is sizeDelta around the centre.
	public partial class RectTransform
	{
		public Vector2 sizeDelta { get; set; }
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }

		/// <summary>World corners: bottom left, top left, top right, bottom right.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			var r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>The canvas is taken as a screen overlay (cam is not used): the point looks along +z from the screen point onto the rect's plane.</summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			var origin = new Vector3(screenPoint.x, screenPoint.y, 0f);
			var normal = rect.rotation * Vector3.back;
			float facing = Vector3.Dot(normal, Vector3.forward);
			worldPoint = Vector3.zero;
			if (Mathf.Abs(facing) < 1e-6f) return false;
			worldPoint = origin + Vector3.forward * (Vector3.Dot(normal, rect.position - origin) / facing);
			return true;
		}
	}
}
