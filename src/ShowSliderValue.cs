using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attaching this script to a Label will let you show the slider's value in percent. For the slider value to be
/// properly reflected, you should also hook up the UpdateLabel function into the slider's OnValueChanged callback.
/// </summary>

[RequireComponent(typeof(Text))]
public class ShowSliderValue : MonoBehaviour
{
	/// <summary>
	/// Slider's onValueChanged hooks up to this function.
	/// </summary>

	public void UpdateLabel (float value)
	{
		Text lbl = GetComponent<Text>();
		// Expects a 0–1 slider. For example, 0.456 becomes 45.6, which rounds to "46%".
		if (lbl != null) lbl.text = Mathf.RoundToInt(value * 100f) + "%";
	}
}
