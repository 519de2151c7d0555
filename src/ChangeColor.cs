using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


/// <summary>
/// Attaching this script to a Light or Renderer object will let you change its color continuously using the colored picker.
/// You can also change the color by attaching this script to a Slider widget and using one of the functions below as the OnValueChanged callback.
/// </summary>

public class ChangeColor : MonoBehaviour, IPointerClickHandler
{
	void OnEnable ()  {}

	public void SetRed (float value)   { OnValueChanged(value, 0); }
	public void SetGreen (float value) { OnValueChanged(value, 1); }
	public void SetBlue (float value)  { OnValueChanged(value, 2); }


	/// <summary>
	/// Channels 0, 1 and 2 are red, green and blue. 3 would set alpha, and anything higher throws.
	/// </summary>
	public void OnValueChanged (float value, int channel)
	{
		Color c = Color.white;
		
		// A Renderer takes priority over a Light. With neither present, nothing changes.
		if (GetComponent<Renderer>() != null) c = GetComponent<Renderer>().material.color;
		else if (GetComponent<Light>() != null) c = GetComponent<Light>().color;

		c[channel] = value;

		if (GetComponent<Renderer>() != null) GetComponent<Renderer>().material.color = c;
		else if (GetComponent<Light>() != null) GetComponent<Light>().color = c;
	}

	/// <summary>
	/// When the object gets clicked, set a random color.
	/// </summary>

	public void OnPointerClick (PointerEventData data)
	{
		// Alpha is fixed at 1 so the random colour stays opaque.
		if (GetComponent<Renderer>() != null) GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1f);
		else if (GetComponent<Light>() != null) GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1f);
	}
}
