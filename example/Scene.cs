// The host's part: builds the game's scene in code, as a Unity scene file would, and runs it
// from typed commands (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scene {
	/// <summary>
	/// Filled by Build and read by Shown, which lists the active levels by name, so Shown needs a
	/// Build first.
	/// </summary>
	private static GameObject[] levels;

	// A fresh launch with its scene built and loaded; no frame has run yet.
	public static void Build (string prefsFile) {
		// This comes first because it destroys the last launch's objects and reloads PlayerPrefs.
		// Every Find and Named below then sees only this launch's objects.
		Engine.Reset(prefsFile);
		// The game scripts' static fields outlive Engine.Reset, so each launch sets them again. A
		// test that changes admobState does so after Build.
		levelManager.stateBool = false;
		levelManager.stageLevelName = "Basic ";
		admobMenu.admobState = true;
		touchScroll.stageLoad = true;
		Texture[] stageTex = { Art("basic"), Art("advance"), Art("expert"), Art("locked") };

		// Camera.main finds this camera by its tag, and Press falls back to it. The two cameras
		// stand 5 units apart and each screen is 4.8 units wide. An object at x 5 gives screen x
		// (5 - 0) * 100 + 240 = 740 here, which is off the 480 px screen, but 240 on StageCamera.
		Make("Main Camera", null, new Vector3(0, 5, 0), null, typeof(Camera)).tag = "MainCamera";
		Camera stageCam = Make("StageCamera", null, new Vector3(5, 5, 0), null, typeof(Camera)).GetComponent<Camera>();
		GameObject ads = Make("AdvertisementManager", null, new Vector3(), null, typeof(admobMenu));

		// These are templates for Instantiate. The parent is deactivated below, so neither
		// template runs or takes a ray. A clone becomes a root that is active by its own flag.
		GameObject prefabs = Make("Prefabs", null, new Vector3(), null);
		GameObject stageBtn = Make("stageBtn", prefabs.transform, new Vector3(), new Vector3(0.5f, 0.02f, 0.5f),
			typeof(Renderer), typeof(MeshCollider), typeof(AudioSource), typeof(_btnStageSelect));
		stageBtn.renderer.material.mainTexture = stageTex[3];
		GameObject effect = Make("effect", prefabs.transform, new Vector3(), null, typeof(effectScale));
		prefabs.SetActive(false);

		Transform menu = Make("Menu", null, new Vector3(), null).transform;
		_btnStart start = MenuButton("buttonStart", menu, 0, 1.5f, typeof(_btnStart)).GetComponent<_btnStart>();
		_btnStageContinue resume = MenuButton("buttonContinue", menu, 0, 0.5f, typeof(_btnStageContinue)).GetComponent<_btnStageContinue>();
		_btnHowtoplay howto = MenuButton("buttonHowtoplay", menu, 0, -0.5f, typeof(_btnHowtoplay)).GetComponent<_btnHowtoplay>();
		howto.type = 1;
		MenuButton("buttonMoreApps", menu, -1.5f, -2.5f, typeof(_btnMoreApps)).GetComponent<_btnMoreApps>().moreAppsObj = ads;
		MenuButton("buttonSound", menu, 0, -2.5f, typeof(Renderer), typeof(soundSet)).GetComponent<soundSet>().setTexture = new[] { Art("soundOn"), Art("soundOff") };
		CashStoreScripts store = MenuButton("buttonRemoveAds", menu, 1.5f, -2.5f, typeof(CashStoreScripts)).GetComponent<CashStoreScripts>();
		store.AdsObj = ads;
		store.AdsMsgObj = Make("AdsRemovedMsg", menu, new Vector3(), null);
		store.AdsMsgObj.SetActive(false);
		Make("license", menu, new Vector3(0, 0, -3.5f), null, typeof(License));
		GameObject background = Make("background", menu, new Vector3(), null, typeof(MeshFilter), typeof(MeshChange));
		background.GetComponent<MeshFilter>().mesh = new Mesh { name = "background" };
		background.GetComponent<MeshChange>().BgObject = background;
		Make("line1", menu, new Vector3(), null, typeof(MeshFilter));
		Make("line2", menu, new Vector3(), null, typeof(MeshFilter));
		howto.howtoplayObj = Make("Howtoplay", menu, new Vector3(), null);
		_btnHowtoplay close = MenuButton("buttonHowtoplayClose", howto.howtoplayObj.transform, 0, 0, typeof(_btnHowtoplay)).GetComponent<_btnHowtoplay>();
		// Set after parenting, so this is a world position. Height 1 puts the button's top at 1.1,
		// above the menu buttons' 0.2, and the downward ray takes the highest top wherever boxes
		// overlap.
		close.transform.position = new Vector3(0, 1, 0);
		close.type = 2;
		close.howtoplayObj = howto.howtoplayObj;
		howto.howtoplayObj.SetActive(false);

		start.stageSetObj = Make("StageSelect", null, new Vector3(5, 0, 0), null);
		Transform select = start.stageSetObj.transform;
		GameObject panel = Make("stagePanel", select, new Vector3(5, 0, 0), null, typeof(TextMesh), typeof(stageSet));
		stageSet stages = panel.GetComponent<stageSet>();
		stages.stageNumTotal = 100;
		stages.stageNumObj = stageBtn;
		stages.stageNumTxt = panel.GetComponent<TextMesh>();
		stages.stageBtnTex = stageTex;
		// 4.8 by 8 units is the whole 480 by 800 px screen at 100 px a unit, so a press anywhere
		// on the list lands here. The exception is a higher box, such as an arrow, whose top is at
		// 0.4 against this one's 0.05.
		touchScroll scroll = Make("touchScroll", select, new Vector3(5, 0, 0), new Vector3(4.8f, 0.1f, 8),
			typeof(BoxCollider), typeof(touchScroll)).GetComponent<touchScroll>();
		scroll.stageCam = stageCam;
		scroll.targetMoveObj = panel;
		TextMesh levelName = Make("levelName", select, new Vector3(5, 0, 0), null, typeof(TextMesh)).GetComponent<TextMesh>();
		for (int type = 2; type > 0; type--) {
			_btnStageLevelMove arrow = Make(type == 1 ? "levelNext" : "levelPrev", select, new Vector3(type == 1 ? 6.5f : 3.5f, 0.3f, 3.2f),
				new Vector3(0.8f, 0.2f, 0.6f), typeof(BoxCollider), typeof(AudioSource), typeof(_btnStageLevelMove)).GetComponent<_btnStageLevelMove>();
			arrow.type = type;
			arrow.stageBtnTex = stageTex;
			arrow.stageLevelNameTxt = levelName;
		}
		start.stageSetObj.SetActive(false);

		resume.menuPlayObj = Make("MenuPlay", null, new Vector3(), null);
		TextMesh stageText = Make("stageText", resume.menuPlayObj.transform, new Vector3(), null, typeof(TextMesh)).GetComponent<TextMesh>();
		resume.menuPlayObj.SetActive(false);

		GameObject stageMenu = Make("StageMenu", null, new Vector3(), null, typeof(completeCongra));
		completeCongra congra = stageMenu.GetComponent<completeCongra>();
		congra.allcompleteNum = 1;
		congra.effectObj = effect;
		// The clear menu's buttons sit at x 1.2 * (i - 1), that is -1.2, 0 and 1.2. They take
		// menuNum 1, 2 and 4 for home, stages and next.
		int[] menuNums = { 1, 2, 4 };
		string[] menuNames = { "buttonHome", "buttonStages", "buttonNext" };
		for (int i = 0; i < 3; i++)
			Make(menuNames[i], stageMenu.transform, new Vector3(1.2f * (i - 1), 2, 0), new Vector3(1, 0.2f, 0.6f),
				typeof(BoxCollider), typeof(AudioSource), typeof(_btnStageMenus)).GetComponent<_btnStageMenus>().menuNum = menuNums[i];
		congra.allcompleteObj = Make("allComplete", stageMenu.transform, new Vector3(), null);
		congra.allcompleteObj.SetActive(false);
		stageMenu.SetActive(false);

		// Slot n is named "level" + n. The tests map Basic k to level k and Advance k to level 100
		// + k (Advance 3 is level103), so 301 slots reach index 300.
		levels = new GameObject[301];
		for (int n = 0; n < levels.Length; n++) levels[n] = Level(n, stageMenu, effect);

		levelManager manager = Make("LevelManager", null, new Vector3(), null, typeof(levelManager)).GetComponent<levelManager>();
		manager.menuObj = menu.gameObject;
		manager.menuPlayObj = resume.menuPlayObj;
		manager.stageMenuObj = stageMenu;
		manager.stageSelectObj = start.stageSetObj;
		manager.stageTxt = stageText;
		manager.levelObjs = levels;
		start.levelManagerObj = resume.levelManagerObj = congra.levelManagerObj = manager.gameObject;
		// Until this call Engine.Enable does nothing, so no script has had Awake or OnEnable and
		// all the wiring above is in place when they run. Start and Update wait for the first
		// Frame.
		Engine.SceneLoaded();
	}

	// One placeholder puzzle: a 2x2 board, and two blocks of two cells each in the tray below it.
	private static GameObject Level (int n, GameObject stageMenu, GameObject effect) {
		GameObject level = Make("level" + n, null, new Vector3(), null, typeof(blockMainChk));
		// Integer division picks the row. i = 0..3 gives bg1 (-0.5, 0.5), bg2 (0.5, 0.5), bg3
		// (-0.5, -0.5) and bg4 (0.5, -0.5) in x and z.
		for (int i = 0; i < 4; i++)
			Make("bg" + (i + 1), level.transform, new Vector3(i % 2 - 0.5f, 0, 0.5f - i / 2), new Vector3(0.9f, 0.2f, 0.9f), typeof(BoxCollider)).tag = "bgBlock";
		blockMainChk chk = level.GetComponent<blockMainChk>();
		chk.stageMenuObj = stageMenu;
		chk.levelblocks = new[] { Block(level, "A", -1.5f, effect), Block(level, "B", 0.5f, effect) };
		level.SetActive(false);
		return level;
	}

	private static GameObject Block (GameObject level, string id, float x, GameObject effect) {
		GameObject block = Make("block" + id, level.transform, new Vector3(x, 0.5f, -2), new Vector3(0.9f, 0.4f, 0.9f),
			typeof(BoxCollider), typeof(AudioSource), typeof(dragObj), typeof(blockMainSet));
		blockMainSet set = block.GetComponent<blockMainSet>();
		set.effectObj = effect;
		set.childeObjs = new GameObject[2];
		// Make takes world positions, so cells at x and x + 1 sit at local x 0 and 1. A block
		// placed on bg1 therefore has its cells over bg1 and bg2.
		for (int i = 0; i < 2; i++)
			set.childeObjs[i] = Make("cell" + id + (i + 1), block.transform, new Vector3(x + i, 0.5f, -2), new Vector3(0.9f, 0.2f, 0.9f),
				typeof(BoxCollider), typeof(blockState));
		return block;
	}

	/// <summary>
	/// Every menu button gets a box collider, so the ray can find it, and an AudioSource ahead of
	/// its own parts. All share the 1.2 by 0.8 footprint at height 0.1.
	/// </summary>
	private static GameObject MenuButton (string name, Transform parent, float x, float z, params Type[] parts) {
		return Make(name, parent, new Vector3(x, 0.1f, z), new Vector3(1.2f, 0.2f, 0.8f),
			new[] { typeof(BoxCollider), typeof(AudioSource) }.Concat(parts).ToArray());
	}

	/// <summary>
	/// The parent is set before the position, so the position given is always in world space and
	/// Transform stores it as an offset from the parent. A null scale means 1, 1, 1.
	/// </summary>
	private static GameObject Make (string name, Transform parent, Vector3 position, Vector3? scale, params Type[] parts) {
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.position = position;
		o.transform.localScale = scale ?? new Vector3(1, 1, 1);
		foreach (Type t in parts) o.AddComponent(t);
		return o;
	}

	/// <summary>
	/// A texture carries only a name, which the tests compare.
	/// </summary>
	private static Texture Art (string name) { return new Texture { name = name }; }

	// Runs one command (tap, drag, key escape, wait, send) and tells what a player then sees.
	public static string Run (string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0]) {
			case "tap":
				// A tap is a press held for one frame and released one frame later at the same
				// point.
				if (!Press(w[1], w[1], 1)) return "no active " + w[1];
				break;
			case "drag":
				if (!Press(w[1], w[2], 6)) return "no active " + w[1] + " or " + w[2];
				break;
			case "key":
				Engine.KeyUp(KeyCode.Escape);
				Engine.Frame();
				break;
			case "wait":
				// The time is rounded to whole frames, so 2.9 s runs 174 frames; the invariant
				// culture reads the decimal point the same everywhere.
				Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				return Shown();
			case "send":
				Named(w[1]).SendMessage(w[2]);
				return Shown();
			default:
				return "unknown command: " + line;
		}
		// Half a second (30 frames) lets the coroutines and moves a press starts settle before the
		// scene is read. Wait and send return without this.
		Engine.Run(0.5f);
		return Shown();
	}

	// The pointer goes down over the object, moves to the target's screen point over the given
	// number of frames, and goes up there one frame later.
	private static bool Press (string name, string target, int frames) {
		GameObject o = GameObject.Find(name), to = GameObject.Find(target);
		// If either object is missing or inactive, the result is false and nothing is pressed,
		// because GameObject.Find skips inactive objects.
		if (!o || !to) return false;
		// Picks the first live camera whose 480 by 800 screen holds the object. The target's point
		// goes through the same camera, even if it lies off that screen.
		Camera camera = Camera.allCameras.FirstOrDefault(c => OnScreen(c.WorldToScreenPoint(o.transform.position))) ?? Camera.main;
		Vector3 from = camera.WorldToScreenPoint(o.transform.position), end = camera.WorldToScreenPoint(to.transform.position);
		for (int i = 0; i < frames; i++) {
			// t = i / (frames - 1), so six frames give 0, 0.2, ..., 1 and end on the target. With
			// one frame the divisor is held at 1 and t is 0.
			Engine.Pointer(Vector3.Lerp(from, end, i / Math.Max(frames - 1f, 1)), true);
			Engine.Frame();
		}
		Engine.Pointer(end, false);
		Engine.Frame();
		return true;
	}

	private static bool OnScreen (Vector3 p) { return p.x >= 0 && p.x <= 480 && p.y >= 0 && p.y <= 800; }

	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects. An unknown name throws from First.
	/// </summary>
	private static GameObject Named (string name) { return Engine.Objects.First(o => o.name == name); }

	// The panels a player sees, the level being played and the visible texts.
	public static string Shown () {
		var shown = new List<string>();
		// The menu is moved aside rather than hidden (the tests see it at x -5 with the stage list
		// open), so it counts as shown only at x 0.
		if (Named("Menu").transform.position.x == 0) shown.Add("Menu");
		foreach (string n in new[] { "Howtoplay", "AdsRemovedMsg", "StageSelect", "MenuPlay", "StageMenu", "allComplete" })
			if (Named(n).activeInHierarchy) shown.Add(n);
		shown.AddRange(levels.Where(o => o.activeSelf).Select(o => o.name));
		foreach (string n in new[] { "stageText", "levelName" })
			if (Named(n).activeInHierarchy) shown.Add(n + ": " + Named(n).GetComponent<TextMesh>().text);
		// The order is fixed: panels, then levels, then texts, as in "shown: MenuPlay | level103 |
		// stageText: Advance 3".
		return "shown: " + string.Join(" | ", shown);
	}
}
