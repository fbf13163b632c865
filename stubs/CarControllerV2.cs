// Stand-in for the car-controller kit (not the kit's code): the fields the race sets and reads, and a
// car that rolls straight on at the speed the host sets. No driving physics.
using UnityEngine;

public class CarControllerV2 : MonoBehaviour {
	public NGUIController gasPedal;
	public NGUIController brakePedal;
	public NGUIController leftArrow;
	public NGUIController rightArrow;
	public NGUIController boostGui;
	public NGUIController handbrakeGui;
	public NGUIDashboardInputs NGUIInputs;
	public GameObject NGUIKMHNeedle;
	public GameObject NGUIRPMNeedle;
	public bool useAccelerometerForSteer;
	public bool mobileController = true;

	public float maxspeed = 200f;
	public float maxEngineRPM = 6000f;
	public float highspeedsteerAngleAtspeed = 10f;
	public float brake = 30f;

	public bool isReady;
	public bool isCollided;
	// km/h; 1 unit is 1 m.
	public float speed;
	public int currentGear;

	void Update() {
		if (isReady && !isCollided) {
			transform.Translate(Vector3.forward * (speed / 3.6f) * Time.deltaTime);
		}
	}

	// A crash into traffic or an obstacle stops the car and tells the race it is lost.
	void OnCollisionEnter(Collision col) {
		if (isCollided || !(col.transform.CompareTag("traffic_veh") || col.transform.CompareTag("Obstacle"))) return;
		isCollided = true;
		Component raceManager = (Component)Object.FindObjectOfType(typeof(TrafficRaceManager));
		if (raceManager) raceManager.gameObject.SendMessage("OnPlayerLose", GameData.FAILCODE_ACCIDENT);
	}
}

public class CarCamera : MonoBehaviour {
	public Transform playerCar;
}

public class NGUIController : MonoBehaviour { }

public class NGUIDashboardInputs : MonoBehaviour { }
