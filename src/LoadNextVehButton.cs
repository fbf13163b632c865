using UnityEngine;

/// <summary>
/// Sends LoadNextVeh to the garage manager object on click.
/// </summary>
public class LoadNextVehButton : MonoBehaviour {

	public GameObject GarageMngr;
	
	void OnClick() {
		GarageMngr.SendMessage("LoadNextVeh", SendMessageOptions.DontRequireReceiver);
	}
}
