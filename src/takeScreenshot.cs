using UnityEngine;

public class takeScreenshot : MonoBehaviour {
	int i=0;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Application.CaptureScreenshot ("FX" + i + ".png");
		i++;
	}
}
