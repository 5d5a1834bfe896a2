// Stand-in for HighlightingSystem's Highlighter: holds whether the object is outlined and in which colour.
using UnityEngine;

namespace HighlightingSystem
{
	public class Highlighter : MonoBehaviour
	{
		public bool isOn { get; private set; }
		public Color color { get; private set; }

		public void ConstantOn(Color color, float fadeTime)
		{
			this.color = color;
			isOn = true;
		}

		public void Off() { isOn = false; }
	}
}
