/*
 * Keeps the tilt or touch control choice in PlayerPrefs and shows the button for the current mode;
 * Start shows it and each click flips it.
 */
using UnityEngine;

public class ControlButton : MonoBehaviour {

	public GameObject TiltButton;
	public GameObject TouchButton;

	void Start () {
		// A missing key reads as tilt, and any stored value other than the tilt id is treated as
		// touch.
		int playerControl = PlayerPrefs.GetInt (GameData.PREFS_PLAYER_CONTROL, GameData.TILT_ID);
		
		if (playerControl == GameData.TILT_ID) {
			TiltButton.SetActive (true);
			TouchButton.SetActive (false);
		}else{
			TouchButton.SetActive (true);
			TiltButton.SetActive (false);
		}
	}
	
	void OnClick() {
		int playerControl = PlayerPrefs.GetInt (GameData.PREFS_PLAYER_CONTROL, GameData.TILT_ID);
		
		if (playerControl == GameData.TILT_ID) {
			TiltButton.SetActive (false);
			TouchButton.SetActive (true);
			PlayerPrefs.SetInt (GameData.PREFS_PLAYER_CONTROL, GameData.TOUCH_ID);
		}else{
			TouchButton.SetActive (false);
			TiltButton.SetActive (true);
			PlayerPrefs.SetInt (GameData.PREFS_PLAYER_CONTROL, GameData.TILT_ID);
		}
	}
}
