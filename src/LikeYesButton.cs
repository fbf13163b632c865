/*
 * Grants a one-time coin reward for liking: the click sets the liked flag, and after a two-second
 * wait the coins are added, the label is updated, the page is opened and the like UI is hidden.
 */
using UnityEngine;
using System.Collections;

public class LikeYesButton : MonoBehaviour {

	public GameObject PanelPopup;
	public GameObject PanelLikeme;
	public UILabel labelTotCoins;
	public GameObject likeButton;
	
	private bool isInternetAvailable=true;
	
	void Start () {
		// Reachability is checked once at start, so a later change in connection is not seen while
		// the scene stays loaded.
		if (Application.internetReachability == NetworkReachability.NotReachable){
			isInternetAvailable = false;
		}else{
			isInternetAvailable = true;
		}
	}

	void OnClick() {
		int isLiked = PlayerPrefs.GetInt(GameData.PREFS_IS_LIKED, 0);
		
		if(isLiked==0 && isInternetAvailable){
			// The flag is set before the coroutine starts, so repeat clicks during the wait add
			// nothing.
			PlayerPrefs.SetInt(GameData.PREFS_IS_LIKED, 1);
			StartCoroutine(AddFreeCoins());
		}
	}
	
	IEnumerator AddFreeCoins(){
		// The total is read after the wait, so coins credited meanwhile are kept.
		yield return new WaitForSeconds(2.0f);
		int playerGoldEarned = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS,0);
		
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, playerGoldEarned+GameData.REWARD_FOR_LIKING);
		labelTotCoins.text = PlayerPrefs.GetInt(GameData.PREFS_TOTAL_COINS, 0).ToString();
		
		Application.OpenURL(GameData.fbPageURL);
		likeButton.SetActive(false);
		PanelPopup.SetActive(false);
		PanelLikeme.SetActive(false);
	}
}
