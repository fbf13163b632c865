/*
 * Unpauses on click or Escape: hides the pause panel, shows the game panel and sets timeScale back
 * to 1.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour {

	public GameObject PausePanel;
	public GameObject GamePanel;
	
	void OnClick() {
		BackEvent();
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackEvent();
        }
	}
	
	void BackEvent(){
		PausePanel.SetActive(false);
		GamePanel.SetActive(true);
		Time.timeScale = 1.0f;
	}
}
