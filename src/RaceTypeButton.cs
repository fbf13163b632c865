using UnityEngine;

/// <summary>
/// Stores its raceType in PlayerPrefs and switches from the race panel to the map panel.
/// </summary>
public class RaceTypeButton : MonoBehaviour {

	public GameObject PanelMap;
	public GameObject PanelLoading;
	public GameObject PanelRace;
	public int raceType;
	
	void OnClick() {
		
		PanelRace.SetActive(false);
		PanelLoading.SetActive(false);
		PanelMap.SetActive(true);
		
		PlayerPrefs.SetInt(GameData.PREFS_RACE_TYPE, raceType);
	}
}
