using UnityEngine;

/// <summary>
/// Sends UnlockVehicle to the garage manager object on click.
/// </summary>
public class PurchaseYesButton : MonoBehaviour {

	public GameObject GaragemanagerObj;
	
	void OnClick() {
		GaragemanagerObj.SendMessage("UnlockVehicle", SendMessageOptions.DontRequireReceiver);
	}
}
