/*
 * Has the garage manager save the selected vehicle, then loads levelName.
 */
using UnityEngine;

public class GarNextButton : MonoBehaviour {
	public string levelName;
	public GameObject GarageManager;
	
	void OnClick() {
		GarageManager.SendMessage("SaveCurrentSelectedVeh", SendMessageOptions.DontRequireReceiver);
		Application.LoadLevel (levelName);
	}
}
