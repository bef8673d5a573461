/*
 * Drives a gun that flies by recoil: each shot spends ammo, spawns effects and applies an impulse
 * along firePoint, and pickups refill ammo, add coins or lift the gun. The static ammoLeft, Score,
 * GunToLoad and spawners fields are shared with UIScript, GunSwipe and Spawners. A DummyGun
 * instance is the menu preview: it fires on the "fire" button only while centred. The real gun
 * starts frozen, wraps across the screen edges and calls GameOver once it falls below the view.
 * Start subscribes StartGame to UIScript.playGame, and that coroutine turns the active gun upright
 * before raising UIScript.StartGame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

public class Fire : MonoBehaviour {

	public GameObject bulletShell;
	public GameObject BINSPOS;
	public bool DummyGun;
	public float GunPower;
	public int Maxammo;
	public float fireRate;
	public Text coinsText;
	public GameObject Smoke;
	public GameObject FireBurst;
	public GameObject IPOS;
	public AudioClip GunShot, Reload,NoAmmo,CoinCollect;
	public GameObject CoinsCollets;
	public GameObject BulletGained;
	public GameObject Beam;
	public GameObject FirePanel;
	public GameObject NoAmmoPanel;
	public UIScript uiController;
	public Transform COM;

	private float xBoundLeft,xBoundRight;
	private AudioSource asource;
	[HideInInspector]
	public float maxVelocity;
	public Transform firePoint;
	private Rigidbody2D body;
	private Camera mainCam;
	private float maxY;
	/// <summary>
	/// Static, so other scripts can read them without a reference. Score is reset to 0 in Start and
	/// only ever grows.
	/// </summary>
	public static int ammoLeft,Score;
	public static string GunToLoad;
	public static List<Spawners> spawners;
	/// <summary>
	/// The offset is negative, so xBoundRight = right edge + 0.4077 and xBoundLeft = left edge -
	/// 0.4077. Wrapping therefore happens only after the gun has fully left the view.
	/// </summary>
	const float offset = -0.4077365f;
	[HideInInspector]
	public int coins;
	private bool once;
	private Animator anim;
	private float waitFire;
	private bool isActive;
	private float waitSpawn;
	void Start(){
		// The list may already exist, because Spawners.Start creates it if it runs first.
		if(spawners==null){
			spawners=new List<Spawners>();
		}

		Score = 0;
		anim = GetComponentInChildren<Animator> ();
		asource=GetComponentInChildren<AudioSource> ();
		if (firePoint == null) {
			firePoint = transform.Find ("FirePoint");
		}
		mainCam = Camera.main;
		Vector3 corner = mainCam.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0));
		xBoundRight = corner.x-offset;
		corner = mainCam.ScreenToWorldPoint (Vector3.zero);
		xBoundLeft = corner.x+offset;
		maxY = transform.position.y;
		body = GetComponent<Rigidbody2D> ();
		ammoLeft = Maxammo;
		// Impulses at firePoint spin the body about COM rather than about the default centre of
		// mass.
		body.centerOfMass =transform.InverseTransformPoint (COM.position);
		waitFire = fireRate;
		coins=PlayerPrefs.GetInt("Coins",0);
		// The real gun stays frozen until the first key press in Update; a dummy gun remains
		// physics-driven.
		if (!DummyGun) {
			body.constraints = RigidbodyConstraints2D.FreezeAll;
		}
		if (UIScript.playGame == null) {
			UIScript.playGame = new UnityEngine.Events.UnityEvent ();
		}
		// A listener is added on every Start. UIScript.MainMenu removes all listeners before
		// reloading the scene, which prevents duplicates.
		UIScript.playGame.AddListener(()=>{
			StartCoroutine(StartGame());
		});
	}
	/// <summary>
	/// Every 0.01 s an active gun turns up to 4 degrees clockwise, then reruns itself until the
	/// truncated z angle is 90. For example, z=95 becomes 91, then 90, and the next run invokes
	/// StartGame. An inactive gun stops the chain.
	/// </summary>
	IEnumerator StartGame(){
		yield return new WaitForSeconds(0.01f);
		if (isActive) {
		if ((int)transform.rotation.eulerAngles.z != 90) {
			
			transform.Rotate(0,0,-1);
			if ((int)transform.rotation.eulerAngles.z != 90) {
				transform.Rotate(0,0,-1);}
			if ((int)transform.rotation.eulerAngles.z != 90) {
				transform.Rotate(0,0,-1);}
			if ((int)transform.rotation.eulerAngles.z != 90) {
				transform.Rotate(0,0,-1);}
			StartCoroutine(StartGame());
		} else {
			UIScript.StartGame.Invoke ();
		}
		}
	}
	void Update(){
		// The first key press unfreezes the body and re-arms the one-shot game-over check.
		if (body.constraints == RigidbodyConstraints2D.FreezeAll && Input.anyKeyDown && !DummyGun) {
			once = false;
			body.constraints = RigidbodyConstraints2D.None;
		}
		if (coinsText) {
			coinsText.text = "" + coins;
		}
		if (!DummyGun) {
			if (transform.position.y > Score) {
				// The cast truncates, so a height of 7.9 gives a Score of 7.
				Score =(int) transform.position.y;

			}
			// Leaving one side puts the gun at the opposite bound while keeping its height.
			if (transform.position.x > xBoundRight) {
					transform.position = new Vector3 (xBoundLeft, transform.position.y, transform.position.z);
			} else if (transform.position.x < xBoundLeft) {
					transform.position = new Vector3 (xBoundRight, transform.position.y, transform.position.z);

			}
			if (!once && !DummyGun) {
				// The bottom of the view is recomputed each frame because the camera can move.
				if (transform.position.y < Camera.main.ScreenToWorldPoint (Vector3.zero).y) {
					once = true;
					GameOver ();
				}
			}
		}
		waitFire += Time.deltaTime;

		if (maxVelocity < body.velocity.y) {
			maxVelocity = body.velocity.y;
		}
		// A dummy gun is active only within 0.5 units of x=0, meaning it is the one centred in the
		// selector. The name part before '_' becomes GunToLoad, so "Rifle_250" gives "Rifle".
		isActive = (Mathf.Abs(transform.position.x)<0.5f||!DummyGun);
		if (isActive) {
			string[] parts = name.Split ('_');
			GunToLoad = parts [0];
		}
		// A shot needs a press, fireRate seconds since the last one, ammo left and an active gun.
		if (((!DummyGun && Input.anyKey)||(DummyGun&&CrossPlatformInputManager.GetButton("fire"))) && waitFire > fireRate && ammoLeft > 0&&isActive) {
			asource.PlayOneShot (GunShot);
			anim.SetTrigger("fire");
			anim.SetBool("firing",true);
			Instantiate(Smoke,IPOS.transform.position,IPOS.transform.rotation);
			GameObject shell = Instantiate (bulletShell,BINSPOS.transform.position,BINSPOS.transform.rotation);
			shell.GetComponentInChildren<Rigidbody2D>().AddForce(BINSPOS.transform.right * 15f, ForceMode2D.Impulse);
			GameObject burst=Instantiate(FireBurst,IPOS.transform.position,IPOS.transform.rotation);
			GameObject beam=Instantiate(Beam,IPOS.transform.position,IPOS.transform.rotation);
			Destroy(burst,0.1f);

			beam.GetComponentInChildren<Rigidbody2D>().AddForce((-firePoint.right)*15f , ForceMode2D.Impulse);
			ammoLeft--;
			waitFire = 0;
			// Horizontal speed is cleared and vertical speed cut to 10%, so the recoil impulse
			// sets most of the new motion.
			body.velocity = new Vector3 (0, body.velocity.y * 0.1f,0);
			body.angularVelocity = 0;
			// Applying the impulse at firePoint both pushes the gun and spins it around COM.
			body.AddForceAtPosition (firePoint.right * GunPower, firePoint.position, ForceMode2D.Impulse);
			if (FirePanel) {
				FirePanel.SetActive (true);
				Invoke ("Reset", 0.05f);
			}
			// When the barrel's right axis points downward, the current vertical velocity is
			// cleared.
			if (firePoint.right.y < 0) {
				body.velocity -= new Vector2 (0, body.velocity.y);
			}else if(waitSpawn>0.7f){
				waitSpawn=0;
			}
		} else if (!DummyGun && Input.anyKey && waitFire > fireRate && ammoLeft <= 0) {
			waitFire = 0;
			if (NoAmmoPanel) {
				NoAmmoPanel.SetActive (true);
				asource.PlayOneShot (NoAmmo);
				Invoke ("Reset", 0.05f);
			}
		} else if ((!DummyGun && !Input.anyKey)||(DummyGun && CrossPlatformInputManager.GetButton ("fire")==false)) {
			anim.ResetTrigger("fire");
			anim.SetBool("firing",false);
		}
		waitSpawn+=Time.deltaTime;
	}
	/// <summary>
	/// Called 0.05 s after a shot or an empty press to hide both flash panels.
	/// </summary>
	void Reset(){
		FirePanel.SetActive (false);
		NoAmmoPanel.SetActive (false);
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Bullet") {
			Instantiate(BulletGained,other.transform.position,Quaternion.identity);
			asource.PlayOneShot (Reload);
			// Only the pickup is destroyed when it is top-level or has siblings. Otherwise its
			// whole root goes, so no empty wrapper is left behind.
			if (other.transform.parent == null || other.transform.parent.childCount > 1) {
				Destroy (other.gameObject);
			} else {
				Destroy (other.transform.root.gameObject);
			}
			// The refill sets ammo to Maxammo rather than adding to it.
			ammoLeft = Maxammo;
		}
		if (other.tag == "Coins") {
			Instantiate(CoinsCollets,other.transform.position,Quaternion.identity);
			asource.PlayOneShot(CoinCollect);
			if (other.transform.parent == null || other.transform.parent.childCount > 1) {
				Destroy (other.gameObject);
			} else {
				Destroy (other.transform.root.gameObject);
			}
			coins++;
		}
		if (other.tag == "Lift") {
			// Vertical speed is zeroed first, so every lift gives the same GunPower boost
			// regardless of the fall speed.
			body.velocity=new Vector2(body.velocity.x,0);
			body.AddForce((Vector3.up*GunPower) , ForceMode2D.Impulse);
			Destroy (other.transform.root.gameObject);
		}
	}
	void SpawnThings(){
		foreach (Spawners spawner in spawners) {
			spawner.Spawn ();
		}
	}

	/// <summary>
	/// Freezes the gun and sets the flag that makes UIScript show game over. It reports Score only
	/// if the player is signed in, keeps the higher best score, and saves coins.
	/// </summary>
	void GameOver(){
		uiController.gameover = true;
		body.velocity = Vector3.zero;
		body.angularVelocity = 0;
		body.constraints = RigidbodyConstraints2D.FreezeAll;
		print ("GameOver");
		if(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()){
			GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(Score,GPGSIds.leaderboard_best_scores,null);
		}
		if (Score > PlayerPrefs.GetInt ("BestScore", 0)) {
			PlayerPrefs.SetInt("BestScore",Score);
		}
		PlayerPrefs.SetInt("Coins",coins);	
	}
}
