/*
 * Exercises the game end to end through xunit tests that drive Game.Run with text commands and
 * check three things: the returned screen text, the lines that the stubs print to the console, and
 * values kept in PlayerPrefs or static fields. The constructor builds the state each test starts
 * from: an emptied PlayerPrefs file, a time scale of 1, console output captured into o, and a
 * fresh Game.Start. Do and Until chain or repeat commands, and the gun property reaches the
 * current gun's transform through Game.ui.
 */
using System.IO;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// Collects everything written through Console, such as the Sound, OpenURL and Leaderboard
	/// lines, so tests can search it.
	/// </summary>
	StringWriter o = new StringWriter ();
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		// Time.timeScale is static, so a value set in an earlier test in the same process would
		// otherwise carry over.
		Time.timeScale = 1;
		System.Console.SetOut (o);
		Game.Start ();
	}
	/// <summary>
	/// Runs each command in order and returns only the last command's result; with no commands it
	/// returns an empty string.
	/// </summary>
	string Do (params string[] c) {
		string l = "";
		foreach (var x in c) l = Game.Run (x);
		return l;
	}
	/// <summary>
	/// Polls one "wait 1" at a time, at most 1000 times, until the result contains s; if it never
	/// does, the last result is returned and the caller's assert fails.
	/// </summary>
	string Until (string s) {
		string l = "";
		for (int i = 0; i < 1000 && !l.Contains (s); i++) l = Game.Run ("wait 1");
		return l;
	}
	Transform gun { get { return Game.ui.Gun.transform; } }

	[Fact]
	public void MenuShowsCoinsBestAndRateUsOnFifthStart () {
		PlayerPrefs.SetInt ("Coins", 7);
		PlayerPrefs.SetInt ("BestScore", 12);
		// countRate is static, so it is zeroed by reflection to make the start count begin at
		// zero; the loop then expects RateUs after the fifth start only.
		typeof (UIScript).GetField ("countRate", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, 0);
		for (int i = 1; i <= 5; i++) {
			Game.Start ();
			Assert.Equal (i == 5, Do ("wait 1").Contains ("RateUs"));
		}
		Assert.StartsWith ("MainMenu: coins=7 best=12", Do ("click RateUs"));
		Assert.DoesNotContain ("RateUs", Do ("wait 1"));
		// The market link is built from Application.identifier, whose stub default is
		// com.Company.ProductName.
		Assert.Contains ("OpenURL market://details?id=com.Company.ProductName", o.ToString ());
		Assert.True (PlayGamesPlatform.Instance.IsAuthenticated ());
	}

	[Fact]
	public void CarouselShowsPriceSnapsAndRemembersGun () {
		Assert.Contains ("BuyClick price=50", Do ("click NextGun", "wait 20"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedGun"));
		Assert.Contains ("Play NextGun", Do ("click PrevGun", "wait 20"));
		Do ("swipe -1 10", "wait 20");
		Assert.Equal ("Shotgun", Fire.GunToLoad);
		Game.Start ();
		Assert.EndsWith ("gun Shotgun", Do ("wait 20"));
	}

	[Fact]
	public void MenuGunTestFires () {
		int ammo = Fire.ammoLeft;
		Do ("fire 20");
		Assert.Contains ("Sound GunShot", o.ToString ());
		// The command must produce exactly two shots, each taking one round.
		Assert.Equal (ammo - 2, Fire.ammoLeft);
	}

	[Fact]
	public void BuyingTakesCoinsOnlyWhenThereAreEnough () {
		PlayerPrefs.SetInt ("Coins", 60);
		Game.Start ();
		// With 60 coins, a gun priced 150 cannot be bought, so coins stay at 60; stepping back to
		// the gun priced 50 and buying it leaves 10 and marks Shotgun owned.
		Assert.Contains ("coins=60 best=0 PrevGun BuyClick price=150", Do ("click NextGun", "click NextGun", "wait 20", "click BuyClick"));
		Assert.Contains ("coins=10 best=0 PrevGun Play", Do ("click PrevGun", "wait 20", "click BuyClick"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Shotgun"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Rifle"));
	}

	[Fact]
	public void PlayTurnsMenuGunThenMakesGameGun () {
		var menuGun = Game.ui.DummyGun.transform.GetChild (0);
		Assert.StartsWith ("GamePlay: score=0 ammo=10", Do ("click Play", "wait 60"));
		Assert.Equal (90, menuGun.rotation.eulerAngles.z);
		Assert.Equal ("Pistol(Clone)", Game.ui.Gun.name);
		Assert.Equal (10, Game.ui.bulletLeftParent.transform.childCount);
		Assert.Same (Game.ui.GNoAmmoPanel, Game.ui.Gun.GetComponent<Fire> ().NoAmmoPanel);
	}

	[Fact]
	public void TapsFireAndClimbWithCameraFollowing () {
		Do ("click Play", "wait 60", "hold 60");
		Assert.True (gun.position.y > 5);
		// Score is the integer part of the gun's height, so y = 7.6 gives a score of 7.
		Assert.Equal ((int)gun.position.y, Fire.Score);
		Assert.True (Fire.ammoLeft < 7);
		Assert.True (Camera.main.transform.position.y > 1);
		Assert.NotNull (GameObject.FindWithTag ("Beam"));
		Assert.NotNull (GameObject.Find ("Smoke(Clone)"));
	}

	[Fact]
	public void TapWithoutAmmoFiresNothingAndShowsNoAmmo () {
		Do ("click Play", "wait 60");
		Fire.ammoLeft = 0;
		Assert.Contains ("NoAmmo:", Do ("hold 1"));
		Assert.DoesNotContain ("GunShot", o.ToString ());
		Assert.Contains ("Sound NoAmmo", o.ToString ());
	}

	[Fact]
	public void GunLeavingOneSideComesInAtTheOther () {
		Do ("click Play", "wait 60", "hold 1");
		gun.position = new Vector3 (4, 1);
		Do ("wait 1");
		Assert.True (gun.position.x < -3);
		gun.position = new Vector3 (-4, 1);
		Do ("wait 1");
		Assert.True (gun.position.x > 3);
	}

	[Fact]
	public void PickupsFromSpawnersRefillAndAddCoins () {
		// Seeding Random makes the spawned pickups the same on every run, so the reload and coin
		// pickups are reached during the hold.
		UnityEngine.Random.InitState (1);
		Do ("click Play", "wait 60", "hold 200");
		Assert.Contains ("Sound Reload", o.ToString ());
		Assert.Contains ("Sound CoinCollect", o.ToString ());
		Assert.True (Game.ui.Gun.GetComponent<Fire> ().coins > 0);
		var lift = Game.ui.GamePlayObjects.GetComponentInChildren<Spawners> ().lifts;
		// A lift placed on the gun must push its upward speed past 7 within one wait.
		Object.Instantiate (lift, gun.position, Quaternion.identity);
		Do ("wait 1");
		Assert.True (Game.ui.Gun.GetComponent<Rigidbody2D> ().velocity.y > 7);
		Until ("GameOver:");
		Assert.Equal (Game.ui.Gun.GetComponent<Fire> ().coins, PlayerPrefs.GetInt ("Coins"));
	}

	[Fact]
	public void FallingEndsRunSavesBestReportsAndReturnsToMenu () {
		PlayerPrefs.SetInt ("Coins", 4);
		Game.Start ();
		Do ("click Play", "wait 60", "hold 1");
		Assert.Contains ("countdown=5", Until ("GameOver:"));
		Assert.Equal (3, PlayerPrefs.GetInt ("BestScore"));
		Assert.StartsWith ("MainMenu: coins=4 best=3", Until ("MainMenu:"));
		Do ("click ShowLeaderBoard");
		Assert.Contains ("Leaderboard LEADERBOARD_ID_PLACEHOLDER: ", o.ToString ());
	}

	[Fact]
	public void BestScoreIsKeptWhenNotBeaten () {
		PlayerPrefs.SetInt ("BestScore", 100);
		Game.Start ();
		Do ("click Play", "wait 60", "hold 1");
		Until ("MainMenu:");
		Assert.Equal (100, PlayerPrefs.GetInt ("BestScore"));
	}

	[Fact]
	public void ContinueForCoinsOrAdAndCountdownRestarts () {
		PlayerPrefs.SetInt ("Coins", 250);
		Game.Start ();
		Do ("click Play", "wait 60", "hold 1");
		Until ("GameOver:");
		// Continuing for coins costs 200 here (250 down to 50) and refills ammo to 10 while
		// keeping the score at 3.
		Assert.StartsWith ("GamePlay: score=3 ammo=10 coins=50", Do ("wait 60", "click ContinueCoins"));
		// A precision of 1 compares the two heights rounded to one decimal place.
		Assert.Equal (Camera.main.transform.position.y, gun.position.y, 1);
		Do ("hold 1");
		Assert.Contains ("countdown=5", Until ("GameOver:"));
		// With only 50 coins left, a second paid continue is refused and the game-over screen
		// stays.
		Assert.StartsWith ("GameOver:", Do ("click ContinueCoins"));
		Assert.Equal (50, PlayerPrefs.GetInt ("Coins"));
		Assert.Contains ("ammo=10 coins=50", Do ("click ContinueReward", "wait 1"));
		Assert.Contains ("Rewarded video ad", o.ToString ());
	}

	[Fact]
	public void PauseFreezesShowsAdAndPlayWorksAgainAfterMenu () {
		Do ("click Play", "wait 60", "hold 1");
		var y = gun.position.y;
		Assert.StartsWith ("Paused: Resume MainMenu", Do ("click Pause", "wait 30"));
		Assert.Equal (y, gun.position.y);
		Assert.StartsWith ("GamePlay:", Do ("click Resume"));
		Assert.NotEqual (y, gun.position.y);
		Assert.StartsWith ("MainMenu:", Do ("click Pause", "click MainMenu"));
		// The number of interstitial ads shown is the number of split pieces minus one.
		Assert.Equal (3, o.ToString ().Split ("Interstitial ad").Length - 1);
		Assert.StartsWith ("GamePlay:", Do ("click Play", "wait 60"));
		// After going back to the menu and playing again, the camera must follow the new gun, not
		// the old one.
		Assert.Same (Game.ui.Gun, Camera.main.GetComponent<FollowGun> ().Gun);
	}

	[Fact]
	public void MenuButtonsReachStoreAndShare () {
		Do ("click MoreGame", "click share");
		Assert.Contains ("OpenURL market://search?q=pub:DefaultCompany", o.ToString ());
		Assert.Contains ("startActivity(createChooser(android.content.Intent setAction(ACTION_SEND) setType(text/plain)", o.ToString ());
	}

	[Fact]
	public void EffectsShellsAndBeamsCleanThemselvesUp () {
		Do ("click Play", "wait 60", "hold 1", "wait 100");
		Assert.Null (GameObject.Find ("Smoke(Clone)"));
		Assert.Null (GameObject.FindWithTag ("Beam"));
		Assert.Null (GameObject.FindWithTag ("Finish"));
	}

	[Fact]
	public void RecordNamesOneCapturePerFrame () {
		Do ("record 2");
		Assert.Contains ("CaptureScreenshot FX0.png\nCaptureScreenshot FX1.png\n", o.ToString ());
	}
}
