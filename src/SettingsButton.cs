/*
 * On click, hides the garage panel and shows the settings panel.
 */
using UnityEngine;

public class SettingsButton : MonoBehaviour {
	public GameObject PanelSettings;
	public GameObject PanelGarage;

	void OnClick(){
		PanelGarage.SetActive (false);
		PanelSettings.SetActive (true);
	}
}
