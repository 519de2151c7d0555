using UnityEngine;

/// <summary>
/// This example script shows how a button can be used to close the application.
/// </summary>
public class ApplicationManager : MonoBehaviour
{
	/// <summary>
	/// This function is directed to the OnClick function.
	/// </summary>
	public void Quit ()
	{
		// Quits only in a built player. In the editor it does nothing.
		Application.Quit();
	}
}
