/*
 * Pauses the game on click or Escape: hides the game panel, shows the pause panel and sets
 * timeScale to 0.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public GameObject PausePanel;
	public GameObject GamePanel;
	
	void OnClick () {
		BackEvent();
	}

	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackEvent();
        }
	}
	
	void BackEvent(){
		GamePanel.SetActive(false);
		PausePanel.SetActive(true);
		Time.timeScale = 0.0f;
	}
}
