using UnityEngine;

/// <summary>
/// Sends ApplyNextColor to the garage manager object on click.
/// </summary>
public class LoadNextColorButton : MonoBehaviour {

	public GameObject GarageMngr;
	
	void OnClick() {
		GarageMngr.SendMessage("ApplyNextColor", SendMessageOptions.DontRequireReceiver);
	}
}
