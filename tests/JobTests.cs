// One short test for each thing the game offers, played through the example's scene and commands,
// then the rules that those rest on. Each test starts from a fresh launch with fresh PlayerPrefs.
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for every test, so the constructor gives each test a fresh launch.
/// The engine, PlayerPrefs and store are static, which is why parallel runs are turned off.
/// </summary>
public class JobTests {
	private readonly StringWriter log = new StringWriter();

	public JobTests () {
		Console.SetOut(log);
		Launch(null);
	}

	private static void Launch (string prefsFile) {
		Scene.Build(prefsFile);
		// One frame gives every active script its Start and first Update before a test looks.
		Engine.Frame();
	}

	private static string Run (params string[] commands) {
		string shown = null;
		foreach (string command in commands) shown = Scene.Run(command);
		return shown;
	}

	// The pointer goes down at one screen point, moves to another and goes up there.
	private static void Drag (Vector3 from, Vector3 to) {
		// Three frames: down at from, down at to, then up at to. Unlike Press it takes bare screen
		// points, so it can leave the screen.
		for (int i = 0; i < 3; i++) {
			Engine.Pointer(i == 0 ? from : to, i < 2);
			Engine.Frame();
		}
	}

	/// <summary>
	/// Block A on bg1 fills the top row and B on bg3 the bottom row, which clears the level.
	/// </summary>
	private static string Play () { return Run("drag blockA bg1", "drag blockB bg3"); }

	private static Vector3 At (string name) { return GameObject.Find(name).transform.position; }

	/// <summary>
	/// Gives the texture name and collider state of stage buttons 1 to count, for example "basic
	/// on,locked off".
	/// </summary>
	private static string Buttons (int count) {
		return string.Join(",", Enumerable.Range(1, count).Select(n => GameObject.Find("stageBtn_" + n))
			.Select(b => b.renderer.material.mainTexture.name + (b.GetComponent<MeshCollider>().enabled ? " on" : " off")));
	}

	[Fact]
	public void LaunchShowsTheMenuAndEveryNinthAnInterstitial () {
		// A real file keeps playNum and the other keys across launches. Eight launches leave
		// playNum at 8 with no interstitial; the ninth shows one and sets playNum back to 0.
		string prefs = Path.GetTempFileName();
		for (int i = 0; i < 8; i++) Launch(prefs);
		Assert.Equal("shown: Menu", Scene.Shown());
		Assert.Equal(8, PlayerPrefs.GetInt("playNum"));
		foreach (string key in new[] { "first", "stage", "stageB", "stageC", "stageLevel", "Sound" }) Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.DoesNotContain("interstitial", log.ToString());
		Launch(prefs);
		Assert.Contains("interstitial shown", log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("playNum"));
	}

	[Fact]
	public void OpenStageSelect () {
		// Stage 2 opens buttons 1 and 2; button 3 shows locked with its collider off.
		PlayerPrefs.SetInt("stage", 2);
		Assert.Equal("shown: StageSelect | levelName: Basic 1~100", Run("tap buttonStart"));
		Assert.Equal(-5, At("Menu").x);
		Assert.Equal(100, Engine.Objects.Count(o => o.name.StartsWith("stageBtn_")));
		// Buttons sit four to a row, 0.65 apart across and 0.55 down. Button 12 is index 11, so
		// its column is 11 % 4 = 3 and its row is 11 / 4 = 2.
		Assert.Equal(At("stageBtn_1") + new Vector3(0.65f * 3, 0, -0.55f * 2), At("stageBtn_12"));
		Assert.Equal("basic on,basic on,locked off", Buttons(3));
	}

	[Fact]
	public void ChooseDifficulty () {
		PlayerPrefs.SetInt("stageB", 2);
		PlayerPrefs.SetInt("stageC", 3);
		Run("tap buttonStart");
		Assert.EndsWith("levelName: Advance 1~100", Run("tap levelNext"));
		Assert.Equal(2, PlayerPrefs.GetInt("stageLevel"));
		Assert.Equal("advance on,advance on,locked off", Buttons(3));
		Assert.EndsWith("levelName: Expert 1~100", Run("tap levelNext"));
		Assert.Equal("expert on,expert on,expert on,locked off", Buttons(4));
		// Next from Expert wraps to Basic, whose stage is still the 1 set at launch, so only
		// button 1 is open.
		Assert.EndsWith("levelName: Basic 1~100", Run("tap levelNext"));
		Assert.Equal(1, PlayerPrefs.GetInt("stageLevel"));
		Assert.Equal("basic on,locked off", Buttons(2));
	}

	[Fact]
	public void PrevFromExpertGivesAdvanceAndStopsAtBasic () {
		Run("tap buttonStart", "tap levelNext", "tap levelNext");
		Assert.EndsWith("levelName: Advance 1~100", Run("tap levelPrev"));
		Assert.EndsWith("levelName: Basic 1~100", Run("tap levelPrev"));
		// Unlike next, prev does not wrap: it stays at Basic.
		Assert.EndsWith("levelName: Basic 1~100", Run("tap levelPrev"));
		Assert.Equal(1, PlayerPrefs.GetInt("stageLevel"));
	}

	[Fact]
	public void ScrollTheList () {
		// Dragging from the list's centre to levelNext's point moves the list up 3.2 units, which
		// is levelNext's z; the panel follows to two places.
		Run("tap buttonStart", "drag touchScroll levelNext", "wait 1");
		Assert.Equal(3.2f, At("touchScroll").z, 3);
		Assert.Equal(3.2f, At("stagePanel").z, 2);
		Run("drag touchScroll stageBtn_29");
		Assert.Equal(new Vector3(5, 0, 0), At("touchScroll"));
		// Past the top of the screen, to z 11.
		Drag(new Vector3(240, 400, 0), new Vector3(240, 1500, 0));
		// The drag asks for z 11, but the list stops at 9.9.
		Assert.Equal(9.9f, At("touchScroll").z, 3);
	}

	[Fact]
	public void PickAStage () {
		PlayerPrefs.SetInt("stageB", 3);
		// With stageB at 3, Advance button 3 opens level 100 + 3.
		Assert.Equal("shown: MenuPlay | level103 | stageText: Advance 3", Run("tap buttonStart", "tap levelNext", "tap stageBtn_3"));
	}

	[Fact]
	public void LockedStageButtonDoesNothing () {
		Assert.Equal("shown: StageSelect | levelName: Basic 1~100", Run("tap buttonStart", "tap stageBtn_2"));
	}

	[Fact]
	public void PlaceABlock () {
		Run("tap buttonStart", "tap stageBtn_1", "drag blockA bg1");
		Assert.Equal(At("bg1"), At("blockA"));
		Assert.Contains("sound: blockA", log.ToString());
		// Dropped across both rows, the block goes back and leaves every cell of the board free.
		Run("key escape", "tap buttonStart", "tap stageBtn_1");
		// Drags from the block's screen point to world (-0.5, 0, 0), which is screen (190, 400),
		// between the two rows.
		Drag(Camera.main.WorldToScreenPoint(At("blockA")), Camera.main.WorldToScreenPoint(new Vector3(-0.5f, 0, 0)));
		Assert.Contains("StageMenu", Play());
	}

	[Fact]
	public void DropOffTheBoardOrOnAnOccupiedCellReturnsTheBlock () {
		// On bg2 (0.5, 0.5) the second cell would fall at x 1.5, off the board, so block A returns
		// to its tray place.
		Run("tap buttonStart", "tap stageBtn_1", "drag blockA bg2");
		Assert.Equal(new Vector3(-1.5f, 0.5f, -2), At("blockA"));
		// Block B dropped on bg1 finds it held by A's cells and goes back too, so no level is
		// cleared.
		Run("drag blockA bg1", "drag blockB bg1");
		Assert.Equal(new Vector3(0.5f, 0.5f, -2), At("blockB"));
		Assert.Equal("shown: MenuPlay | level1 | stageText: Basic 1", Scene.Shown());
	}

	[Fact]
	public void ClearALevel () {
		PlayerPrefs.SetInt("stage", 99);
		Run("tap buttonContinue");
		// Stage 99 is resumed directly. Clearing 100 also shows allComplete, and next from there
		// goes home with stage at 101.
		Assert.Equal("shown: MenuPlay | StageMenu | level99 | stageText: Basic 99", Play());
		Run("tap buttonNext");
		Assert.Equal("shown: MenuPlay | StageMenu | allComplete | level100 | stageText: Basic 100", Play());
		Assert.Equal("shown: Menu", Run("tap buttonNext"));
		Assert.Equal(101, PlayerPrefs.GetInt("stage"));
	}

	[Fact]
	public void StageClearMenu () {
		Run("tap buttonStart", "tap stageBtn_1");
		Play();
		Assert.Equal("shown: MenuPlay | level2 | stageText: Basic 2", Run("tap buttonNext"));
		Assert.Equal(2, PlayerPrefs.GetInt("stage"));
		Play();
		Assert.Equal("shown: StageSelect | levelName: Basic 1~100", Run("tap buttonStages"));
		Run("tap stageBtn_1");
		Play();
		Assert.Equal("shown: Menu", Run("tap buttonHome"));
	}

	[Fact]
	public void Continue () {
		PlayerPrefs.SetInt("stage", 3);
		Assert.Equal("shown: MenuPlay | level3 | stageText: Basic 3", Run("tap buttonContinue"));
	}

	[Fact]
	public void ContinuePicksAdvanceOnceBasicIsDone () {
		// Stage 101 is past Basic's 100, so continue goes to Advance at stageB, level 100 + 4.
		PlayerPrefs.SetInt("stage", 101);
		PlayerPrefs.SetInt("stageB", 4);
		Assert.Equal("shown: MenuPlay | level104 | stageText: Advance 4", Run("tap buttonContinue"));
	}

	[Fact]
	public void BackKey () {
		Run("tap buttonStart", "tap stageBtn_1");
		Assert.Equal("shown: Menu", Run("key escape"));
		Assert.False(Engine.Quitting);
	}

	[Fact]
	public void EscapeQuitsOnlyAtTheMenu () {
		Run("tap buttonStart");
		Assert.Equal("shown: Menu", Run("key escape"));
		Assert.False(Engine.Quitting);
		Run("key escape");
		// A second escape at the menu reaches Application.Quit, which here only sets
		// Engine.Quitting.
		Assert.True(Engine.Quitting);
	}

	[Fact]
	public void SoundOnOff () {
		string prefs = Path.GetTempFileName();
		Launch(prefs);
		Run("tap buttonSound");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("soundOff", GameObject.Find("buttonSound").renderer.material.mainTexture.name);
		// Relaunching with the same file reads Sound 0 back, so the game starts muted.
		Launch(prefs);
		Assert.Equal(0, AudioListener.volume);
		Run("tap buttonSound");
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void HowToPlay () {
		Assert.Equal("shown: Menu | Howtoplay", Run("tap buttonHowtoplay"));
		Assert.Equal("shown: Menu", Run("tap buttonHowtoplayClose"));
	}

	[Fact]
	public void MoreApps () {
		Run("tap buttonMoreApps");
		Assert.Contains("interstitial shown", log.ToString());
	}

	[Fact]
	public void BannerAds () {
		Assert.Equal("banner requested ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX\nbanner shown\n", log.ToString());
		Run("send AdvertisementManager requestAds");
		Assert.EndsWith("banner shown\nbanner requested ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX\n", log.ToString());
	}

	[Fact]
	public void RemoveAdsOnceOwned () {
		// Build without the first frame, so the item is owned before any script's Start runs.
		Scene.Build(null);
		StoreInventory.GiveItem(CashStoreAssets.NO_ADS_ITEM_ID, 1);
		Run("wait 2");
		Assert.EndsWith("banner shown\nbanner hidden\n", log.ToString());
		Assert.Equal("shown: Menu | AdsRemovedMsg", Run("tap buttonRemoveAds"));
		Assert.Equal("shown: Menu", Run("wait 3"));
		// Bought while playing: the market reports the purchase, and the ads go at once.
		Launch(null);
		StoreEvents.OnMarketPurchase(new PurchasableVirtualItem { ItemId = CashStoreAssets.NO_ADS_ITEM_ID }, "", null);
		Run("wait 1");
		Assert.EndsWith("banner hidden\n", log.ToString());
		Assert.Equal("shown: Menu | AdsRemovedMsg", Run("tap buttonRemoveAds"));
		// Owned, with the store's Start run before the ad component's: the banner loop and more
		// apps still reach the plugin.
		Scene.Build(null);
		StoreInventory.GiveItem(CashStoreAssets.NO_ADS_ITEM_ID, 1);
		admobMenu.admobState = false;
		Run("wait 1", "tap buttonMoreApps");
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.EndsWith("interstitial shown\nsound: buttonMoreApps\n", log.ToString());
	}

	[Fact]
	public void PurchaseStaysCancelledWithoutAGrant () {
		Run("tap buttonRemoveAds", "wait 1");
		// This is the line the game logs for a cancelled purchase, with the item id. No balance
		// and no hidden banner follow it.
		Assert.Contains("구매 취소 item_remove_ads", log.ToString());
		Assert.Equal(0, StoreInventory.GetItemBalance(CashStoreAssets.NO_ADS_ITEM_ID));
		Assert.DoesNotContain("banner hidden", log.ToString());
	}

	[Fact]
	public void LicenceText () {
		Run("wait 2.9");
		Assert.Equal(-3.5f, At("license").z);
		Run("wait 1.1");
		Assert.Equal(-3.36f, At("license").z, 4);
	}

	[Fact]
	public void SharedBackgroundMesh () {
		Mesh mesh = GameObject.Find("background").GetComponent<MeshFilter>().mesh;
		Assert.Same(mesh, GameObject.Find("line1").GetComponent<MeshFilter>().mesh);
		Assert.Same(mesh, GameObject.Find("line2").GetComponent<MeshFilter>().mesh);
	}

	[Fact]
	public void StartLvAndResetBySend () {
		// Send reaches the scripts by name, as a UI event would. Reset brings the list and panel
		// back to (5, 0, 0), and startLv starts Basic 1.
		Run("tap buttonStart", "drag touchScroll levelNext", "send touchScroll reset");
		Assert.Equal(new Vector3(5, 0, 0), At("touchScroll"));
		Assert.Equal(new Vector3(5, 0, 0), At("stagePanel"));
		Assert.Contains("MenuPlay | level1 | stageText: Basic 1", Run("send LevelManager startLv"));
	}
}
