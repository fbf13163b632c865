using UnityEngine;

/// <summary>
/// A player car's id (1-based), its price in coins and the parts the garage and the race change.
/// </summary>
public class MyVehicleProp : MonoBehaviour {
	public int vehId = 1;
	public int price;
	public GameObject body;
	public GameObject face;
	public GameObject spotLight;
}
