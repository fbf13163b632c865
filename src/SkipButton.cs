/*
 * On click, stops the background music, then loads the scene named by levelName.
 */
using UnityEngine;

public class SkipButton : MonoBehaviour {
	/// <summary>
	/// 點擊按鈕Skip按鈕時要跳至的關卡名稱.
	/// </summary>
	public string levelName;

	void OnClick () {
		BGMManager.instance.StopMusic ();
		Application.LoadLevel(levelName);
	}
}
