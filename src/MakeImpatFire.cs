using UnityEngine;

public class MakeImpatFire : MonoBehaviour {
	public GameObject impactFire;
	ContactPoint2D[] cpoints;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {	
	}
	void OnTriggerEnter2D(Collider2D lider){
		if (lider.tag == "Beam") {
			Destroy (lider.transform.root.gameObject, 1f);
		} else if(lider.tag=="Finish"){
			Destroy(lider.transform.root.gameObject);
		}
	}
}
