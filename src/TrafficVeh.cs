/*
 * Drives one traffic car forward, swerves it once toward a neighbouring lane when the player comes
 * within reach, and blinks the indicator on that side. Update moves the car and re-arms it after
 * the player has passed. It also calls SwitchLane, which finds the current lane from the
 * TrafficManager lane positions; coroutines then yaw the car out and back. A collision hands the
 * car to physics until the player is 25 units past it in z.
 */
using UnityEngine;
using System.Collections;

public class TrafficVeh : MonoBehaviour {

	/// <summary>
	/// Forward speed in world units per second along the car's own forward axis, so a yawed car
	/// also drifts sideways.
	/// </summary>
	private float speed = 15.0f;
	/// <summary>
	/// World-space distance to the player at which a swerve is triggered.
	/// </summary>
	private float distToReact=80.0f;
	
	private Transform playerVeh;
	private GameObject trafficMngr;
	private TrafficManager trafMngrScript;
	
	/// <summary>
	/// Lane number 1 to 4, matching the lanePos index plus one.
	/// </summary>
	private int currentLane=1;
	private bool isSwitching = false;
	private bool hasSwitched;
	public GameObject LeftIndicator;
	public GameObject RightIndicator;
	private bool canIncreaseAlpha;
	private bool canDecreaseAlpha;
	/// <summary>
	/// Shared alpha ramp for whichever indicator is blinking; it moves between about 0 and 1.
	/// </summary>
	private float blinkTime=0.0f;
	
	private bool isRightOn;
	private bool isLeftOn;
	private float initDist;
	private bool isCollided;
	
	/// <summary>
	/// Update does nothing until Init has found the manager and the player and set this.
	/// </summary>
	private bool isAllSet=false;
	private int soundState;
	
	void Start () {
		Init ();	
	}
	
	void Init(){
		// Both tagged objects must exist in the scene, or these lookups throw.
		trafficMngr = GameObject.FindGameObjectWithTag("traffic_mngr");
		trafMngrScript = trafficMngr.GetComponent<TrafficManager>();
		playerVeh = GameObject.FindGameObjectWithTag("Player").transform;
		
		isRightOn = false;
		isLeftOn = false;
	
		soundState = PlayerPrefs.GetInt(GameData.PREFS_SOUND_STATE,1);
		
		// Both indicators start fully transparent; only the alpha of their material color is
		// changed.
		RightIndicator.transform.renderer.material.color = new Color(RightIndicator.transform.renderer.material.color.r, RightIndicator.transform.renderer.material.color.g, RightIndicator.transform.renderer.material.color.b, 0.0f);
		LeftIndicator.transform.renderer.material.color = new Color(LeftIndicator.transform.renderer.material.color.r, LeftIndicator.transform.renderer.material.color.g, LeftIndicator.transform.renderer.material.color.b, 0.0f);
		
		isAllSet = true;
		
		if(soundState == 1){
			transform.GetComponent<AudioSource>().volume =  1.0f;
		}else{
			transform.GetComponent<AudioSource>().volume =  0.0f;
		}
	}
	
	void Update () {
	
		if(!isAllSet){
			return;
		}
		
		// After a collision the car stops driving itself and is left to physics.
		if(!isCollided){
			transform.Translate(Vector3.forward*Time.deltaTime*speed);
		}
		
		// Once the player is 25 units ahead in z, the car goes back to kinematic and resumes
		// driving.
		if(playerVeh.position.z>transform.position.z+25.0f){
			isCollided = false;
			this.rigidbody.isKinematic = true;
			this.rigidbody.useGravity = false;
		}
		
		// StartCoroutine runs up to the first yield at once, so isSwitching is already true when
		// SwitchLane returns. This keeps a second swerve from starting while one is running, and
		// hasSwitched keeps it to one swerve until the car is out of reach again.
		if(!isSwitching){
			if(Vector3.Distance(transform.position, playerVeh.position)<distToReact){
				if(!hasSwitched){
					SwitchLane();
				}
			}else{
				hasSwitched = false;
			}		
		}
		
		if(isLeftOn){
			BlinkIndicator(LeftIndicator);
			isRightOn = false;
			RightIndicator.renderer.material.color = new Color(RightIndicator.renderer.material.color.r, RightIndicator.renderer.material.color.g, RightIndicator.renderer.material.color.b, 0.0f);
		}else if(isRightOn){
			BlinkIndicator(RightIndicator);
			isLeftOn = false;
			LeftIndicator.renderer.material.color = new Color(LeftIndicator.renderer.material.color.r, LeftIndicator.renderer.material.color.g, LeftIndicator.renderer.material.color.b, 0.0f);
		}else{
			isRightOn = false;
			isLeftOn = false;
			RightIndicator.renderer.material.color = new Color(RightIndicator.renderer.material.color.r, RightIndicator.renderer.material.color.g, RightIndicator.renderer.material.color.b, 0.0f);
			LeftIndicator.renderer.material.color = new Color(LeftIndicator.renderer.material.color.r, LeftIndicator.renderer.material.color.g, LeftIndicator.renderer.material.color.b, 0.0f);
		}
		
	}
	
	void SwitchLane(){
		// Each lane accepts an x within 0.5 of its lanePos, and lane 1 also takes anything further
		// left. An x in none of these bands starts no swerve, and because hasSwitched stays false
		// the check repeats next frame.
		if(transform.position.x <= (trafMngrScript.lanePos[0]+0.5f)){
			currentLane = 1;
			StartCoroutine(SwitchToLane());
		}else if(transform.position.x <= (trafMngrScript.lanePos[1]+0.5f) && transform.position.x >= (trafMngrScript.lanePos[1]-0.5f)){
			currentLane = 2;
			StartCoroutine(SwitchToLane());
		}else if(transform.position.x <= (trafMngrScript.lanePos[2]+0.5f) && transform.position.x >= (trafMngrScript.lanePos[2]-0.5f)){
			currentLane = 3;
			StartCoroutine(SwitchToLane());
		}else if(transform.position.x <= (trafMngrScript.lanePos[3]+0.5f) && transform.position.x >= (trafMngrScript.lanePos[3]-0.5f)){
			currentLane = 4;
			StartCoroutine(SwitchToLane());
		}
	}
	
	IEnumerator SwitchToLane(){
		hasSwitched = true;
		if(currentLane==1){
			StartCoroutine(SwitchToRight());
		}else if(currentLane==2 || currentLane==3){
			// Random.Range with ints excludes the upper bound, so it returns 0 or 1 and each side
			// has an even chance.
			if(Random.Range(0,2)<1){
				StartCoroutine(SwitchToRight());
			}else{
				StartCoroutine(SwitchToLeft());
			}
		}else if(currentLane==4){
			StartCoroutine(SwitchToLeft());
		}
		
		yield return null;
	}
	
	IEnumerator SwitchToRight(){
			isSwitching = true;
			isRightOn = true;
			
			// i grows by frame time, so the yaw eases to 10 degrees over about one second of game
			// time and back over another.
			for(float i=0.0f;i<1;i+=Time.deltaTime){
				transform.localRotation = Quaternion.Euler(0.0f,Mathf.Lerp(0.0f, 10.0f, i),0.0f);
				yield return null;
			}
			for(float i=0.0f;i<1;i+=Time.deltaTime){
				transform.localRotation = Quaternion.Euler(0.0f,Mathf.Lerp(10.0f, 0.0f, i),0.0f);
				yield return null;
			}
			
			isRightOn = false;
			isSwitching = false;
	}
	
	IEnumerator SwitchToLeft(){
			isSwitching = true;
			isLeftOn = true;
			
			for(float i=0.0f;i<1;i+=Time.deltaTime){
				transform.localRotation = Quaternion.Euler(0.0f,Mathf.Lerp(0.0f, -10.0f, i),0.0f);
				yield return null;
			}
			for(float i=0.0f;i<1;i+=Time.deltaTime){
				transform.localRotation = Quaternion.Euler(0.0f,Mathf.Lerp(-10.0f, 0.0f, i),0.0f);
				yield return null;
			}
			isLeftOn = false;
			isSwitching = false;
	}
	
	/// <summary>
	/// blinkTime climbs at 5 per second to 1, then falls to 0, so each half takes 0.2 s and one
	/// blink about 0.4 s; it is used directly as the alpha.
	/// </summary>
	void BlinkIndicator(GameObject indi){
		if(blinkTime<=0.0f){
			canIncreaseAlpha = true;
			canDecreaseAlpha = false;
		}
		if(blinkTime>=1.0f){
			canDecreaseAlpha = true;
			canIncreaseAlpha = false;
		}
		if(canIncreaseAlpha){
			blinkTime+=Time.deltaTime*5.0f;
		}
		if(canDecreaseAlpha){
			blinkTime-=Time.deltaTime*5.0f;
		}
			
		indi.renderer.material.color = new Color(indi.renderer.material.color.r, indi.renderer.material.color.g, indi.renderer.material.color.b, blinkTime);
	}
	
	void OnCollisionEnter(Collision col) {
        // Hitting the player, an obstacle or another traffic car makes the rigidbody dynamic with
        // gravity.
        if (col.transform.CompareTag("Player") || col.transform.CompareTag("Obstacle") || col.transform.CompareTag("traffic_veh"))
        {
            isCollided = true;
			this.rigidbody.isKinematic = false;
            this.rigidbody.useGravity = true;
        }
    }
}
