/*
 * Closes the avatar-change popup by hiding the popup panel and its own page.
 */
using UnityEngine;

public class AvatarChangeNoButton : MonoBehaviour {

	public GameObject PanelPopup;
	public GameObject PanelSelf;
	
	void OnClick(){
		PanelPopup.SetActive(false);
		PanelSelf.SetActive(false);
	}
}
