// Plain stand-in for Unity's UI package (UnityEngine.UI): widgets that keep the state the game's
// scripts set; nothing is drawn.
namespace UnityEngine.UI
{
	public class CanvasRenderer
	{
		float alpha = 1f;
		public float GetAlpha() { return alpha; }
		public void SetAlpha(float value) { alpha = value; }
	}

	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		readonly CanvasRenderer renderer = new CanvasRenderer();
		public CanvasRenderer canvasRenderer { get { return renderer; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		// Nothing is drawn, so the fade ends at once.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { renderer.SetAlpha(alpha); }
	}

	public class Image : Graphic
	{
		float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition;
	}

	public class InputField : MonoBehaviour
	{
		public string text = string.Empty;
	}
}
