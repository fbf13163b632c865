/*
 * On click, saves the chosen avatar id and a selected flag to PlayerPrefs, stops sound, then loads
 * levelName.
 */
using UnityEngine;

public class SelAvatarButton : MonoBehaviour 
{
	public string levelName;
	public int avatarId;
	
	private void OnClick()
	{
		PlayerPrefs.SetInt(GameData.PREFS_SELECTED_AVATAR, avatarId);
		VFXManager.instance.StopSound();
		PlayerPrefs.SetInt(GameData.PREFS_IS_AVATAR_SELECTED, 1);

		Application.LoadLevel(levelName);
	}	
}
