/*
 * Swaps between a high-quality camera and a simple camera on each click.
 */
using UnityEngine;

public class GameQualityManager : MonoBehaviour {

	public GameObject SimpleQualityCam;
	public GameObject HighQualityCam;
	public bool isHighQuality=true;
	
	void Start () {
		// isHighQuality is reset to true here, so each scene starts on the high-quality camera
		// whatever the Inspector holds.
		isHighQuality=true;
		if(isHighQuality){
			HighQualityCam.SetActive(true);
			SimpleQualityCam.SetActive (false);
		}else{
			HighQualityCam.SetActive(false);
			SimpleQualityCam.SetActive (true);	
		}
	}
	
	void OnClick(){
		if(isHighQuality){
			HighQualityCam.SetActive(false);
			SimpleQualityCam.SetActive (true);	
			isHighQuality = false;
		}else{
			HighQualityCam.SetActive(true);
			SimpleQualityCam.SetActive (false);
			isHighQuality = true;
		}
	}
}
