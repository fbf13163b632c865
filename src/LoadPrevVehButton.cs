using UnityEngine;

/// <summary>
/// Sends LoadPrevVeh to the garage manager object on click.
/// </summary>
public class LoadPrevVehButton : MonoBehaviour {

	public GameObject GarageMngr;
	
	void OnClick() {
		GarageMngr.SendMessage("LoadPrevVeh", SendMessageOptions.DontRequireReceiver);
	}
}
