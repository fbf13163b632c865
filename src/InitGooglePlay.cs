/*
 * Starts the GoogleGPGS login as soon as the scene starts.
 */
using UnityEngine;

public class InitGooglePlay : MonoBehaviour {
	
	void Start () {
		GoogleGPGS.Instance().Login();		
	}
	
}
