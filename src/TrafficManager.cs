/*
 * Spawns one copy of each traffic prefab, one per frame. It then picks initMaxVehicles of those
 * copies at random as active traffic and keeps some of the rest as spares. Update starts the
 * selection once eight copies exist, and starts the endless repositioning loop once the active set
 * is filled. Active cars are placed in random lanes at distBtwVehicles steps ahead of the player.
 * Any car that falls more than maxRePosDist behind the player is swapped with a random spare,
 * which is then placed two steps ahead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrafficManager : MonoBehaviour 
{
	public float[] lanePos;
	
	private Transform playerVeh;
	public GameObject[] trafficVehiclesObjs;
	public Transform[] trafficVehicles;
	
	public GameObject[] currentTrafficVehicles;
	public GameObject[] unusedTrafficVehicles;
	int initMaxVehicles = 4;
	float distBtwVehicles = 150.0f;
	float groundHtVehicles = 0.5f;
	int difficultyLevel = 1;
	private List<int> curRandomList = new List<int>();
	private List<int> unusedNumList = new List<int>();
	
	bool isAllSet, isCurrentVehAllSet;
	
	private float maxRePosDist = 15.0f;
	
	int carCnt = 0;
	
	void Start () 
	{
		StartCoroutine(InitTraffic());
	}
	
	void Update()
	{
		// isAllSet makes this fire only once, after the eighth copy has been spawned.
		if(carCnt == 8 && !isAllSet){
			isAllSet = true;
			StartCoroutine(SetTrafficVehicles());
		}
		
		// The flag is cleared right away, so the repositioning coroutine is started only once.
		if(isAllSet && currentTrafficVehicles.Length == initMaxVehicles && isCurrentVehAllSet){
			isCurrentVehAllSet = false;
			StartCoroutine(RePositionVehicles());
		}
	}
	
	IEnumerator InitTraffic()
	{
		playerVeh = GameObject.FindGameObjectWithTag("Player").transform;	
		// With difficultyLevel 1 the spacing stays 150; a level of 2 would give 75.
		distBtwVehicles /= difficultyLevel;

		for(int i = 0; i < trafficVehiclesObjs.Length; i++){
			GameObject trafficVeh = Instantiate(trafficVehiclesObjs[i], trafficVehiclesObjs[i].transform.position, trafficVehiclesObjs[i].transform.rotation) as GameObject;

			trafficVehicles[i] = trafficVeh.transform;
			carCnt = carCnt + 1;
			yield return null;
		}
	}
	
	void PlaceVehiclesAtRandomInitPos()
	{
		for(int a = 0; a < initMaxVehicles; a++){
			// Car a is placed (a + 1) steps ahead: with spacing 150, that is 150, 300, 450 and 600
			// ahead of the player.
			currentTrafficVehicles[a].transform.position = new Vector3(lanePos[Random.Range(0, 4)], groundHtVehicles, playerVeh.position.z + ((a + 1) * distBtwVehicles));
		}
	}
	
	IEnumerator SetTrafficVehicles()
	{
		int cnt = 0;
		
		// This loop redraws until it has initMaxVehicles distinct indices, so it needs at least
		// that many traffic vehicles to finish.
		while(cnt < initMaxVehicles){
			int randVehNum = Random.Range(0, trafficVehicles.Length);
			
			if(!curRandomList.Contains(randVehNum)){
				
	        	curRandomList.Add(randVehNum);
				
				cnt++;
			}
		}
		
		for(int i = 0; i < trafficVehicles.Length; i++){
			
			if(!curRandomList.Contains(i)){
				
	        	unusedNumList.Add(i);
	
			}
		}
	
		int curCnt = 0;
		foreach(int _eachVal in curRandomList){
			
			if(curCnt < initMaxVehicles){
				currentTrafficVehicles[curCnt] = trafficVehicles[_eachVal].gameObject;
			}
	      
			curCnt++;
		}
		
		int unusedCnt = 0;
		foreach(int _eachVal in unusedNumList){
			// Only the first four unused vehicles become spares.
			if(unusedCnt < 4){
				unusedTrafficVehicles[unusedCnt] = trafficVehicles[_eachVal].gameObject;
			}
	
			unusedCnt++;
		}

		isCurrentVehAllSet = true;
		
		yield return null;
	}
	
	IEnumerator RePositionVehicles()
	{
		yield return new WaitForSeconds(1.0f);
		
		PlaceVehiclesAtRandomInitPos();
		
		while(true){
			for(int i = 0; i < currentTrafficVehicles.Length; i++){
				if(currentTrafficVehicles[i].transform.position.z < playerVeh.position.z - maxRePosDist){
					
					GameObject tempVeh = currentTrafficVehicles[i];
					
					// The passed car takes the spare's slot, so both arrays keep their sizes.
					int randNum = Random.Range(0, unusedTrafficVehicles.Length);
					currentTrafficVehicles[i] = unusedTrafficVehicles[randNum];	
					unusedTrafficVehicles[randNum] = tempVeh;
						
					currentTrafficVehicles[i].transform.position = new Vector3(lanePos[Random.Range(0, 4)], groundHtVehicles, playerVeh.position.z + (2 * distBtwVehicles));
				}
			}
			
			yield return new WaitForSeconds(0.25f);
		}
	}
}
