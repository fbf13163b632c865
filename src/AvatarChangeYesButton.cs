/*
 * Toggles the stored avatar between the two twin ids, then shows the matching button and portrait
 * and closes the popup.
 */
using UnityEngine;

public class AvatarChangeYesButton : MonoBehaviour {

	public GameObject PanelPopup;
	public GameObject JayButton;
	public GameObject KayButton;
	
	public UITexture textureSelAvatar;
	public Texture[] avatars;
	
	void OnClick() {
		// With nothing stored yet the avatar counts as Jay, so the first click switches to Kay.
		int currentSelAvatar = PlayerPrefs.GetInt(GameData.PREFS_SELECTED_AVATAR, GameData.TWIN_JAY_ID);
		
		if(currentSelAvatar==GameData.TWIN_JAY_ID){
			PlayerPrefs.SetInt(GameData.PREFS_SELECTED_AVATAR, GameData.TWIN_KAY_ID);
			JayButton.SetActive(false);
			KayButton.SetActive(true);
			
			// The avatars array is indexed by id minus one, so it needs an entry for each twin id.
			textureSelAvatar.mainTexture = avatars[GameData.TWIN_KAY_ID-1];
		}else{
			PlayerPrefs.SetInt(GameData.PREFS_SELECTED_AVATAR, GameData.TWIN_JAY_ID);
			KayButton.SetActive(false);
			JayButton.SetActive(true);	
			
			textureSelAvatar.mainTexture = avatars[GameData.TWIN_JAY_ID-1];
		}
		PanelPopup.SetActive(false);
	}
}
