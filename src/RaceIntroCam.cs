/*
 * Fades a black UI panel when FadeAnim is called: alpha drops from 1 to 0 over about a second,
 * then after a short pause climbs back to 1, and the panel is hidden.
 */
using UnityEngine;
using System.Collections;

public class RaceIntroCam : MonoBehaviour 
{
	public UIPanel PanelBlack;
	
	public void FadeAnim()
	{
		StartCoroutine(TriggerCamSeq());
	}
	
	IEnumerator TriggerCamSeq()
	{	
		PanelBlack.gameObject.SetActive(true);
		PanelBlack.alpha = 1.0f;
		
		for(float i = 1.0f; i > 0; i -= Time.deltaTime * 1.0f){
			PanelBlack.alpha = i;
			yield return null;
		}
		
		yield return new WaitForSeconds(0.25f);
		
		PanelBlack.alpha = 0;
	
		for(float i = 0; i < 1; i += Time.deltaTime * 1.0f){
			PanelBlack.alpha = i;
			yield return null;
		}
		
		yield return new WaitForSeconds(0.5f);
		
		PanelBlack.gameObject.SetActive(false);
	}
}
