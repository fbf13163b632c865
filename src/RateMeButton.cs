using UnityEngine;

/// <summary>
/// Opens the rate popup, and hides itself at start once the rated flag is stored as 1.
/// </summary>
public class RateMeButton : MonoBehaviour {

	public GameObject PanelRate;
	public GameObject PanelPopup;
	
	void Start () {
		int isRated = PlayerPrefs.GetInt(GameData.PREFS_IS_RATED, 0);

		if(isRated==1){
			gameObject.SetActive (false);
		}
	}
	
	void OnClick() {
		PanelPopup.SetActive(true);
		PanelRate.SetActive(true);
	}
}
