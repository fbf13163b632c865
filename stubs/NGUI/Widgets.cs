// Stand-in for the NGUI interface kit (not the kit's code): the widgets the scripts set. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UITexture : MonoBehaviour {
	public Texture mainTexture;
	public float alpha = 1.0f;
}

public class UIPanel : MonoBehaviour {
	public float alpha = 1.0f;
}

public static class NGUITools {
	// Both ends are included.
	public static int RandomRange(int min, int max) {
		return Random.Range(min, max + 1);
	}
}
