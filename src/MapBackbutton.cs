using UnityEngine;

public class MapBackbutton : MonoBehaviour {

	public string levelName;

	void OnClick() {
		BackEvent();
	}

	void Update () {
        // Escape behaves like a click and may fire on several frames before the load completes.
        if (Input.GetKey(KeyCode.Escape))
        {
            BackEvent();
        }
	}
	
	void BackEvent(){
		Application.LoadLevel(levelName);
	}
}
