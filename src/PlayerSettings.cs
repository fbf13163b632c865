using UnityEngine;

public class PlayerSettings : MonoBehaviour 
{
	private Transform playerVeh;
	CarControllerV2 carController;
	bool isPC;
	
	void Start() 
	{
		// On start, finds the object tagged Player and enables accelerometer steering on its
		// CarControllerV2.
		playerVeh = GameObject.FindGameObjectWithTag("Player").transform;
		carController = playerVeh.GetComponent<CarControllerV2>();
		
		if(carController){
			print("%%%%%%%%");
		}
		
		carController.useAccelerometerForSteer = true;
	}
}
