/*
 * Sets up and runs one traffic race between the player's car and a single AI car. Awake spawns
 * both cars from saved preferences (vehicle, colour, avatar, race type), and Start wires the
 * on-screen controls and per-vehicle tuning into the player's CarControllerV2 and seats the two
 * characters. Each frame, Update refreshes speed, gear, score and distance, compares the two cars'
 * positions to drive the lead lights and feedback images, and in time mode counts down. The race
 * ends through OnPlayerLose, guarded by the static isAlreadyCalled flag, which plays a
 * fade-and-climax coroutine and then tallies coins and records into PlayerPrefs. TriggerRace must
 * be called from outside to release both cars; position monitoring starts three seconds after
 * that.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class TrafficRaceManager : MonoBehaviour {
	public GameObject 			SceneChars;
	public GameObject			Police;
	public GameObject 			Jay;
	public GameObject 			Kay;
	public Transform 			playerPos;
	public Transform 			OtherPos;
	public GameObject			CarCam;
	public GameObject			ClimaxCam;
	public UIPanel 				PanelBlack;
	public UIPanel 				PanelResult;
	public UIPanel 				PanelGame;
	public GameObject[]			playerVehicles;
	public GameObject[]			AIVehs;
	private Transform 			playerVeh;
	private Transform 			aiVeh;
	public GameObject			vehCam;

	public NGUIController		_GasPedal;
	public NGUIController		_BrakePedal;
	public NGUIController		_LeftArrow;
	public NGUIController		_RightArrow;
	public NGUIController		_Nos;
	public NGUIController		_HandBrake;
	public UILabel				vehSpeed;
	public UILabel				vehGear;

	public GameObject			CarControllerUIRoot;
	private CarControllerV2 	carCntrl;
	private float				distCovered;
	public UILabel				labelScore;
	public UILabel				labelCloseCalls;
	public UILabel				labelDistCovered;
	public Texture				jayTexture;
	public Texture				kayTexture;
	private Vector3				playerStartPoint;
	public GameObject[]			greenLights;
	public GameObject[]			redLights;
	private bool				isPC;
	private float				score;
	private int					overtakeBonus;
	/// <summary>
	/// Decides which twin drives the player's car; the other twin is always put in the AI car.
	/// </summary>
	private int					playerAvId = GameData.TWIN_JAY_ID;
	public bool					isDay = true;

	public UILabel				resTitle;
	public UILabel				resCloseCalls;
	public UILabel				resDistCovered;
	public UILabel				resCloseCallsAns;
	public UILabel				resDistCoveredAns;
	public UILabel				resOvertakeBonus;
	public UILabel				resCoinsEarned;
	public UILabel				resTotalCoins;

	public UITexture			playerFace;
	public Vector3 				playerInitPos;
	public Vector3 				aiInitPos;
	public NGUIDashboardInputs 	DashboardUIRoot;
	public GameObject 			RPMNeedle;
	public GameObject 			KMHNeedle;
	public UITexture			feedbackTexture;
	public Texture[]			feedbacks;
	/// <summary>
	/// Each of the six feedback images can be shown at most once per race, because these flags are
	/// set but never cleared in this class.
	/// </summary>
	private bool 				isFeedback1JustShown;
	private bool 				isFeedback2JustShown;
	private bool 				isFeedback3JustShown;
	private bool 				isFeedback4JustShown;
	private bool 				isFeedback5JustShown;
	private bool 				isFeedback6JustShown;
	/// <summary>
	/// Stays false until MonitorAfterDisp sets it three seconds after TriggerRace; until then
	/// MonitorVehPos shows no lights and cannot end the race.
	/// </summary>
	private bool 				isMonitorReady;
	/// <summary>
	/// Score grows by this much per second of play, whatever the car's speed: 60 seconds gives a
	/// score of 300.
	/// </summary>
	private float 				scorePerSec = 5f;

	// Time Race Related
	public UILabel 				labelTimer;
	private int 				gameMode;
	private float 				gameTimer;
	/// <summary>
	/// Static so other scripts can read it; Awake resets it because a static keeps its value when
	/// the scene is loaded again.
	/// </summary>
	public static bool 			isTimeOver;
	private int 				noOfTimeRace;

	void Awake() {
		VFXManager.instance.PlayEngineStart();
		BGMManager.instance.StopMusic();

		// update play count
		int playCnt = PlayerPrefs.GetInt(GameData.PREFS_PLAY_CNT, 0);
		// Counts scene loads, so every race start adds one.
		playCnt++;
		PlayerPrefs.SetInt(GameData.PREFS_PLAY_CNT, playCnt);

		// instantiate selected car for player
		int vehId = PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_VEH, 1);
		// The saved vehicle id is 1-based, so the default of 1 picks playerVehicles[0].
		GameObject player = Instantiate(playerVehicles[vehId-1], playerInitPos, playerVehicles[vehId-1].transform.rotation) as GameObject;
		playerVeh = player.transform;

		// assign player vehicle to car camera
		vehCam.GetComponent<CarCamera>().playerCar = playerVeh.transform;

		// set vehicle color of the player
		string colStr = PlayerPrefs.GetString(GameData.PREFS_CUR_SEL_COL);
		// The saved color is expected as three comma-separated floats ("r,g,b") in the 0–1 range,
		// with a point for the decimals whatever the device's locale; alpha is always forced to 1.
		string[] rgb = colStr.Split(","[0]);
		playerVeh.GetComponent<MyVehicleProp>().body.renderer.material.color = new Color(float.Parse(rgb[0], CultureInfo.InvariantCulture), float.Parse(rgb[1], CultureInfo.InvariantCulture), float.Parse(rgb[2], CultureInfo.InvariantCulture), 1f);

		// Taken right after spawning, so it is the baseline for the distance shown and paid for in
		// coins.
		playerStartPoint = playerVeh.position;

		playerAvId = PlayerPrefs.GetInt(GameData.PREFS_SELECTED_AVATAR, GameData.TWIN_JAY_ID);

		// apply face texture to player
		if(playerAvId == GameData.TWIN_JAY_ID) {
			playerVeh.GetComponent<MyVehicleProp>().face.renderer.material.mainTexture = jayTexture;
		} else {
			playerVeh.GetComponent<MyVehicleProp>().face.renderer.material.mainTexture = kayTexture;
		}

		gameMode = PlayerPrefs.GetInt(GameData.PREFS_RACE_TYPE, GameData.RACE_TYPE_ENDLESS);

		// endless mode so deactivate timer
		if(gameMode == GameData.RACE_TYPE_ENDLESS) {
			labelTimer.gameObject.SetActive(false);
		} else {
			labelTimer.gameObject.SetActive(true);
			labelTimer.text = GameData.TIME_RACE_SECS.ToString("00.00");
		}

		Debug.Log("gameMode"+gameMode);

		// instantiate AI car
		int aiVehId = 1;
		// Maps the player's vehicle tier to an AI tier: ids 1–2 give AI 1, 3–4 give AI 2, 5 and
		// above give AI 3. For example vehId 4 gives aiVehId 2, which spawns AIVehs[1].
		if(vehId < 3) {
			aiVehId = 1;
		} else if(vehId >= 3 && vehId < 5) {
			aiVehId = 2;
		} else {
			aiVehId = 3;
		}
		GameObject ai = Instantiate(AIVehs[aiVehId-1], aiInitPos, AIVehs[aiVehId-1].transform.rotation) as GameObject;
		aiVeh = ai.transform;
		aiVeh.gameObject.SetActive(true);

		// apply face texture to AI
		if(playerAvId == GameData.TWIN_JAY_ID) {
			aiVeh.GetComponent<SmartAICar>().Face.renderer.material.mainTexture = kayTexture;
		} else {
			aiVeh.GetComponent<SmartAICar>().Face.renderer.material.mainTexture = jayTexture;
		}

		// isDay is set in the inspector and switches the lights of both cars together.
		if(isDay) {
			playerVeh.GetComponent<MyVehicleProp>().spotLight.SetActive(false);
			aiVeh.GetComponent<SmartAICar>().HeadLights.SetActive(false);
		} else {
			playerVeh.GetComponent<MyVehicleProp>().spotLight.SetActive(true);
			aiVeh.GetComponent<SmartAICar>().HeadLights.SetActive(true);
		}

		// Both static flags must be reset here, before any Update, or a finished race would leave
		// the next one already ended or unable to end.
		isAlreadyCalled = false;

		isTimeOver = false;
	}

	void Start () {
		// Assign controllers
		carCntrl = playerVeh.GetComponent<CarControllerV2>();
		carCntrl.gasPedal 			= 	_GasPedal;
		carCntrl.brakePedal 		= 	_BrakePedal;
		carCntrl.leftArrow 			= 	_LeftArrow;
		carCntrl.rightArrow 		= 	_RightArrow;
		carCntrl.boostGui 			= 	_Nos;
		carCntrl.handbrakeGui 		= 	_HandBrake;
		carCntrl.NGUIInputs 		= 	DashboardUIRoot;
		carCntrl.NGUIKMHNeedle 		= 	KMHNeedle;
		carCntrl.NGUIRPMNeedle 		= 	RPMNeedle;

		// isPC is set to false right here, so the controller UI root is shown and the
		// tilt-or-buttons branch below is the one taken.
		isPC = false;
		if(isPC) {
			CarControllerUIRoot.SetActive(false);
		} else {
			CarControllerUIRoot.SetActive(true);
		}

		if(CarControllerUIRoot.activeSelf) {
			// With no saved choice, steering defaults to tilt.
			int playerController = PlayerPrefs.GetInt(GameData.PREFS_PLAYER_CONTROL, GameData.TILT_ID);
			if(playerController == GameData.TILT_ID) {
				carCntrl.useAccelerometerForSteer = true;
			} else {
				carCntrl.useAccelerometerForSteer = false;
			}
		} else {
			carCntrl.mobileController = false;
		}

		PanelBlack.alpha = 0f;

		int curVehID = playerVeh.GetComponent<MyVehicleProp>().vehId;
		// The stat arrays are indexed by the vehId stored on the spawned car's MyVehicleProp,
		// minus one.
		float[] vehSpeedAr = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_SPEED);
		carCntrl.maxspeed = vehSpeedAr[curVehID-1];

		// A faster car gets a lower rev ceiling: a speed stat of 200 takes 300 off maxEngineRPM.
		carCntrl.maxEngineRPM = carCntrl.maxEngineRPM - (vehSpeedAr[curVehID-1]*1.5f);

		float[] vehHandlingAr = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_HANDLING);
		// Handling is measured against 10: a handling stat of 7 takes 3 off the high-speed steer
		// angle, and a stat of 10 leaves it unchanged.
		carCntrl.highspeedsteerAngleAtspeed = carCntrl.highspeedsteerAngleAtspeed - (10f - vehHandlingAr[curVehID-1]);

		float[] vehBrakeForceAr = PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_BRAKE);
		// The brake stat is added on top of the prefab's own brake value.
		carCntrl.brake = carCntrl.brake + vehBrakeForceAr[curVehID-1];

		StartCoroutine(RaceInitSeq());


		// submit scores to current player
		if(GoogleGPGS.Instance().IsUserLoggedIn()) {
			// Submit No of time races won
			int noOfTimeRaceWon = PlayerPrefs.GetInt(GameData.PREFS_NO_OF_TIME_RACES_WON, 0);
			GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TIME_RACES_WON_ID, noOfTimeRaceWon);

			// Submit Top 10 Distances(Endless Mode)
			float highestEndlessDist = PlayerPrefs.GetFloat(GameData.PREFS_HIGHEST_DISTANCE_ENDLESS, 0f);
			GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TOP_DISTANCES_ENDLESS_ID, ((long)(highestEndlessDist*1000f)));

			// Submit Top 10 Close Calls(Endless Mode)
			int highestEndlessClose = PlayerPrefs.GetInt(GameData.PREFS_HIGHEST_CLOSECALLS_ENDLESS, 0);
			GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TOP_CLOSECALLS_ENDLESS_ID, highestEndlessClose);

			// Submit Top 10 Distances(Time Mode)
			float highestTimeDist = PlayerPrefs.GetFloat(GameData.PREFS_HIGHEST_DISTANCE_TIME, 0f);
			GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TOP_DISTANCES_TIME_ID, ((long)(highestTimeDist*1000f)));

			// Submit Top 10 Close Calls(Time Mode)
			int highestTimeClose = PlayerPrefs.GetInt(GameData.PREFS_HIGHEST_CLOSECALLS_TIME, 0);
			GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TOP_CLOSECALLS_TIME_ID, highestTimeClose);
		}
	}

	void Update () {
		vehSpeed.text = Mathf.RoundToInt(carCntrl.speed) + " KMH";
		// The controller counts gears from zero, so the label shows one more.
		vehGear.text = (carCntrl.currentGear+1).ToString();

		// Scaling by deltaTime keeps the score rate the same at any frame rate.
		score += scorePerSec * Time.deltaTime;
		labelScore.text = Mathf.RoundToInt(score).ToString();

		UpdateStats();

		MonitorVehPos();
		MonitorTime();
	}

	/// <summary>
	/// code is one of the GameData FAILCODE values; it is passed on unchanged and selects the
	/// animations, music and result title.
	/// </summary>
	void OnPlayerLose(int code) {
		// A crash ends the race too, so it takes the shared guard as well.
		isAlreadyCalled = true;
		StartCoroutine(OnPlayerLoseSequence(code));
	}

	IEnumerator OnPlayerLoseSequence(int failCode) {
		// fade in black
		for(float i = 0f; i < 1f; i += Time.deltaTime) {
			PanelBlack.alpha = i;
			yield return null;
		}
		// reposition chracters to climax point
		SceneChars.transform.position = new Vector3(-9f, 0.25f, playerVeh.transform.position.z+16f);
		// The ad is shown while the screen is still black.
		ADManager.instance.ShowRandomAd();

		// animate characters
		if(playerAvId == GameData.TWIN_JAY_ID) {
			// The character is detached from the car it rode in and moved into the climax group,
			// at playerPos's local offset and rotation.
			Jay.transform.parent = null;
			Jay.transform.parent = SceneChars.transform;
			Jay.transform.localPosition = playerPos.localPosition;
			Jay.transform.localEulerAngles = playerPos.localEulerAngles;
			if(failCode == GameData.FAILCODE_ACCIDENT) {
				Jay.animation.Play("vincent@standing and arguing with another person - loop");
			} else if(failCode == GameData.FAILCODE_BRO_WON) {
				Jay.animation.Play("vincent@sad idle variation 1 - loop");
			} else if(failCode == GameData.FAILCODE_I_WON) {
				Jay.animation.Play("vincent@pumping a fist - loop");
			}
		} else {
			Kay.transform.parent = null;
			Kay.transform.parent = SceneChars.transform;
			Kay.transform.localPosition = playerPos.localPosition;
			Kay.transform.localEulerAngles = playerPos.localEulerAngles;
			if(failCode == GameData.FAILCODE_ACCIDENT) {
				Kay.animation.Play("vincent@standing and arguing with another person - loop");
			} else if(failCode == GameData.FAILCODE_BRO_WON) {
				Kay.animation.Play("vincent@sad idle variation 1 - loop");
			} else if(failCode == GameData.FAILCODE_I_WON) {
				Kay.animation.Play("vincent@pumping a fist - loop");
			}
		}

		// Only the two win/lose codes move the rival into OtherPos; on an accident the rival stays
		// where it was and the police are shown instead.
		if(failCode == GameData.FAILCODE_ACCIDENT) {
			Police.SetActive(true);
			BGMManager.instance.PlayBusted();
		} else if(failCode == GameData.FAILCODE_BRO_WON) {
			BGMManager.instance.PlayMock();

			if(playerAvId == GameData.TWIN_JAY_ID) {
				Kay.transform.parent = null;
				Kay.transform.parent = SceneChars.transform;
				Kay.transform.localPosition = OtherPos.localPosition;
				Kay.transform.localEulerAngles = OtherPos.localEulerAngles;
				Kay.animation.Play("vincent@pumping a fist - loop");
			} else {
				Jay.transform.parent = null;
				Jay.transform.parent = SceneChars.transform;
				Jay.transform.localPosition = OtherPos.localPosition;
				Jay.transform.localEulerAngles = OtherPos.localEulerAngles;
				Jay.animation.Play("vincent@pumping a fist - loop");
			}
		} else if(failCode == GameData.FAILCODE_I_WON) {
			BGMManager.instance.PlayWin();
			if(playerAvId == GameData.TWIN_JAY_ID) {
				Kay.transform.parent = null;
				Kay.transform.parent = SceneChars.transform;
				Kay.transform.localPosition = OtherPos.localPosition;
				Kay.transform.localEulerAngles = OtherPos.localEulerAngles;
				Kay.animation.Play("vincent@sad idle variation 1 - loop");
			} else {
				Jay.transform.parent = null;
				Jay.transform.parent = SceneChars.transform;
				Jay.transform.localPosition = OtherPos.localPosition;
				Jay.transform.localEulerAngles = OtherPos.localEulerAngles;
				Jay.animation.Play("vincent@sad idle variation 1 - loop");
			}
		}

		// Coins and records are written while the screen is black, before the cameras switch.
		UpdateResult(failCode);

		CarCam.SetActive(false);
		ClimaxCam.SetActive(true);

		// Total timing: about one second fading in, 0.5 s hold, about one second fading out, 0.25
		// s pause, then about one second for the result panel.
		yield return new WaitForSeconds(0.5f);

		// fade out black
		for(float i = 1f; i > 0f; i -= Time.deltaTime) {
			PanelBlack.alpha = i;
			yield return null;
		}

		yield return new WaitForSeconds(0.25f);

		// The game panel is hidden before the result panel is shown, so the two never appear
		// together.
		PanelGame.gameObject.SetActive(false);
		PanelResult.gameObject.SetActive(true);

		// fade in result
		for(float i = 0f; i < 1f; i += Time.deltaTime) {
			PanelResult.alpha = i;
			yield return null;
		}
	}

	void UpdateStats() {
		labelCloseCalls.text = CloseCallDetector.closeCalls.ToString();
		// Straight-line distance from the start point in metres divided by 1000, so sideways
		// movement counts as well: 2500 m shows as "2.50 KMS".
		distCovered = Vector3.Distance(playerStartPoint, playerVeh.transform.position)/1000f;
		labelDistCovered.text = distCovered.ToString("0.00")+" KMS";

		// While either flag stays true, all five leaderboard values are sent again on each frame
		// that Update runs.
		if(carCntrl.isCollided || isTimeOver) {
			// submit scores to current player
			if(GoogleGPGS.Instance().IsUserLoggedIn()) {
				// Submit No of time races won
				int noOfTimeRaceWon = PlayerPrefs.GetInt(GameData.PREFS_NO_OF_TIME_RACES_WON, 0);
				GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TIME_RACES_WON_ID, noOfTimeRaceWon);
				
				// Submit Top 10 Distances(Endless Mode)
				float highestEndlessDist = PlayerPrefs.GetFloat(GameData.PREFS_HIGHEST_DISTANCE_ENDLESS, 0f);
				GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TOP_DISTANCES_ENDLESS_ID, ((long)(highestEndlessDist*1000f)));
				
				// Submit Top 10 Close Calls(Endless Mode)
				int highestEndlessClose = PlayerPrefs.GetInt(GameData.PREFS_HIGHEST_CLOSECALLS_ENDLESS, 0);
				GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TOP_CLOSECALLS_ENDLESS_ID, highestEndlessClose);
				
				// Submit Top 10 Distances(Time Mode)
				float highestTimeDist = PlayerPrefs.GetFloat(GameData.PREFS_HIGHEST_DISTANCE_TIME, 0f);
				GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TOP_DISTANCES_TIME_ID, ((long)(highestTimeDist*1000f)));
				
				// Submit Top 10 Close Calls(Time Mode)
				int highestTimeClose = PlayerPrefs.GetInt(GameData.PREFS_HIGHEST_CLOSECALLS_TIME, 0);
				GoogleGPGS.Instance().SubmitScore(GameData.LEADERBOARD_TOP_CLOSECALLS_TIME_ID, highestTimeClose);
			}
		}
	}

	/// <summary>
	/// Writes the result panel and adds the coins earned to the saved total. Coins are round(km ×
	/// 5) + close calls × 5 + overtakeBonus: 2.34 km and 4 close calls give 12 + 20 + the bonus.
	/// </summary>
	void UpdateResult(int failCode) {

		// set result title
		if(failCode == GameData.FAILCODE_ACCIDENT) {
			resTitle.text = "BUSTED !!!";
		} else if(failCode == GameData.FAILCODE_BRO_WON) {
			resTitle.text = "YOU LOSE !";
		} else if(failCode == GameData.FAILCODE_I_WON) {
			resTitle.text = "YOU WIN !!!";
		}

		// assign no close calls
		resCloseCalls.text = CloseCallDetector.closeCalls.ToString();
		// distance covered
		resDistCovered.text = distCovered.ToString("0.00");
		// close call anwer
		resCloseCallsAns.text = (CloseCallDetector.closeCalls*5).ToString();
		// dist covered answer
		resDistCoveredAns.text = Mathf.RoundToInt(distCovered*5f).ToString();
		// total coins earned
		int totalCoins = Mathf.RoundToInt(distCovered*5f) + (CloseCallDetector.closeCalls*5) + overtakeBonus;
		// overtake bonus
		resOvertakeBonus.text = overtakeBonus.ToString();
		// total coins
		resCoinsEarned.text = totalCoins.ToString();
		// updated coins
		int updatedCoins = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0) + totalCoins;
		resTotalCoins.text = updatedCoins.ToString();
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, updatedCoins);

		if(playerAvId == GameData.TWIN_JAY_ID) {
			playerFace.mainTexture = jayTexture;	
		} else {
			playerFace.mainTexture = kayTexture;
		}

		// unlock 1st achievement
		if(GoogleGPGS.Instance().IsUserLoggedIn()) {
			// The saved flag stops the achievement from being unlocked again in later races.
			if(PlayerPrefs.GetInt(GameData.PREFS_IS_ACH1_DONE, 0) == 0) {
				GoogleGPGS.Instance().UnlockAchievement(GameData.ACH1_ID);
				PlayerPrefs.SetInt(GameData.PREFS_IS_ACH1_DONE, 1);
			}
		}

		// Read from prefs again rather than taken from the field, so the result follows the saved
		// race type.
		gameMode = PlayerPrefs.GetInt(GameData.PREFS_RACE_TYPE, GameData.RACE_TYPE_ENDLESS);

		if(gameMode == GameData.RACE_TYPE_ENDLESS) {
			// save distance covered if it was highest
			float highestEndlessDist = PlayerPrefs.GetFloat(GameData.PREFS_HIGHEST_DISTANCE_ENDLESS, 0f);
			if(distCovered > highestEndlessDist) {
				PlayerPrefs.SetFloat(GameData.PREFS_HIGHEST_DISTANCE_ENDLESS, distCovered);
			}

			// save no of close calls if it was highest
			int highestEndlessClose = PlayerPrefs.GetInt(GameData.PREFS_HIGHEST_CLOSECALLS_ENDLESS, 0);
			if(CloseCallDetector.closeCalls > highestEndlessClose) {
				PlayerPrefs.SetInt(GameData.PREFS_HIGHEST_CLOSECALLS_ENDLESS, CloseCallDetector.closeCalls);
			}
		} else {
			// save distance covered if it was highest
			float highestTimeDist = PlayerPrefs.GetFloat(GameData.PREFS_HIGHEST_DISTANCE_TIME, 0f);
			if(distCovered > highestTimeDist) {
				PlayerPrefs.SetFloat(GameData.PREFS_HIGHEST_DISTANCE_TIME, distCovered);
			}
			
			// save no of close calls if it was highest
			int highestTimeClose = PlayerPrefs.GetInt(GameData.PREFS_HIGHEST_CLOSECALLS_TIME, 0);
			if(CloseCallDetector.closeCalls > highestTimeClose) {
				PlayerPrefs.SetInt(GameData.PREFS_HIGHEST_CLOSECALLS_TIME, CloseCallDetector.closeCalls);
			}

			// Only a time race can give FAILCODE_I_WON, from MonitorTime, so only time-mode wins
			// raise this counter.
			if(failCode == GameData.FAILCODE_I_WON) {
				noOfTimeRace = PlayerPrefs.GetInt(GameData.PREFS_NO_OF_TIME_RACES_WON, 0);
				noOfTimeRace = noOfTimeRace + 1;
				PlayerPrefs.SetInt(GameData.PREFS_NO_OF_TIME_RACES_WON, noOfTimeRace);
			}
		}
	}

	/// <summary>
	/// Who leads is decided by z position alone, while the gap is the full 3D distance between the
	/// cars. The tiers are under 200, 200 to 500, and over 500 units: being 350 behind lights two
	/// red lights and shows feedback 5.
	/// </summary>
	void MonitorVehPos() {
		if(!carCntrl.isReady) {
			return;
		}

		if(!isMonitorReady) {
			return;
		}

		// distance calculations
		float dist = Vector3.Distance(playerVeh.position, aiVeh.position);
		if(playerVeh.position.z > aiVeh.position.z) {
			redLights[0].SetActive(false);
			redLights[1].SetActive(false);
			redLights[2].SetActive(false);

			if(dist > 0f && dist < 200f) {
				greenLights[0].SetActive(true);
				greenLights[1].SetActive(false);
				greenLights[2].SetActive(false);

				// The bonus keeps the last tier reached while ahead; falling behind does not
				// change it, because the red branch never sets it.
				overtakeBonus = GameData.OVERTAKE_BONUS_1;

				if(!isFeedback1JustShown) {
					isFeedback1JustShown = true;
					StartCoroutine(DispFeedback(1));
				}
			} else if(dist > 200f && dist < 500f) {
				greenLights[0].SetActive(true);
				greenLights[1].SetActive(true);
				greenLights[2].SetActive(false);

				overtakeBonus = GameData.OVERTAKE_BONUS_2;

				if(!isFeedback2JustShown) {
					isFeedback2JustShown = true;
					StartCoroutine(DispFeedback(2));
				}
			} else if(dist > 500f) {
				greenLights[0].SetActive(true);
				greenLights[1].SetActive(true);
				greenLights[2].SetActive(true);

				overtakeBonus = GameData.OVERTAKE_BONUS_3;

				if(!isFeedback3JustShown) {
					isFeedback3JustShown = true;
					StartCoroutine(DispFeedback(3));
				}
			}
			
		} else {
			greenLights[0].SetActive(false);
			greenLights[1].SetActive(false);
			greenLights[2].SetActive(false);

			if(dist > 0f && dist < 200f) {
				redLights[0].SetActive(true);
				redLights[1].SetActive(false);
				redLights[2].SetActive(false);

				if(!isFeedback4JustShown) {
					isFeedback4JustShown = true;
					StartCoroutine(DispFeedback(4));
				}
			} else if(dist > 200f && dist < 500f) {
				redLights[0].SetActive(true);
				redLights[1].SetActive(true);
				redLights[2].SetActive(false);

				if(!isFeedback5JustShown) {
					isFeedback5JustShown = true;
					StartCoroutine(DispFeedback(5));
				}
			} else if(dist > 500f) {
				redLights[0].SetActive(true);
				redLights[1].SetActive(true);
				redLights[2].SetActive(true);

				if(!isFeedback6JustShown) {
					isFeedback6JustShown = true;
					StartCoroutine(DispFeedback(6));
				}

				// Being more than 500 units behind ends the race as a loss; the shared guard makes
				// sure the end sequence starts once.
				if(!isAlreadyCalled) {
					carCntrl.isCollided = true;
					OnPlayerLose(GameData.FAILCODE_BRO_WON);
					isAlreadyCalled = true;
				}
			}
		}
	}

	/// <summary>
	/// Shared by every end-of-race path, so whichever path fires first is the only one that runs;
	/// Awake clears it.
	/// </summary>
	public static bool isAlreadyCalled = false;

	/// <summary>
	/// Each twin is parented to its car at the car's "SeatPos" child, so both prefabs need a child
	/// with that name. The yield only makes this a coroutine; all the work is done on the first
	/// step.
	/// </summary>
	IEnumerator RaceInitSeq() {
		if(playerAvId == GameData.TWIN_JAY_ID) {
			Jay.SetActive(true);
			Jay.transform.parent = playerVeh;
			Jay.transform.localPosition = playerVeh.FindChild("SeatPos").transform.localPosition;
			Jay.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			Jay.animation.Play("vincent@male driving a car - loop");
			
			Kay.SetActive(true);
			Kay.transform.parent = aiVeh;
			Kay.transform.localPosition = aiVeh.FindChild("SeatPos").transform.localPosition;
			Kay.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			Kay.animation.Play("vincent@male driving a car - loop");
		} else {			
			Jay.SetActive(true);
			Jay.transform.parent = aiVeh;
			Jay.transform.localPosition = aiVeh.FindChild("SeatPos").transform.localPosition;
			Jay.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			Jay.animation.Play("vincent@male driving a car - loop");
			
			Kay.SetActive(true);
			Kay.transform.parent = playerVeh;
			Kay.transform.localPosition = playerVeh.FindChild("SeatPos").transform.localPosition;
			Kay.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			Kay.animation.Play("vincent@male driving a car - loop");
		}
		yield return null;
	}

	/// <summary>
	/// Releases both cars together and starts the three-second delay before position monitoring
	/// begins.
	/// </summary>
	public void TriggerRace() {
		carCntrl.isReady = true;
		aiVeh.GetComponent<SmartAICar>().isReady = true;

		StartCoroutine(MonitorAfterDisp());
	}

	/// <summary>
	/// feedback runs from 1 to 6 and indexes feedbacks[feedback-1], so the array needs at least six
	/// entries. It fades in over about a second, holds for 2.5 s, then hides by alpha only;
	/// overlapping calls share one texture, so a later call replaces the image.
	/// </summary>
	IEnumerator DispFeedback(int feedback) {
		feedbackTexture.gameObject.SetActive(true);
		feedbackTexture.mainTexture = feedbacks[feedback-1];
		feedbackTexture.alpha = 0f;

		for(float i = 0f; i < 1f; i += Time.deltaTime) {
			feedbackTexture.alpha = i;
			yield return null;
		}

		yield return new WaitForSeconds(2.5f);

		feedbackTexture.alpha = 0f;
	}

	IEnumerator MonitorAfterDisp() {
		yield return new WaitForSeconds(3f);
		isMonitorReady = true;
	}

	/// <summary>
	/// Counts only in time mode and only after TriggerRace, so the clock starts when the cars are
	/// released. With 2.5 s elapsed the label shows TIME_RACE_SECS minus 2.5 in "00.00" form.
	/// </summary>
	private void MonitorTime() {
		if(gameMode == GameData.RACE_TYPE_TIME && carCntrl.isReady) {
			gameTimer += Time.deltaTime;

			float gameTimerLeft = GameData.TIME_RACE_SECS - gameTimer;
			labelTimer.text = gameTimerLeft.ToString("00.00");

			if(gameTimerLeft <= 0f) {
				// The final label uses a colon, unlike the running "00.00" format.
				labelTimer.text = "00:00";

				isTimeOver = true;

				if(!isAlreadyCalled) {
					carCntrl.isCollided = true;
					// The AI is stopped as well, so the z comparison below uses where both cars
					// stood when time ran out.
					aiVeh.GetComponent<SmartAICar>().isReady = false;

					// game over
					if(playerVeh.position.z < aiVeh.position.z) {
						OnPlayerLose(GameData.FAILCODE_BRO_WON);
					} else {
						OnPlayerLose(GameData.FAILCODE_I_WON);
					}
					isAlreadyCalled = true;

				}
			}
		}
	}
}
