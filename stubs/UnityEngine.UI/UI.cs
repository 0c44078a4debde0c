// Stand-in for UnityEngine.UI (Unity's uGUI; not available here): Graphic, Image, Text, Selectable, Button, Shadow, Outline, ScrollRect — plain values the host can read back.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;

		// RequireComponent gave the object a RectTransform in place of its Transform.
		public RectTransform rectTransform { get { return (RectTransform)transform; } }

		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		float mFillAmount = 1f;

		public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}

	public class Selectable : MonoBehaviour
	{
		public enum Transition { ColorTint }

		public Graphic targetGraphic;

		public bool interactable { get; set; } = true;
		public Transition transition { get; set; } = Transition.ColorTint;

		// As uGUI's Selectable.Awake: with no target set, the object's own graphic is the target.
		public Image image
		{
			get { if (targetGraphic == null) targetGraphic = GetComponent<Graphic>(); return targetGraphic as Image; }
		}
	}

	public class Button : Selectable
	{
	}

	public class Shadow : MonoBehaviour
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
	}

	public class Outline : Shadow
	{
	}

	public class ScrollRect : MonoBehaviour
	{
		public Vector2 normalizedPosition { get; set; } = new Vector2(0f, 1f);
	}
}
