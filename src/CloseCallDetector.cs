using UnityEngine;

/// <summary>
/// Sits on the player's car and counts the traffic cars that pass through its trigger.
/// </summary>
public class CloseCallDetector : MonoBehaviour {
	public static int closeCalls;
	
	void Awake () {
		// The count is static, so each race starts it again.
		closeCalls = 0;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.CompareTag("traffic_veh")){
			closeCalls++;
		}
	}
}
