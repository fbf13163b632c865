using UnityEngine;

public class RaceAIPathNavi : MonoBehaviour {
	
	Transform AICar;
	public Vector3 InitPos;
	public Vector3 FinishPos;
	
	// Use this for initialization
	void Start () {
		AICar = GameObject.FindGameObjectWithTag("AI").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps its own x, pins y to zero and stays 50 units ahead of the AI car along z.
		transform.position = new Vector3(transform.position.x, 0, AICar.position.z + 50);
	}
}
