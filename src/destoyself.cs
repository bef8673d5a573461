using UnityEngine;

public class destoyself : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!GetComponent<ParticleSystem> ().IsAlive ()) {
			Destroy(transform.root.gameObject);
		}
	}
}
