// The menus: title, options, credits, clear data, stage select, ship shop, store and
// saved data, driven through the scene as the start builds it.
using System.IO;
using GoogleMobileAds.Common;
using Soomla.Store;
using Soomla.Store.Belmezo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Shop reads the ship-shop script off the controller object of the started game, so tests can
	/// add credits and read equipped state directly instead of through the UI.
	/// </summary>
	static CoreshipShopScript Shop(Game game) { return game.controller.GetComponent<CoreshipShopScript>(); }
	static AudioSource Music() { return GameObject.Find("[Music]").GetComponent<AudioSource>(); }
	/// <summary>
	/// LastSound is the clip most recently played as a one-shot on "[Sound]". The shop tests use it
	/// to tell an accepted action ("Upgrade Ok") from a refused one ("Upgrade Not Ok").
	/// </summary>
	static AudioClip LastSound() { return GameObject.Find("[Sound]").GetComponent<AudioSource>().lastOneShot; }

	/// <summary>
	/// The four-second wait lets the intro hand over to the main menu, since the menu controls are
	/// not present yet after one second. Each two-second wait lets a menu transition finish before
	/// the next click.
	/// </summary>
	static Game ToShop(Game game)
	{
		game.Run("wait 4", "click Play", "wait 2", "click Ship Shop", "wait 2");
		return game;
	}

	[Fact]
	public void TheIntroEndsOnTheMainMenuWhereEscapeQuits()
	{
		Game game = Play.Start();
		game.Run("wait 1");
		// One second in, the intro's burst effect is up and the main menu controls are not.
		Assert.NotNull(GameObject.Find("Eff_Burst (Cyan Medium)(Clone)"));
		Assert.Null(GameObject.Find("Main Menu Controls"));
		Assert.Equal("Main Menu Theme", Music().clip.name);
		Assert.True(Music().isPlaying);
		Assert.Equal(1f, Music().volume);
		// The first Escape, pressed during the intro, leads to the main menu rather than quitting.
		// Only the second Escape, pressed from the main menu, sets QuitRequested.
		game.Run("key Escape", "wait 3");
		Assert.False(Engine.QuitRequested);
		Assert.NotNull(GameObject.Find("Main Menu Controls"));
		Assert.NotNull(GameObject.Find("BG Generator - Orange Nebula (Menu)(Clone)"));
		// Title Left sits at x -230 within three decimal places once the menu has settled.
		Assert.Equal(-230f, GameObject.Find("Title Left").transform.localPosition.x, 3);
		game.Run("key Escape");
		Assert.True(Engine.QuitRequested);
		Play.NoErrors();
	}

	[Fact]
	public void OptionsCycleTheVolumesAndTheNextStartFindsThem()
	{
		Game game = Play.Start();
		game.Run("wait 4", "click Options", "wait 2");
		Assert.Equal("Music: 100%", game.Text("Music/Text"));
		// The music button cycles on from 100% to Off, 25%, 50%, 75% and back to 100%. While Off,
		// the volume stays at its last value of 1 but playback stops, so Off is tested through
		// isPlaying rather than through volume.
		string[] steps = { "Off", "25%", "50%", "75%", "100%" };
		float[] volumes = { 1f, 0.25f, 0.5f, 0.75f, 1f };
		for (int i = 0; i < steps.Length; i++) {
			game.Run("click Music");
			Assert.Equal("Music: " + steps[i], game.Text("Music/Text"));
			Assert.Equal(volumes[i], Music().volume);
			Assert.Equal(i > 0, Music().isPlaying);
		}
		// From 100%, two clicks take music to Off and then 25%, and one Sound click takes sound
		// from 100% to Off. The second start checks that these two values were saved.
		game.Run("click Music", "click Music", "click Sound");
		Assert.Equal("Sound: Off", game.Text("Sound/Text"));
		game.Run("key Escape", "wait 2");
		Assert.NotNull(GameObject.Find("Main Menu Controls"));

		// Play.Again keeps the preferences file that Play.Start chose, so the new game reads what
		// the first one saved.
		game = Play.Again();
		game.Run("wait 4", "click Options", "wait 2");
		Assert.Equal("Music: 25%", game.Text("Music/Text"));
		Assert.Equal(0.25f, Music().volume);
		Assert.Equal("Sound: Off", game.Text("Sound/Text"));
		Play.NoErrors();
	}

	[Fact]
	public void ABadSavedVolumeFallsBackToFullAndIsRewritten()
	{
		Play.Start();
		// "7" and "-1" are outside the saved volume steps. On the next start both show 100% and
		// are written back as "4", the step stored for 100%.
		PlayerPrefs.SetString("MusicVolume", "7");
		PlayerPrefs.SetString("SoundVolume", "-1");
		PlayerPrefs.Save();
		Game game = Play.Again();
		game.Run("wait 4", "click Options", "wait 2");
		Assert.Equal("Music: 100%", game.Text("Music/Text"));
		Assert.Equal("Sound: 100%", game.Text("Sound/Text"));
		Assert.Equal("4", PlayerPrefs.GetString("MusicVolume"));
		Assert.Equal("4", PlayerPrefs.GetString("SoundVolume"));
	}

	[Fact]
	public void TheMenuBackgroundRecyclesAndTheHelpPanelLoadsItsText()
	{
		Game game = Play.Start();
		game.Run("wait 4", "click Help", "wait 0.1");
		// The help panel must show help.txt exactly, character for character.
		Assert.Equal(File.ReadAllText("Resources/Text/help.txt"), game.Text("Help Text"));
		game.Run("click Help Close", "wait 0.1");
		Assert.Null(GameObject.Find("Help Panel"));
		// Child 2 of the menu background is only checked to have risen after 20 seconds.
		Transform asteroids = GameObject.Find("BG Generator - Orange Nebula (Menu)(Clone)").transform.GetChild(2);
		float y = asteroids.position.y;
		game.Run("wait 20");
		Assert.True(asteroids.position.y > y);
		Play.NoErrors();
	}

	[Fact]
	public void TheCreditsScreenShowsItsTextUntilEscape()
	{
		Game game = Play.Start();
		game.Run("wait 4", "click Credits", "wait 0.1");
		Assert.Equal(File.ReadAllText("Resources/Text/credits.txt"), game.Text("Credits Text"));
		game.Run("key Escape", "wait 0.1");
		Assert.Null(GameObject.Find("Credits Screen"));
		Assert.False(Engine.QuitRequested);
		Play.NoErrors();
	}

	[Fact]
	public void ClearDataWipesTheSavesAndResetsTheShop()
	{
		Game game = ToShop(Play.Start());
		Shop(game).AddCredits(500);
		// This buys one weapon level, then the two Escapes leave the shop and the stage select. It
		// then opens Options and presses Clear Data, which replaces the options menu with a
		// confirmation.
		game.Run("click Upgrade Weapon", "key Escape", "wait 2", "key Escape", "wait 2", "click Options", "wait 2", "click Clear Data");
		Assert.Null(GameObject.Find("Options Menu"));
		game.Run("click Clear Data Yes", "wait 0.1");
		// The notice is matched piece by piece against the whole show listing, so the test does
		// not depend on how its lines break.
		string shown = string.Join("\n", game.Do("show"));
		Assert.Contains("All Data Deleted!", shown);
		Assert.Contains("Please Quit & relaunch", shown);
		Assert.Contains("the game", shown);
		// After the wipe, both the running shop and the encrypted save are back at their start:
		// the weapon is Blaster and the saved credits read "0".
		Assert.Equal("Blaster", Shop(game).GetMainWeaponCurrentName());
		Assert.Equal("0", SecurePlayerPrefs.GetString("credits", Stages.Passkey));
		game.Run("wait 2.5");
		Assert.DoesNotContain("All Data Deleted!", string.Join("\n", game.Do("show")));
		Assert.NotNull(GameObject.Find("Main Menu Controls"));
		Play.NoErrors();
	}

	[Fact]
	public void StageButtonsOpenOnlyAsFarAsTheSavedProgress()
	{
		// With World 1 saved at 3 and World 2 at 2, sectors open up to 1-3 and 2-2. World 1
		// buttons lock through Button.interactable plus a Lock child, while World 2 buttons lock
		// by disabling GUIButtonScript.
		Game game = Stages.With(false, "World 1", "3", "World 2", "2");
		game.Run("wait 4", "click Play", "wait 2");
		Assert.True(GameObject.Find("Sector 1-1").GetComponent<Button>().interactable);
		Assert.True(GameObject.Find("Sector 1-3").GetComponent<Button>().interactable);
		Assert.False(GameObject.Find("Sector 1-4").GetComponent<Button>().interactable);
		Assert.NotNull(GameObject.Find("Sector 1-4/Lock"));
		Assert.Null(GameObject.Find("Sector 1-3/Lock"));
		Assert.True(GameObject.Find("Sector 2-2").GetComponent<GUIButtonScript>().enabled);
		Assert.False(GameObject.Find("Sector 2-3").GetComponent<GUIButtonScript>().enabled);
		// Clicking the locked 1-4 and 2-3 buttons leaves the stage select open.
		game.Run("click Sector 1-4", "click Sector 2-3", "wait 2");
		Assert.NotNull(GameObject.Find("Stage Select Menu"));
		game.Run("key Escape", "wait 2");
		Assert.NotNull(GameObject.Find("Main Menu Controls"));
		Play.NoErrors();
	}

	[Fact]
	public void TheShopUpgradesAgainstCreditsAndTheNextStartFindsThem()
	{
		Game game = ToShop(Play.Start());
		Shop(game).AddCredits(120);
		game.Run("click Core Tab");
		Assert.Equal("120", game.Text("Shop Credits"));
		Assert.Equal("Blaster", game.Text("Weapon Name"));
		Assert.Equal("50", game.Text("Weapon Cost"));
		// Worked example: 120 credits minus the Blaster upgrade's cost of 50 leaves 70, and the
		// weapon goes to level 1. The hull upgrade costs more than 70, so it is refused and the
		// hull stays None.
		game.Run("click Upgrade Weapon");
		Assert.Equal("Blaster II", game.Text("Weapon Name"));
		Assert.Equal("70", game.Text("Shop Credits"));
		Assert.Equal("1", game.Text("Weapon Level"));
		Assert.Equal("Upgrade Ok", LastSound().name);
		game.Run("click Upgrade Hull");
		Assert.Equal("Upgrade Not Ok", LastSound().name);
		Assert.Equal("None", game.Text("Hull Name"));
		// Downgrading the weapon back to Blaster refunds enough for the Titanium hull, which then
		// leaves 20 credits.
		game.Run("click Downgrade Weapon", "click Upgrade Hull");
		Assert.Equal("Blaster", game.Text("Weapon Name"));
		Assert.Equal("Titanium", game.Text("Hull Name"));
		Assert.Equal("20", game.Text("Shop Credits"));
		game.Run("key Escape", "wait 2");
		Assert.NotNull(GameObject.Find("Stage Select Menu"));
		Application.Quit();

		// A fresh start on the same preferences file shows the same credits and hull, so both were
		// saved.
		game = ToShop(Play.Again());
		Assert.Equal("20", game.Text("Shop Credits"));
		Assert.Equal("Titanium", game.Text("Hull Name"));
		Play.NoErrors();
	}

	[Fact]
	public void UpgradesStopAtMaxAndDowngradesAtTheFirstLevel()
	{
		Game game = ToShop(Play.Start());
		Shop(game).AddCredits(10000);
		// Downgrading from the first hull level is refused with the error sound.
		game.Run("click Downgrade Hull");
		Assert.Equal("Upgrade Not Ok", LastSound().name);
		// Eleven upgrades take the weapon to its last level, Dual Plasma III, whose cost shows
		// "Max". A twelfth upgrade is refused and leaves the credits unchanged.
		for (int i = 0; i < 11; i++) game.Run("click Upgrade Weapon");
		Assert.Equal("Dual Plasma III", game.Text("Weapon Name"));
		Assert.Equal("Max", game.Text("Weapon Cost"));
		string credits = game.Text("Shop Credits");
		game.Run("click Upgrade Weapon");
		Assert.Equal("Upgrade Not Ok", LastSound().name);
		Assert.Equal(credits, game.Text("Shop Credits"));
		Assert.Equal("Dual Plasma III", game.Text("Weapon Name"));
	}

	[Fact]
	public void FramesAreBrowsedUnlockedBoughtAndSelected()
	{
		Game game = ToShop(Play.Start());
		Shop(game).AddCredits(1000);
		// World 1 progress is written straight to the save so that frame unlocks can be tested
		// without playing a stage.
		SecurePlayerPrefs.SetString("World 1", "2", Stages.Passkey);
		game.Run("click Frames Tab");
		Assert.Equal("Ophion", game.Text("Frame Name"));
		Assert.Equal("1/8", game.Text("Frame Number"));
		Assert.Equal(File.ReadAllText("Resources/Text/frame0.txt"), game.Text("Frame Description"));
		Assert.Equal("BUY", game.Text("Buy Equip/Text"));
		Assert.NotNull(GameObject.Find("Coreship Dummy/Frame0(Clone)"));
		// Moving left from frame 1 of 8 wraps around to the last frame, Styx M2 (Frame7), which
		// needs World 3.
		game.Run("click Frame Left", "wait 0.1");
		Assert.Equal("Styx M2", game.Text("Frame Name"));
		Assert.Equal("Unlock\n World 3", game.Text("Frame Lock Text"));
		Assert.NotNull(GameObject.Find("Coreship Dummy/Frame7(Clone)"));
		// Buying a locked frame plays the refusal sound without opening the confirmation.
		game.Run("click Buy Equip");
		Assert.Null(GameObject.Find("Frame Buy Confirmation"));
		Assert.Equal("Upgrade Not Ok", LastSound().name);
		// Going back to Ophion and confirming costs 300 (1000 to 700), and Ophion is selected and
		// equipped. Pressing the button again on the equipped frame unequips it.
		game.Run("click Frame Right", "click Buy Equip", "click Buy Confirm");
		Assert.Equal("700", game.Text("Shop Credits"));
		Assert.Equal("Selected", game.Text("Buy Equip/Text"));
		Assert.Equal("Ophion", game.Text("Frame Equipped"));
		game.Run("click Buy Equip");
		Assert.Equal("Select", game.Text("Buy Equip/Text"));
		Assert.Equal("None", game.Text("Frame Equipped"));
		Application.Quit();

		// "None" equipped survives the restart. Selecting again and switching to the Core tab then
		// leaves no Frame0 on the dummy and GetFrameEquipped at 0.
		game = ToShop(Play.Again());
		game.Run("click Frames Tab");
		Assert.Equal("None", game.Text("Frame Equipped"));
		game.Run("click Buy Equip", "click Core Tab", "wait 1");
		Assert.Null(GameObject.Find("Coreship Dummy/Frame0(Clone)"));
		Assert.Equal(0, Shop(game).GetFrameEquipped());
		Play.NoErrors();
	}

	[Fact]
	public void TheStoreChangesItsCreditBalanceAndTheUnpaidMarketKeepsTheAds()
	{
		Game game = Play.Start();
		// Two Give Credits clicks and one Remove Credits click net a store currency balance of 10.
		game.Run("wait 4", "click Options", "wait 2", "click Give Credits", "click Give Credits", "click Remove Credits");
		Assert.Equal(10, StoreInventory.GetItemBalance(SSSAssets.SSS_CURRENCY_ITEM_ID));
		// Remove Ads does not complete a purchase here, so no no-ads item is owned and the banner
		// stays shown.
		game.Run("click Remove Ads");
		Assert.Equal(0, StoreInventory.GetItemBalance(SSSAssets.NO_ADS_LIFETIME_PRODUCT_ID));
		Assert.True(BannerClient.Last.IsShown);
		Play.NoErrors();
	}

	[Fact]
	public void SavedValuesAreEncryptedUnderHashedKeysAndNeedThePasskey()
	{
		Play.Start();
		// SecurePlayerPrefs stores nothing under the plain key. The entry sits under the fixed
		// hashed key checked below, holding a value that is neither "4" nor empty. Only the same
		// passkey reads "4" back.
		SecurePlayerPrefs.SetString("World 1", "4", Stages.Passkey);
		Assert.False(PlayerPrefs.HasKey("World 1"));
		Assert.NotEqual("4", PlayerPrefs.GetString("3FF5BFFA736E90181A3FFCA410ED10C5"));
		Assert.NotEqual("", PlayerPrefs.GetString("3FF5BFFA736E90181A3FFCA410ED10C5"));
		Assert.Equal("4", SecurePlayerPrefs.GetString("World 1", Stages.Passkey));
		Assert.NotEqual("4", SecurePlayerPrefs.GetString("World 1", "another passkey"));
	}
}
