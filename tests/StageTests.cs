// Stages through the started game: a World 1 stage, the boss and generated stages, death, pause,
// the ad banner, the debug start, and the level controller's rules they rest on.
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

static class Stages
{
	/// <summary>
	/// Every helper reads and writes SecurePlayerPrefs with this passkey. Tests also read values
	/// the game itself saved (credits, World progress) with it, so those reads match only if the
	/// game uses the same passkey.
	/// </summary>
	public const string Passkey = "PASSKEY_PLACEHOLDER";

	// A start on saved values, written as the game writes them.
	public static Game With(bool debug, params string[] keyValues)
	{
		// Play.Start only picks a fresh preferences file. The values are written and saved, and
		// Play.Again then starts the game that reads them. keyValues must come in key/value pairs:
		// an odd count makes keyValues[i + 1] run past the end.
		Play.Start();
		for (int i = 0; i < keyValues.Length; i += 2) SecurePlayerPrefs.SetString(keyValues[i], keyValues[i + 1], Passkey);
		PlayerPrefs.Save();
		return Play.Again(debug);
	}

	public static string Saved(string key)
	{
		// Returns null for a key that was never saved, so an absent key is told apart from any
		// stored value.
		return SecurePlayerPrefs.HasKey(key) ? SecurePlayerPrefs.GetString(key, Passkey) : null;
	}

	// From the title to a stage's start, through the main menu and the stage select.
	public static void Enter(this Game game, string button)
	{
		game.Run("wait 4", "click Play", "wait 2", "click " + button, "wait 3");
	}

	public static GameControllerScript Controller(this Game game)
	{
		return game.controller.GetComponent<GameControllerScript>();
	}

	public static bool Shows(this Game game, string text)
	{
		// This is a substring match over every printed line, so "Sector 1" also matches a longer
		// line that contains it.
		return game.Do("show").Any(line => line.Contains(text));
	}

	// Runs the game a second at a time until the text shows, for at most seconds.
	public static bool WaitFor(this Game game, string text, int seconds)
	{
		// Text is checked before each one-second wait and once more after the last, so text that
		// appears in the final second still counts. WaitFor(text, 5) runs at most five seconds and
		// checks six times, while a count of 0 checks once without running.
		for (int i = 0; i < seconds; i++) {
			if (game.Shows(text)) return true;
			game.Do("wait 1");
		}
		return game.Shows(text);
	}

	public static GameObject Ship()
	{
		// Returns null once the player's ship is destroyed or removed, which the death and quit
		// tests rely on.
		return GameObject.Find("Player 1(Clone)/Coreship(Clone)");
	}

	// Launches an enemy as the level controller does: at y 32, turned to face down, on a path.
	public static GameObject Launch(string enemy, string path, float speed)
	{
		// A 180-degree turn about z faces the ship down the screen. The path and speed are set
		// after instantiation.
		GameObject ship = Object.Instantiate(Resources.Load<GameObject>("Enemy Ships/" + enemy), new Vector3(0f, 32f, 0f), Quaternion.Euler(0f, 0f, 180f));
		ship.GetComponent<GenericAIScript>().path = path;
		ship.GetComponent<GenericAIScript>().speed = speed;
		return ship;
	}
}

public class StageTests
{
	[Fact]
	public void WorldOneStagePlaysThrough()
	{
		Game game = Play.Start();
		game.Enter("Sector 1-1");
		// Sector 1-1 starts with the first main gun mounted, and the stage title appears within
		// five seconds.
		Assert.NotNull(GameObject.Find("Coreship(Clone)/Player Gun 1A(Clone)"));
		Assert.True(game.WaitFor("Sector 1", 5));
		Assert.NotNull(GameObject.Find("L1S1(Clone)/LevelController(Clone)/Star Field (World 1)(Clone)"));
		Assert.Equal("World 1 Theme", GameObject.Find("[Music]").GetComponent<AudioSource>().clip.name);
		// Holding Fire1 at 1 keeps the ship firing for the whole stage.
		game.Run("axis Fire1 1");
		Assert.True(game.WaitFor("Stage Completed", 200));
		int earned = int.Parse(game.Text("Credits Earned"));
		Assert.True(earned > 0);
		Assert.True(game.Shows("Credits earned: " + earned));
		Assert.True(game.WaitFor("Stage Select Back", 15));
		game.Run("wait 3");
		// On a fresh save, finishing 1-1 raises World 1 to "2", which opens 1-2 but not 1-3. The
		// saved credits equal the credits earned in the stage.
		Assert.Equal("2", Stages.Saved("World 1"));
		Assert.Equal(earned.ToString(), Stages.Saved("credits"));
		Assert.True(GameObject.Find("Sector 1-2").GetComponent<Button>().interactable);
		Assert.False(GameObject.Find("Sector 1-3").GetComponent<Button>().interactable);
		Assert.Equal("Main Menu Theme", GameObject.Find("[Music]").GetComponent<AudioSource>().clip.name);
		Assert.Null(GameObject.Find("L1S1(Clone)"));
		Assert.Null(GameObject.Find("Player 1(Clone)"));
		Play.NoErrors();
	}

	[Fact]
	public void BossAndGeneratedStages()
	{
		// World 1 at 6 makes the boss sector reachable, and the saved weapon and hull levels load
		// with it.
		Game game = Stages.With(false, "World 1", "6", "weaponMainLevel", "5", "hpLevel", "10");
		game.Enter("Sector 1-Boss");
		Assert.True(game.WaitFor("Battleship 'Icarus'", 5));
		GenericAIScript boss = GameObject.Find("Battleship Icarus(Clone)").GetComponent<GenericAIScript>();
		Assert.Equal("Boss 1A", boss.path);
		Assert.Equal("Boss 1B", boss.path2);
		game.Run("axis Fire1 1");
		Assert.True(game.WaitFor("Aldaran Space", 90));
		Assert.True(game.WaitFor("Stage Select Back", 20));
		// Beating the boss opens World 2 at its first sector.
		Assert.Equal("1", Stages.Saved("World 2"));

		// Fire is released before the menu clicks, then Sector 2-1 is entered.
		game.Run("wait 3", "axis Fire1 0", "click Sector 2-1", "wait 3");
		Assert.True(game.WaitFor("Sector 1", 5));
		game.Run("wait 8");
		string[] tiers = { "Fighter", "Scout", "Gunship", "Turret Ship", "Beamship", "Crab", "Blueship2", "Blueship3", "Missile Boat" };
		// Enemies counted by the controller (doNotIncrementEnemyCounter false) must each be one of
		// these tier names, and there must be exactly counterEnemy of them.
		GenericAIScript[] launched = Object.FindObjectsOfType<GenericAIScript>().Where(ai => !ai.doNotIncrementEnemyCounter).ToArray();
		Assert.NotEmpty(launched);
		Assert.All(launched, ai => Assert.Contains(ai.name.Replace("(Clone)", ""), tiers));
		Assert.Equal(launched.Length, game.Controller().counterEnemy);
		Play.NoErrors();
	}

	[Fact]
	public void PlayerDeath()
	{
		Game game = Stages.With(false, "World 1", "6");
		game.Enter("Sector 1-Boss");
		// Holding Vertical at 1 keeps the ship moving up until it is destroyed within 60 seconds.
		game.Run("wait 12", "axis Vertical 1");
		Assert.True(game.WaitFor("Game Over", 60));
		Assert.Null(Stages.Ship());
		// Dying shows zero credits earned and saves "0".
		Assert.True(game.Shows("Credits earned: 0"));
		Assert.Equal("0", Stages.Saved("credits"));
		Assert.True(game.WaitFor("Stage Select Back", 15));
		Assert.Null(GameObject.Find("L1 Boss(Clone)"));
		Play.NoErrors();
	}

	[Fact]
	public void Pause()
	{
		Game game = Play.Start();
		game.Enter("Sector 1-1");
		game.Run("wait 1", "key Escape");
		// Pausing sets timeScale to 0, and held movement input then leaves the ship in place.
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("Pause Menu"));
		Vector3 before = Stages.Ship().transform.position;
		game.Run("axis Horizontal 1", "wait 1");
		Assert.Equal(before, Stages.Ship().transform.position);
		game.Run("axis Horizontal 0", "key Escape", "click Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("Pause Menu"));

		// The pause sprite button, touched and released, pauses and then resumes.
		game.Run("touch 632 1232", "release", "wait 0.1");
		Assert.Equal(0f, Time.timeScale);
		game.Run("touch 632 1232", "release", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		// OnApplicationPause(true) sent to every object also pauses, and Resume restores timeScale
		// 1.
		Engine.SendToAll("OnApplicationPause", true);
		Assert.Equal(0f, Time.timeScale);
		game.Run("click Resume");
		Assert.Equal(1f, Time.timeScale);

		game.Run("axis Fire1 1", "wait 30", "key Escape");
		// The credits earned so far are read from the pause menu. Quitting saves exactly that
		// amount and removes the ship.
		int earned = int.Parse(game.Text("Credits Earned"));
		game.Run("click Quit");
		Assert.Null(GameObject.Find("Pause Menu"));
		Assert.Equal(earned.ToString(), Stages.Saved("credits"));
		Assert.True(game.WaitFor("Stage Select Back", 5));
		Assert.Null(Stages.Ship());
		Play.NoErrors();
	}

	[Fact]
	public void BannerHidesInPlay()
	{
		Game game = Play.Start();
		game.Run("wait 4");
		// The banner is shown on the menu, hidden while a stage plays, and shown again after it
		// ends.
		Assert.True(BannerClient.Last.IsShown);
		Assert.True(game.Shows("HandleFailedToReceiveAd event received with message: Invalid ad unit id: YOUR_AD_UNIT_ID"));
		game.Enter("Test Stage");
		Assert.False(BannerClient.Last.IsShown);
		Assert.True(game.WaitFor("Stage Select Back", 15));
		Assert.True(BannerClient.Last.IsShown);
		Play.NoErrors();
	}

	[Fact]
	public void DebugStartsInPlay()
	{
		// A debug start goes straight into play without the main menu. Weapon level 3 mounts both
		// the normal and the silent Gun 1A, and hull level 1 gives 25 maximum hit points.
		Game game = Stages.With(true, "weaponMainLevel", "3", "hpLevel", "1");
		game.Run("wait 0.5");
		Assert.NotNull(GameObject.Find("Coreship(Clone)/Player Gun 1A(Clone)"));
		Assert.NotNull(GameObject.Find("Coreship(Clone)/Player Gun 1A (Silent)(Clone)"));
		Assert.Equal(25, Stages.Ship().GetComponent<DamageControlSystemScript>().hitPointsMax);
		Assert.Null(GameObject.Find("Main Menu Controls"));
		game.Run("axis Fire1 1", "wait 0.5");
		Assert.NotEmpty(Object.FindObjectsOfType<ProjectilePropertiesScript>());
		Play.NoErrors();
	}

	[Fact]
	public void EnemyCounterHoldsTheQueueUntilNoEnemies()
	{
		Game game = Play.Start(true);
		game.Run("wait 0.5");
		// A bare level controller queues events. The two launches do not block the queue, but
		// WaitUntilNoEnemies holds the message back until counterEnemy falls to 0.
		LevelControllerScript lc = Object.Instantiate(Resources.Load<GameObject>("Levels/LevelController"), Vector3.zero, Quaternion.identity).GetComponent<LevelControllerScript>();
		lc.LaunchEnemy("Fighter", 4f, "MoveForward 1", false);
		lc.LaunchEnemy("Gunship", 6f, "MoveForward 11", false);
		lc.WaitUntilNoEnemies();
		lc.DisplayMessage("All clear", 3f, 0f, 0f);
		game.Run("wait 0.5");
		// After 0.5 seconds both enemies are out; after 4.7 seconds one is gone, and the message
		// is still held.
		Assert.Equal(2, game.Controller().counterEnemy);
		game.Run("wait 4.2");
		Assert.Equal(1, game.Controller().counterEnemy);
		Assert.False(game.Shows("All clear"));
		Assert.True(game.WaitFor("All clear", 3));
		Assert.Equal(0, game.Controller().counterEnemy);
		Play.NoErrors();
	}

	[Fact]
	public void AnEventQueuedDuringAWaitWaitsItsTurnAndRunsOnce()
	{
		Game game = Play.Start();
		// A second Play click 0.2 seconds after the first does not skip the transition: the main
		// menu is still up at 0.4 seconds, and the stage select appears later.
		game.Run("wait 4", "click Play", "wait 0.2", "click Play", "wait 0.2");
		Assert.NotNull(GameObject.Find("Main Menu Controls"));
		Assert.Null(GameObject.Find("Stage Select Menu"));
		game.Run("wait 4");
		Assert.NotNull(GameObject.Find("Stage Select Menu"));

		LevelControllerScript lc = Object.Instantiate(Resources.Load<GameObject>("Levels/LevelController"), Vector3.zero, Quaternion.identity).GetComponent<LevelControllerScript>();
		// The message waits behind the two-second wait, and the launch queued at 0.5 seconds waits
		// behind both. At 1.5 seconds neither has run. At 2.5 seconds the message shows and
		// counterEnemy is 1, so the launch ran exactly once.
		lc.Wait(2f);
		lc.DisplayMessage("Wave", 3f, 0f, 0f);
		game.Run("wait 0.5");
		lc.LaunchEnemy("Fighter", 4f, "MoveForward 1", false);
		game.Run("wait 1");
		Assert.False(game.Shows("Wave"));
		Assert.Equal(0, game.Controller().counterEnemy);
		game.Run("wait 1");
		Assert.True(game.Shows("Wave"));
		Assert.Equal(1, game.Controller().counterEnemy);
		Play.NoErrors();
	}

	[Fact]
	public void SaveProgressRaisesButNeverLowers()
	{
		// Test Stage saves World 1 progress as 5 only where that is higher. A saved 6 stays 6,
		// while a saved 3 becomes 5.
		Game game = Stages.With(false, "World 1", "6");
		game.Enter("Test Stage");
		game.Run("wait 6");
		Assert.Equal("6", Stages.Saved("World 1"));

		game = Stages.With(false, "World 1", "3");
		game.Enter("Test Stage");
		game.Run("wait 6");
		Assert.Equal("5", Stages.Saved("World 1"));
		Play.NoErrors();
	}
}
