using UnityEngine;

public class CloseCurrentScreenBackButton : MonoBehaviour {

	public GameObject currentPanel;
	public GameObject otherPanel;
	
	void OnClick () {
		BackEvent();
	}

	/// <summary>
	/// GetKey is true on every frame the key is held, so BackEvent repeats, but showing and hiding
	/// the same panels again has no further effect.
	/// </summary>
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            BackEvent();
        }
	}
	
	void BackEvent(){
		currentPanel.SetActive(false);
		otherPanel.SetActive(true);
	}
}
