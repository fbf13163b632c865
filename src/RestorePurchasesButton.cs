/*
 * Runs the GoogleGPGS login on click.
 */
using UnityEngine;

public class RestorePurchasesButton : MonoBehaviour {
	
	void OnClick () {
		GoogleGPGS.Instance().Login();
		
	}
}
