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
	void OnTriggerEnter2D(Collider2D other){
		// Beams are removed one second after entering; Finish objects are removed at once. Both go
		// by their root object.
		if (other.tag == "Beam") {
			Destroy (other.transform.root.gameObject, 1f);
		} else if(other.tag=="Finish"){
			Destroy(other.transform.root.gameObject);
		}
	}
}
