/*
 * Opens the avatar-change popup: sets the given message texture, then shows the popup panel with
 * only its avatar-change page active.
 */
using UnityEngine;

public class AvatarChangeButton : MonoBehaviour {

	public GameObject PopupAvatarChange;
	public GameObject PopupPurchase;
	public GameObject PopupPanel;
	public GameObject PopupNotEnough;
	
	public UITexture msgTexture;
	
	public Texture msg;
	
	void OnClick(){
		msgTexture.mainTexture = msg;
		PopupPanel.SetActive(true);
		PopupAvatarChange.SetActive(true);
		PopupPurchase.SetActive(false);
		PopupNotEnough.SetActive(false);
	}
}
