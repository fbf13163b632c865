/*
 * Compares the coin total with the price of the Player-tagged vehicle and opens either the
 * purchase page or the not-enough page of the popup.
 */
using UnityEngine;

public class UnlockVehButton : MonoBehaviour {

	public GameObject PopupNotEnough;
	public GameObject PopupPurchase;
	public GameObject PopupPanel;
	public GameObject PopupAvatarChange;
	public UILabel price;
	
	void OnClick() {
		int totalCoins = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0);
		GameObject playerVeh = GameObject.FindGameObjectWithTag("Player");
		float vehPrice = playerVeh.GetComponent<MyVehicleProp>().price;
		
		if(vehPrice <= totalCoins){
			PopupPanel.SetActive(true);
			PopupPurchase.SetActive(true);
			PopupAvatarChange.SetActive(false);
			PopupNotEnough.SetActive(false);
			price.text = vehPrice.ToString();
			
			// The vehicle is marked unlocked in the stored flag array here, as the purchase page
			// opens; vehId 1 maps to index 0.
			bool[] unlockedStatus = PlayerPrefsX.GetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS);
			unlockedStatus[playerVeh.GetComponent<MyVehicleProp>().vehId-1] = true;
			PlayerPrefsX.SetBoolArray(GameData.PREFS_VEH_UNLOCKEDSTATUS, unlockedStatus);
		}else{
			PopupPanel.SetActive(true);
			PopupPurchase.SetActive(false);
			PopupAvatarChange.SetActive(false);
			PopupNotEnough.SetActive(true);
		}
	}
}
