// Stand-in for LaireonGames' TextStepper: counts the number in this object's Text up or down to a value over some seconds.
using UnityEngine;
using UnityEngine.UI;

namespace LaireonGames
{
	public class TextStepper : MonoBehaviour
	{
		public float FinalValue;
		float from, shown, duration, elapsed;
		bool stepping;

		/// <summary>Steps from the number shown now to FinalValue.</summary>
		public void PlayStepper(float seconds) { PlayStepper(shown, FinalValue, seconds); }

		public void PlayStepper(float start, float end, float seconds)
		{
			from = shown = start;
			FinalValue = end;
			duration = seconds;
			elapsed = 0f;
			stepping = true;
			Show();
		}

		void Update()
		{
			if (!stepping) return;
			elapsed += Time.deltaTime;
			stepping = elapsed < duration;
			shown = stepping ? from + (FinalValue - from) * elapsed / duration : FinalValue;
			Show();
		}

		void Show() { GetComponent<Text>().text = Mathf.RoundToInt(shown).ToString(); }
	}
}
