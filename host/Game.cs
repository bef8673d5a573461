// The start: builds the scene that the scripts expect, runs the frames and takes the player's typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Game {
	public static UIScript ui;
	/// <summary>
	/// Each entry is name, price, power, ammo and fire rate. For example, the Shotgun dummy is
	/// named "Shotgun_50", gets GunPower 11 and Maxammo 6, and sits at x = 3.
	/// </summary>
	static (string, int, float, int, float)[] guns = { ("Pistol", 0, 8, 10, 0.2f), ("Shotgun", 50, 11, 6, 0.35f), ("Rifle", 150, 7, 25, 0.1f) };
	/// <summary>
	/// Every Panel is added here. Line lists the active ones, and Shown skips them so that nested
	/// panels such as Fire are reported on their own.
	/// </summary>
	static List<GameObject> panels;
	/// <summary>
	/// Each button is paired with the script whose method of the same name a click invokes through
	/// Engine.Call.
	/// </summary>
	static List<(GameObject g, MonoBehaviour t)> buttons;
	/// <summary>
	/// The templates live under res, which is kept inactive.
	/// </summary>
	static GameObject res, smoke, burst, gained, collected, shell, beam;

	public static void Main () {
		Start ();
		string l;
		while ((l = Console.ReadLine ()) != null) Console.WriteLine (Run (l));
	}

	public static void Start () {
		Engine.scene = Build;
		Engine.Load ();
		Frames (2);
	}

	/// <summary>
	/// Commands are hold n, wait n, click name, swipe value n, fire n and record n. A missing word
	/// or an unparsable number gives "bad command"; any other exception passes through.
	/// </summary>
	public static string Run (string l) {
		var w = l.Split (' ');
		try {
			switch (w[0]) {
			case "hold": Frames (int.Parse (w[1]), true); break;
			case "wait": Frames (int.Parse (w[1])); break;
			case "click":
				// With no match, FirstOrDefault yields a default tuple whose g is null. Only
				// active buttons match, so "MainMenu" picks whichever of the pause and game-over
				// buttons is on screen.
				var b = buttons.FirstOrDefault (x => x.g.name == w[1] && x.g.activeInHierarchy);
				if (!b.g) return "no button " + w[1] + " on the screen";
				Engine.Call (b.t, w[1]);
				Frames (2);
				break;
			case "swipe": Axis ("GunSwipe", float.Parse (w[1]), int.Parse (w[2])); break;
			case "fire": Axis ("fire", 1, int.Parse (w[1])); break;
			case "record":
				var s = Camera.main.gameObject.AddComponent<takeScreenshot> ();
				Frames (int.Parse (w[1]));
				UnityEngine.Object.Destroy (s);
				break;
			default: return "unknown command: " + l;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			return "bad command: " + l;
		}
		return Line ();
	}

	/// <summary>
	/// Holds the axis at v for n frames, then sets it back to 0. dontMess is true only while
	/// GunSwipe is held.
	/// </summary>
	static void Axis (string a, float v, int n) {
		TouchPad.dontMess = a == "GunSwipe";
		CrossPlatformInputManager.SetAxis (a, v);
		Frames (n);
		CrossPlatformInputManager.SetAxis (a, 0);
		TouchPad.dontMess = false;
	}

	/// <summary>
	/// With finger set, anyKey is true on every frame and anyKeyDown only on the first. "hold 3"
	/// therefore presses on frame 0, holds through frame 2, then releases.
	/// </summary>
	static void Frames (int n, bool finger = false) {
		for (int i = 0; i < n; i++) {
			Input.anyKey = finger;
			Input.anyKeyDown = finger && i == 0;
			Engine.Frame ();
		}
		// Clears the key flags so later frames see no touch.
		Input.anyKey = Input.anyKeyDown = false;
	}

	/// <summary>
	/// Produces text like "MainMenu: coins=0 … | gun Pistol height 0.0". When ui.Gun is null,
	/// Fire.GunToLoad is shown instead.
	/// </summary>
	static string Line () {
		var s = panels.Where (p => p.activeInHierarchy).Select (p => p.name + ":" + Shown (p.transform));
		var g = ui.Gun;
		return string.Join (" | ", s) + " | gun " + (g ? g.name + " height " + g.transform.position.y.ToString ("0.0") : Fire.GunToLoad);
	}

	/// <summary>
	/// Walks the children depth-first and skips inactive ones and panels. A button contributes its
	/// name, a Text contributes name=text, and any other object adds nothing while its children are
	/// still searched.
	/// </summary>
	static string Shown (Transform t) {
		string s = "";
		for (int i = 0; i < t.childCount; i++) {
			var k = t.GetChild (i);
			if (!k.gameObject.activeInHierarchy || panels.Contains (k.gameObject)) continue;
			var x = k.GetComponent<Text> ();
			s += buttons.Any (b => b.g == k.gameObject) ? " " + k.name : x ? " " + k.name + "=" + x.text : "";
			s += Shown (k);
		}
		return s;
	}

	static GameObject Go (string n, GameObject p = null, float x = 0, float y = 0, string tag = "Untagged") {
		var g = new GameObject (n) { tag = tag };
		if (p) g.transform.parent = p.transform;
		// The position is set after parenting, so x and y are relative to the parent.
		g.transform.localPosition = new Vector3 (x, y);
		return g;
	}

	static GameObject Panel (string n, GameObject p, bool on) {
		var g = Go (n, p);
		g.SetActive (on);
		panels.Add (g);
		return g;
	}

	static Text Label (string n, GameObject p) { return Go (n, p).AddComponent<Text> (); }

	static GameObject Button (string n, GameObject p, MonoBehaviour target) {
		var g = Go (n, p);
		buttons.Add ((g, target));
		return g;
	}

	static GameObject Effect (string n) {
		var g = Go (n, res);
		g.AddComponent<ParticleSystem> ();
		g.AddComponent<destoyself> ();
		return g;
	}

	/// <summary>
	/// A negative gravity, the default, gives only a trigger collider. A gravity of zero or more
	/// gives a solid collider plus a Rigidbody2D with that scale, so Shell falls while Beam does
	/// not.
	/// </summary>
	static GameObject Thing (string n, string tag, float gravity = -1) {
		var g = Go (n, res, 0, 0, tag);
		g.AddComponent<Collider2D> ().isTrigger = gravity < 0;
		if (gravity >= 0) g.AddComponent<Rigidbody2D> ().gravityScale = gravity;
		return g;
	}

	static AudioClip Clip (string n) { return new AudioClip { name = n }; }

	static void Gun (int i, GameObject p, bool dummy) {
		var (n, price, power, ammo, rate) = guns[i];
		// A real gun is tagged "Gun" and keeps its plain name. A dummy gets name_price, is spaced
		// 3 units apart and is frozen by the constraints below.
		var g = Go (dummy ? n + "_" + price : n, p, dummy ? 3 * i : 0, 0, dummy ? "Untagged" : "Gun");
		var f = g.AddComponent<Fire> ();
		f.DummyGun = dummy;
		f.GunPower = power;
		f.Maxammo = ammo;
		f.fireRate = rate;
		g.AddComponent<Rigidbody2D> ().constraints = dummy ? RigidbodyConstraints2D.FreezeAll : RigidbodyConstraints2D.None;
		g.AddComponent<Collider2D> ();
		g.AddComponent<Animator> ();
		g.AddComponent<AudioSource> ();
		Go ("FirePoint", g, 0.5f);
		f.IPOS = Go ("IPOS", g, -1);
		f.BINSPOS = Go ("BINSPOS", g, 0.2f);
		f.BINSPOS.transform.Rotate (0, 0, -90);
		f.COM = Go ("COM", g).transform;
		f.Smoke = smoke;
		f.FireBurst = burst;
		f.bulletShell = shell;
		f.Beam = beam;
		f.BulletGained = gained;
		f.CoinsCollets = collected;
		f.GunShot = Clip ("GunShot");
		f.Reload = Clip ("Reload");
		f.NoAmmo = Clip ("NoAmmo");
		f.CoinCollect = Clip ("CoinCollect");
		if (dummy) g.transform.Rotate (0, 0, 180);
	}

	/// <summary>
	/// The lists are reset first because Panel and Button fill them. The effects and things must
	/// exist before Gun, which copies them into each Fire.
	/// </summary>
	static void Build () {
		panels = new List<GameObject> ();
		buttons = new List<(GameObject, MonoBehaviour)> ();
		res = Go ("Resources");
		res.SetActive (false);
		smoke = Effect ("Smoke");
		burst = Effect ("FireBurst");
		gained = Effect ("BulletGained");
		collected = Effect ("CoinsCollets");
		shell = Thing ("Shell", "Finish", 1);
		beam = Thing ("Beam", "Beam", 0);
		var guns = Go ("Guns", res);
		// Game.guns is qualified because the local guns shadows the field.
		for (int i = 0; i < Game.guns.Length; i++) Gun (i, guns, false);

		var cam = Go ("Main Camera", null, 0, 0, "MainCamera");
		cam.transform.localPosition = new Vector3 (0, 0, -10);
		cam.AddComponent<Camera> ();
		cam.AddComponent<Rigidbody2D> ().gravityScale = 0;
		cam.AddComponent<FollowGun> ();
		var play = Go ("GamePlayObjects", cam, 0, 0);
		var sp = Go ("Spawners", play, 0, 6).AddComponent<Spawners> ();
		sp.bullet = Thing ("Bullet", "Bullet");
		sp.coins = Thing ("Coins", "Coins");
		sp.lifts = Thing ("Lift", "Lift");
		// The Bottom trigger, 100 by 1 at y -6, is a child of the camera, so it moves with it.
		var bottom = Go ("Bottom", cam, 0, -6);
		var c = bottom.AddComponent<Collider2D> ();
		c.isTrigger = true;
		c.size = new Vector2 (100, 1);
		bottom.AddComponent<MakeImpatFire> ();

		var canvas = Go ("Canvas");
		ui = canvas.AddComponent<UIScript> ();
		ui.GamePlayObjects = play;
		ui.bulletTracer = Go ("Tracer", res);
		var menu = ui.MainMenuPanel = Panel ("MainMenu", canvas, true);
		ui.coinsText = Label ("coins", menu);
		ui.bestScore = Label ("best", menu);
		var game = ui.GamePlayPanel = Panel ("GamePlay", canvas, false);
		ui.scoretext = Label ("score", game);
		ui.bulletText = Label ("ammo", game);
		ui.coinsTextGaPlay = Label ("coins", game);
		ui.bulletLeftParent = Go ("Bullets", game);
		ui.GFirePanel = Panel ("Fire", game, false);
		ui.GNoAmmoPanel = Panel ("NoAmmo", game, false);
		Button ("Pause", game, ui);
		var pause = ui.PausePanel = Panel ("Paused", canvas, false);
		Button ("Resume", pause, ui);
		Button ("MainMenu", pause, ui);
		var over = ui.GameOverPanel = Panel ("GameOver", canvas, false);
		ui.PBestScore = Label ("best", over);
		Label ("countdown", over).gameObject.AddComponent<CountDown> ();
		Button ("ContinueCoins", over, ui);
		Button ("ContinueReward", over, ui);
		Button ("MainMenu", over, ui);

		var swipe = ui.DummyGun = Go ("GunSwipe");
		var gs = swipe.AddComponent<GunSwipe> ();
		gs.uiControl = ui;
		gs.PrevBUtton = Button ("PrevGun", menu, gs);
		gs.PlayButton = Button ("Play", menu, ui);
		gs.BuyButton = Button ("BuyClick", menu, gs);
		// The price label sits under BuyClick, so Shown lists it right after that button.
		Label ("price", gs.BuyButton);
		gs.nextButton = Button ("NextGun", menu, gs);
		ui.RateUSButton = Button ("RateUs", menu, ui);
		Button ("ShowLeaderBoard", menu, ui);
		Button ("MoreGame", menu, ui);
		Button ("share", menu, ui);
		for (int i = 0; i < Game.guns.Length; i++) Gun (i, swipe, true);
		Go ("Ads").AddComponent<AdCallerScript> ();
	}
}
