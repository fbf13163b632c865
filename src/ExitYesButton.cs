using UnityEngine;

public class ExitYesButton : MonoBehaviour {

	/// <summary>
	/// Application.Quit has no effect when run inside the Unity editor.
	/// </summary>
	void OnClick(){
		Application.Quit();
	}
}
