using UnityEngine;

/// <summary>
/// Loads the scene named in levelName when the button is clicked.
/// </summary>
public class LoadScene : MonoBehaviour {

	public string levelName;
	
	void OnClick() {
		Application.LoadLevel (levelName);
	}
}
