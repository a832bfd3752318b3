/*
 * Drives one stage as a fixed run of calls on a LevelControllerScript. Start creates the
 * controller prefab from Resources as a child of this object and keeps its script in lc. It then
 * sets background and music, equips the player frame, shows the Sector 1 title and enables
 * weapons. Next it runs Wave1, Wave2 and Wave3 in that order, and closes with the no-enemies wait,
 * completion, save and return calls. Start is not a coroutine, so every call runs in one pass, and
 * the controller receives the calls in exactly this order.
 */
using UnityEngine;

public class L1S1Script : MonoBehaviour {
	private GameObject levelController;
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject BG;
	private string worldName;
	private LevelControllerScript lc;
	/// <summary>
	/// These are static, so every instance of this class shares them. Values rise from 8 for
	/// speedHigh to 18 for speedVLow, and one of them is the second argument of each launch.
	/// </summary>
	static float speedHigh = 8.0f;
	static float speedMedium = 10.0f;
	static float speedLow = 14.0f;
	static float speedVLow = 18.0f;

	// Use this for initialization
	void Start () {

		// Load the level controller

		levelController = Instantiate(Resources.Load<GameObject>("Levels/LevelController"), transform.position, transform.rotation);
		levelController.transform.parent = this.gameObject.transform;
		
		// The wave methods all call through lc, so it has to be set here before Wave1 runs.
		lc = levelController.GetComponent<LevelControllerScript>();

		lc.LoadBackground(BG);
		lc.PlayMusic (1);

		lc.Wait (1);
		lc.PlayerEquipSelectedFrame ();
		lc.Wait (1.5f);

		lc.DisplayMessage ("Sector 1", 3, 0.5f, 0.5f);
		lc.Wait (1);

		lc.PlayerEnableWeapons ();

		Wave1 ();

		Wave2 ();

		Wave3 ();

		lc.WaitUntilNoEnemies ();

		lc.Wait (3);

		lc.StageCompletedSequence ();
		// Saves stage 2 under World 1, one above the 1 in the Sector message.
		lc.SaveProgress ("World 1", 2);
		lc.Wait (3);
		lc.ReturnToLevelSelect ();

	}

	/// <summary>
	/// In this file the fourth launch argument is true only for enemy1. The Wait values here add up
	/// to 4, against 23 in Wave2 and 19 in Wave3.
	/// </summary>
	void Wave1 () {

		lc.LaunchEnemyGroup (enemy1, speedHigh, "FwdRetreat 1", true, 1.0f, 4);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "FwdRetreat 2", true, 1.0f, 4);
		lc.Wait (2);
	}

	void Wave2 () {

		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Kamikaze 1", true, 0.5f, 4);
		lc.Wait (3);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Kamikaze 2", true, 0.5f, 4);

		lc.Wait (3);
		lc.LaunchEnemyGroup (enemy2, speedMedium, "Circular 1", false, 1.5f, 3);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy2, speedMedium, "Circular 2", false, 1.5f, 3);

		lc.Wait (4);
		lc.LaunchEnemy (enemy2, speedLow, "Circular 1", false);
		lc.LaunchEnemy (enemy2, speedLow, "Circular 2", false);

		lc.Wait (2);
		lc.LaunchEnemy (enemy2, speedLow, "Circular 3", false);
		lc.LaunchEnemy (enemy2, speedLow, "Circular 4", false);

		lc.Wait (2);
		lc.LaunchEnemy (enemy3, speedVLow, "Snaking 1", false);

		lc.Wait (3);
		lc.LaunchEnemy (enemy3, speedVLow, "Snaking 2", false);

		lc.Wait (2);
		lc.LaunchEnemy (enemy2, speedLow, "MoveForward 5", false);
		lc.LaunchEnemy (enemy2, speedLow, "MoveForward 7", false);

	}

	void Wave3 () {

		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 1", true, 0.5f, 4);
		lc.LaunchEnemy (enemy2, speedLow, "Snaking 1", false);

		lc.Wait (2);
		lc.LaunchEnemy (enemy3, speedVLow, "MoveForward 1", false);

		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 2", true, 0.5f, 4);
		lc.LaunchEnemy (enemy2, speedLow, "Snaking 2", false);

		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedMedium, "MoveForward 9", true, 0.5f, 4);

		lc.Wait (2);
		lc.LaunchEnemy (enemy3, speedVLow, "MoveForward 10", false);

		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy2, speedMedium, "Circular 1", false, 1.5f, 3);

		lc.Wait (2);
		lc.LaunchEnemy (enemy3, speedVLow, "MoveForward 3", false);


		lc.Wait (5);
		lc.LaunchEnemy (enemy3, speedVLow, "MoveForward 9", false);

	}
}
