/*
 * Scrolls the credits upward from a fixed start and wraps back once local y passes 800; Start also
 * begins the dance music loop.
 */
using UnityEngine;

public class CreditsLoop : MonoBehaviour {

	private Vector3 initPos =  new Vector3(-600.0f, -700.0f, 0.0f);
	private float speed = 0.15f;
	
	void Start () {
		BGMManager.instance.PlayDanceLoop();
		transform.localPosition = initPos;
	}
	
	void OnEnable(){
		transform.localPosition = initPos;
	}
	
	void Update () {
	
		if(transform.localPosition.y > 800.0f){
			transform.localPosition = initPos;
		}
		
		transform.Translate(Vector3.up*Time.deltaTime*speed);
	}
}
