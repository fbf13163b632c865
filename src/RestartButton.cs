/*
 * Resets timeScale to 1 and reloads the current scene.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour {

    void OnClick() {
		Time.timeScale = 1.0f;
        Application.LoadLevel(Application.loadedLevel);
    }
}
