using UnityEngine;

public class CloseCurrentScreenBackButton : MonoBehaviour {

	public GameObject currentPanel;
	public GameObject otherPanel;
	
	void OnClick () {
		BackEvent();
	}

	/// <summary>
	/// GetKeyDown is true only on the frame the key is pressed, so a held key does not go on to the
	/// back handlers of the panel shown.
	/// </summary>
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackEvent();
        }
	}
	
	void BackEvent(){
		currentPanel.SetActive(false);
		otherPanel.SetActive(true);
	}
}
