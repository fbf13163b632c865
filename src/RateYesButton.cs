/*
 * Grants a one-time coin reward for rating: the click sets the rated flag, and after a two-second
 * wait the coins are added and the store page for the stored platform is opened.
 */
using UnityEngine;
using System.Collections;

public class RateYesButton : MonoBehaviour {

	public GameObject PanelPopup;
	public GameObject PanelRateme;
	public UILabel labelTotCoins;
	
	private int platformId;
	
	public GameObject rateusButton;
	
	private bool isInternetAvailable=true;
	
	void Start () {
		if (Application.internetReachability == NetworkReachability.NotReachable){
			isInternetAvailable = false;
		}else{
			isInternetAvailable = true;
		}
		
		// The platform is read once here; with no stored value it counts as Android.
		platformId = PlayerPrefs.GetInt(GameData.PREFS_CUR_PLATFORM, GameData.PLATFORM_ANDROID);
	}

	void OnClick() {
		int isRated = PlayerPrefs.GetInt(GameData.PREFS_IS_RATED, 0);
		
		// Offline or already rated, the click does nothing; the flag is written before the
		// coroutine starts, so repeat clicks during the wait add no coins.
		if(isRated==0 && isInternetAvailable){
			PlayerPrefs.SetInt(GameData.PREFS_IS_RATED, 1);
			StartCoroutine(AddFreeCoins());
		}
	}	
	
	IEnumerator AddFreeCoins(){		
		// The total is read after the wait, so coins credited meanwhile are kept.
		yield return new WaitForSeconds(2.0f);
		int playerGoldEarned = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS,0);
		
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, playerGoldEarned+GameData.REWARD_FOR_RATING);
		labelTotCoins.text = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0).ToString();
		
		// An id that matches none of the three opens no page, though the coins have already been
		// added.
		if(platformId==GameData.PLATFORM_ANDROID){
			Application.OpenURL(GameData.androidRatingURL);
		}else if(platformId==GameData.PLATFORM_IOS){
			Application.OpenURL(GameData.iOSRatingURL);
		}else if(platformId==GameData.PLATFORM_WP8){
			Application.OpenURL(GameData.wp8RatingURL);
		}
		
		rateusButton.SetActive(false);
		PanelPopup.SetActive(false);
		PanelRateme.SetActive(false);
	}
}
