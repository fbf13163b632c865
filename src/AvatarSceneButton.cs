/*
 * Loads the scene named in levelName when the button is clicked.
 */
using UnityEngine;

public class AvatarSceneButton : MonoBehaviour {

	public string levelName;
	
	
	void OnClick() {
		Application.LoadLevel (levelName);
	}
}
