// Stand-in for TextMesh Pro (engine not rebuilt): text components hold their text and font material; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public Material fontMaterial { get; set; }
		public void SetText(string sourceText) { text = sourceText; }
	}

	public class TextMeshProUGUI : TMP_Text { }
}
