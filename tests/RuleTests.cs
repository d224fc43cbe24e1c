/*
 * Checks the game's rules end to end. Each test starts one or more scenes with Play.Start, which
 * resets static flags and clears the static instance fields of the two service classes. It then
 * drives the scene with Player input and Host time steps. Finally it asserts on component fields,
 * PlayerPrefs, Log lines and GUI.drawn records. Screen points such as 80,380 pick things only
 * through the scene layouts, and each point is reused across tests.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, related cases grouped.</summary>
public class RuleTests
{
	/// <summary>
	/// Reads counter right after the scene loads, with no frame run. The callback saves
	/// unlockedLevels and re-registers the LevelMenu builder so that it sets defaultUnlockedLavels
	/// after building the scene. The callback runs before Host.Load, so both are in place when the
	/// menu starts.
	/// </summary>
	static int LevelMenuCounter(int saved, int defaultUnlocked = 0)
	{
		Play.Start("LevelMenu", () =>
		{
			PlayerPrefs.SetInt("unlockedLevels", saved);
			Host.Register("LevelMenu", () => { Scenes.LevelMenuScene(); Play.Get<LevelMenu>().defaultUnlockedLavels = defaultUnlocked; });
		});
		return Play.Get<LevelMenu>().counter;
	}

	[Fact]
	public void LevelsAreLockedAboveTheUnlockedOneAndClampedToTheList()
	{
		// The first click must bring up something drawn with style9. The second click must remove
		// it and draw the locked-level image.
		Play.Start("Menu");
		Host.Frame();
		Player.Click(600, 350);
		Host.Frame();
		Assert.Contains(GUI.drawn, r => r.style == "style9");
		Player.Click(1200, 470);
		Host.Frame();
		Assert.DoesNotContain(GUI.drawn, r => r.style == "style9");
		Assert.True(Play.Drawn("LevelLocked"));

		// Saved 15 gives 10, so the counter is capped at the end of the list. Saved -3 gives 0,
		// and 0 is written back because the -1 fallback is not returned. Saved 1 with default 3
		// gives 3, and saved 5 gives 5, so the larger value wins.
		Assert.Equal(10, LevelMenuCounter(15));
		Assert.Equal(0, LevelMenuCounter(-3));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockedLevels", -1));
		Assert.Equal(3, LevelMenuCounter(1, 3));
		Assert.Equal(5, LevelMenuCounter(5, 3));

		// With nine levels saved, the more-games panel must open, its click must log an opened
		// URL, and level 9 must then be drawn unlocked.
		Play.Start("LevelMenu", () => PlayerPrefs.SetInt("unlockedLevels", 9));
		Host.Frame();
		Player.Click(1100, 520);
		Player.Click(1130, 150);
		Host.Frame();
		Assert.True(Play.Drawn("MORE GAMES"));
		Player.Click(750, 180);
		Assert.True(Play.Logged("open URL https://play.google.com/store/apps/developer"));
		Player.Click(520, 150);
		Player.Click(520, 150);
		Host.Frame();
		Assert.True(Play.Drawn("levelTexture9") && !Play.Drawn("LevelLocked"));
	}

	[Fact]
	public void ASavedLoadLevelResumesAtItsCheckpoint()
	{
		// A saved loadLevel of 3 must place three Enemy1 units at z 0, to two decimals. By 3.3
		// seconds the camera must be turned to a yaw near 90 with its animation playing, and both
		// saved values must stay at 3.
		Play.Start("Game", () => PlayerPrefs.SetInt("loadLevel", 3));
		Host.Wait(0.1f);
		Vector3[] enemies = GameObject.FindGameObjectsWithTag("Enemy1").Select(e => e.transform.position).ToArray();
		Assert.Equal(3, enemies.Length);
		Assert.All(enemies, p => Assert.Equal(0, p.z, 2));
		Host.Wait(3.2f);
		Assert.InRange(Camera.main.transform.eulerAngles.y, 89, 91);
		Assert.True(Camera.main.animation.isPlaying);
		Assert.Equal(3, PlayerPrefs.GetInt("loadLevel"));
		Assert.Equal(3, PlayerPrefs.GetInt("unlockedLevels"));
	}

	[Fact]
	public void HitsShareOneEnemyPowerAndRocketsScoreWhatIsInTheirRadius()
	{
		Play.Start("Game");
		Host.Wait(2.1f);
		PlayerRotation player = Play.Get<PlayerRotation>();
		// Traces one shared enemyPower: 3 after the first shot, 1 after a shot from the weapon
		// picked at 80,380. The next shot scores 30 and leaves the counter at 6.
		Play.Fire();
		Assert.Equal(3, player.enemyPower);
		Player.Click(80, 380);
		Host.Wait(1.1f);
		Play.Fire();
		Assert.Equal(1, player.enemyPower);
		Host.Wait(1.1f);
		Play.Fire();
		Assert.Equal(30, player.scores);
		Assert.Equal(6, player.enemyPower);
		Host.Wait(1.1f);
		Play.Fire();
		Player.Click(80, 250);
		Play.Fire();
		Host.Wait(0.4f);
		Play.Fire();
		Assert.Equal(40, player.scores);

		Play.Start("Game", () => PlayerPrefs.SetInt("loadLevel", 2));
		Host.Wait(5.1f);
		player = Play.Get<PlayerRotation>();
		// Gathers the helicopter 4 above and a vehicle 3 below the nearest enemy. It stops the
		// mini tank and removes its bullets, so one aimed shot at 80,130 reaches them all.
		Vector3 front = GameObject.FindGameObjectsWithTag("Enemy1").OrderBy(e => e.transform.position.magnitude).First().transform.position;
		GameObject.Find("Apache(Clone)").transform.position = front + new Vector3(0, 4, 0);
		GameObject.FindGameObjectsWithTag("Vichel")[0].transform.position = front + new Vector3(0, -3, 0);
		GameObject.Find("MiniTank(Clone)").GetComponent<MiniTankAI>().enabled = false;
		foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "TankBullet(Clone)")) Object.Destroy(bullet);
		Host.Frame();
		Camera.main.transform.rotation = Quaternion.LookRotation(front + Vector3.up * 1.5f - Camera.main.transform.position);
		Player.Click(80, 130);
		Play.Fire();
		Host.Wait(0.6f);
		// 40 + 45 + 50 + 100 + 25 = 260, and the same shot must destroy the mini tank.
		Assert.Equal(40 + 3 * 15 + 50 + 100 + 25, player.scores);
		Assert.Null(GameObject.Find("MiniTank(Clone)"));
	}

	[Fact]
	public void GunsReloadFromTheirReserveAndClickWhenEmpty()
	{
		Play.Start("Game");
		Host.Frame();
		PlayerRotation player = Play.Get<PlayerRotation>();
		// Firing the last round reloads to 30, leaves 60 in reserve and logs the reload sound.
		// With an empty reserve, the magazine ends at 0 and the empty sound plays.
		player.playerGunBurst = 1;
		Play.Fire();
		Assert.Equal(30, player.playerGunBurst);
		Assert.Equal(60, player.countReload);
		Assert.True(Play.Logged("sound ReloadSound"));

		Host.Wait(4.5f);
		player.playerGunBurst = 1;
		player.countReload = 0;
		Play.Fire();
		Host.Wait(1.1f);
		Play.Fire();
		Assert.Equal(0, player.playerGunBurst);
		Assert.True(Play.Logged("sound EmptyBurstSound"));

		Player.Click(80, 380);
		// The weapon picked at 80,380 reloads to 8.
		player.DplayerGunBurst = 1;
		Host.Wait(1.1f);
		Play.Fire();
		Assert.Equal(8, player.DplayerGunBurst);

		// Clearing the log first lets the equality check prove that the weapon at 80,130, with
		// counterRL 0, logs only the empty sound.
		Log.lines.Clear();
		Player.Click(80, 130);
		player.counterRL = 0;
		Host.Wait(1.1f);
		Play.Fire();
		Assert.Equal(new[] { "sound EmptyBurstSound" }, Log.lines);
	}

	[Fact]
	public void HealthIsHeldAt999AndTheHealthBoxRefillsItForFivePoints()
	{
		Play.Start("Game");
		Host.Frame();
		PlayerProperties properties = Play.Get<PlayerProperties>();
		// Health set above the cap is held at 999 after one frame.
		properties.playerHealth = 1000;
		Host.Frame();
		Assert.Equal(999, properties.playerHealth);

		properties.playerHealth = 500;
		// Turning left and firing must remove the Health object, restore health to 999 and cost 5
		// points. Turning right and firing then hits metal.
		Player.Drag(600, 300, 570, 300);
		Play.Fire();
		Host.Frame();
		Assert.Equal(999, properties.playerHealth);
		Assert.Equal(-5, Play.Get<PlayerRotation>().scores);
		Assert.Null(GameObject.Find("Health"));

		Player.Drag(600, 300, 660, 300);
		Host.Wait(0.4f);
		Play.Fire();
		Assert.True(Play.Logged("sound metalSound"));
		Assert.NotNull(GameObject.Find("MetalEffect(Clone)"));
	}

	[Fact]
	public void EscapeTogglesDialogsAndPause()
	{
		Play.Start("Menu");
		Host.Frame();
		// Escape toggles menu.isQuit. After the click at 600,350, Escape must leave the menu
		// enabled and not raise the flag.
		Player.Key(KeyCode.Escape);
		Assert.True(menu.isQuit);
		Player.Key(KeyCode.Escape);
		Assert.False(menu.isQuit);
		Player.Click(600, 350);
		Player.Key(KeyCode.Escape);
		Assert.True(Play.Get<menu>().enabled);
		Assert.False(menu.isQuit);

		Play.Start("LevelMenu");
		Host.Frame();
		Player.Key(KeyCode.Escape);
		Assert.True(Play.Drawn("Yes"));
		Player.Key(KeyCode.Escape);
		Assert.False(Play.Drawn("Yes"));

		Play.Start("Game");
		Host.Wait(1);
		// The first Escape pauses all three flags, the second keeps the pause, and the third
		// resumes. Once health is 0, Escape leaves the game paused with the failure text drawn.
		Player.Key(KeyCode.Escape);
		Host.Frame();
		Assert.True(PlayerRotation.isPause && FPSController.isPause && RadarSystem.isPause);
		Host.Wait(0.3f);
		Player.Key(KeyCode.Escape);
		Assert.True(PlayerRotation.isPause);
		Host.Wait(0.3f);
		Player.Key(KeyCode.Escape);
		Host.Frame();
		Assert.False(PlayerRotation.isPause || FPSController.isPause);
		Play.Get<PlayerProperties>().playerHealth = 0;
		Host.Wait(1);
		Player.Key(KeyCode.Escape);
		Assert.True(PlayerRotation.isPause && Play.Drawn("Mission Failed..."));
	}

	[Fact]
	public void MusicIsOnWhenMusicOnWasNeverSaved()
	{
		Play.Start("Menu");
		Host.Frame();
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.NotNull(GameObject.Find("MenuMusic"));

		Play.Start("About");
		Host.Frame();
		Player.Click(200, 300);
		Assert.True(Play.Logged("sound click"));

		Play.Start("LevelMenu");
		Host.Frame();
		Player.Click(1100, 520);
		Assert.True(Play.Logged("sound click"));

		// With MusicOn saved as "false", the same About click logs no click sound.
		Play.Start("About", () => PlayerPrefs.SetString("MusicOn", "false"));
		Host.Frame();
		Player.Click(200, 300);
		Assert.False(Play.Logged("sound click"));
	}

	[Fact]
	public void SignInFlagsFollowTheJavaSide()
	{
		// Scores sent before sign-in are not submitted. showLeaderboard and showAchievements only
		// sign in when signed out, and show nothing. After sign-in, the board lists the score that
		// was sent.
		Play.Start("LevelMenu");
		Host.Frame();
		AndroidPlugin plugin = Play.Get<AndroidPlugin>();
		Assert.False(plugin.isSignedIn() || plugin.isLoginInProcess());
		plugin.updateScores(50, "board");
		Assert.False(Play.Logged("score submitted"));
		plugin.showLeaderboard("board");
		Assert.True(plugin.isSignedIn() && !plugin.isLoginInProcess());
		Assert.False(Play.Logged("leaderboard board"));
		plugin.updateScores(50, "board");
		plugin.showLeaderboard("board");
		Assert.True(Play.Logged("leaderboard board: 50"));
		plugin.signOut();
		Assert.False(plugin.isSignedIn() || plugin.isLoginInProcess());
		plugin.showAchievements();
		Assert.True(plugin.isSignedIn());
		Assert.False(Play.Logged("achievements:"));
	}

	[Fact]
	public void GeneratorSpawnsOneUnitAboveTheTerrainAndNotWhilePaused()
	{
		Play.Start("Game");
		Host.Wait(1);
		// No crate appears within 12 seconds after the click at 40,40. After the click at 380,340,
		// 10 seconds give one to four crates, each at y exactly 1, and every vehicle stands at y 1
		// or higher.
		Player.Click(40, 40);
		Host.Wait(12);
		Assert.Null(GameObject.Find("Crate(Clone)"));
		Player.Click(380, 340);
		Host.Wait(10);
		GameObject[] crates = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Crate(Clone)").ToArray();
		Assert.InRange(crates.Length, 1, 4);
		Assert.All(crates, c => Assert.Equal(1, c.transform.position.y));
		Assert.All(GameObject.FindGameObjectsWithTag("Vichel"), v => Assert.True(v.transform.position.y >= 1));
	}
}
