/*
 * Sends StartCamDeq to the garage manager object on click.
 */
using UnityEngine;

public class GarageZoomButton : MonoBehaviour {

	public GameObject GarageManager;
	
	void OnClick(){
		GarageManager.SendMessage("StartCamDeq", SendMessageOptions.DontRequireReceiver);
	}
}
