/*
 * Loads levelName as soon as the scene starts.
 */
using UnityEngine;

public class SceneLoading : MonoBehaviour {

	public  string levelName;
	
	void Start () {
		Application.LoadLevel (levelName);
	}
}
