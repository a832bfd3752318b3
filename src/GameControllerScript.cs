/*
 * Runs the game's screen flow from one MonoBehaviour: title, menus, shop, stage entry and exit,
 * pause, death and credits. Most flow methods do not act at once. They append small events to a
 * FIFO queue through the Q_ helpers, and Update takes them off one at a time, holding the next
 * until the current one's wait has passed, so fades, waits and state changes happen in the order
 * they were queued. The gameStatus field records which screen is showing. Escape handling and
 * pause read it, and queued SetGameStatus events at the end of most chains set it, so it lags
 * behind the call that starts a change. Credits earned in a stage collect in gameCredits and are
 * handed to the shop script when the stage is left.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Most members call GetComponent or SetActive on the assigned scene objects directly, so those
/// fields must be set before Awake runs.
/// </summary>
public class GameControllerScript : MonoBehaviour
{
    public Camera thisCamera;
    public GameObject GUIMainMenu;
    public GameObject GUIOptionsMenu;
    public GameObject GUIClearDataConfirmation;
    public GameObject GUIStageSelectMenu;
    public GameObject GUIOther;
    public GameObject GUIShipShop;
    public GameObject GUICredits;
    public GameObject GUIPauseMenu;
    public GameObject GUICreditsScreen;
    public GameObject screenTransition;
    public GameObject leanTweenPaths;
    public GameObject googleAds;
    /// <summary>
    /// Menu backdrop created by Awake outside debug mode; it stays null in debug mode, which is why
    /// the queued events check it before use.
    /// </summary>
    GameObject background;
    public GameObject canvasObj;
    public GameObject titleExo;
    public GameObject titleFighter;
    public GameObject mainMenuControls;
    /// <summary>
    /// Current ship instance, made by the LoadPlayer event or by Awake in debug mode; goToMainMenu
    /// sets it to null, so methods that may run with no ship check it first.
    /// </summary>
    GameObject player;
    /// <summary>
    /// Stage instance removed by destroyCurrentLevel; set by the loadStage event or from another
    /// script through SetActiveStage.
    /// </summary>
    GameObject stageLoaded;

    public GameObject CoreshipShop;

    /// <summary>
    /// Credits for the current stage only; PrepareStage zeroes it and UpdatePlayerRewards moves it
    /// into the shop total.
    /// </summary>
    public int gameCredits;

    /// <summary>
    /// inTransition has no Escape action, so key presses are ignored while a fade chain runs, until
    /// its closing SetGameStatus event.
    /// </summary>
    public enum GameStatus
    {
        mainMenu,
        inGame,
        optionsMenu,
        stageSelectMenu,
        shopMenu,
        playerDead,
        creditsMenu,
        inTransition,
        pause
    }

    public GameObject GUIDebug;
    public GameObject GUIDebugText1;
    public GameObject GUIDebugText2;

    public int counterEnemy;

    /// <summary>
    /// Payload of one queued step, and eventType picks which fields Update reads. One field can
    /// serve different events: myBool is the active flag for setGameObjectActive but the
    /// disable-on-complete flag for a screen transition. delay holds seconds to wait while queued
    /// and an absolute Time.time once Update dequeues it.
    /// </summary>
    struct eventStruct
    {
        public EventType eventType;
        public string message;
        public Color colorFrom;
        public Color color;
        public float x;
        public float y;
        public float z;
        public float time;
        public float delay;
        public bool myBool;
        public bool myBool2;
        public GameObject myGameObject;
        public int myInt;
        public float myFloat;
        public AudioClip audioClip;
        public GameStatus myGameStatus;
    };
    /// <summary>
    /// This is the template that the Q_ methods fill in before enqueueing. Enqueueing boxes a copy,
    /// so later edits change neither the queued entries nor the running one, which Update keeps
    /// apart and copies in here when it runs.
    /// </summary>
    eventStruct myEventStruct;
    /// <summary>
    /// Starts as the default value, which Update never runs because nextEventReady begins true.
    /// </summary>
    eventStruct runningEvent;

    /// <summary>
    /// Non-generic queue of boxed eventStruct values; Update casts each back on dequeue, so nothing
    /// else may be enqueued.
    /// </summary>
    Queue eventQueue;
    /// <summary>
    /// Cleared on dequeue and set again after the event runs, which keeps exactly one event in
    /// flight at a time.
    /// </summary>
    bool nextEventReady;

    /// <summary>
    /// Written directly only by Awake, PauseButtonPressed and the screen-transition event; every
    /// other change arrives through a queued SetGameStatus event.
    /// </summary>
    GameStatus gameStatus;

    /// <summary>
    /// Seconds per fade. A menu change queues a fade out, a wait of this length, the swap, a fade
    /// in and another wait, so it takes at least 1.5 seconds.
    /// </summary>
    static float colorTransitionTime = 0.75f;
    static Color black = new Color(0f, 0f, 0f, 1f);
    static Color blackClear = new Color(0f, 0f, 0f, 0f);
    static Color white = new Color(1f, 1f, 1f, 1f);
    static Color whiteClear = new Color(1f, 1f, 1f, 0f);
    static Color dark = new Color(0f, 0f, 0f, 0.4f); //dark screen entire area
    static string passkey = "PASSKEY_PLACEHOLDER";

    GameObject GUIMessage;

    public float transitionTime;

    // Audio
    public GameObject musicBox;
    public GameObject soundBox;
    public AudioClip titleSoundEffect;
    public AudioClip titleGlitterSoundEffect;

    /// <summary>
    /// When set, Awake skips the title and menus and starts in inGame with a player at the origin
    /// and no stage loaded.
    /// </summary>
    public bool debugMode;

    void Awake()
    {
        counterEnemy = 0;
        nextEventReady = true;

        // Must exist before any Q_ call below, since each one enqueues into it.
        eventQueue = new Queue();

        leanTweenPaths.SetActive(true);
        GUIOther.SetActive(false);
        screenTransition.SetActive(false);

        if (debugMode)
        {
            gameStatus = GameStatus.inGame;

            player = Instantiate(Resources.Load<GameObject>("Player 1"), Vector3.zero, transform.rotation);
            // The equipment event runs on a later Update, after player has been set on the line
            // above, because that event reads player without a null check.
            Q_LoadPlayerEquipment();
        }
        else
        {
            // Starting in inTransition blocks Escape until the last event queued by TitleAnimation
            // sets mainMenu.
            gameStatus = GameStatus.inTransition;

            GUIMainMenu.SetActive(true);
            GUIStageSelectMenu.SetActive(false);
            GUIOptionsMenu.SetActive(false);
            GUIShipShop.SetActive(false);

            background = Instantiate(Resources.Load<GameObject>("Background/" + "BG Generator - Orange Nebula (Menu)"), Vector3.zero, transform.rotation);
            // Created hidden so the title plays without it; an event queued by TitleAnimation
            // shows it later.
            background.SetActive(false);

            TitleAnimation();
        }
    }

    void Start()
    {
        // Saved music and sound settings are loaded before track 0 starts; ReturnToStageSelect
        // later queues the same track.
        musicBox.GetComponent<MusicBoxScript>().LoadMusicPrefs();
        soundBox.GetComponent<SoundBoxScript>().LoadSoundPrefs();

        musicBox.GetComponent<MusicBoxScript>().PlayMusic(0);
    }

    void Update()
    {
        // Escape acts as back: it pauses in game, quits from the main menu, and steps back one
        // screen elsewhere. In pause, playerDead and inTransition it does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (gameStatus)
            {
                case GameStatus.inGame:
                    PauseButtonPressed();
                    break;

                case GameStatus.mainMenu:
                    print("Quitting");
                    Application.Quit();
                    break;

                case GameStatus.optionsMenu:
                    GoToMainMenu();
                    break;

                case GameStatus.shopMenu:
                    GoToStageSelect();
                    break;

                case GameStatus.stageSelectMenu:
                    GoToMainMenu();
                    break;

                case GameStatus.creditsMenu:
                    HideCreditsScreen();
                    break;

                default:
                    break;
            }
        }

        // Execute event queue
        if (eventQueue.Count > 0 && nextEventReady)
        {
            runningEvent = (eventStruct)eventQueue.Dequeue();

            // A positive delay becomes a deadline. For example, Q_Wait(0.75) dequeued at Time.time
            // 10 runs on the first frame past 10.75, while a zero delay runs in this same Update.
            if (runningEvent.delay > 0)
            {
                runningEvent.delay = runningEvent.delay + Time.time;
            }

            nextEventReady = false;
        }

        // Time.time is scaled time, so while timeScale is 0 a pending wait never expires and the
        // queue stalls until play resumes.
        if (Time.time > runningEvent.delay && nextEventReady == false)
        {
            // The running event is copied into the template, so any Q_ call made later in this
            // frame starts from its fields.
            myEventStruct = runningEvent;
            switch (myEventStruct.eventType)
            {
                case EventType.goToMainMenu:
                    GUIMainMenu.SetActive(true);
                    GUIStageSelectMenu.SetActive(false);
                    GUIOptionsMenu.SetActive(false);
                    GUIClearDataConfirmation.SetActive(false);
                    if (background != null) background.SetActive(true);
                    // Only the reference is dropped; the ship object itself is destroyed by
                    // destroyCurrentLevel.
                    player = null;
                    break;

                case EventType.destroyCurrentLevel:
                    GUIOther.SetActive(false);
                    Destroy(stageLoaded);
                    Destroy(player);
                    break;

                case EventType.displayMessage:
                    // Spawned at x,y, then reparented under the canvas. Scale and local position
                    // are reset after reparenting so the message sits at x,y in canvas units.
                    GUIMessage = Instantiate(Resources.Load<GameObject>("Message Centre"), new Vector3(myEventStruct.x, myEventStruct.y, 0f), Quaternion.identity);
                    GUIMessage.GetComponent<UnityEngine.UI.Text>().text = myEventStruct.message;
                    // The lifetime is handed to DestroyByTimeScript and nothing here waits for it,
                    // so the queue moves on at once and only a following Q_Wait holds the next
                    // step.
                    GUIMessage.GetComponent<DestroyByTimeScript>().lifetime = myEventStruct.time;

                    GUIMessage.transform.parent = canvasObj.transform;
                    GUIMessage.GetComponent<RectTransform>().localScale = Vector3.one;
                    GUIMessage.GetComponent<RectTransform>().localPosition = new Vector3(myEventStruct.x, myEventStruct.y, 0);
                    // As the first child of the canvas it is drawn before, and so behind, the
                    // other UI elements.
                    GUIMessage.GetComponent<RectTransform>().SetAsFirstSibling();
                    break;

                case EventType.activeScreenTransition:
                    screenTransition.SetActive(true);
                    // The chain that queued this fade ends with a SetGameStatus event that
                    // replaces inTransition.
                    gameStatus = GameStatus.inTransition;
                    screenTransition.GetComponent<ColorChangeScript>().Transition(myEventStruct.colorFrom, myEventStruct.color, myEventStruct.myBool, myEventStruct.myBool2, myEventStruct.time);
                    break;

                case EventType.clearGUIMenu:
                    if (googleAds.activeSelf == true) googleAds.GetComponent<GoogleAdsScript>().BannerHide();
                    break;

                case EventType.setGameObjectActive:
                    // The null guard covers background, which is null in debug mode.
                    if (myEventStruct.myGameObject != null) myEventStruct.myGameObject.SetActive(myEventStruct.myBool);
                    break;

                case EventType.loadStage:
                    // The stage path comes from message; the stage spawns at the controller's
                    // position, turned 180 degrees about Z.
                    stageLoaded = Instantiate(Resources.Load<GameObject>(myEventStruct.message), transform.position, Quaternion.Euler(0, 0, 180));
                    break;

                case EventType.LoadPlayer:
                    player = Instantiate(Resources.Load<GameObject>("Player 1"), new Vector3(0, -11, 0), transform.rotation);
                    break;

                case EventType.LoadPlayerEquipment:
                    // player must already exist, so this event has to be queued after LoadPlayer,
                    // as StartStage does. Weapon and HP come from the shop's current names.
                    player.GetComponent<PlayerControllerScript>().SetWeapons(CoreshipShop.GetComponent<CoreshipShopScript>().GetMainWeaponCurrentName());
                    player.GetComponent<PlayerControllerScript>().SetHP(CoreshipShop.GetComponent<CoreshipShopScript>().GetHPCurrentName());
                    break;

                // Running a wait does nothing; its effect is the delay that held it back.
                case EventType.wait:

                    break;

                case EventType.playMusic:
                    musicBox.GetComponent<MusicBoxScript>().PlayMusic(myEventStruct.myInt);
                    break;

                case EventType.stopMusic:
                    musicBox.GetComponent<MusicBoxScript>().StopMusic();
                    break;

                case EventType.returnToGUIMenu:
                    if (googleAds.activeSelf == true) googleAds.GetComponent<GoogleAdsScript>().BannerShow();
                    break;

                case EventType.objectTranslation:
                    // The tween returns at once and the queue does not wait for it, so
                    // TitleAnimation adds its own Q_Wait to cover the motion.
                    LeanTween.move(myEventStruct.myGameObject.GetComponent<RectTransform>(), new Vector3(myEventStruct.x, myEventStruct.y, myEventStruct.z), myEventStruct.time);
                    break;

                case EventType.objectLoad:
                    Instantiate(Resources.Load<GameObject>(myEventStruct.message), new Vector3(myEventStruct.x, myEventStruct.y, 0), transform.rotation);
                    break;

                case EventType.playSound:
                    soundBox.GetComponent<SoundBoxScript>().PlaySound(myEventStruct.audioClip);
                    break;

                case EventType.SetGameStatus:
                    gameStatus = myEventStruct.myGameStatus;
                    break;

                case EventType.SetCameraSize:
                    SetCameraSize(myEventStruct.myFloat);
                    break;

                case EventType.objectPosition:
                    // Unlike objectTranslation, this tweens the local position of the GameObject
                    // rather than its RectTransform.
                    LeanTween.moveLocal(myEventStruct.myGameObject, new Vector3(myEventStruct.x, myEventStruct.y, myEventStruct.z), myEventStruct.time);
                    break;

                default:
                    break;
            }
            // Set only after the event has run, so the next dequeue happens on a later frame.
            nextEventReady = true;
        }
    }

    /// <summary>
    /// Both titles start moving together because translation events return at once, and the 0.7 s
    /// wait matches their 0.7 s tweens before the glitter sound and burst effect. After a further 2
    /// s the background and menu controls appear and the status becomes mainMenu, which enables
    /// Escape.
    /// </summary>
    void TitleAnimation()
    {
        Q_ObjectTranslation(titleExo, -230, 460, 0, 0.7f);
        Q_ObjectTranslation(titleFighter, 130, 460, 0, 0.7f);
        Q_playSound(titleSoundEffect);
        Q_Wait(0.7f);
        Q_playSound(titleGlitterSoundEffect);
        Q_ObjectLoad("WeaponsEffect/Eff_Burst (Cyan Medium)", -3, 13);
        Q_Wait(2f);
        Q_SetGameObjectActive(background, true);
        Q_SetGameObjectActive(mainMenuControls, true);
        Q_SetGameStatus(GameStatus.mainMenu);
    }

    // Pause feature
    void OnApplicationPause(bool pauseStatus)
    {
        // This only pauses; returning to the app does not resume, so resuming needs another
        // PauseButtonPressed call.
        if (pauseStatus == true && gameStatus == GameStatus.inGame) PauseButtonPressed();
    }

    /// <summary>
    /// Toggles between inGame and pause and ignores every other status. A timeScale of 0 freezes
    /// scaled time, which also stalls queued waits until resume.
    /// </summary>
    public void PauseButtonPressed()
    {
        switch (gameStatus)
        {
            case GameStatus.inGame:
                Time.timeScale = 0f;
                GUIPauseMenu.SetActive(true);
                screenTransition.SetActive(true);
                // A zero-length transition with the instant flag shows the dark tint at once.
                screenTransition.GetComponent<ColorChangeScript>().Transition(dark, dark, false, true, 0f);
                gameStatus = GameStatus.pause;
                break;

            case GameStatus.pause:
                Time.timeScale = 1f;
                GUIPauseMenu.SetActive(false);
                screenTransition.SetActive(false);
                gameStatus = GameStatus.inGame;
                break;

            default:

                break;
        }
    }

    /// <summary>
    /// The first three steps run now and the rest are queued. Restoring timeScale before queueing
    /// lets the queued waits expire when this is called from the pause menu.
    /// </summary>
    public void ReturnToStageSelect()
    {
        UpdatePlayerRewards();
        GUIPauseMenu.SetActive(false);
        Time.timeScale = 1f;
        Q_ActivateScreenTransition(blackClear, black, false, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_DestroyCurrentLevel();
        Q_ReturnToGUIMenu();
        Q_SetGameObjectActive(GUIStageSelectMenu, true);
        Q_SetGameObjectActive(background, true);
        // The level is torn down under full black, and stage select and the background are shown
        // before the fade back in.
        Q_Wait(2f);
        Q_playMusic(0);
        Q_ActivateScreenTransition(black, blackClear, true, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_SetGameStatus(GameStatus.stageSelectMenu);
    }

    public bool CheckIfPlayerDead()
    {
        // player must be set; this has no null guard, unlike the forwarders below.
        return player.GetComponent<PlayerControllerScript>().announcePlayerDead;
    }

    /// <summary>
    /// Queues the death sequence and then calls ReturnToStageSelect at once. That call banks the
    /// credits now but queues its fade behind these events, so the screen goes black only after the
    /// 5 s Game Over wait.
    /// </summary>
    public void PlayerDead()
    {
        Q_ActivateScreenTransition(blackClear, blackClear, false, true, colorTransitionTime);
        Q_SetGameStatus(GameStatus.playerDead);
        Q_Wait(1.5f);
        Q_stopMusic();
        Q_DisplayMessage("Game Over", 5.0f, 0.5f, 0.5f);
        // The credits text is read when this method runs, not when the message appears.
        Q_DisplayMessage("Credits earned: " + GUICredits.GetComponent<UnityEngine.UI.Text>().text, 5.0f, 0.5f, -60);
        Q_Wait(5f);
        ReturnToStageSelect();
    }

    public void LevelCompletedMessage()
    {
        // Both messages are queued with no wait between them, so they appear together, the second
        // about 60 units lower.
        Q_DisplayMessage("Stage Completed", 5.0f, 0.5f, 0.5f);
        Q_DisplayMessage("Credits earned: " + GUICredits.GetComponent<UnityEngine.UI.Text>().text, 5.0f, 0.5f, -60);
    }

    // The player
    public void UpdatePlayerRewards()
    {
        print("adding credits..");
        // Zeroing after the transfer means a second call adds nothing.
        CoreshipShop.GetComponent<CoreshipShopScript>().AddCredits(gameCredits);
        gameCredits = 0;
    }

    /// <summary>
    /// This forwarder and the next three do nothing when no player exists.
    /// </summary>
    public void PlayerSetAutoPilot(bool value)
    {
        if (player != null) player.GetComponent<PlayerControllerScript>().SetAutoPilot(value);
    }

    public void PlayerDisableWeapons()
    {
        if (player != null) player.GetComponent<PlayerControllerScript>().PlayerDisableWeapons();
    }

    public void PlayerEnableWeapons()
    {
        if (player != null) player.GetComponent<PlayerControllerScript>().PlayerEnableWeapons();
    }

    public void PlayerSetAutoPilotDestination(Vector3 value)
    {
        if (player != null) player.GetComponent<PlayerControllerScript>().SetAutoPilotDestination(value);
    }

    public void PlayerEquipSelectedFrame()
    {
        // GetFrameEquipped returns -1 for no frame, and then the call is skipped.
        if (player != null && CoreshipShop.GetComponent<CoreshipShopScript>().GetFrameEquipped() != -1)
            player.GetComponent<PlayerControllerScript>().EquipFrame();
    }

    /// <summary>
    /// Builds the resource path from the equipped index; for example, index 3 loads Player
    /// Frames/Frame3. It returns null when the index is -1.
    /// </summary>
    public GameObject PlayerEquippedFrame()
    {
        if (CoreshipShop.GetComponent<CoreshipShopScript>().GetFrameEquipped() != -1)
            return Resources.Load<GameObject>("Player Frames/Frame"+CoreshipShop.GetComponent<CoreshipShopScript>().GetFrameEquipped().ToString());
        return null;
    }

    /// <summary>
    /// Same rule with the HUD path; for example, index 3 loads HUD/FrameHUD3.
    /// </summary>
    public GameObject PlayerEquippedFrameHUD()
    {
        if (CoreshipShop.GetComponent<CoreshipShopScript>().GetFrameEquipped() != -1)
            return Resources.Load<GameObject>("HUD/FrameHUD" + CoreshipShop.GetComponent<CoreshipShopScript>().GetFrameEquipped().ToString());
        return null;
    }

    /// <summary>
    /// Resets the per-stage counters and the HUD credits text immediately, before the queued fade
    /// starts.
    /// </summary>
    void PrepareStage()
    {
        counterEnemy = 0;

        gameCredits = 0;
        GUICredits.GetComponent<UnityEngine.UI.Text>().text = gameCredits.ToString();
    }

    /// <summary>
    /// The player is queued before its equipment event, which reads it, and the stage is spawned
    /// while the screen is still black.
    /// </summary>
    public void StartStage(string stageName)
    {
        PrepareStage();

        Q_Wait(0.2f);

        Q_ActivateScreenTransition(blackClear, black, false, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_ClearGUIMenu();
        Q_SetGameObjectActive(GUIMainMenu, false);
        Q_SetGameObjectActive(GUIStageSelectMenu, false);
        Q_SetGameObjectActive(background, false);
        Q_SetGameObjectActive(GUIOther, true);
        Q_stopMusic();
        Q_LoadPlayer();
        Q_LoadPlayerEquipment();
        Q_LoadStage(stageName);
        Q_ActivateScreenTransition(black, blackClear, true, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_SetGameStatus(GameStatus.inGame);
    }

    /// <summary>
    /// Reached from the main menu and, through Escape, from the shop; both panels are hidden so
    /// either origin works, and size 20 replaces the shop's 6.
    /// </summary>
    public void GoToStageSelect()
    {
        Q_ActivateScreenTransition(blackClear, black, false, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_SetCameraSize(20);
        Q_SetGameObjectActive(GUIShipShop, false);
        Q_SetGameObjectActive(GUIMainMenu, false);
        Q_SetGameObjectActive(GUIStageSelectMenu, true);
        Q_ActivateScreenTransition(black, blackClear, true, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_SetGameStatus(GameStatus.stageSelectMenu);
    }

    public void GoToShipShop()
    {
        Q_ActivateScreenTransition(blackClear, black, false, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_SetCameraSize(6);
        Q_SetGameObjectActive(GUIStageSelectMenu, false);
        Q_SetGameObjectActive(GUIShipShop, true);
        // Runs immediately rather than queued, so the confirmation panel disappears before the
        // fade begins.
        GUIClearDataConfirmation.SetActive(false);
        Q_ActivateScreenTransition(black, blackClear, true, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_SetGameStatus(GameStatus.shopMenu);
    }

    public void GoToMainMenu()
    {
        Q_ActivateScreenTransition(blackClear, black, false, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        // The ads banner is shown again before goToMainMenu swaps the panels and clears the player
        // reference.
        Q_ReturnToGUIMenu();
        Q_GoToMainMenu();
        Q_ActivateScreenTransition(black, blackClear, true, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_SetGameStatus(GameStatus.mainMenu);
    }

    public void GoToOptionsMenu()
    {
        Q_ActivateScreenTransition(blackClear, black, false, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_SetGameObjectActive(GUIMainMenu, false);
        Q_SetGameObjectActive(GUICreditsScreen, false);
        Q_SetGameObjectActive(GUIOptionsMenu, true);
        Q_SetGameObjectActive(GUIClearDataConfirmation, false);
        Q_ActivateScreenTransition(black, blackClear, true, false, colorTransitionTime);
        Q_Wait(colorTransitionTime);
        Q_SetGameStatus(GameStatus.optionsMenu);
    }

    /// <summary>
    /// The panel shows at once, but creditsMenu takes effect only when the queue reaches that
    /// event.
    /// </summary>
    public void ShowCreditsScreen()
    {
        ShowGameObject(GUICreditsScreen);
        Q_SetGameStatus(GameStatus.creditsMenu);
    }

    public void HideCreditsScreen()
    {
        HideGameObject(GUICreditsScreen);
        Q_SetGameStatus(GameStatus.mainMenu);
    }

    /// <summary>
    /// This helper and ShowGameObject ignore a null argument.
    /// </summary>
    public void HideGameObject(GameObject thisGameObject)
    {
        if (thisGameObject != null)
            thisGameObject.SetActive(false);
    }
    public void ShowGameObject(GameObject thisGameObject)
    {
        if(thisGameObject != null)
            thisGameObject.SetActive(true);
    }

    /// <summary>
    /// Keeps the HUD text in step with the total, which the end-of-stage messages read back.
    /// </summary>
    public void IncrementGameCredits(int value)
    {
        gameCredits += value;
        GUICredits.GetComponent<UnityEngine.UI.Text>().text = gameCredits.ToString();
    }

    /// <summary>
    /// Every Q_ helper writes into the shared template and enqueues a copy. Each one except Q_Wait
    /// sets delay to 0, because the template keeps its last value and a leftover delay would make
    /// the event wait.
    /// </summary>
    void Q_SetGameObjectActive(GameObject myGameObject, bool myValue)
    {
        myEventStruct.eventType = EventType.setGameObjectActive;
        myEventStruct.myGameObject = myGameObject;
        myEventStruct.myBool = myValue;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    void Q_ActivateScreenTransition(Color myColorFrom, Color myColorTo, bool DisableOnComplete, bool instant, float colorTransitionTime)
    {
        myEventStruct.eventType = EventType.activeScreenTransition;
        myEventStruct.colorFrom = myColorFrom;
        myEventStruct.color = myColorTo;
        myEventStruct.myBool = DisableOnComplete;
        myEventStruct.myBool2 = instant;
        myEventStruct.time = colorTransitionTime;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    void Q_DestroyCurrentLevel()
    {
        myEventStruct.eventType = EventType.destroyCurrentLevel;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    /// <summary>
    /// Only type and delay matter here. For example, Q_Wait(2f) holds the following event until 2 s
    /// after this one is dequeued.
    /// </summary>
    void Q_Wait(float Delay)
    {
        myEventStruct.eventType = EventType.wait;
        myEventStruct.delay = Delay;
        eventQueue.Enqueue(myEventStruct);
    }

    /// <summary>
    /// x and y are canvas-local coordinates once displayMessage reparents the text; time is how
    /// long it lives.
    /// </summary>
    void Q_DisplayMessage(string message, float time, float x, float y)
    {
        myEventStruct.eventType = EventType.displayMessage;
        myEventStruct.delay = 0;
        myEventStruct.color = Color.white;
        myEventStruct.message = message;
        myEventStruct.time = time;
        myEventStruct.x = x;
        myEventStruct.y = y;
        eventQueue.Enqueue(myEventStruct);
    }

    void Q_DisplayMessage(string message, Color myColor, float time, float x, float y)
    {
        myEventStruct.eventType = EventType.displayMessage;
        myEventStruct.delay = 0;
        myEventStruct.message = message;
        myEventStruct.color = myColor;
        myEventStruct.time = time;
        myEventStruct.x = x;
        myEventStruct.y = y;
        eventQueue.Enqueue(myEventStruct);
    }

    /// <summary>
    /// These public helpers let other scripts append steps, which run after everything already
    /// queued.
    /// </summary>
    public void Q_ClearGUIMenu()
    {
        myEventStruct.eventType = EventType.clearGUIMenu;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    public void Q_ReturnToGUIMenu()
    {
        myEventStruct.eventType = EventType.returnToGUIMenu;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    /// <summary>
    /// The name is a Resources path, loaded only when the event runs.
    /// </summary>
    public void Q_LoadStage(string myStageName)
    {
        myEventStruct.eventType = EventType.loadStage;
        myEventStruct.message = myStageName;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }
    public void Q_LoadPlayer()
    {
        myEventStruct.eventType = EventType.LoadPlayer;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    public void Q_LoadPlayerEquipment()
    {
        myEventStruct.eventType = EventType.LoadPlayerEquipment;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    public void Q_playMusic(int value)
    {
        myEventStruct.eventType = EventType.playMusic;
        myEventStruct.myInt = value;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    public void Q_stopMusic()
    {
        myEventStruct.eventType = EventType.stopMusic;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    /// <summary>
    /// Lets another script register a stage it spawned, so destroyCurrentLevel removes that stage
    /// too.
    /// </summary>
    public void SetActiveStage(GameObject stage)
    {
        stageLoaded = stage;
    }

    public void Q_GoToMainMenu()
    {
        myEventStruct.eventType = EventType.goToMainMenu;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    public void Q_ObjectTranslation(GameObject gameObj, float myX, float myY, float myZ, float myTime)
    {
        myEventStruct.eventType = EventType.objectTranslation;
        myEventStruct.delay = 0;
        myEventStruct.x = myX;
        myEventStruct.y = myY;
        myEventStruct.z = myZ;
        myEventStruct.time = myTime;
        myEventStruct.myGameObject = gameObj;
        eventQueue.Enqueue(myEventStruct);
    }

    public void Q_ObjectPosition(GameObject gameObj, float myX, float myY, float myZ, float myTime)
    {
        myEventStruct.eventType = EventType.objectPosition;
        myEventStruct.delay = 0;
        myEventStruct.x = myX;
        myEventStruct.y = myY;
        myEventStruct.z = myZ;
        myEventStruct.time = myTime;
        myEventStruct.myGameObject = gameObj;
        eventQueue.Enqueue(myEventStruct);
    }

    public void Q_playSound(AudioClip myAudioClip)
    {
        myEventStruct.eventType = EventType.playSound;
        myEventStruct.delay = 0;
        myEventStruct.audioClip = myAudioClip;
        eventQueue.Enqueue(myEventStruct);
    }

    /// <summary>
    /// The object spawns at x,y with z 0 and is not kept, so destroyCurrentLevel does not remove
    /// it.
    /// </summary>
    public void Q_ObjectLoad(string myMessage, float myX, float myY)
    {
        myEventStruct.eventType = EventType.objectLoad;
        myEventStruct.delay = 0;
        myEventStruct.x = myX;
        myEventStruct.y = myY;
        myEventStruct.message = myMessage;
        eventQueue.Enqueue(myEventStruct);
    }

    /// <summary>
    /// Queued last in each flow so the status changes only after the fades and waits before it have
    /// run.
    /// </summary>
    public void Q_SetGameStatus(GameStatus myGameStatus)
    {
        myEventStruct.eventType = EventType.SetGameStatus;
        myEventStruct.myGameStatus = myGameStatus;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    public void Q_SetCameraSize(float value)
    {
        myEventStruct.eventType = EventType.SetCameraSize;
        myEventStruct.myFloat = value;
        myEventStruct.delay = 0;
        eventQueue.Enqueue(myEventStruct);
    }

    /// <summary>
    /// Update's switch has one case per handled value; a value with no case is dequeued and does
    /// nothing.
    /// </summary>
    enum EventType
    {
        displayMessage,
        goToMainMenu,
        startGame,
        destroyCurrentLevel,
        wait,
        activeScreenTransition,
        clearGUIMenu,
        setGameObjectActive,
        loadStage,
        LoadPlayer,
        LoadPlayerEquipment,
        playMusic,
        stopMusic,
        returnToGUIMenu,
        objectTranslation,
        objectLoad,
        playSound,
        SetGameStatus,
        SetCameraSize,
        objectPosition
    };

    /// <summary>
    /// Swaps the options panel for the confirmation panel at once, with no fade.
    /// </summary>
    public void ClearDataConfirmation()
    {
        GUIClearDataConfirmation.SetActive(true);
        GUIOptionsMenu.SetActive(false);
    }
    /// <summary>
    /// PlayerPrefs.DeleteAll removes every saved key for the app, and then the shop reloads its
    /// equipment from the emptied prefs. The three messages last 2 s, matching the 2 s wait before
    /// the main menu event.
    /// </summary>
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
        CoreshipShop.GetComponent<CoreshipShopScript>().LoadEquipment();
        GUIClearDataConfirmation.SetActive(false);
        Q_DisplayMessage("All Data Deleted!", 2f, 0, 0);
        Q_DisplayMessage("Please Quit & relaunch", 2f, 0, -80);
        Q_DisplayMessage("the game", 2f, 0, -120);
        Q_Wait(2f);
        Q_GoToMainMenu();
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Appends the message on a new line; the other two methods replace their text.
    /// </summary>
    public void PrintDebug(string message)
    {
        GUIDebug.GetComponent<UnityEngine.UI.Text>().text = GUIDebug.GetComponent<UnityEngine.UI.Text>().text + "\n" + message;
    }
    public void PrintDebugText1(string message)
    {
        GUIDebugText1.GetComponent<UnityEngine.UI.Text>().text = message;
    }
    public void PrintDebugText2(string message)
    {
        GUIDebugText2.GetComponent<UnityEngine.UI.Text>().text = message;
    }

    /// <summary>
    /// Orthographic size is half the view height in world units, so 6 gives a closer view than 20.
    /// </summary>
    public void SetCameraSize(float value)
    {
        print("Camera size");
        thisCamera.orthographicSize = value;
    }

    /// <summary>
    /// Same value the shop flow queues through Q_SetCameraSize(6), but applied at once.
    /// </summary>
    public void SetCameraShopSmallFrame()
    {
        thisCamera.orthographicSize = 6;
    }
}
