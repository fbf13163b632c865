using UnityEngine;

public class MapBackbutton : MonoBehaviour {

	public string levelName;

	void OnClick() {
		BackEvent();
	}

	void Update () {
        // Escape behaves like a click, once a press however long the key is held.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackEvent();
        }
	}
	
	void BackEvent(){
		Application.LoadLevel(levelName);
	}
}
