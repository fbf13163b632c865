/*
 * Assembles the game's object graphs for tests. Obj and Make create objects and components.
 * BuildGarage and BuildRace wire each manager's fields to labels, panels, buttons and car prefabs,
 * and return Garage or Race holders with the references a test needs. A test calls a builder, plus
 * Persistent where the sound managers are needed, then steps Time.Frame so each component starts
 * with its fields already set. Click and PlayRace then stand in for input and physics.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code what the game's scenes would hold (objects made, fields set); the first
/// Time.Frame runs them. Art is blank: plain textures and clips. Prefabs sit under an inactive
/// object, as assets are not in a scene.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The garage's next button is given this level name, and the garage test compares
	/// Application.loadedLevelName with it.
	/// </summary>
	public const string RaceLevel = "Race";

	/// <summary>
	/// The new object registers itself with the scene. Parenting keeps its world position, which is
	/// the origin. Under a parent already moved away from the origin, the child's localPosition
	/// therefore becomes the opposite of that offset.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Adds T to a fresh object and returns the component; its gameObject gives the object back.
	/// The new() constraint limits T to components with a public parameterless constructor.
	/// </summary>
	public static T Make<T>(string name, GameObject parent = null) where T : Component, new() {
		return Obj(name, parent).AddComponent<T>();
	}

	// A part that is drawn: its own renderer and material.
	static GameObject Part(string name, GameObject parent) {
		return Make<Renderer>(name, parent).gameObject;
	}

	/// <summary>
	/// The objects kept across loads: VFXManager and BGMManager, each with an AudioSource.
	/// </summary>
	public static void Persistent() {
		VFXManager vfx = Make<VFXManager>("VFXManager");
		// The AudioSource goes on the manager's own object, where the audio property finds it. It
		// is added before any frame, so it exists when the manager first runs.
		vfx.gameObject.AddComponent<AudioSource>();
		vfx.jayVoice = new AudioClip();
		vfx.kayVoice = new AudioClip();
		vfx.engineStart = new AudioClip();
		vfx.coin = new AudioClip();
		BGMManager bgm = Make<BGMManager>("BGMManager");
		bgm.gameObject.AddComponent<AudioSource>();
		bgm.danceLoop = new AudioClip();
		bgm.busted = new AudioClip();
		bgm.mock = new AudioClip();
		bgm.win = new AudioClip();
	}

	/// <summary>
	/// References a garage test needs: the manager, the buttons to click, and the popups and labels
	/// whose state it checks.
	/// </summary>
	public class Garage {
		public GarageManager manager;
		public GameObject popupPanel, popupPurchase, popupNotEnough;
		public UILabel coins, price;
		// The buttons; raceTypes[type-1] chooses that race type.
		public GameObject nextVeh, prevVeh, nextColor, prevColor, zoom, unlock, purchaseYes, garNext;
		public GameObject[] raceTypes = new GameObject[2];
	}

	/// <summary>
	/// The garage: five cars with their prices and figures, three colours, the garage buttons and
	/// the race-type choice.
	/// </summary>
	public static Garage BuildGarage() {
		Garage g = new Garage();
		GameObject ui = Obj("UI Root");
		g.manager = Make<GarageManager>("GarageManager");
		GameObject mngr = g.manager.gameObject;
		g.manager.vehicles = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			MyVehicleProp veh = Make<MyVehicleProp>("Car" + (i + 1));
			veh.tag = "Player";
			veh.vehId = i + 1;
			// Price grows by 3000 per car: Car1 is free, Car2 costs 3000, Car3 6000 and Car5
			// 12000. The unlock test relies on Car2 fitting within 4000 coins and Car3 not fitting
			// the 1000 left.
			veh.price = i * 3000;
			veh.body = Part("Body", veh.gameObject);
			g.manager.vehicles[i] = veh.gameObject;
		}
		g.manager.vehSpeeds = new float[] { 140f, 160f, 180f, 200f, 220f };
		g.manager.vehHandlings = new float[] { 6f, 7f, 8f, 9f, 10f };
		g.manager.vehBrakes = new float[] { 10f, 15f, 20f, 25f, 30f };
		// Red, light blue and white, in browsing order; the garage test finds the chosen one saved
		// as r,g,b text such as 0,0.5,1.
		g.manager.colors = new Color[] { new Color(1f, 0f, 0f), new Color(0f, 0.5f, 1f), new Color(1f, 1f, 1f) };
		g.manager.garageCam = Obj("GarageCam").transform;
		g.manager.camFarPos = new Vector3(0f, 2f, -8f);
		g.manager.camNearPos = new Vector3(0f, 1f, -4f);
		// The camera starts at the far point, z -8; zoom moves it toward the near point at z -4.
		g.manager.garageCam.localPosition = g.manager.camFarPos;
		// Chained assignment puts the same label on the manager and the holder, so a test reads
		// exactly what the manager writes.
		g.coins = g.manager.labelTotCoins = Make<UILabel>("LabelCoins", ui);
		g.popupPanel = g.manager.PopupPanel = Obj("PopupPanel", ui);
		g.popupPurchase = g.manager.PopupPurchase = Obj("PopupPurchase", g.popupPanel);
		// Both popups are children of the panel. Deactivating the panel below leaves their own
		// activeSelf true while they stay inactive in the hierarchy.
		g.popupNotEnough = Obj("PopupNotEnough", g.popupPanel);
		g.price = Make<UILabel>("LabelPrice", g.popupPurchase);
		g.popupPanel.SetActive(false);

		g.nextVeh = Make<LoadNextVehButton>("NextVeh", ui).gameObject;
		g.nextVeh.GetComponent<LoadNextVehButton>().GarageMngr = mngr;
		g.prevVeh = Make<LoadPrevVehButton>("PrevVeh", ui).gameObject;
		g.prevVeh.GetComponent<LoadPrevVehButton>().GarageMngr = mngr;
		g.nextColor = Make<LoadNextColorButton>("NextColor", ui).gameObject;
		g.nextColor.GetComponent<LoadNextColorButton>().GarageMngr = mngr;
		g.prevColor = Make<LoadPrevColorButton>("PrevColor", ui).gameObject;
		g.prevColor.GetComponent<LoadPrevColorButton>().GarageMngr = mngr;
		g.zoom = Make<GarageZoomButton>("Zoom", ui).gameObject;
		g.zoom.GetComponent<GarageZoomButton>().GarageManager = mngr;
		UnlockVehButton unlock = Make<UnlockVehButton>("Unlock", ui);
		unlock.PopupPanel = g.popupPanel;
		unlock.PopupPurchase = g.popupPurchase;
		unlock.PopupNotEnough = g.popupNotEnough;
		unlock.PopupAvatarChange = Obj("PopupAvatarChange", g.popupPanel);
		unlock.price = g.price;
		g.unlock = unlock.gameObject;
		g.purchaseYes = Make<PurchaseYesButton>("PurchaseYes", g.popupPurchase).gameObject;
		g.purchaseYes.GetComponent<PurchaseYesButton>().GaragemanagerObj = mngr;

		Make<InitGooglePlay>("InitGooglePlay");
		GameObject panelRace = Obj("PanelRace", ui);
		GameObject panelLoading = Obj("PanelLoading", ui);
		GameObject panelMap = Obj("PanelMap", ui);
		panelMap.SetActive(false);
		for (int type = 1; type <= 2; type++) {
			RaceTypeButton button = Make<RaceTypeButton>("RaceType" + type, panelRace);
			button.raceType = type;
			button.PanelRace = panelRace;
			button.PanelLoading = panelLoading;
			button.PanelMap = panelMap;
			g.raceTypes[type - 1] = button.gameObject;
		}
		GarNextButton next = Make<GarNextButton>("GarNext", panelMap);
		next.levelName = RaceLevel;
		next.GarageManager = mngr;
		g.garNext = next.gameObject;
		return g;
	}

	/// <summary>
	/// References used by PlayRace and the race tests: the race manager, the intro camera PlayRace
	/// calls FadeAnim on, and the traffic manager.
	/// </summary>
	public class Race {
		public TrafficRaceManager manager;
		public RaceIntroCam introCam;
		public TrafficManager traffic;
	}

	/// <summary>
	/// The race: the race manager with its panels, labels, lights, feedback and characters; the
	/// player car and rival prefabs; the traffic; the rival's path; the player settings; the intro.
	/// </summary>
	public static Race BuildRace(bool isDay = true) {
		Race r = new Race();
		GameObject assets = Obj("Assets");
		// FindGameObjectWithTag skips anything inactive in the hierarchy, so none of the tagged
		// cars under this object is ever returned.
		assets.SetActive(false);
		GameObject ui = Obj("UI Root");
		TrafficRaceManager m = r.manager = Make<TrafficRaceManager>("TrafficRaceManager");
		m.isDay = isDay;
		m.SceneChars = Obj("SceneChars");
		m.playerPos = Obj("PlayerPos", m.SceneChars).transform;
		m.OtherPos = Obj("OtherPos", m.SceneChars).transform;
		m.OtherPos.localPosition = new Vector3(2f, 0f, 0f);
		m.OtherPos.localEulerAngles = new Vector3(0f, 180f, 0f);
		m.Police = Obj("Police", m.SceneChars);
		m.Police.SetActive(false);
		m.Jay = Make<Animation>("Jay").gameObject;
		m.Kay = Make<Animation>("Kay").gameObject;
		m.Jay.SetActive(false);
		m.Kay.SetActive(false);
		m.CarCam = Obj("CarCam");
		m.vehCam = m.CarCam;
		m.CarCam.AddComponent<CarCamera>();
		m.ClimaxCam = Obj("ClimaxCam");
		m.ClimaxCam.SetActive(false);

		m.PanelBlack = Make<UIPanel>("PanelBlack", ui);
		m.PanelGame = Make<UIPanel>("PanelGame", ui);
		m.PanelResult = Make<UIPanel>("PanelResult", ui);
		m.PanelResult.gameObject.SetActive(false);
		GameObject game = m.PanelGame.gameObject;
		GameObject result = m.PanelResult.gameObject;
		m.CarControllerUIRoot = Obj("CarControllerUI", game);
		m.vehSpeed = Make<UILabel>("Speed", game);
		m.vehGear = Make<UILabel>("Gear", game);
		m.labelScore = Make<UILabel>("Score", game);
		m.labelCloseCalls = Make<UILabel>("CloseCalls", game);
		m.labelDistCovered = Make<UILabel>("DistCovered", game);
		m.labelTimer = Make<UILabel>("Timer", game);
		m.greenLights = new GameObject[3];
		m.redLights = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			m.greenLights[i] = Obj("Green" + i, game);
			m.redLights[i] = Obj("Red" + i, game);
		}
		m.feedbackTexture = Make<UITexture>("Feedback", game);
		m.feedbackTexture.gameObject.SetActive(false);
		m.feedbacks = new Texture[6];
		for (int i = 0; i < 6; i++) m.feedbacks[i] = new Texture();
		m.resTitle = Make<UILabel>("Title", result);
		m.resCloseCalls = Make<UILabel>("CloseCalls", result);
		m.resDistCovered = Make<UILabel>("DistCovered", result);
		m.resCloseCallsAns = Make<UILabel>("CloseCallsCoins", result);
		m.resDistCoveredAns = Make<UILabel>("DistCoveredCoins", result);
		m.resOvertakeBonus = Make<UILabel>("OvertakeBonus", result);
		m.resCoinsEarned = Make<UILabel>("CoinsEarned", result);
		m.resTotalCoins = Make<UILabel>("TotalCoins", result);
		m.playerFace = Make<UITexture>("PlayerFace", result);
		m.jayTexture = new Texture();
		m.kayTexture = new Texture();

		// The start points sit at x -3 and 3, the two inner values of the traffic lane positions.
		m.playerInitPos = new Vector3(-3f, 0.5f, 0f);
		m.aiInitPos = new Vector3(3f, 0.5f, 0f);
		m.playerVehicles = new GameObject[5];
		m.AIVehs = new GameObject[3];
		// One loop fills both arrays. Every pass makes a player car, and only the first three
		// passes also make a rival, so RivalCar1 to RivalCar3 fill AIVehs[0] to AIVehs[2].
		for (int i = 0; i < 5; i++) {
			MyVehicleProp veh = Make<MyVehicleProp>("PlayerCar" + (i + 1), assets);
			veh.tag = "Player";
			veh.vehId = i + 1;
			veh.body = Part("Body", veh.gameObject);
			veh.face = Part("Face", veh.gameObject);
			veh.spotLight = Obj("SpotLight", veh.gameObject);
			Obj("SeatPos", veh.gameObject).transform.localPosition = new Vector3(-0.4f, 0.6f, 0f);
			veh.gameObject.AddComponent<CarControllerV2>();
			veh.gameObject.AddComponent<CloseCallDetector>();
			m.playerVehicles[i] = veh.gameObject;
			if (i >= 3) continue;

			SmartAICar ai = Make<SmartAICar>("RivalCar" + (i + 1), assets);
			ai.tag = "AI";
			ai.speed = 110f + 20f * i;
			ai.Face = Part("Face", ai.gameObject);
			ai.HeadLights = Obj("HeadLights", ai.gameObject);
			Obj("SeatPos", ai.gameObject).transform.localPosition = new Vector3(-0.4f, 0.6f, 0f);
			m.AIVehs[i] = ai.gameObject;
		}

		TrafficManager t = r.traffic = Make<TrafficManager>("TrafficManager");
		t.tag = "traffic_mngr";
		// Lanes are 6 apart, so a car one lane over from the player is 6 away in x, which PlayRace
		// counts as close-call range.
		t.lanePos = new float[] { -9f, -3f, 3f, 9f };
		t.trafficVehiclesObjs = new GameObject[8];
		// Only the GameObject array is filled here; trafficVehicles starts with eight null
		// entries, which PlayRace skips.
		t.trafficVehicles = new Transform[8];
		t.currentTrafficVehicles = new GameObject[4];
		t.unusedTrafficVehicles = new GameObject[4];
		for (int i = 0; i < 8; i++) {
			// Parked well off the road until the manager places them.
			TrafficVeh veh = Make<TrafficVeh>("Traffic" + i, assets);
			veh.tag = "traffic_veh";
			veh.transform.localPosition = new Vector3(500f, 0.5f, i * 10f);
			veh.LeftIndicator = Part("LeftIndicator", veh.gameObject);
			veh.RightIndicator = Part("RightIndicator", veh.gameObject);
			veh.gameObject.AddComponent<AudioSource>();
			// A kinematic rigidbody plus a collider; PlayRace passes this Collider with the
			// close-call trigger message.
			veh.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			veh.gameObject.AddComponent<Collider>();
			t.trafficVehiclesObjs[i] = veh.gameObject;
		}

		Make<RaceAIPathNavi>("AIPath");
		Make<PlayerSettings>("PlayerSettings");
		r.introCam = Make<RaceIntroCam>("IntroCam");
		r.introCam.PanelBlack = m.PanelBlack;
		return r;
	}

	public static void Click(GameObject button) {
		button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Plays the race as the engine would: the countdown's animation events, then frames with the
	/// player holding the given speed, and the contacts physics would report. Stops when the result
	/// panel shows or after maxSeconds; true when it showed.
	/// </summary>
	public static bool PlayRace(Race r, float speedKmh, float maxSeconds) {
		// Thirty frames a second. The 3-second countdown loop runs about 90 frames, the exact
		// count depending on float rounding in t.
		const float dt = 1f / 30f;
		r.introCam.FadeAnim();
		for (float t = 0; t < 3f; t += dt) Time.Frame(dt);
		r.manager.TriggerRace();
		// Finds the first active Player-tagged object; the prefabs under Assets are excluded. If
		// no such object or controller exists, this line throws a NullReferenceException.
		CarControllerV2 car = GameObject.FindGameObjectWithTag("Player").GetComponent<CarControllerV2>();
		// lastGap holds each traffic car's z gap from the previous frame; touching holds the cars
		// currently in contact.
		Dictionary<Transform, float> lastGap = new Dictionary<Transform, float>();
		HashSet<Transform> touching = new HashSet<Transform>();
		for (float t = 0; t < maxSeconds; t += dt) {
			// The speed is reset before every frame, so whatever the previous frame did to it is
			// overwritten.
			car.speed = speedKmh;
			Time.Frame(dt);
			if (r.manager.PanelResult.gameObject.activeSelf) return true;
			Vector3 p = car.transform.position;
			foreach (Transform other in r.traffic.trafficVehicles) {
				if (other == null) continue;
				float dx = System.Math.Abs(other.position.x - p.x);
				float gap = other.position.z - p.z;
				// Overlapping bodies collide once per contact; a car passing in the next lane is a
				// close call for the player's trigger.
				if (dx < 2f && System.Math.Abs(gap) < 4f) {
					// Add returns false for a car already in contact, so each overlap sends one
					// pair of messages. Leaving the box removes the car, so a later overlap counts
					// again.
					if (touching.Add(other)) {
						car.gameObject.SendMessage("OnCollisionEnter", new Collision(other.gameObject), SendMessageOptions.DontRequireReceiver);
						other.gameObject.SendMessage("OnCollisionEnter", new Collision(car.gameObject), SendMessageOptions.DontRequireReceiver);
					}
				} else {
					touching.Remove(other);
				}
				float last;
				// This is a pass in the next lane: dx from 2 up to 7, with the gap positive last
				// frame and zero or less now. With the player at x -3 and a car in lane 3, dx is
				// 6, and the trigger fires on the frame the player draws level. A car seen for the
				// first time has no last gap and cannot trigger that frame.
				if (dx >= 2f && dx < 7f && lastGap.TryGetValue(other, out last) && last > 0f && gap <= 0f) {
					car.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
				}
				lastGap[other] = gap;
			}
		}
		return false;
	}
}
