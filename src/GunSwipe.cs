/*
 * Runs the gun selector: each child is a gun named "name_price", and the first gun is always
 * marked owned. Each frame it reads Fire.GunToLoad, set by the centred dummy gun, to choose
 * between the Buy and Play buttons, and the "GunSwipe" axis scrolls the row. The self-repeating
 * snapToCenter coroutine slides the row until the target child reaches x=0, then saves it as
 * SelectedGun. NextGun and PrevGun change that target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class GunSwipe : MonoBehaviour {
	public GameObject PlayButton,BuyButton;
	string prevGun;
	public string CurrentGun;
	public Hashtable gunPrices;
	public UIScript uiControl;
	/// <summary>
	/// The value 1000 in closest and clpos means that no target is chosen.
	/// </summary>
	float closest=1000;
	int clpos=1000;
	public GameObject nextButton;
	public GameObject PrevBUtton;
	int currentGun;
	bool once = false;
	// Use this for initialization
	void Start () {
		gunPrices = new Hashtable ();
		for (int i = 0; i < transform.childCount; i++) {
			string[] parts = transform.GetChild (i).name.Split ('_');
			// "Rifle_250" adds key "Rifle" with price 250. A duplicate prefix, a missing '_' or a
			// non-numeric price throws.
			gunPrices.Add (parts [0], int.Parse (parts [1]));
			if (i == 0) {
				PlayerPrefs.SetInt(parts[0],1);
			}
		}
		// A saved index becomes the target, so the row snaps back to the last selected gun.
		clpos=PlayerPrefs.GetInt("SelectedGun",1000);
		
		if (clpos != 1000) {
			currentGun=clpos;
			closest = transform.GetChild (clpos).position.x;
		}
	if(currentGun==0){
		PrevBUtton.SetActive(false);
	}
		StartCoroutine (snapToCenter ());

	}
	
	// Update is called once per frame
	void Update () {
		CurrentGun = Fire.GunToLoad;
		if (prevGun != CurrentGun) {
			// A PlayerPrefs value of 1 under the gun's name means the gun is owned.
			BuyButton.SetActive(!(PlayerPrefs.GetInt(CurrentGun,0)==1));
			PlayButton.SetActive(!BuyButton.activeInHierarchy);
			if(BuyButton.activeInHierarchy){
				BuyButton.GetComponentInChildren<Text>().text=gunPrices[CurrentGun]+"";
			}
			prevGun=CurrentGun;
		}
		transform.position = transform.position + new Vector3 (CrossPlatformInputManager.GetAxis ("GunSwipe")*0.2f, 0, 0);
	}
	/// <summary>
	/// The row moves by closest/10 every 0.01 s, and closest stays fixed, so arrival takes about
	/// ten steps. For example, closest=3 gives steps of 0.3 until the child is within 0.2 of 0.
	/// SelectedGun is then saved once.
	/// </summary>
	IEnumerator snapToCenter(){
		yield return new WaitForSeconds (0.01f);
		// While TouchPad.dontMess is set, the target is cleared, so the nearest child is picked
		// again once it clears.
		if (TouchPad.dontMess == false) {
			if (clpos == 1000) {
				for (int i = 0; i < transform.childCount; i++) {
					if (Mathf.Abs (transform.GetChild (i).position.x) < Mathf.Abs (closest)) {
						closest = transform.GetChild (i).position.x;
						clpos = i;
					}
				}
			}
			if (clpos != 1000) {
				if (Mathf.Abs (transform.GetChild (clpos).position.x) > 0.2f) {
					transform.position -= new Vector3 (closest / 10f, 0, 0);
				} else {
					if(!once){
						print ("Set GUn");
						PlayerPrefs.SetInt ("SelectedGun", clpos);
					once=true;
					}
				}


			}
		} else {
			once = false;
			clpos = 1000;
			closest = 1000;
		}
		StartCoroutine (snapToCenter ());
	}
	public void BuyClick(){
		if (PlayerPrefs.GetInt ("Coins", 0) >= (int)gunPrices [CurrentGun]) {
			PlayerPrefs.SetInt(CurrentGun,1);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) - (int)gunPrices [CurrentGun]);
			// Clearing prevGun makes Update refresh the buttons on the next frame.
			prevGun=string.Empty;
			uiControl.UISUPDATE();
		}
	}
	public void NextGun(){
		// The buttons are toggled so that Next is hidden on the last gun and Prev on the first.
		if (currentGun < transform.childCount-1) {
			currentGun++;
			clpos=currentGun;
			once=false;
			closest = transform.GetChild (clpos).position.x;
			if(currentGun==transform.childCount-1){
				nextButton.SetActive(false);
			}
			if(currentGun>0){
				PrevBUtton.SetActive(true);
			}
		}
	}
	public void PrevGun(){
		if (currentGun >0) {
			currentGun--;
			clpos=currentGun;
			once=false;
			closest = transform.GetChild (clpos).position.x;
			if(currentGun<transform.childCount-1){
				nextButton.SetActive(true);
			}
			if(currentGun==0){
				PrevBUtton.SetActive(false);
			}
		}
	}
}
