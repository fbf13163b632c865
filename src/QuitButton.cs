using UnityEngine;

/// <summary>
/// Restores timeScale to 1, so a paused game is not left frozen, then loads levelName.
/// </summary>
public class QuitButton : MonoBehaviour {

	public string levelName;
	
	void OnClick() {
		Time.timeScale = 1.0f;
		Application.LoadLevel(levelName);
	}
}
