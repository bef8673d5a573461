/*
 * Pushes this Rigidbody2D upward toward the object tagged "Gun". A coroutine runs every 0.1
 * seconds: if the gun is more than 1.85 units above, it adds upward force scaled by the gun's
 * GunPower; otherwise it eases vertical speed toward zero. Update looks for the gun again while
 * none is found.
 */
using UnityEngine;
using System.Collections;

public class FollowGun : MonoBehaviour {
	public GameObject Gun;
	Fire fire;
	Rigidbody2D body;
	bool move;
	// Use this for initialization
	void Start () {
		GetGun();
		body = GetComponent<Rigidbody2D> ();
		StartCoroutine (moveToTarget ());
	}
	
	// Update is called once per frame
	void Update () {
		if (Gun == null) {
			GetGun();
			return;
		}
	}
	void GetGun(){
		Gun = GameObject.FindWithTag ("Gun");
		if (Gun) {
			fire = Gun.GetComponent<Fire> ();
		}
	}
	IEnumerator moveToTarget(){

		yield return new WaitForSeconds(0.1f);
		if (Gun) {
			if (Gun.transform.position.y <= transform.position.y+1.85f) {
				move = false;
			} else {
				move = true;
			}
			if (move) {
				print ("Forcing");
				body.velocity = Vector2.zero;
				body.AddForce (fire.GunPower * Vector2.up * 55f, ForceMode2D.Force);
			} else {
				// With a deltaTime of 0.02 and a GunPower of 5, t is 0.2, so an upward speed of 10
				// drops to 8.
				body.velocity = new Vector2 (0, Mathf.Lerp (body.velocity.y, 0, Time.deltaTime * fire.GunPower*2f));
			}
		}
		// Starting a new run keeps the check repeating every 0.1 seconds.
		StartCoroutine (moveToTarget ());
	}
}
