/*
 * Holds the UI state. The mainmenu, pause and gameover flags drive panel visibility each frame,
 * and the gameplay panel shows only when none is set. Play raises playGame, the Fire coroutine
 * rotates the gun, and StartGame then calls StartGameNow, which loads the chosen gun. After game
 * over, CountDown.overNow returns to the menu. Otherwise AdCallerScript.watched, set by an ad or
 * by paying 200 coins, revives the gun. MainMenu reloads the scene and clears the static events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GooglePlayGames;
public class UIScript : MonoBehaviour {
	public static UnityEvent playGame=null;
	public Text coinsTextGaPlay;
	public GameObject GFirePanel, GNoAmmoPanel,
	PausePanel,
	GameOverPanel,
	MainMenuPanel,
	GamePlayPanel,
	Gun,
	GamePlayObjects,
	DummyGun,RateUSButton;
	public bool mainmenu=true,pause,gameover;
	public GameObject bulletLeftParent,bulletTracer;
	public Text coinsText,scoretext,bestScore,PBestScore,bulletText;
	public static UnityEvent StartGame;
	/// <summary>
	/// The static count survives scene reloads. The rate button appears only on the fifth Start,
	/// and only if the player has not rated.
	/// </summary>
	static int countRate=0;
	// Use this for initialization
	void Start () {
		countRate++;
		if (countRate == 5&& PlayerPrefs.GetInt("Rated",0)==0){
			RateUSButton.SetActive(true);
		}else{
			RateUSButton.SetActive(false);
		}
		PlayGamesPlatform.Activate ();
		if (!PlayGamesPlatform.Instance.IsAuthenticated()) {
			PlayGamesPlatform.Instance.Authenticate ((success) => {
			});
		}
		if (playGame == null) {
			playGame = new UnityEngine.Events.UnityEvent ();
		}

		if (StartGame == null) {
			StartGame=new UnityEvent();
		}
		// Listeners are added on every Start and removed in MainMenu before reload.
		StartGame.AddListener (() => {
			StartGameNow ();
		});
		coinsText.text = "" + PlayerPrefs.GetInt("Coins",0);
		bestScore.text = "" + PlayerPrefs.GetInt ("BestScore", 0);
		PBestScore.text="" + PlayerPrefs.GetInt ("BestScore", 0);
	}
	void Update(){
		PausePanel.SetActive (pause);
		GameOverPanel.SetActive (gameover);
		MainMenuPanel.SetActive (mainmenu);
		GamePlayPanel.SetActive (!mainmenu && !pause && !gameover);
		if (Gun) {
			Gun.SetActive (GamePlayPanel.activeInHierarchy);
		}
		GamePlayObjects.SetActive (GamePlayPanel.activeInHierarchy);
		DummyGun.SetActive (mainmenu);
		bulletText.text=""+Fire.ammoLeft;
		scoretext.text=""+Fire.Score;
		if (gameover && CountDown.overNow) {
			CountDown.overNow=false;
			MainMenu();
		}

		// Revival refills ammo, reloads coins from prefs after any deduction, and sets the gun
		// upright. It is placed at screen centre, with z offset by 10 from the camera plane.
		if (AdCallerScript.watched) {
			gameover=false;
			CountDown.stop=false;
			Vector3 screenMid=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,0));
			Fire.ammoLeft=Gun.GetComponent<Fire>().Maxammo;
			Gun.GetComponent<Fire>().coins=PlayerPrefs.GetInt ("Coins", 0);
			Gun.transform.position=screenMid+new Vector3(0,0,10);
			Gun.transform.rotation=Quaternion.Euler (new Vector3 (0, 0, 90));
			AdCallerScript.watched=false;
		}
	}
	public void UISUPDATE(){
		coinsText.text = "" + PlayerPrefs.GetInt("Coins",0);
		bestScore.text = "" + PlayerPrefs.GetInt ("BestScore", 0);
		PBestScore.text="" + PlayerPrefs.GetInt ("BestScore", 0);
	}
	public void Pause(){
		AdCallerScript.showInterstitial=true;
		// A timeScale of 0 freezes physics and stalls WaitForSeconds coroutines until Play or
		// Resume sets it back to 1.
		Time.timeScale = 0;
		pause = true;
	}

	void StartGameNow(){
		// The prefab must exist at Resources/Guns/<GunToLoad>; Load returns null otherwise, and
		// Instantiate then throws.
		Gun=Instantiate (Resources.Load<GameObject>("Guns/"+Fire.GunToLoad),Vector3.zero, Quaternion.Euler (new Vector3 (0, 0, 90)));
		Fire fire = Gun.GetComponent<Fire> ();
		// One tracer is created per bullet, named "1" to Maxammo.
		for (int i = 0; i < fire.Maxammo; i++) {
			GameObject track = Instantiate (bulletTracer, bulletLeftParent.transform);
			track.name=""+(i+1);
		}
		fire.FirePanel = GFirePanel;
		fire.coinsText = coinsTextGaPlay;
		fire.NoAmmoPanel = GNoAmmoPanel;
		fire.uiController = this;
		mainmenu=false;
		pause = false;
		gameover=false;
	}
	public void Play(){
		Time.timeScale = 1;
		playGame.Invoke ();
	}
	public void MainMenu(){
		// Clearing spawners and the static events lets the reloaded scene rebuild them without
		// duplicate listeners.
		Fire.spawners=null;
		AdCallerScript.showInterstitial=true;
		playGame.RemoveAllListeners ();
		StartGame.RemoveAllListeners ();
		Application.LoadLevel(Application.loadedLevel);
		mainmenu = true;
	}
	public void Resume(){
		Time.timeScale = 1;
		pause = false;
	}
	public void ContinueReward(){		
		AdCallerScript.watch=true;
	}
	public void ContinueCoins(){			
		// The continue costs 200 coins. It stops the countdown and sets watched, so the next
		// Update revives the gun.
		if (PlayerPrefs.GetInt ("Coins", 0) >= 200) {
			CountDown.stop=true;
			PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins")-200);
			UISUPDATE();
			AdCallerScript.watched=true;
		}
	}
	public void ShowLeaderBoard(){
		PlayGamesPlatform.Instance.ShowLeaderboardUI ();
	}
	public void RateUs(){
		PlayerPrefs.SetInt("Rated",1);
		Application.OpenURL ("market://details?id=" + Application.identifier);
		RateUSButton.SetActive (false);
	}
	public void MoreGame(){
		Application.OpenURL ("market://search?q=pub:" + Application.companyName);
	}
	/// <summary>
	/// Builds an Android share intent through JNI, so it only works on Android builds.
	/// </summary>
	public void share(){
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		string sharingMessage = "Share App";
		string sharingMessage2 ="https://play.google.com/store/apps/details?id="+Application.identifier;
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), sharingMessage);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), sharingMessage2);
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
		currentActivity.Call("startActivity", jChooser);
	}
}
