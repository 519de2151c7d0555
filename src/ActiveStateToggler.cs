using UnityEngine;

/// <summary>
/// Simple active state toggler that alternates the active state of the game object.
/// </summary>
public class ActiveStateToggler : MonoBehaviour
{
	/// <summary>
	/// The actual work is done in this function.
	/// </summary>
	public void ToggleActive ()
	{
		// Flips the object's own flag, even under an inactive parent.
		gameObject.SetActive(!gameObject.activeSelf);
	}
}
