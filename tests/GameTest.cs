using UnityEngine;
using Xunit;

// The engine stand-in is static, as the engine is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene, empty prefs and a signed-out Play Games.
public abstract class GameTest {
	protected const float Dt = 1f / 30f;

	protected GameTest() {
		Fresh();
	}

	protected static void Fresh() {
		Application.LoadLevel("Fresh");
		if (VFXManager.instance) Object.Destroy(VFXManager.instance.gameObject);
		if (BGMManager.instance) Object.Destroy(BGMManager.instance.gameObject);
		VFXManager.instance = null;
		BGMManager.instance = null;
		GoogleGPGS.instance = null;
		PlayerPrefs.DeleteAll();
		Input.heldKeys.Clear();
		Time.timeScale = 1f;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.openedURL = null;
		Application.quitRequested = false;
		Random.seed = 8;
	}

	protected static void Play(float seconds) {
		for (float t = 0; t < seconds - 0.001f; t += Dt) Time.Frame(Dt);
	}

	protected static T Make<T>(string name = "obj", GameObject parent = null) where T : Component, new() {
		return Scenes.Make<T>(name, parent);
	}

	protected static GameObject Obj(string name = "obj") {
		return Scenes.Obj(name);
	}

	protected static void Click(Component button) {
		Scenes.Click(button.gameObject);
	}

	/// <summary>
	/// From the garage to a race as a player goes: the car of that id (all unlocked) and colour,
	/// the race type, then Next. The race scene has run its first frame.
	/// </summary>
	protected static Scenes.Race StartRace(int raceType, int vehId = 1, bool isDay = true, int color = 0) {
		Scenes.Persistent();
		Scenes.Garage g = Scenes.BuildGarage();
		Time.Frame(Dt);
		PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS, new bool[] { true, true, true, true, true });
		for (int i = 1; i < vehId; i++) Scenes.Click(g.nextVeh);
		for (int i = 0; i < color; i++) Scenes.Click(g.nextColor);
		Scenes.Click(g.raceTypes[raceType - 1]);
		Scenes.Click(g.garNext);
		Scenes.Race r = Scenes.BuildRace(isDay);
		Time.Frame(Dt);
		return r;
	}
}
