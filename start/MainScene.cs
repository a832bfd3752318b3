// The start's stand-in for the main scene file: the objects, screens and buttons that the scripts
// are wired to, and the menu prefabs. Art and sound are blank placeholders.
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store.Belmezo;

static partial class Scene
{
	/// <summary>
	/// Builds the menu prefabs and then, last, the combat prefabs. The message centre is made as a
	/// plain object with a RectTransform and registered under its name by hand, while the others
	/// come from Prefab. BuildMainScene's dummy ship loads "Explosions/Explosion Large" by path,
	/// and RegisterCombatPrefabs is what registers it.
	/// </summary>
	public static void RegisterPrefabs()
	{
		GameObject message = new GameObject("Message Centre", typeof(RectTransform));
		Resources.Register("Message Centre", message);
		Add<Text>(message);
		Add<DestroyByTimeScript>(message);

		GameObject burst = Prefab("WeaponsEffect/Eff_Burst (Cyan Medium)");
		Add<ParticleSystem>(burst);
		Add<MeshRenderer>(burst);
		Add<ParticleSystemScript>(burst);
		// The burst gets a 1.5 s lifetime, while the message centre keeps DestroyByTimeScript's
		// default.
		Add<DestroyByTimeScript>(burst).lifetime = 1.5f;

		BackgroundGeneratorScript generator = Add<BackgroundGeneratorScript>(Prefab("Background/BG Generator - Orange Nebula (Menu)"));
		generator.isMainMenuBG = true;
		// Each entry names a background piece. The loop below builds a prefab at "Background/"
		// plus that same name, so this list and the registered pieces stay in step when an entry
		// is renamed or added.
		generator.objectBG = new BackgroundGeneratorScript.ObjectStruct[] {
			new BackgroundGeneratorScript.ObjectStruct { name = "Nebula Orange", speed = 1f },
			new BackgroundGeneratorScript.ObjectStruct { name = "Asteroid Field", speed = 3f, setY = 20f }
		};
		// For example, "Nebula Orange" becomes the prefab "Background/Nebula Orange", with a child
		// "Image" showing a sprite of the same name, sized at random between 0.8 and 1.5 and
		// rotated by the four-sides rule.
		foreach (BackgroundGeneratorScript.ObjectStruct piece in generator.objectBG) {
			ImageRotationScript rotation = Add<ImageRotationScript>(Prefab("Background/" + piece.name));
			rotation.image = Obj("Image", rotation.gameObject);
			Sprite(rotation.image, piece.name);
			rotation.randomSize = true;
			rotation.minSize = 0.8f;
			rotation.maxSize = 1.5f;
			rotation.rotateType = ImageRotationScript.RotateType.fourSides;
		}

		// The combat prefabs have their own ordering between effects, weapons, enemies and stages,
		// so they are registered as one block.
		RegisterCombatPrefabs();
	}

	// The scene's roots; the first is the game controller.
	public static GameObject[] BuildMainScene(bool debug)
	{
		// One object carries both GameControllerScript and the ship shop, so gc.CoreshipShop,
		// shopScreen.CoreshipShop and shopScreen.gameController all point at it.
		GameObject controller = Obj("[GameController]");
		GameControllerScript gc = Add<GameControllerScript>(controller);
		CoreshipShopScript shop = Add<CoreshipShopScript>(controller);
		gc.debugMode = debug;
		gc.CoreshipShop = controller;
		gc.transitionTime = 0.75f;
		gc.titleSoundEffect = Clip("Title");
		gc.titleGlitterSoundEffect = Clip("Title Glitter");

		GameObject cameraObject = Obj("Main Camera", null, 0f, 0f);
		cameraObject.tag = "MainCamera";
		// The camera sits 10 units back on z, facing the scene at z 0. With orthographic size 20
		// it shows 20 units above and below the centre.
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		gc.thisCamera = Add<Camera>(cameraObject);
		gc.thisCamera.orthographicSize = 20f;

		// The canvas is made directly with a RectTransform, and every screen below hangs from it.
		GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
		gc.canvasObj = canvas;

		gc.musicBox = Obj("[Music]");
		Add<AudioSource>(gc.musicBox);
		MusicBoxScript music = Add<MusicBoxScript>(gc.musicBox);
		music.m_MainMenu = Clip("Main Menu Theme");
		music.m_World1 = Clip("World 1 Theme");
		music.m_World2 = Clip("World 2 Theme");
		music.m_World3 = Clip("World 3 Theme");
		music.m_Boss = Clip("Boss Theme");

		gc.soundBox = Obj("[Sound]");
		Add<AudioSource>(gc.soundBox);
		SoundBoxScript sound = Add<SoundBoxScript>(gc.soundBox);
		// The shop plays its upgrade sounds through the same sound object as the controller.
		shop.soundBox = gc.soundBox;
		shop.upgradeSoundOk = Clip("Upgrade Ok");
		shop.upgradeSoundNotOk = Clip("Upgrade Not Ok");

		gc.googleAds = Obj("[GoogleAds]");
		Add<GoogleAdsScript>(gc.googleAds);
		GameObject store = Obj("[Store]");
		// The credits and ads menu sprites name this object by the string "[Store]", so the two
		// names must match.
		Add<StoreScript>(store);

		gc.leanTweenPaths = Hidden(BuildPaths());

		// Main menu
		gc.GUIMainMenu = Hidden(Ui("Main Menu", canvas));
		// The two title halves start 1000 units left and right of centre at y 460.
		gc.titleExo = Ui("Title Left", gc.GUIMainMenu, -1000f, 460f);
		Add<Image>(gc.titleExo);
		gc.titleFighter = Ui("Title Right", gc.GUIMainMenu, 1000f, 460f);
		Add<Image>(gc.titleFighter);
		gc.mainMenuControls = Hidden(Ui("Main Menu Controls", gc.GUIMainMenu));
		// Engine buttons take the handler directly as a delegate. The main-menu column runs Play
		// 100, Options 0, Credits -100, Help -200 (added below), Exit -300.
		Button("Play", gc.mainMenuControls, 0f, 100f, gc.GoToStageSelect);
		Button("Options", gc.mainMenuControls, 0f, 0f, gc.GoToOptionsMenu);
		Button("Credits", gc.mainMenuControls, 0f, -100f, gc.ShowCreditsScreen);
		Button("Exit", gc.mainMenuControls, 0f, -300f, gc.ExitGame);

		gc.GUICreditsScreen = Hidden(Ui("Credits Screen", canvas));
		// Label returns a component, so .gameObject is where the reader script goes, fed the text
		// asset at "Text/credits".
		Add<TextReaderScript>(Label("Credits Text", gc.GUICreditsScreen, "").gameObject).textFile = Resources.Load<TextAsset>("Text/credits");

		GameObject help = Hidden(Ui("Help Panel", canvas));
		TextSelectorScript helpText = Add<TextSelectorScript>(help);
		helpText.gameObjectText = Label("Help Text", help, "").gameObject;
		Button("Help Close", help, 0f, -500f, helpText.CloseText);
		// This button is added only after helpText exists, because its lambda captures that
		// script.
		Button("Help", gc.mainMenuControls, 0f, -200f, () => helpText.LoadText("help"));

		// Options and store
		gc.GUIOptionsMenu = Hidden(Ui("Options Menu", canvas));
		// Each toggle script receives the button's first child, so that child must stay at index
		// 0.
		music.buttonMusicToggleText = Button("Music", gc.GUIOptionsMenu, 0f, 200f, music.MusicToggle).transform.GetChild(0).gameObject;
		sound.buttonSoundToggleText = Button("Sound", gc.GUIOptionsMenu, 0f, 100f, sound.SoundToggle).transform.GetChild(0).gameObject;
		MenuSprite("Clear Data", gc.GUIOptionsMenu, 0f, 0f, "[GameController]", SpriteMenuButtonScript.ActionType.gc_ClearDataConfirmation);
		// These three sprites target "[Store]" with sc_ actions, while the clear-data sprites
		// target "[GameController]" with gc_ actions.
		MenuSprite("Give Credits", gc.GUIOptionsMenu, -200f, -150f, "[Store]", SpriteMenuButtonScript.ActionType.sc_GiveCredits);
		MenuSprite("Remove Credits", gc.GUIOptionsMenu, 0f, -150f, "[Store]", SpriteMenuButtonScript.ActionType.sc_RemoveCredits);
		MenuSprite("Remove Ads", gc.GUIOptionsMenu, 200f, -150f, "[Store]", SpriteMenuButtonScript.ActionType.sc_RemoveAds);
		Button("Options Back", gc.GUIOptionsMenu, 0f, -400f, gc.GoToMainMenu);

		gc.GUIClearDataConfirmation = Hidden(Ui("Clear Data Confirmation", canvas));
		Label("Clear Data Question", gc.GUIClearDataConfirmation, "Delete all saved data?", 0f, 100f);
		// "Yes" goes through a sprite action on the controller, while "No" calls GoToOptionsMenu
		// directly.
		MenuSprite("Clear Data Yes", gc.GUIClearDataConfirmation, -150f, 0f, "[GameController]", SpriteMenuButtonScript.ActionType.gc_ClearData);
		Button("Clear Data No", gc.GUIClearDataConfirmation, 150f, 0f, gc.GoToOptionsMenu);

		// Stage select: World 1 on engine buttons, World 2 on sprite buttons
		gc.GUIStageSelectMenu = Hidden(Ui("Stage Select Menu", canvas));
		// World 1 stages are engine buttons whose click lambdas start the stage.
		string[] world1 = { "L1S1", "L1S2", "L1S3", "L1S4", "L1S5", "L1 Boss" };
		for (int i = 0; i < world1.Length; i++) {
			// stage is declared inside the loop, so each lambda captures its own path and not the
			// last one.
			string stage = "Levels/" + world1[i];
			// i 0–4 are named "Sector 1-1" to "Sector 1-5" and i 5 is "Sector 1-Boss". y = 400 −
			// 100·i runs from 400 down to −100. The sector is i + 1, so only Sector 1-1 gets
			// unlockSector.
			StageLock(Button(i < 5 ? "Sector 1-" + (i + 1) : "Sector 1-Boss", gc.GUIStageSelectMenu, -200f, 400f - 100f * i, () => gc.StartStage(stage)).gameObject, "World 1", i + 1);
		}
		// World "" and sector 0 make the test stage unlocked, since 0 ≤ 1.
		StageLock(Button("Test Stage", gc.GUIStageSelectMenu, -200f, -300f, () => gc.StartStage("Levels/Test Stage")).gameObject, "", 0);
		string[] world2 = { "L2S1", "L2S2", "L2S3", "L2 Boss" };
		for (int i = 0; i < world2.Length; i++) {
			// i 0–2 are "Sector 2-1" to "Sector 2-3" and i 3 is "Sector 2-Boss" at y 100. These
			// buttons carry the stage path in parameter for gc_StartStage and use
			// SaveStatusScript, which has no unlockSector flag.
			GUIButtonScript button = GuiButton(i < 3 ? "Sector 2-" + (i + 1) : "Sector 2-Boss", gc.GUIStageSelectMenu, 200f, 400f - 100f * i, GUIButtonScript.ActionType.gc_StartStage);
			button.parameter = "Levels/" + world2[i];
			SaveStatusScript status = Add<SaveStatusScript>(button.gameObject);
			status.worldName = "World 2";
			status.sector = i + 1;
			status.lockStatus = Ui("Lock", button.gameObject);
		}
		GuiButton("Ship Shop", gc.GUIStageSelectMenu, 200f, -300f, GUIButtonScript.ActionType.gc_GoToShipShop);
		Button("Stage Select Back", gc.GUIStageSelectMenu, 0f, -500f, gc.GoToMainMenu);

		// Ship shop
		gc.GUIShipShop = Hidden(Ui("Ship Shop", canvas));
		GUIShopScreenScript shopScreen = Add<GUIShopScreenScript>(gc.GUIShipShop);
		shopScreen.CoreshipShop = controller;
		shopScreen.gameController = controller;
		// One dummy ship is shared by the shop screen and the shop script, and it is also returned
		// as one of the scene roots.
		shopScreen.CoreshipDummy = shop.CoreshipDummy = Hidden(BuildCoreshipDummy());
		shop.GUIShopScreen = gc.GUIShipShop;
		shop.GUICredits = Label("Shop Credits", gc.GUIShipShop, "").gameObject;
		shop.GUIFrameEquipped = Label("Frame Equipped", gc.GUIShipShop, "", 0f, 500f).gameObject;
		Button("Core Tab", gc.GUIShipShop, -200f, 400f, shop.ActivateCoreshipScreen);
		Button("Frames Tab", gc.GUIShipShop, 200f, 400f, shop.ActivateFrameScreen);
		Button("Shop Back", gc.GUIShipShop, 0f, -500f, gc.GoToStageSelect);

		shop.screenCoreship = Ui("Core Screen", gc.GUIShipShop);
		shop.GUIMainWeaponName = Label("Weapon Name", shop.screenCoreship, "", -200f, 200f).gameObject;
		shop.GUIMainWeaponUpgCost = Label("Weapon Cost", shop.screenCoreship, "", 0f, 200f).gameObject;
		shop.GUIMainWeaponLevel = Label("Weapon Level", shop.screenCoreship, "", 200f, 200f).gameObject;
		shop.GUIHPName = Label("Hull Name", shop.screenCoreship, "", -200f, 0f).gameObject;
		shop.GUIHPUpgCost = Label("Hull Cost", shop.screenCoreship, "", 0f, 0f).gameObject;
		shop.GUIHPLevel = Label("Hull Level", shop.screenCoreship, "", 200f, 0f).gameObject;
		GuiButton("Upgrade Weapon", shop.screenCoreship, 300f, 150f, GUIButtonScript.ActionType.gc_UpgradeMainWeapon);
		Button("Downgrade Weapon", shop.screenCoreship, -300f, 150f, shop.DowngradeMainWeapon);
		GuiButton("Upgrade Hull", shop.screenCoreship, 300f, -50f, GUIButtonScript.ActionType.gc_UpgradeHP);
		Button("Downgrade Hull", shop.screenCoreship, -300f, -50f, shop.DowngradeHP);

		shop.screenFrames = Hidden(Ui("Frames Screen", gc.GUIShipShop));
		shop.GUIFrameName = Label("Frame Name", shop.screenFrames, "", 0f, 300f).gameObject;
		shop.GUIFrameNumber = Label("Frame Number", shop.screenFrames, "", 0f, 250f).gameObject;
		shop.GUIFrameDescription = Label("Frame Description", shop.screenFrames, "", 0f, -250f).gameObject;
		shop.GUIFrameCost = Label("Frame Cost", shop.screenFrames, "", 0f, -300f).gameObject;
		// GUIFrameSelected and GUIFrameEquipped are the same label object.
		shop.GUIFrameSelected = shop.GUIFrameEquipped;
		Button("Frame Left", shop.screenFrames, -300f, 0f, shop.LeftArrowPressed);
		Button("Frame Right", shop.screenFrames, 300f, 0f, shop.RightArrowPressed);
		// As with the toggles, the shop keeps the button's first child to rewrite its caption.
		shop.GUIButtonTextFrameBuyEquip = Button("Buy Equip", shop.screenFrames, 0f, -400f, shop.FrameBuyEquip).transform.GetChild(0).gameObject;
		shop.GUIFrameLock = Ui("Frame Lock", shop.screenFrames);
		shop.GUIFrameLockText = Label("Frame Lock Text", shop.GUIFrameLock, "").gameObject;
		shop.GUIFrameBuyConfirmation = Hidden(Ui("Frame Buy Confirmation", shop.screenFrames));
		Button("Buy Confirm", shop.GUIFrameBuyConfirmation, -150f, 0f, shop.FrameBuyConfirmed);
		// Cancel only hides the confirmation panel and leaves the frame screen as it was.
		Button("Buy Cancel", shop.GUIFrameBuyConfirmation, 150f, 0f, () => shop.GUIFrameBuyConfirmation.SetActive(false));

		// In play
		gc.GUIOther = Ui("In Game", canvas);
		gc.GUICredits = Label("Credits Earned", gc.GUIOther, "0", 250f, 600f).gameObject;
		GameObject pause = Obj("SpriteButton Pause", gc.GUIOther);
		// The pause sprite is placed in world units: y 18.5 is 1.5 below the top of the camera's
		// 20-unit half-height, so its 3×3 box fits just inside the view.
		pause.transform.position = new Vector3(8.5f, 18.5f, 0f);
		Sprite(pause, "Pause Button");
		Box(pause, 3f, 3f);
		SpriteButtonScript pauseButton = Add<SpriteButtonScript>(pause);
		pauseButton.gameObjectName = "[GameController]";
		pauseButton.action = SpriteButtonScript.ActionType.gc_PauseButtonPressed;
		pauseButton.touchEnabled = true;
		// The pressed tint sets all four channels to 0.5, the same as in GuiButton and MenuSprite.
		pauseButton.colorPressedR = pauseButton.colorPressedG = pauseButton.colorPressedB = pauseButton.colorPressedA = 0.5f;

		gc.GUIPauseMenu = Hidden(Ui("Pause Menu", canvas));
		Button("Resume", gc.GUIPauseMenu, 0f, 100f, gc.PauseButtonPressed);
		Button("Quit", gc.GUIPauseMenu, 0f, -100f, gc.ReturnToStageSelect);

		gc.screenTransition = Ui("Screen Transition", canvas);
		// The transition image starts fully clear, and ColorChangeScript drives it as a Unity UI
		// image.
		Add<Image>(gc.screenTransition).color = Color.clear;
		Add<ColorChangeScript>(gc.screenTransition).imageType = ColorChangeScript.ImageType.Unity;

		gc.GUIDebug = Label("Debug Text", canvas, "", 0f, -600f).gameObject;
		gc.GUIDebugText1 = Label("Debug Text 1", canvas, "", -300f, -600f).gameObject;
		gc.GUIDebugText2 = Label("Debug Text 2", canvas, "", 300f, -600f).gameObject;

		// There are ten roots, in this order: controller, camera, music, sound, ads, store,
		// canvas, tween paths, boundaries, dummy ship.
		return new GameObject[] { controller, cameraObject, gc.musicBox, gc.soundBox, gc.googleAds, store, canvas, gc.leanTweenPaths, BuildBoundaries(), shop.CoreshipDummy };
	}

	// A stage button opens by the saved progress of its world (or always, with no world).
	static void StageLock(GameObject button, string world, int sector)
	{
		UIButtonLockScript stageLock = Add<UIButtonLockScript>(button);
		stageLock.worldName = world;
		stageLock.sector = sector;
		// Sector 0 or 1 starts unlocked, and higher sectors do not.
		stageLock.unlockSector = sector <= 1;
		stageLock.lockStatus = Ui("Lock", button);
	}

	/// <summary>
	/// Always targets "[GameController]". The caption is a child named "Text" that shows the
	/// button's own name.
	/// </summary>
	static GUIButtonScript GuiButton(string name, GameObject parent, float x, float y, GUIButtonScript.ActionType action)
	{
		GameObject go = Ui(name, parent, x, y);
		Add<GUITexture>(go);
		Label("Text", go, name);
		GUIButtonScript button = Add<GUIButtonScript>(go);
		button.gameObjectName = "[GameController]";
		button.action = action;
		button.colorPressedR = button.colorPressedG = button.colorPressedB = button.colorPressedA = 0.5f;
		return button;
	}

	/// <summary>
	/// Like GuiButton, but the target name is chosen by the caller and a sprite of the button's
	/// name is added.
	/// </summary>
	static void MenuSprite(string name, GameObject parent, float x, float y, string target, SpriteMenuButtonScript.ActionType action)
	{
		GameObject go = Ui(name, parent, x, y);
		Sprite(go, name);
		Label("Text", go, name);
		SpriteMenuButtonScript button = Add<SpriteMenuButtonScript>(go);
		button.gameObjectName = target;
		button.action = action;
		button.colorPressedR = button.colorPressedG = button.colorPressedB = button.colorPressedA = 0.5f;
	}
}
