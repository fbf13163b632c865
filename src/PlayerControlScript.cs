using UnityEngine;

/// <summary>
/// Component whose Start and Update are empty, so it does nothing at run time.
/// </summary>
public class PlayerControlScript : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
