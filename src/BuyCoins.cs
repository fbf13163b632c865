using UnityEngine;

public class BuyCoins : MonoBehaviour {
	
	public string sku;
	
	/// <summary>
	/// Only the purchase request for sku is made here. Crediting coins happens elsewhere.
	/// </summary>
	void OnClick()
    {
		//whenever the user clicks buy,
		SmartIAP.Instance().Purchase(sku);
	}
}
