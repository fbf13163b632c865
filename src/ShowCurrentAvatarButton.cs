/*
 * Shows only the button for the avatar ID stored in player prefs; a missing key counts as the Jay
 * ID.
 */
using UnityEngine;

public class ShowCurrentAvatarButton : MonoBehaviour {
	public GameObject JayButton;
	public GameObject KayButton;

	// Use this for initialization
	void Start () {
		int selectedAvatarID = PlayerPrefs.GetInt(GameData.PREFS_SELECTED_AVATAR, GameData.TWIN_JAY_ID);
		if (selectedAvatarID == GameData.TWIN_JAY_ID){
			JayButton.SetActive(true);
			KayButton.SetActive(false);
		}else{
			KayButton.SetActive(true);
			JayButton.SetActive(false);
		}
	}
}
