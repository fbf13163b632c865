/*
 * Shows the reset popup with the given message texture.
 */
using UnityEngine;

public class ResetAllButton : MonoBehaviour {

	public GameObject PopupReset;
	public UITexture msgTexture;
	public Texture msg;
	
	void OnClick(){
		msgTexture.mainTexture = msg;
		PopupReset.SetActive(true);
	}
}
