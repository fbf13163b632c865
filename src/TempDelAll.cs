/*
 * At start, clears all PlayerPrefs if isDelAll is set, then sets the coin total to 10000.
 */
using UnityEngine;

public class TempDelAll : MonoBehaviour {
	public bool isDelAll = true;
	
	void Start () {
		if(isDelAll == true){
			PlayerPrefs.DeleteAll ();	
		}
		PlayerPrefs.SetInt(GameData.PREFS_TOTAL_COINS, 10000);
	}
}
