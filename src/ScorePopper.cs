/*
 * Moves the object upward at 0.5 units per second once it has been enabled.
 */
using UnityEngine;

public class ScorePopper : MonoBehaviour {

	private float speed = 0.5f;
	
	private bool isReady;
	
	void OnEnable(){
		isReady = true;
	}
	
	void Update () {
		if(isReady){
			transform.Translate(Vector3.up*Time.deltaTime*speed);
		}
	}
}
