/*
 * Opens the like popup, and hides itself at start once the liked flag is stored as 1.
 */
using UnityEngine;

public class LikeUsButton : MonoBehaviour {

	public GameObject PanelLike;
	public GameObject PanelPopup;
	
	void Start () {
		int isLiked = PlayerPrefs.GetInt(GameData.PREFS_IS_LIKED, 0);

		if(isLiked==1){
			gameObject.SetActive (false);
		}
	}
	
	void OnClick() {
		PanelPopup.SetActive(true);
		PanelLike.SetActive(true);
	}
}
