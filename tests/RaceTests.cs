/*
 * Runs whole races built by StartRace or Scenes.BuildRace. It checks the race manager, player car,
 * rival and traffic against the PlayerPrefs stored beforehand. PlayerCar and Rival look the two
 * cars up by their Player and AI tags on every call. Both cars stay not ready until TriggerRace,
 * so most tests call it before anything moves. Time then runs through Play, and collisions and
 * close calls are delivered with SendMessage.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest {

	static CarControllerV2 PlayerCar() {
		return GameObject.FindGameObjectWithTag("Player").GetComponent<CarControllerV2>();
	}

	static SmartAICar Rival() {
		return GameObject.FindGameObjectWithTag("AI").GetComponent<SmartAICar>();
	}

	[Fact]
	public void RaceStartsWithTheChosenCarColourFaceStatsAndRival() {
		PlayerPrefs.SetInt(GameData.PREFS_SELECTED_AVATAR, GameData.TWIN_KAY_ID);
		PlayerPrefs.SetInt(GameData.PREFS_PLAYER_CONTROL, GameData.TOUCH_ID);
		// A German culture makes the timer use a decimal comma, which is why the label reads
		// 60,00.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Scenes.Race r = StartRace(GameData.RACE_TYPE_TIME, 3, true, 1);
		TrafficRaceManager m = r.manager;
		CarControllerV2 car = PlayerCar();
		MyVehicleProp prop = car.GetComponent<MyVehicleProp>();
		Assert.Equal(3, prop.vehId);
		Assert.Equal(new Color(0f, 0.5f, 1f, 1f), prop.body.renderer.material.color);
		Assert.Same(m.kayTexture, prop.face.renderer.material.mainTexture);
		Assert.Same(car.transform, m.vehCam.GetComponent<CarCamera>().playerCar);
		Assert.Same(car.transform, m.Kay.transform.parent);
		// With the third StartRace argument true, the spotlight and rival headlights stay off;
		// another test in this class passes false and expects both on.
		Assert.False(prop.spotLight.activeSelf);

		SmartAICar ai = Rival();
		// Car 3 brings RivalCar2; elsewhere in this class car 2 brings RivalCar1 and car 5 brings
		// RivalCar3.
		Assert.Equal("RivalCar2", ai.gameObject.name);
		Assert.Same(m.jayTexture, ai.Face.renderer.material.mainTexture);
		Assert.False(ai.HeadLights.activeSelf);

		Assert.True(m.labelTimer.gameObject.activeSelf);
		Assert.Equal("60,00", m.labelTimer.text);
		// The stats are checked through their formulas: 6000 - 180 × 1.5 gives 5730 RPM, 10 - (10
		// - 8) gives a high-speed steer angle of 8, and 30 + 20 gives a brake of 50.
		Assert.Equal(180f, car.maxspeed);
		Assert.Equal(6000f - 180f * 1.5f, car.maxEngineRPM);
		Assert.Equal(10f - (10f - 8f), car.highspeedsteerAngleAtspeed);
		Assert.Equal(30f + 20f, car.brake);
		Assert.True(car.useAccelerometerForSteer);

		// After FadeAnim the black panel is mid-fade at half a second and gone by three seconds,
		// while both cars wait for TriggerRace.
		r.introCam.FadeAnim();
		Play(0.5f);
		Assert.InRange(m.PanelBlack.alpha, 0.3f, 0.7f);
		Play(2.5f);
		Assert.False(m.PanelBlack.gameObject.activeSelf);
		Assert.False(car.isReady || ai.isReady);
		m.TriggerRace();
		Assert.True(car.isReady && ai.isReady);
	}

	[Fact]
	public void RivalTierFollowsTheCarIdAndNightTurnsTheLightsOn() {
		StartRace(GameData.RACE_TYPE_ENDLESS, 2);
		Assert.Equal("RivalCar1", Rival().gameObject.name);
		Fresh();
		Scenes.Race r = StartRace(GameData.RACE_TYPE_ENDLESS, 5, false);
		Assert.Equal("RivalCar3", Rival().gameObject.name);
		Assert.True(Rival().HeadLights.activeSelf);
		Assert.True(PlayerCar().GetComponent<MyVehicleProp>().spotLight.activeSelf);
		Assert.False(r.manager.labelTimer.gameObject.activeSelf);
	}

	[Fact]
	public void LeadLightsBonusAndFeedbackFollowTheGapAndTheRivalWinsAt500Behind() {
		Scenes.Race r = StartRace(GameData.RACE_TYPE_ENDLESS);
		TrafficRaceManager m = r.manager;
		m.TriggerRace();
		Transform player = PlayerCar().transform;
		Rival().speed = 0f;
		// Each entry places the player at that z while the rival is held at speed 0. Positive
		// values light one green light at 100, two at 300 and three at 600; -300 lights two red
		// ones.
		float[] gaps = { 100f, 300f, 600f, -300f };
		bool[][] lights = {
			new bool[] { true, false, false }, new bool[] { true, true, false },
			new bool[] { true, true, true }, new bool[] { true, true, false } };
		for (int i = 0; i < gaps.Length; i++) {
			player.position = new Vector3(3f, 0.5f, gaps[i]);
			// Only the first step waits 3.1 s. Later steps give the lights a tenth of a second to
			// follow the new position, and feedback shows index i while ahead or index 4 while
			// behind.
			Play(i == 0 ? 3.1f : 0.1f);
			GameObject[] on = gaps[i] > 0 ? m.greenLights : m.redLights;
			GameObject[] off = gaps[i] > 0 ? m.redLights : m.greenLights;
			for (int l = 0; l < 3; l++) {
				Assert.Equal(lights[i][l], on[l].activeSelf);
				Assert.False(off[l].activeSelf);
			}
			Assert.Same(m.feedbacks[gaps[i] > 0 ? i : 4], m.feedbackTexture.mainTexture);
		}
		Assert.False(m.PanelResult.gameObject.activeSelf);

		// Held 600 behind for five seconds, the player loses. The bonus shown is the three-light
		// one reached at 600 ahead, and the mock clip plays.
		player.position = new Vector3(3f, 0.5f, -600f);
		Play(5f);
		Assert.True(m.PanelResult.gameObject.activeSelf);
		Assert.Equal("YOU LOSE !", m.resTitle.text);
		Assert.Equal(GameData.OVERTAKE_BONUS_3.ToString(), m.resOvertakeBonus.text);
		Assert.Same(BGMManager.instance.mock, BGMManager.instance.audio.clip);
	}

	[Fact]
	public void TimeRaceEndsOnTheClockAndIsWonOnlyWhenAhead() {
		// 140 and 100 sit either side of the rival's 110 km/h, checked in the last test of this
		// class, so one run is won and one lost.
		foreach (float speed in new float[] { 140f, 100f }) {
			Fresh();
			Scenes.Race r = StartRace(GameData.RACE_TYPE_TIME);
			r.manager.TriggerRace();
			PlayerCar().speed = speed;
			Play(59f);
			Assert.False(r.manager.PanelResult.gameObject.activeSelf);
			Assert.StartsWith("01.", r.manager.labelTimer.text);
			Play(5f);
			Assert.True(r.manager.PanelResult.gameObject.activeSelf);
			Assert.Equal("00:00", r.manager.labelTimer.text);
			Assert.False(Rival().isReady);
			Assert.Equal(speed > 110f ? "YOU WIN !!!" : "YOU LOSE !", r.manager.resTitle.text);
			Assert.Equal(speed > 110f ? 1 : 0, PlayerPrefs.GetInt(GameData.PREFS_NO_OF_TIME_RACES_WON, 0));
		}
	}

	[Fact]
	public void CrashIntoTrafficEndsTheRaceAsBustedOnce() {
		Scenes.Race r = StartRace(GameData.RACE_TYPE_ENDLESS);
		TrafficRaceManager m = r.manager;
		m.TriggerRace();
		CarControllerV2 car = PlayerCar();
		car.speed = 100f;
		Play(2f);
		car.gameObject.SendMessage("OnCollisionEnter", new Collision(r.traffic.trafficVehicles[0].gameObject));
		Assert.True(car.isCollided);
		Play(5f);
		Assert.False(m.PanelGame.gameObject.activeSelf);
		Assert.Equal("BUSTED !!!", m.resTitle.text);
		Assert.True(m.Police.activeSelf);
		Assert.Same(BGMManager.instance.busted, BGMManager.instance.audio.clip);
		// Coins are read once the result shows, so the later check proves nothing is paid a second
		// time.
		int coins = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0);

		// The rival drives on past 500 ahead: the race has ended already.
		Play(30f);
		Assert.Equal("BUSTED !!!", m.resTitle.text);
		Assert.Equal(coins, PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0));
	}

	[Fact]
	public void ResultAddsTheCoinsSavesTheBestsAndSubmitsWhenSignedIn() {
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, 1000);
		Scenes.Race r = StartRace(GameData.RACE_TYPE_TIME);
		TrafficRaceManager m = r.manager;
		m.TriggerRace();
		CarControllerV2 car = PlayerCar();
		car.speed = 140f;
		Collider traffic = r.traffic.trafficVehicles[0].GetComponent<Collider>();
		// The same collider entered twice counts as two close calls, and 10 coins are shown for
		// them.
		car.gameObject.SendMessage("OnTriggerEnter", traffic);
		car.gameObject.SendMessage("OnTriggerEnter", traffic);
		Play(65f);
		Assert.Equal("YOU WIN !!!", m.resTitle.text);
		Assert.Equal("2", m.resCloseCalls.text);
		Assert.Equal("10", m.resCloseCallsAns.text);
		float dist = float.Parse(m.resDistCovered.text);
		Assert.InRange(dist, 2.2f, 2.5f);
		// Distance coins are the distance times 5, rounded: 2.34 gives 11.7, shown as 12.
		Assert.Equal(Mathf.RoundToInt(dist * 5f).ToString(), m.resDistCoveredAns.text);
		// Coins earned are the distance coins, plus the 10 for close calls, plus the overtake
		// bonus; the total adds them to the 1000 stored first.
		int earned = int.Parse(m.resDistCoveredAns.text) + 10 + int.Parse(m.resOvertakeBonus.text);
		Assert.Equal(earned.ToString(), m.resCoinsEarned.text);
		Assert.Equal((1000 + earned).ToString(), m.resTotalCoins.text);

		float best = PlayerPrefs.GetFloat(GameData.PREFS_HIGHEST_DISTANCE_TIME, 0f);
		Assert.Equal(dist, best, 2);
		Assert.Equal(2, PlayerPrefs.GetInt(GameData.PREFS_HIGHEST_CLOSECALLS_TIME, 0));
		GoogleGPGS games = GoogleGPGS.Instance();
		Assert.Contains(GameData.ACH1_ID, games.achievements);
		Assert.Equal(1, games.scores[GameData.LEADERBOARD_TIME_RACES_WON_ID]);
		// The distance score is submitted in thousandths, so a best of 2.34 goes in as 2340.
		Assert.Equal((long)(best * 1000f), games.scores[GameData.LEADERBOARD_TOP_DISTANCES_TIME_ID]);
	}

	[Fact]
	public void EndlessBestsAreKeptApartOnlyRaisedAndNotSubmittedSignedOut() {
		Scenes.Race r = StartRace(GameData.RACE_TYPE_ENDLESS);
		// With the instance cleared, the run is expected to store its best locally, while the
		// instance read afterwards holds no achievement and no score.
		GoogleGPGS.instance = null;
		r.manager.TriggerRace();
		PlayerCar().speed = 100f;
		Play(5f);
		PlayerCar().gameObject.SendMessage("OnCollisionEnter", new Collision(r.traffic.trafficVehicles[0].gameObject));
		Play(5f);
		float best = PlayerPrefs.GetFloat(GameData.PREFS_HIGHEST_DISTANCE_ENDLESS, 0f);
		Assert.True(best > 0.1f);
		Assert.Equal(0f, PlayerPrefs.GetFloat(GameData.PREFS_HIGHEST_DISTANCE_TIME, 0f));
		Assert.Equal(0, PlayerPrefs.GetInt(GameData.PREFS_IS_ACH1_DONE, 0));
		Assert.Empty(GoogleGPGS.Instance().achievements);
		Assert.Empty(GoogleGPGS.Instance().scores);

		// A second, shorter endless run does not lower the stored best, and the play count reaches
		// 2.
		Application.LoadLevel(Scenes.RaceLevel);
		r = Scenes.BuildRace();
		Time.Frame(Dt);
		r.manager.TriggerRace();
		Play(1f);
		PlayerCar().gameObject.SendMessage("OnCollisionEnter", new Collision(r.traffic.trafficVehicles[0].gameObject));
		Play(5f);
		Assert.Equal("BUSTED !!!", r.manager.resTitle.text);
		Assert.Equal(best, PlayerPrefs.GetFloat(GameData.PREFS_HIGHEST_DISTANCE_ENDLESS, 0f));
		Assert.Equal(2, PlayerPrefs.GetInt(GameData.PREFS_PLAY_CNT, 0));
	}

	[Fact]
	public void TrafficSpawnsEightPutsFourAheadAndRecyclesPassedCars() {
		Scenes.Race r = StartRace(GameData.RACE_TYPE_ENDLESS);
		TrafficManager t = r.traffic;
		Play(0.5f);
		Assert.DoesNotContain(null, t.trafficVehicles);
		Play(1f);
		Transform player = PlayerCar().transform;
		GameObject[] first = (GameObject[])t.currentTrafficVehicles.Clone();
		for (int i = 0; i < 4; i++) {
			// The first four active vehicles start 140 to 620 ahead of the player, each on one of
			// the lane x positions.
			Assert.InRange(first[i].transform.position.z - player.position.z, 140f, 620f);
			Assert.Contains(first[i].transform.position.x, t.lanePos);
		}

		r.manager.TriggerRace();
		PlayerCar().speed = 200f;
		Play(20f);
		// After 20 s at speed 200, no active vehicle is more than 30 behind the player, and the
		// active set differs from the first.
		foreach (GameObject veh in t.currentTrafficVehicles) {
			Assert.True(veh.transform.position.z > player.position.z - 30f);
		}
		Assert.NotEqual(first, t.currentTrafficVehicles);
	}

	[Fact]
	public void TrafficCarSwervesWithItsIndicatorFallsToPhysicsOnAHitAndRecovers() {
		Scenes.Race r = StartRace(GameData.RACE_TYPE_ENDLESS);
		Play(1.5f);
		Transform player = PlayerCar().transform;
		TrafficVeh veh = r.traffic.unusedTrafficVehicles[0].GetComponent<TrafficVeh>();
		// At x -9 and z 20, an idle vehicle lights its right indicator and turns by 1 to 10
		// degrees. Within two seconds it reaches x between -7 and -6. Moved to z 50, its indicator
		// goes dark.
		veh.transform.position = new Vector3(-9f, 0.5f, 20f);
		Play(0.3f);
		Assert.True(veh.RightIndicator.renderer.material.color.a > 0f);
		Assert.Equal(0f, veh.LeftIndicator.renderer.material.color.a);
		Assert.InRange(veh.transform.localEulerAngles.y, 1f, 10f);
		Play(2f);
		Assert.InRange(veh.transform.position.x, -7f, -6f);
		veh.transform.position = new Vector3(-9f, 0.5f, 50f);
		Play(0.3f);
		Assert.Equal(0f, veh.RightIndicator.renderer.material.color.a);

		float z = veh.transform.position.z;
		// A hit from the player hands the car to physics and stops its forward travel. Once the
		// player is 30 past it, the car returns to kinematic driving and covers 14 to 16 in a
		// second.
		veh.gameObject.SendMessage("OnCollisionEnter", new Collision(player.gameObject));
		Assert.False(veh.rigidbody.isKinematic);
		Assert.True(veh.rigidbody.useGravity);
		Play(1f);
		Assert.Equal(z, veh.transform.position.z);

		player.position = new Vector3(-3f, 0.5f, z + 30f);
		Play(1f);
		Assert.True(veh.rigidbody.isKinematic);
		Assert.False(veh.rigidbody.useGravity);
		Assert.InRange(veh.transform.position.z - z, 14f, 16f);
	}

	[Fact]
	public void RivalDrivesWhileReadyWithItsPathAheadAndCloseCallsCountTraffic() {
		CloseCallDetector.closeCalls = 5;
		Scenes.Race r = StartRace(GameData.RACE_TYPE_ENDLESS);
		// StartRace is expected to reset the static close-call count left at 5.
		Assert.Equal(0, CloseCallDetector.closeCalls);
		Transform ai = Rival().transform;
		Transform path = ((Component)Object.FindObjectOfType(typeof(RaceAIPathNavi))).transform;
		float z = ai.position.z;
		Play(1f);
		Assert.Equal(z, ai.position.z);
		r.manager.TriggerRace();
		Play(1f);
		// 110 km/h is 110 / 3.6 ≈ 30.6 units per second, so one second after TriggerRace the rival
		// is about 30.6 further on, within 1.
		Assert.InRange(ai.position.z - z, 110f / 3.6f - 1f, 110f / 3.6f + 1f);
		// The RaceAIPathNavi object stays 48.5 to 50 ahead of the rival.
		Assert.InRange(path.position.z - ai.position.z, 48.5f, 50f);

		GameObject car = PlayerCar().gameObject;
		car.SendMessage("OnTriggerEnter", r.traffic.trafficVehicles[1].GetComponent<Collider>());
		// A traffic collider counts and a plain Wall collider does not, so exactly one close call
		// is shown.
		car.SendMessage("OnTriggerEnter", Make<Collider>("Wall"));
		Time.Frame(Dt);
		Assert.Equal(1, CloseCallDetector.closeCalls);
		Assert.Equal("1", r.manager.labelCloseCalls.text);
	}
}
