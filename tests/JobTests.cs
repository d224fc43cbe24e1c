using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the scripts, played through the example's scenes.</summary>
public class JobTests
{
	[Fact]
	public void MainMenuFlipsSettingsSharesQuitsAndOrbits()
	{
		Play.Start("Menu");
		Host.Wait(0.1f);
		// The two clicks at x 1200, on rows 280 and 450, must store both MusicOn and SoundOn as
		// the string False and remove the MenuMusic object; x 70 on the same rows must log the
		// developer page and a share.
		Player.Click(1200, 280);
		Player.Click(1200, 450);
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.Null(GameObject.Find("MenuMusic"));
		Player.Click(70, 280);
		Player.Click(70, 450);
		Assert.True(Play.Logged("open URL https://play.google.com/store/apps/developer"));
		Assert.True(Play.Logged("shared \""));
		// The click at (600, 350) must hand control to MoveCameraMenu and turn menu off, and the
		// corner click at (50, 50) must turn menu back on.
		Player.Click(600, 350);
		Assert.True(Play.Get<MoveCameraMenu>().enabled);
		Assert.False(Play.Get<menu>().enabled);
		Player.Click(50, 50);
		Assert.True(Play.Get<menu>().enabled);

		// Left alone for a second, the camera must turn so that Play.Turn reads negative. The drag
		// that follows has a Began frame, five Moved frames of 60 px each (300 px to the right)
		// and an Ended frame. After it, the next second must turn the camera by more than 15.
		Transform camera = Camera.main.transform;
		float before = camera.eulerAngles.y;
		Host.Wait(1);
		Assert.True(Play.Turn(before, camera.eulerAngles.y) < 0);
		Player.Drag(600, 300, 900, 300);
		before = camera.eulerAngles.y;
		Host.Wait(1);
		Assert.True(Play.Turn(before, camera.eulerAngles.y) > 15);

		// After the first Escape, (800, 450) must leave menu.isQuit false; after the second
		// Escape, (400, 450) must end the run through Host.quit.
		Player.Key(KeyCode.Escape);
		Player.Click(800, 450);
		Assert.False(menu.isQuit);
		Player.Key(KeyCode.Escape);
		Player.Click(400, 450);
		Assert.True(Host.quit);

		// The restart registers a Menu builder that runs Scenes.Menu and then pitches the camera
		// by -10 degrees. eulerAngles wraps that to -10 + 360 = 350, and the narrow range allows
		// for float error. The check needs the menu's first frame to keep that pitch.
		Play.Start("Menu", () => Host.Register("Menu", () => { Scenes.Menu(); Camera.main.transform.rotation = Quaternion.Euler(-10, 0, 0); }));
		Host.Frame();
		Assert.InRange(Camera.main.transform.eulerAngles.x, 349.9f, 350.1f);
	}

	[Fact]
	public void LevelSelectOpensOnTheHighestUnlockedLevelAndPlaysIt()
	{
		// With unlockedLevels at 2, the select view must open on the picture named Gamelevel3, and
		// playing it must store loadLevel 2, so the picture's number is one more than the stored
		// level.
		Play.Start("Menu", () => PlayerPrefs.SetInt("unlockedLevels", 2));
		Host.Wait(0.1f);
		Player.Click(600, 350);
		Host.Frame();
		Assert.True(Play.Drawn("Gamelevel3"));
		// After (1200, 470), both GameLevel4 and LevelLocked must be drawn; (50, 470) must return
		// to the unlocked level, which (600, 280) then loads with a spinner into Game.
		Player.Click(1200, 470);
		Host.Frame();
		Assert.True(Play.Drawn("GameLevel4") && Play.Drawn("LevelLocked"));
		Player.Click(50, 470);
		Player.Click(600, 280);
		Assert.True(Play.Logged("spinner"));
		Assert.Equal(2, PlayerPrefs.GetInt("loadLevel"));
		Assert.Equal("Game", Host.loadedLevel);
	}

	[Fact]
	public void LevelMenuShowsAdsSignsInAndSubmitsTheBestScore()
	{
		// The stored best score of 120 and the Main_Gate_Cleared flag come back later as the
		// submitted score and the unlocked achievement.
		Play.Start("LevelMenu", () =>
		{
			PlayerPrefs.SetInt("bestScore", 120);
			PlayerPrefs.SetString("Main_Gate_Cleared", "True");
		});
		Host.Frame();
		Assert.True(Play.Logged("banner shown") && Play.Logged("interstitial loaded"));
		// An interstitial must be shown within two seconds of the click at (1100, 520); the click
		// at (1000, 550) later must add exactly one more.
		Player.Click(1100, 520);
		Host.Wait(2);
		Assert.True(Play.Logged("interstitial shown"));

		Player.Click(150, 260);
		// Following (150, 260), this click must pause AudioListener and store MusicOn as False.
		Player.Click(800, 250);
		Assert.True(AudioListener.pause);
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Player.Click(1120, 60);

		// One press at (150, 360) must submit the stored 120 and unlock the gate achievement. The
		// same spot then draws SIGN OUT, and pressing it again must bring back SIGN IN.
		Player.Click(150, 360);
		Assert.True(Play.Logged("score submitted: 120 to LEADERBOARD_ID_PLACEHOLDER"));
		Assert.True(Play.Logged("achievement unlocked: ACHIEVEMENT_MAIN_GATE_ID_PLACEHOLDER"));
		Host.Frame();
		Assert.True(Play.Drawn("SIGN OUT"));
		Player.Click(150, 60);
		Player.Click(150, 160);
		Assert.True(Play.Logged("leaderboard LEADERBOARD_ID_PLACEHOLDER: 120"));
		Assert.True(Play.Logged("achievements: ACHIEVEMENT_MAIN_GATE_ID_PLACEHOLDER"));
		Player.Click(150, 360);
		Host.Frame();
		Assert.True(Play.Drawn("SIGN IN"));

		Player.Click(1000, 550);
		Host.Wait(2);
		Assert.Equal(2, Log.lines.Count(l => l == "interstitial shown"));
		// These clicks must log the stored total score and open the store's details page.
		Player.Click(600, 380);
		Player.Click(950, 380);
		Assert.True(Play.Logged("My Total Scores: 120"));
		Assert.True(Play.Logged("open URL https://play.google.com/store/apps/details"));
		Player.Click(1000, 250);
		Host.Frame();
		Assert.True(Play.Drawn("EXIT"));
		// The -1 default makes a missing loadLevel key fail the check instead of passing as 0.
		Player.Click(900, 150);
		Assert.Equal(0, PlayerPrefs.GetInt("loadLevel", -1));
		Assert.Equal("Game", Host.loadedLevel);
	}

	[Fact]
	public void AboutOpensTheGamePagesAndReturnsToTheMenu()
	{
		Play.Start("About");
		Host.Frame();
		Player.Click(200, 300);
		Player.Click(800, 300);
		Assert.True(Play.Logged("armygame") && Play.Logged("deerhunt"));
		Player.Click(50, 30);
		Assert.Equal("Menu", Host.loadedLevel);
	}

	[Fact]
	public void WeaponsSwitchShootAndZoom()
	{
		Play.Start("Game");
		// After 2.5 seconds, the HUD must show the starting score texts and ammo of 30/90 and
		// 10/0, with the machine gun active.
		Host.Wait(2.5f);
		Assert.True(Play.Drawn("Scores: 20") && Play.Drawn("Total Scores: 0") && Play.Drawn("30/90") && Play.Drawn("10/0"));
		PlayerProperties properties = Play.Get<PlayerProperties>();
		Assert.True(properties.GunMachine.activeSelf);
		// The click at (80, 380) stores SelectedGun 1 and swaps GunTT in for GunMachine. Firing
		// for 1.5 seconds must raise the score to 30, leave two Enemy1 objects and leave a ragdoll
		// clone.
		Player.Click(80, 380);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedGun"));
		Assert.True(properties.GunTT.activeSelf && !properties.GunMachine.activeSelf);
		Play.Fire(1.5f);
		Assert.Equal(30, Play.Get<PlayerRotation>().scores);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy1").Length);
		Assert.NotNull(GameObject.Find("EnemyRagdoll(Clone)"));

		// The scope button at (1210, 330) toggles: the first press sets fieldOfView to 10 and
		// draws snipper, and the second press restores 40.
		Player.Click(1210, 330);
		Host.Frame();
		Assert.Equal(10, Camera.main.fieldOfView);
		Assert.True(Play.Drawn("snipper"));
		Player.Click(1210, 330);
		Host.Frame();
		Assert.Equal(40, Camera.main.fieldOfView);

		Host.Wait(1);
		// Firing with the gun at (80, 130), then dragging 300 px upward and firing with the gun at
		// (80, 250), must clear every Enemy1 within half a second.
		Player.Click(80, 130);
		Play.Fire();
		Player.Drag(600, 100, 600, 400);
		Player.Click(80, 250);
		Play.Fire();
		Host.Wait(0.5f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy1"));
	}

	[Fact]
	public void PauseStopsTheGameUntilResumeAndOffersRestartMenuAndTheStore()
	{
		Play.Start("Game");
		Host.Wait(1);
		// The pause button must set the static PlayerRotation.isPause, draw Paused and log an ad.
		// (500, 480) opens the store page and (380, 340) resumes.
		Player.Click(40, 40);
		Host.Frame();
		Assert.True(PlayerRotation.isPause && Play.Drawn("Paused"));
		Assert.True(Play.Logged("ad shown"));
		Player.Click(500, 480);
		Assert.True(Play.Logged("open URL https://play.google.com/store/apps/details"));
		Player.Click(380, 340);
		Assert.False(PlayerRotation.isPause);
		Host.Wait(1);
		// Escape also pauses; (620, 340) must reload Game with isPause cleared, and (850, 340)
		// must return to Menu.
		Player.Key(KeyCode.Escape);
		Assert.True(PlayerRotation.isPause);
		Player.Click(620, 340);
		Assert.Equal("Game", Host.loadedLevel);
		Assert.False(PlayerRotation.isPause);
		Host.Wait(1);
		Player.Key(KeyCode.Escape);
		Player.Click(850, 340);
		Assert.Equal("Menu", Host.loadedLevel);
	}

	[Fact]
	public void MissionFailsWhenHealthRunsOut()
	{
		Play.Start("Game");
		Host.Wait(2.5f);
		// Health is cut to 5 so that it runs out within the next second, which must remove the
		// Player object and draw Mission Failed...
		Play.Get<PlayerProperties>().playerHealth = 5;
		Host.Wait(1);
		Assert.Null(GameObject.Find("Player"));
		Assert.True(Play.Drawn("Mission Failed..."));
		Player.Click(500, 340);
		Assert.Equal("Game", Host.loadedLevel);
	}

	[Fact]
	public void HoldingFireClearsTheFirstCheckpointAndTheLastOneEndsTheGame()
	{
		Play.Start("Game");
		// The first wave must come between 1.9 and 2.1 seconds and start costing health within a
		// second; the next 12 seconds must bring the log to two playerHit sounds.
		Host.Wait(1.9f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy1"));
		Host.Wait(0.2f);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy1").Length);
		float health = Play.Get<PlayerProperties>().playerHealth;
		Host.Wait(1);
		Assert.True(Play.Get<PlayerProperties>().playerHealth < health);
		Host.Wait(12);
		Assert.Equal(2, Log.lines.Count(l => l == "sound playerHit"));

		// Fires up to 45 one-second bursts and stops as soon as unlockedLevels reaches 1. Clearing
		// must then store best score 100, next loadLevel 1 and the gate flag.
		for (int i = 0; i < 45 && PlayerPrefs.GetInt("unlockedLevels") < 1; i++) Play.Fire(1);
		Host.Frame();
		Assert.True(Play.Drawn("texNextLevel"));
		Assert.Equal(100, PlayerPrefs.GetInt("bestScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("loadLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal("True", PlayerPrefs.GetString("Main_Gate_Cleared"));
		// 3.2 seconds later, the camera's animation must be playing with yaw near 30 and three
		// Enemy1 objects present; with those three, one frame must cost 0.38 health, compared to
		// three decimal places.
		Host.Wait(3.2f);
		Assert.True(Camera.main.animation.isPlaying);
		Assert.InRange(Camera.main.transform.eulerAngles.y, 29, 31);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy1").Length);
		health = Play.Get<PlayerProperties>().playerHealth;
		Host.Frame();
		Assert.Equal(0.38f, health - Play.Get<PlayerProperties>().playerHealth, 3);

		// Starting with loadLevel 10 must go straight to Final Scene and set the
		// Undefeatable_Courage flag.
		Play.Start("Game", () => PlayerPrefs.SetInt("loadLevel", 10));
		Host.Wait(0.1f);
		Assert.Equal("Final Scene", Host.loadedLevel);
		Assert.Equal("True", PlayerPrefs.GetString("Undefeatable_Courage"));
	}

	[Fact]
	public void MiniTankComesOnTheThirdCheckpointAndItsBulletsTakeSevenHealth()
	{
		Play.Start("Game", () => PlayerPrefs.SetInt("loadLevel", 2));
		Host.Wait(2.9f);
		// With loadLevel 2, the tank must arrive between 2.9 and 3.1 seconds.
		Assert.Null(GameObject.Find("MiniTank(Clone)"));
		Host.Wait(0.2f);
		GameObject tank = GameObject.Find("MiniTank(Clone)");
		Assert.NotNull(tank);
		// Turning off every Enemy1 and raising health to 999 keeps the player alive, and any loss
		// over the two seconds can then be checked as a nonzero multiple of 7. By then the tank's
		// up axis must point at PlayerSpawn.
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy1")) enemy.SetActive(false);
		PlayerProperties properties = Play.Get<PlayerProperties>();
		properties.playerHealth = 999;
		Host.Wait(2);
		Vector3 toPlayer = GameObject.Find("PlayerSpawn").transform.position - tank.transform.position;
		Assert.True(Vector3.Dot((tank.transform.rotation * Vector3.up).normalized, toPlayer.normalized) > 0.99f);
		float taken = 999 - properties.playerHealth;
		Assert.True(taken >= 7 && taken % 7 == 0);

		// enemyWaypoints is read through Play.Field. Destroying those objects alone must leave
		// loadLevel at 2, and destroying the tank as well must advance it to 3.
		foreach (GameObject enemy in (GameObject[])Play.Field(Play.Get<CharacterEnemyAI>(), "enemyWaypoints")) Object.Destroy(enemy);
		Host.Wait(1.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("loadLevel"));
		Object.Destroy(tank);
		Host.Wait(1.5f);
		Assert.Equal(3, PlayerPrefs.GetInt("loadLevel"));
	}

	[Fact]
	public void HelicopterComesAfterFiveSecondsTurnsToThePlayerAndComesAgainLater()
	{
		Play.Start("Game");
		// The helicopter must arrive between 4.9 and 5.1 seconds and, 5 seconds later, face the
		// EnemyFirePos position read when it arrived; pausing must turn off its AudioSource.
		Host.Wait(4.9f);
		Assert.Null(GameObject.Find("Apache(Clone)"));
		Host.Wait(0.2f);
		GameObject heli = GameObject.Find("Apache(Clone)");
		Assert.True(Play.Logged("sound heli"));
		Vector3 target = GameObject.Find("EnemyFirePos").transform.position;
		Host.Wait(5);
		Assert.True(Vector3.Dot(heli.transform.forward, (target - heli.transform.position).normalized) > 0.99f);
		Player.Click(40, 40);
		Host.Frame();
		Assert.False(heli.GetComponent<AudioSource>().enabled);

		// Once destroyed, the helicopter must be replaced between 179 and 181 seconds later.
		Object.Destroy(heli);
		Host.Wait(179);
		Assert.Null(GameObject.Find("Apache(Clone)"));
		Host.Wait(2);
		Assert.NotNull(GameObject.Find("Apache(Clone)"));
	}

	[Fact]
	public void TouchLookTurnsWithinThePitchLimitsAndSlowerAfterTheScope()
	{
		Play.Start("Game");
		Host.Frame();
		Transform camera = Camera.main.transform;
		// The 30 px leftward drag must give yaw 345, and a drag starting at x 1100 must not turn
		// the camera. The 300 px upward drag must stop at pitch 340. After the scope click, 30 px
		// to the right must move yaw from 345 to 354, only 9 degrees.
		Player.Drag(600, 300, 570, 300);
		Assert.InRange(camera.eulerAngles.y, 344.9f, 345.1f);
		Player.Drag(1100, 300, 1200, 300);
		Assert.InRange(camera.eulerAngles.y, 344.9f, 345.1f);
		Player.Drag(600, 100, 600, 400);
		Assert.InRange(camera.eulerAngles.x, 339.9f, 340.1f);
		Player.Click(1210, 330);
		Player.Drag(600, 300, 630, 300);
		Assert.InRange(camera.eulerAngles.y, 353.9f, 354.1f);
	}

	[Fact]
	public void GeneratorSpawnsAroundItsPointAwayFromTreesAndSoundsTheEnd()
	{
		Play.Start("Game");
		Host.Frame();
		// The vehicle count may vary, so only the range 5 to 9 is required.
		GameObject[] vehicles = GameObject.FindGameObjectsWithTag("Vichel");
		Assert.InRange(vehicles.Length, 5, 9);
		Assert.True(Play.Logged("sound generate"));
		Terrain terrain = Play.Get<Terrain>();
		// Tree positions are scaled by the terrain size and offset by the terrain's position to
		// give world points. Each vehicle standing at y 1 is measured from one unit below and must
		// be more than 1.5 from every tree.
		Vector3[] trees = terrain.terrainData.treeInstances.Select(t => Vector3.Scale(t.position, terrain.terrainData.size) + terrain.transform.position).ToArray();
		foreach (GameObject vehicle in vehicles.Where(v => v.transform.position.y == 1))
			Assert.All(trees, tree => Assert.True(Vector3.Distance(tree, vehicle.transform.position - Vector3.up) > 1.5f));

		// A Crate clone must appear within 10 seconds, and once every vehicle is destroyed,
		// gameEnd must sound exactly once in the next 6.
		Assert.Null(GameObject.Find("Crate(Clone)"));
		Host.Wait(10);
		Assert.NotNull(GameObject.Find("Crate(Clone)"));

		Assert.False(Play.Logged("sound gameEnd"));
		foreach (GameObject vehicle in vehicles) Object.Destroy(vehicle);
		Host.Wait(6);
		Assert.Equal(1, Log.lines.Count(l => l == "sound gameEnd"));
	}

	[Fact]
	public void DestroyAfterTimeRemovesTheRagdollAfterItsTime()
	{
		Play.Start("Game");
		Host.Wait(2.5f);
		Player.Click(80, 380);
		GameObject ragdoll = null;
		// Fires up to 60 times until an EnemyRagdoll clone exists; the ragdoll must then be gone
		// between 1.9 and 2.1 seconds later.
		for (int i = 0; i < 60 && ragdoll == null; i++)
		{
			Play.Fire();
			ragdoll = GameObject.Find("EnemyRagdoll(Clone)");
		}
		Host.Wait(1.9f);
		Assert.NotNull(ragdoll);
		Host.Wait(0.2f);
		// Object's == counts a destroyed object as null, while Assert.Null would only see that the
		// reference is still held.
		Assert.True(ragdoll == null);
	}

	[Fact]
	public void ImageEffectTurnsOffUnsupportedAndFreesItsMaterial()
	{
		Play.Start("Game");
		Host.Frame();
		// By default the effect must switch itself off; with supportsImageEffects and the shader's
		// isSupported both set, it must stay on.
		Assert.False(Camera.main.GetComponent<ImageEffectBase>().enabled);

		Play.Start("Game", () => SystemInfo.supportsImageEffects = true);
		Camera.main.GetComponent<ImageEffectBase>().shader.isSupported = true;
		Host.Frame();
		ImageEffectBase effect = Camera.main.GetComponent<ImageEffectBase>();
		Assert.True(effect.enabled);
		// The non-public material is read by reflection. Two reads must give the same instance
		// with HideAndDontSave flags, and disabling the effect must destroy it, which only
		// Object's == shows.
		PropertyInfo material = typeof(ImageEffectBase).GetProperty("material", BindingFlags.NonPublic | BindingFlags.Instance);
		Material made = (Material)material.GetValue(effect);
		Assert.Same(made, material.GetValue(effect));
		Assert.Equal(HideFlags.HideAndDontSave, made.hideFlags);
		effect.enabled = false;
		Assert.True(made == null);
	}

	[Fact]
	public void ShowAdButtonShowsClickOnItsPass()
	{
		Play.Start("ShowAd");
		// The click text must be drawn only on the frame of the click.
		Player.Click(100, 100);
		Assert.True(Play.Drawn("click"));
		Host.Frame();
		Assert.False(Play.Drawn("click"));
	}

	[Fact]
	public void InterstitialClientReachesTheJavaAdAndRecordsItsCallbacks()
	{
		Play.Start("Empty");
		AndroidInterstitialClient client = new AndroidInterstitialClient();
		// LoadAd before CreateInterstitialAd must record the failure message. After creation,
		// loading and showing must fire both the opened and closed handlers, and destroying must
		// leave nothing loaded.
		client.LoadAd();
		Assert.StartsWith("HandleInterstitialFailedToLoad event received with message: ", client.sHandleInterstitialFailedToLoad);
		client.CreateInterstitialAd("unit-1");
		Assert.False(client.IsLoaded());
		client.LoadAd();
		Assert.True(client.IsLoaded());
		Assert.Equal("HandleInterstitialLoaded event received.", client.sHandleInterstitialLoaded);
		client.ShowInterstitial();
		Assert.True(Play.Logged("interstitial shown: unit-1"));
		Assert.Equal("HandleInterstitialOpened event received", client.sHandleInterstitialOpened);
		Assert.Equal("HandleInterstitialClosed event received", client.sHandleInterstitialClosed);
		client.LoadAd();
		client.DestroyInterstitial();
		Assert.False(client.IsLoaded());
	}
}
