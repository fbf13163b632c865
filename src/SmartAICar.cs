using UnityEngine;

/// <summary>
/// The rival's car. It drives straight on at speed (km/h, 1 unit = 1 m) while isReady.
/// </summary>
public class SmartAICar : MonoBehaviour {
	public GameObject Face;
	public GameObject HeadLights;
	public bool isReady;
	public float speed = 120.0f;
	
	void Update () {
		if(isReady){
			transform.Translate(Vector3.forward*Time.deltaTime*(speed/3.6f));
		}
	}
}
