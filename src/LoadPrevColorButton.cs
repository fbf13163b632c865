using UnityEngine;

/// <summary>
/// Sends ApplyPrevColor to the garage manager object on click.
/// </summary>
public class LoadPrevColorButton : MonoBehaviour {

	public GameObject GarageMngr;
	
	void OnClick() {
		GarageMngr.SendMessage("ApplyPrevColor", SendMessageOptions.DontRequireReceiver);
	}
}
