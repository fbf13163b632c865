using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// Receives the garage buttons' messages: shows one car at a time in the chosen colour, stores the
/// cars' figures and the selection a race reads, unlocks cars and moves the garage camera.
/// </summary>
public class GarageManager : MonoBehaviour {

	// The garage's cars (MyVehicleProp, tagged Player) and their figures, in vehId order.
	public GameObject[] vehicles;
	public float[] vehSpeeds;
	public float[] vehHandlings;
	public float[] vehBrakes;
	public Color[] colors;
	
	public UILabel labelTotCoins;
	public GameObject PopupPanel;
	public GameObject PopupPurchase;
	
	public Transform garageCam;
	public Vector3 camFarPos;
	public Vector3 camNearPos;
	
	private int curVeh;
	private int curCol;
	private bool isCamNear;
	
	void Start () {
		curVeh = PlayerPrefs.GetInt(GameData.PREFS_CUR_SEL_VEH, 1) - 1;
		
		// On a first run only the first car is unlocked, and it is the stored selection.
		if(PlayerPrefsX.GetFloatArray(GameData.PREFS_VEH_SPEED).Length == 0){
			PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_SPEED, vehSpeeds);
			PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_HANDLING, vehHandlings);
			PlayerPrefsX.SetFloatArray(GameData.PREFS_VEH_BRAKE, vehBrakes);
			bool[] unlockedStatus = new bool[vehicles.Length];
			unlockedStatus[0] = true;
			PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS, unlockedStatus);
			SaveCurrentSelectedVeh();
		}
		ShowVeh();
	}
	
	void LoadNextVeh(){
		curVeh = (curVeh + 1) % vehicles.Length;
		ShowVeh();
	}
	
	void LoadPrevVeh(){
		curVeh = (curVeh + vehicles.Length - 1) % vehicles.Length;
		ShowVeh();
	}
	
	void ApplyNextColor(){
		curCol = (curCol + 1) % colors.Length;
		ShowVeh();
	}
	
	void ApplyPrevColor(){
		curCol = (curCol + colors.Length - 1) % colors.Length;
		ShowVeh();
	}
	
	void ShowVeh(){
		for(int i = 0; i < vehicles.Length; i++){
			vehicles[i].SetActive(i == curVeh);
		}
		vehicles[curVeh].GetComponent<MyVehicleProp>().body.renderer.material.color = colors[curCol];
	}
	
	/// <summary>
	/// Stores the shown car and its colour ("r,g,b") for the race; a locked car is not stored.
	/// </summary>
	void SaveCurrentSelectedVeh(){
		MyVehicleProp veh = vehicles[curVeh].GetComponent<MyVehicleProp>();
		if(PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS)[veh.vehId-1]){
			PlayerPrefs.SetInt(GameData.PREFS_CUR_SEL_VEH, veh.vehId);
			Color col = colors[curCol];
			PlayerPrefs.SetString(GameData.PREFS_CUR_SEL_COL, string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", col.r, col.g, col.b));
		}
	}
	
	void UnlockVehicle(){
		MyVehicleProp veh = vehicles[curVeh].GetComponent<MyVehicleProp>();
		int totalCoins = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0) - veh.price;
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, totalCoins);
		
		bool[] unlockedStatus = PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS);
		unlockedStatus[veh.vehId-1] = true;
		PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS, unlockedStatus);
		
		labelTotCoins.text = totalCoins.ToString();
		PopupPurchase.SetActive(false);
		PopupPanel.SetActive(false);
	}
	
	/// <summary>
	/// Moves the garage camera to its near place over about a second, and back on the next click.
	/// </summary>
	void StartCamDeq(){
		isCamNear = !isCamNear;
		StartCoroutine(MoveCam(isCamNear ? camNearPos : camFarPos));
	}
	
	IEnumerator MoveCam(Vector3 target){
		Vector3 from = garageCam.localPosition;
		for(float i = 0; i < 1; i += Time.deltaTime){
			garageCam.localPosition = Vector3.Lerp(from, target, i);
			yield return null;
		}
		garageCam.localPosition = target;
	}
}
