// Stand-in for TextMesh Pro: a text component that keeps its text, colour, alignment and font; nothing is drawn.
using UnityEngine;

namespace TMPro
{
	public enum TextAlignmentOptions { Left, Right }

	public class TMP_FontAsset : Object { }

	public class TextMeshProUGUI : Component
	{
		public string text;
		public Color color = new Color(1, 1, 1);
		public TextAlignmentOptions alignment;
		public TMP_FontAsset font;
		public Transform rectTransform => transform;
	}
}
