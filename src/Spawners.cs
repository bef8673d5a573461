/*
 * Registers each spawner in Fire.spawners and spawns a random pickup every time the spawner has
 * risen more than 4 units since the last spawn.
 */
using UnityEngine;
using System.Collections.Generic;
public class Spawners : MonoBehaviour {
	public GameObject bullet,coins,lifts;
	float prevY;
	// Use this for initialization
	void Start () {
		if (Fire.spawners == null) {
			Fire.spawners=new List<Spawners>();
		}	
		Fire.spawners.Add (this);
		prevY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		if ((transform.position.y - prevY) > 4f) {
			Spawn();
			prevY = transform.position.y;
		}
	}
	public void Spawn(){
		// Range gives 0–9. That means 0–1 is a bullet (20%), 2–4 is coins (30%), 7 is a lift
		// (10%), and any other value spawns nothing (40%).
		int choice = Random.Range (0, 10);
		GameObject tobe;
		if (choice == 7) {
			tobe = lifts;
		} else if (choice < 2) {
			tobe = bullet;
		} else if (choice < 5) {
			tobe = coins;
		} else {
			tobe=null;
		}
		if (tobe != null) {
			// Subtracting (0,0,-10) places the pickup 10 units further along z.
			Instantiate (tobe, transform.position-new Vector3(0,0,-10), transform.rotation);
		}
	}
}
