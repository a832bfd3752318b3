/*
 * Runs a level as a timed script. Callers enqueue events through the public methods, and Update
 * plays them back one at a time, at most one per frame. Each enqueue method fills the shared build
 * struct and enqueues a copy. Update dequeues the next copy, turns its relative delay into an
 * absolute time and performs it once that time passes. A wait-until-no-enemies event freezes
 * dequeuing until the game controller's enemy counter reaches zero, while the Now methods bypass
 * the queue and spawn at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelControllerScript : MonoBehaviour {

	/// <summary>
	/// Found by name in Awake. Most Update cases call into its GameControllerScript, and the queue
	/// freeze reads its enemy counter.
	/// </summary>
	GameObject gameController;
	GameObject musicBox;

	/// <summary>
	/// Carries the parameters for every event kind, and each EventType reads only its own subset.
	/// While queued, delay is seconds counted from dequeue; once Update adjusts it, delay is an
	/// absolute Time.time. enemy also carries the background prefab for loadBackground, and message
	/// carries the resource path for loadLevel and the save key for saveProgress.
	/// </summary>
	struct eventStruct{
		public float x;
		public float y;
		public float time;
		public EventType eventType;
		public string message;
		public GameObject enemy;
		public GameObject item;
		public string path;
		public string path2;
		public float delay;
		public float speed;
		public bool orientToPath;
		public bool myBool;
		public Vector3 myVector3;
		public int myInt;
	}

	enum EventType{
		enemyLaunch, itemLaunch, displayMessage, wait, waitUntilNoEnemies,
		destroyLevel, loadLevel, loadBackground, 
		returnToMainMenu, returnToLevelSelect,
		playerSetAutoPilot, playerDisableWeapons, playerEnableWeapons, playerSetAutoPilotDestination,
		saveProgress, playMusic, stopMusic, 
		stageCompletedMessage, playerEquipSelectedFrame,
		enemyLaunchRandom
	}

	/// <summary>
	/// The build buffer for the enqueue methods. Update copies the running event into it when that
	/// event runs.
	/// </summary>
	eventStruct myEventStruct;
	/// <summary>
	/// The event most recently dequeued; Update performs it once Time.time passes its delay.
	/// </summary>
	eventStruct runningEvent;
	/// <summary>
	/// Non-generic queue of boxed eventStruct copies, so later changes to the build struct do not
	/// alter entries already queued.
	/// </summary>
	Queue eventQueue;
	/// <summary>
	/// True when no dequeued event is pending. Update dequeues only while it is true and sets it
	/// back after performing the event, which limits playback to one event per frame.
	/// </summary>
	bool nextEventReady;
	GameObject spawnedEnemy;
	GameObject spawnedItem;
	GameObject GUIMessage;
	GameObject levelLoaded;
	/// <summary>
	/// Set by a waitUntilNoEnemies event; while it is set, Update dequeues nothing until the enemy
	/// counter is zero.
	/// </summary>
	bool freezeQueueUntilNoEnemies;

	//Used for simple locker encryption
	private static string passkey = "PASSKEY_PLACEHOLDER";

	/// <summary>
	/// Instantiate runs Awake at once, so the queue exists before a caller such as L2Script
	/// enqueues right after instantiating. nextEventReady starts true so the first Update can
	/// dequeue.
	/// </summary>
	void Awake () {
		nextEventReady = true;
		eventQueue = new Queue ();

		gameController = GameObject.Find ("[GameController]");
		if (gameController == null) {
			print ("LevelControllerScript: " + gameController + " not found");
		}

		musicBox = GameObject.Find ("[Music]");
		if (musicBox == null) {
			print ("musicBox: " + gameController + " not found");
		}

	}

	void Update () {
		
		// Three-way gate. A freeze with no enemies left is lifted, but nothing is dequeued this
		// frame. A freeze with enemies left blocks dequeuing. Otherwise the next event is dequeued
		// if none is pending.
		if (freezeQueueUntilNoEnemies && gameController.GetComponent<GameControllerScript>().counterEnemy ==0){
			freezeQueueUntilNoEnemies=false;
		}else if(freezeQueueUntilNoEnemies && gameController.GetComponent<GameControllerScript>().counterEnemy >0){
			//do nothing
		}else{
			//Retrieve event from queue.
			if (eventQueue.Count > 0 && nextEventReady) {
				runningEvent = (eventStruct)eventQueue.Dequeue ();
				// Converts the relative delay to an absolute time, while a delay of zero or less
				// is left as is and runs on the same frame. Example: Wait(1.5) dequeued at
				// Time.time 10 becomes 11.5, and runs on the first frame after 11.5.
				if (runningEvent.delay > 0) {runningEvent.delay += Time.time;}	
				nextEventReady = false;
			}
		}

		//Processing of event media.
		if (Time.time > runningEvent.delay && nextEventReady == false) {
		
			myEventStruct = runningEvent;
			switch (myEventStruct.eventType) {
			
				case EventType.enemyLaunch:

					// Queued launches spawn at (0,32,0) with the controller's rotation and are
					// parented to the controller. A speed of 0 keeps the prefab's own speed.
					spawnedEnemy = Instantiate(myEventStruct.enemy, new Vector3(0,32,0), transform.rotation);
					spawnedEnemy.transform.parent = transform;
					spawnedEnemy.GetComponent<GenericAIScript>().path = myEventStruct.path;
					spawnedEnemy.GetComponent<GenericAIScript>().path2 = myEventStruct.path2;
					spawnedEnemy.GetComponent<GenericAIScript>().orientToPath = myEventStruct.orientToPath;
					if (myEventStruct.speed != 0) {spawnedEnemy.GetComponent<GenericAIScript>().speed = myEventStruct.speed;}

					break;

				case EventType.enemyLaunchRandom:

					spawnedEnemy = Instantiate(myEventStruct.enemy, new Vector3(0,32,0), transform.rotation);
					spawnedEnemy.transform.parent = transform;
					// The path is drawn at spawn time, and path2 and orientToPath are reset here,
					// so the queued struct's path fields are ignored.
					spawnedEnemy.GetComponent<GenericAIScript>().path = RandomPath();
					spawnedEnemy.GetComponent<GenericAIScript>().path2 = string.Empty;
					spawnedEnemy.GetComponent<GenericAIScript>().orientToPath = false;
					if (myEventStruct.speed != 0) {spawnedEnemy.GetComponent<GenericAIScript>().speed = myEventStruct.speed;}

					break;

				case EventType.itemLaunch:
				
					// Items spawn at the controller's position rather than the fixed enemy spawn
					// point.
					spawnedItem = Instantiate(myEventStruct.item, transform.position, transform.rotation);
					spawnedItem.transform.parent = transform;
					spawnedItem.GetComponent<GenericAIScript>().path = myEventStruct.path;
					if (myEventStruct.speed != 0) {spawnedItem.GetComponent<GenericAIScript>().speed = myEventStruct.speed;}
					
					break;

				case EventType.displayMessage:
					// x and y place the message in the world, and time becomes its lifetime
					// through DestroyByTimeScript.
					GUIMessage = Instantiate(Resources.Load<GameObject> ("Message Centre (Mesh)"), new Vector3(myEventStruct.x, myEventStruct.y, 0f), Quaternion.identity);
					GUIMessage.GetComponent<TextMesh>().text = myEventStruct.message;
					GUIMessage.GetComponent<DestroyByTimeScript>().lifetime = myEventStruct.time;
					GUIMessage.transform.parent = transform;
					break;

				case EventType.destroyLevel:
					// Destroys the controller's parent, which also removes this controller and
					// everything parented to it.
					Destroy(transform.parent.gameObject);
					break;

				// Does nothing; its only effect is the delay already waited before reaching this
				// switch.
				case EventType.wait:
					break;

				case EventType.loadLevel:

					// message holds a Resources path. The loaded stage is turned 180 degrees about
					// z and handed to the game controller.
					levelLoaded = Instantiate(Resources.Load<GameObject> (myEventStruct.message), transform.position, Quaternion.Euler(0.0f, 0f, 180f));
					gameController.GetComponent<GameControllerScript>().SetActiveStage (levelLoaded);

					break;
				case EventType.waitUntilNoEnemies:
					// Only raises the flag; the gate at the top of Update then holds the queue.
					freezeQueueUntilNoEnemies = true;
					break;

				case EventType.loadBackground:
					// The background prefab travels in the enemy field. It is placed at the world
					// origin and parented to the controller.
					spawnedItem = Instantiate(myEventStruct.enemy, Vector3.zero, Quaternion.identity);
					spawnedItem.transform.parent = transform;
					break;

				case EventType.returnToMainMenu:
					gameController.GetComponent<GameControllerScript>().PlayerDead();
					break;

				case EventType.returnToLevelSelect:
					// Skipped while the player is dead, as are the autopilot, weapon-disable and
					// save cases below.
					if (gameController.GetComponent<GameControllerScript>().CheckIfPlayerDead()==false) {
						gameController.GetComponent<GameControllerScript>().ReturnToStageSelect();
					}
					break;

				case EventType.playerSetAutoPilot:
					if (gameController.GetComponent<GameControllerScript>().CheckIfPlayerDead()==false) {
						gameController.GetComponent<GameControllerScript>().PlayerSetAutoPilot(myEventStruct.myBool);
					}
					break;

				case EventType.playerDisableWeapons:
					if (gameController.GetComponent<GameControllerScript>().CheckIfPlayerDead()==false) {
						gameController.GetComponent<GameControllerScript>().PlayerDisableWeapons();
					}
					break;

				case EventType.playerEnableWeapons:
					//Always Works even if player is dead
					gameController.GetComponent<GameControllerScript>().PlayerEnableWeapons();
					break;

				case EventType.playerSetAutoPilotDestination:				
					if (gameController.GetComponent<GameControllerScript>().CheckIfPlayerDead()==false) {
						gameController.GetComponent<GameControllerScript>().PlayerSetAutoPilotDestination(myEventStruct.myVector3);
					}
					break;

				case EventType.playerEquipSelectedFrame:
					//Always Works even if player is dead
					gameController.GetComponent<GameControllerScript>().PlayerEquipSelectedFrame();
					break;

				case EventType.saveProgress:
					if (gameController.GetComponent<GameControllerScript>().CheckIfPlayerDead()==false) {
						print("Saving Progress");

						if (SecurePlayerPrefs.HasKey(myEventStruct.message)) {

							// Only raises the stored value, so a stored number at or above myInt
							// is kept. Example: with 4 stored, myInt 3 keeps 4 and myInt 5 stores
							// 5.
							if (int.Parse(SecurePlayerPrefs.GetString(myEventStruct.message, passkey)) >= myEventStruct.myInt) {
								//Dont unlock a lower level
							} else {
								SecurePlayerPrefs.SetString(myEventStruct.message, myEventStruct.myInt.ToString (), passkey);	
							}

						} else {
							SecurePlayerPrefs.SetString(myEventStruct.message, myEventStruct.myInt.ToString (), passkey);	
						}
						// Writes pending PlayerPrefs to disk right away.
						PlayerPrefs.Save();
					}
					break;

				case EventType.playMusic:
					musicBox.GetComponent<MusicBoxScript>().PlayMusic(myEventStruct.myInt);
					break;

				case EventType.stopMusic:
					musicBox.GetComponent<MusicBoxScript>().StopMusic();
					break;

				case EventType.stageCompletedMessage:
					// Rewards are updated before the completion message is shown.
					gameController.GetComponent <GameControllerScript>().UpdatePlayerRewards();
					gameController.GetComponent<GameControllerScript> ().LevelCompletedMessage ();
					break;
			}

			// Marks the event done so the next Update can dequeue.
			nextEventReady = true;

		}
	}

	/// <summary>
	/// myX and myY are world coordinates for the message and myTime is its lifetime in seconds. It
	/// appears as soon as it is dequeued.
	/// </summary>
	public void DisplayMessage(string message, float myTime, float myX, float myY) {
		myEventStruct.eventType = EventType.displayMessage;
		myEventStruct.message = message;
		myEventStruct.delay = 0f;
		myEventStruct.time = myTime;
		myEventStruct.x = myX;
		myEventStruct.y = myY;
		eventQueue.Enqueue (myEventStruct);
		
	}

	/// <summary>
	/// Enqueues myAmount launches, each with the same delay. Because delay is counted from each
	/// dequeue, spawns come about myDelay apart. Example: amount 3 with delay 0.5 spawns roughly
	/// 0.5, 1.0 and 1.5 seconds after the first dequeue, plus a frame per step. An amount of 0 or
	/// less enqueues nothing.
	/// </summary>
	public void LaunchEnemyGroup(GameObject myEnemy, float mySpeed, string myPath, bool myOrientToPath, float myDelay, int myAmount) {
		for (int i=0; i<myAmount; i++) {
			myEventStruct.eventType = EventType.enemyLaunch;
			myEventStruct.enemy = myEnemy;
			myEventStruct.speed = mySpeed;
			myEventStruct.path = myPath;
			myEventStruct.path2 = string.Empty;
			myEventStruct.delay = myDelay;
			myEventStruct.orientToPath = myOrientToPath;
			eventQueue.Enqueue (myEventStruct);
		}

	}

	/// <summary>
	/// Same as the prefab overload, but loads the prefab from Resources under Enemy Ships/ on each
	/// iteration.
	/// </summary>
	public void LaunchEnemyGroup(string myEnemyName, float mySpeed, string myPath, bool myOrientToPath, float myDelay, int myAmount) {
		for (int i=0; i<myAmount; i++) {
			myEventStruct.eventType = EventType.enemyLaunch;
			myEventStruct.enemy = Resources.Load<GameObject> ("Enemy Ships/" + myEnemyName);
			myEventStruct.speed = mySpeed;
			myEventStruct.path = myPath;
			myEventStruct.path2 = string.Empty;
			myEventStruct.delay = myDelay;
			myEventStruct.orientToPath = myOrientToPath;
			eventQueue.Enqueue (myEventStruct);
		}

	}

	/// <summary>
	/// The prefab is chosen now, at enqueue time, while the path is chosen later when Update spawns
	/// it.
	/// </summary>
	public void LaunchRandomEnemy(GameObject[] myEnemy, float mySpeed) {
		myEventStruct.eventType = EventType.enemyLaunchRandom;
		myEventStruct.enemy = RandomEnemy(myEnemy);
		myEventStruct.speed = mySpeed;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	/// <summary>
	/// Runs with no delay once dequeued, and clears path2 so an earlier two-path launch does not
	/// leak into this one.
	/// </summary>
	public void LaunchEnemy(GameObject myEnemy, float mySpeed, string myPath, bool myOrientToPath) {
		myEventStruct.eventType = EventType.enemyLaunch;
		myEventStruct.enemy = myEnemy;
		myEventStruct.speed = mySpeed;
		myEventStruct.path = myPath;
		myEventStruct.path2 = string.Empty;
		myEventStruct.orientToPath = myOrientToPath;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void LaunchEnemy(string myEnemyName, float mySpeed, string myPath, bool myOrientToPath) {
		myEventStruct.eventType = EventType.enemyLaunch;
		myEventStruct.enemy = Resources.Load<GameObject> ("Enemy Ships/" + myEnemyName);
		myEventStruct.speed = mySpeed;
		myEventStruct.path = myPath;
		myEventStruct.path2 = string.Empty;
		myEventStruct.orientToPath = myOrientToPath;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void LaunchEnemy(string myEnemyName, float mySpeed, string myPath, string myPath2, bool myOrientToPath) {
		myEventStruct.eventType = EventType.enemyLaunch;
		myEventStruct.enemy = Resources.Load<GameObject> ("Enemy Ships/" + myEnemyName);
		myEventStruct.speed = mySpeed;
		myEventStruct.path = myPath;
		myEventStruct.path2 = myPath2;
		myEventStruct.orientToPath = myOrientToPath;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void LaunchEnemy(GameObject myEnemy, float mySpeed, string myPath, string myPath2, bool myOrientToPath) {
		myEventStruct.eventType = EventType.enemyLaunch;
		myEventStruct.enemy = myEnemy;
		myEventStruct.speed = mySpeed;
		myEventStruct.path = myPath;
		myEventStruct.path2 = myPath2;
		myEventStruct.orientToPath = myOrientToPath;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	/// <summary>
	/// Bypasses the queue and spawns immediately at the controller's position, returning the
	/// instance so the caller can adjust it further.
	/// </summary>
	public GameObject LaunchEnemyNow(string myEnemyName, float mySpeed, string myPath, string myPath2, bool myOrientToPath) {
		spawnedEnemy = Instantiate(Resources.Load<GameObject> ("Enemy Ships/"+myEnemyName), transform.position, transform.rotation);
		spawnedEnemy.transform.parent = gameObject.transform;
		spawnedEnemy.GetComponent <GenericAIScript> ().path = myPath;
		spawnedEnemy.GetComponent<GenericAIScript>().path2 = myPath2;
		spawnedEnemy.GetComponent<GenericAIScript>().orientToPath = myOrientToPath;
		if (mySpeed != 0) {spawnedEnemy.GetComponent<GenericAIScript>().speed = mySpeed;}
		return spawnedEnemy;
	}

	public void LaunchItem(GameObject item, float speed, string path) {
		myEventStruct.eventType = EventType.itemLaunch;
		myEventStruct.item = item;
		myEventStruct.speed = speed;
		myEventStruct.path = path;
		myEventStruct.path2 = string.Empty;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	/// <summary>
	/// Queued version, which spawns at the origin under the controller. The Now overloads below
	/// spawn immediately at the controller's position and are not parented.
	/// </summary>
	public void LoadBackground(GameObject BG) {
		myEventStruct.eventType = EventType.loadBackground;
		myEventStruct.enemy = BG;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public GameObject LoadBackgroundNow(GameObject BG) {
		return Instantiate(BG, transform.position, transform.rotation);
	}

	public GameObject LoadBackgroundNow(string BGName) {
		return Instantiate(Resources.Load<GameObject> ("Background/" + BGName), transform.position, transform.rotation);
	}

	/// <summary>
	/// Immediate counterpart of LaunchItem, spawning at the controller's position under the
	/// controller.
	/// </summary>
	public void LaunchItemNow(GameObject myItem, float mySpeed,  string myPath) {
		spawnedItem = Instantiate(myItem, transform.position, transform.rotation);
		spawnedItem.transform.parent = gameObject.transform;
		spawnedItem.GetComponent<GenericAIScript>().path = myPath;
		if (mySpeed != 0) {spawnedItem.GetComponent<GenericAIScript>().speed = mySpeed;}
	}

	/// <summary>
	/// Sets only type and delay; other fields keep earlier values, which the wait case ignores.
	/// Every later event waits until this delay has passed, since nothing else is dequeued while it
	/// is pending.
	/// </summary>
	public void Wait(float delay) {
		myEventStruct.eventType = EventType.wait;
		myEventStruct.delay = delay;
		eventQueue.Enqueue (myEventStruct);
	}

	public void destroyLevel() {
		myEventStruct.eventType = EventType.destroyLevel;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void loadLevel(string message) {
		myEventStruct.eventType = EventType.loadLevel;
		myEventStruct.message = message;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	/// <summary>
	/// Everything enqueued after this waits until the enemy counter is zero, then resumes one frame
	/// later.
	/// </summary>
	public void WaitUntilNoEnemies() {
		myEventStruct.eventType = EventType.waitUntilNoEnemies;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void ReturnToLevelSelect() {
		myEventStruct.eventType = EventType.returnToLevelSelect;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void ReturnToMainMenu() {
		myEventStruct.eventType = EventType.returnToMainMenu;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void PlayerSetAutoPilot(bool value) {
		myEventStruct.eventType = EventType.playerSetAutoPilot;
		myEventStruct.myBool = value;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void PlayerDisableWeapons() {
		myEventStruct.eventType = EventType.playerDisableWeapons;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void PlayerEnableWeapons() {
		myEventStruct.eventType = EventType.playerEnableWeapons;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void PlayerSetAutoPilotDestination(Vector3 value) {
		myEventStruct.eventType = EventType.playerSetAutoPilotDestination;
		myEventStruct.delay = 0f;
		myEventStruct.myVector3 = value;
		eventQueue.Enqueue (myEventStruct);
	}

	public void PlayerEquipSelectedFrame() {
		myEventStruct.eventType = EventType.playerEquipSelectedFrame;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public void PlayMusic(int value) {
		myEventStruct.eventType = EventType.playMusic;
		myEventStruct.delay = 0f;
		myEventStruct.myInt = value;
		eventQueue.Enqueue (myEventStruct);
	}

	public void StopMusic() {
		myEventStruct.eventType = EventType.stopMusic;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	/// <summary>
	/// Private; StageCompletedSequence enqueues it between its first wait and the autopilot steps.
	/// </summary>
	void ShowStageCompleted() {
		myEventStruct.eventType = EventType.stageCompletedMessage;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	public string RandomForwardPath() {
		// The int overload of Random.Range excludes its upper bound, so this draws 1 to 10, each
		// equally likely.
		int random = Random.Range(1,11);

		switch (random) {
			case 1:
				return "MoveForward 1";

			case 2:
				return "MoveForward 2";

			case 3:
				return "MoveForward 3";

			case 4:
				return "MoveForward 4";

			case 5:
				return "MoveForward 5";

			case 6:
				return "MoveForward 6";

			case 7:
				return "MoveForward 7";

			case 8:
				return "MoveForward 8";

			case 9:
				return "MoveForward 9";

			case 10:
				return "MoveForward 10";

			case 11:
				return "MoveForward 11";

			default:
				return "MoveForward 11";

		}

	}

	public GameObject RandomEnemy(GameObject[] enemyArray) {
		// Index runs from 0 to Length-1, so an empty array makes the lookup fail.
		return enemyArray[Random.Range(0, enemyArray.Length)];
	}

	public string RandomPath() {
		// Draws 1 to 30 with equal chance. Cases 21 to 30 give the MoveForward paths, a third of
		// all draws, while cases 5 to 8 and 19 to 20 give Kamikaze variants, six in thirty.
		int random = Random.Range(1,31);

		switch (random) {
			case 1:
				return "Circular 1";

			case 2:
				return "Circular 2";

			case 3:
				return "Circular 3";

			case 4:
				return "Circular 4";

			case 5:
				return "Kamikaze 1";

			case 6:
				return "Kamikaze 2";

			case 7:
				return "Kamikaze 3";

			case 8:
				return "Kamikaze 4";

			case 9:
				return "Strafing 1";

			case 10:
				return "Strafing 2";

			case 11:
				return "Strafing 3";

			case 12:
				return "Strafing 4";

			case 13:
				return "Snaking 1";

			case 14:
				return "Snaking 2";

			case 15:
				return "FwdRetreat 1";

			case 16:
				return "FwdRetreat 2";

			case 17:
				return "FwdRetreat 3";

			case 18:
				return "FwdRetreat 4";

			case 19:
				return "Kamikaze 1 (-2)";

			case 20:
				return "Kamikaze 2 (+2)";

			case 21:
				return "MoveForward 1";

			case 22:
				return "MoveForward 2";

			case 23:
				return "MoveForward 3";

			case 24:
				return "MoveForward 4";

			case 25:
				return "MoveForward 5";

			case 26:
				return "MoveForward 6";

			case 27:
				return "MoveForward 7";

			case 28:
				return "MoveForward 8";

			case 29:
				return "MoveForward 9";

			case 30:
				return "MoveForward 10";

			case 31:
				return "MoveForward 11";

			default:
				return "MoveForward 5";

		}

	}

	/// <summary>
	/// worldName is the save key and value the progress number. The save happens only when the
	/// event runs with the player alive, and it never lowers the stored number.
	/// </summary>
	public void SaveProgress(string worldName, int value) {
		myEventStruct.eventType = EventType.saveProgress;
		myEventStruct.message = worldName;
		myEventStruct.myInt = value;
		myEventStruct.delay = 0f;
		eventQueue.Enqueue (myEventStruct);
	}

	/// <summary>
	/// Enqueues the end-of-stage steps in order: weapons off, a 3 second wait and the completion
	/// message. It then sets the autopilot destination before switching autopilot on, so the first
	/// target is in place when it starts. After 1 more second it sets a second destination at y 24.
	/// </summary>
	public void StageCompletedSequence() {
		
		PlayerDisableWeapons();
		Wait (3f);

		ShowStageCompleted();
		PlayerSetAutoPilotDestination(new Vector3(0f, -15f, 0f));
		PlayerSetAutoPilot(true);

		Wait (1f);
		PlayerSetAutoPilotDestination(new Vector3(0f, 24f, 0f));

	}

}
