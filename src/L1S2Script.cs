/*
 * Scripts one stage by issuing a fixed list of calls to a LevelControllerScript loaded from
 * Resources and parented under this object. Start sets background, music, player frame and the
 * Sector 2 title, enables weapons, and runs Wave1 to Wave3. It then waits for the field to clear,
 * plays the completion sequence, saves progress and returns to level select. Every call runs in
 * one pass of Start, so the controller gets them strictly in this order.
 */
using UnityEngine;

public class L1S2Script : MonoBehaviour {
	private GameObject levelController;
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject BG;
	private LevelControllerScript lc;
	private float nextEvent;
	private float eventRate;
	/// <summary>
	/// These are static and shared across instances. The names run opposite to the values:
	/// speedHigh is the smallest at 8 and speedVLow the largest at 18.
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
		
		lc = levelController.GetComponent<LevelControllerScript>();
		
		lc.LoadBackground(BG);
		lc.PlayMusic (1);


		lc.Wait (1);
		lc.PlayerEquipSelectedFrame ();
		lc.Wait (1.5f);
		
		// The last two arguments are 0 here, where the Sector 1 script passes 0.5f.
		lc.DisplayMessage ("Sector 2", 3, 0, 0);
		lc.Wait (1);

		lc.PlayerEnableWeapons ();

		Wave1 ();

		Wave2 ();

		Wave3 ();

		lc.WaitUntilNoEnemies ();
		lc.Wait (3);

		lc.StageCompletedSequence ();
		// Saves stage 3 under World 1, one above the number in the Sector message.
		lc.SaveProgress ("World 1", 3);
		lc.Wait (3);
		lc.ReturnToLevelSelect ();
	}

	/// <summary>
	/// Six single enemy1 launches one apart are followed by paired launches of enemy1 with enemy2
	/// or enemy3. The pairs are separated by four 2s and then two 3s. The Wait values total 21:
	/// seven 1s, four 2s and two 3s. The fourth argument is true only for enemy1 throughout this
	/// file.
	/// </summary>
	void Wave1 () {

		lc.Wait (1);

		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 1", true);
		lc.Wait (1);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 5", true);
		lc.Wait (1);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 3", true);
		lc.Wait (1);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 7", true);
		lc.Wait (1);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 9", true);
		lc.Wait (1);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 6", true);
		lc.Wait (1);
		lc.LaunchEnemy (enemy2, speedMedium, "Snaking 1", false);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 11", true);
		lc.Wait (2);
		lc.LaunchEnemy (enemy2, speedMedium, "Snaking 2", false);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 6", true);
		lc.Wait (2);
		lc.LaunchEnemy (enemy2, speedMedium, "Kamikaze 3", false);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 2", true);
		lc.Wait (2);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 4", true);
		lc.LaunchEnemy (enemy2, speedMedium, "Kamikaze 4", false);
		lc.Wait (2);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 3", true);
		lc.LaunchEnemy (enemy2, speedMedium, "Kamikaze 4", false);
		lc.Wait (3);
		lc.LaunchEnemy (enemy1, speedHigh, "MoveForward 1", true);
		lc.LaunchEnemy (enemy3, speedLow, "Snaking 1", false);
		lc.Wait (3);
		// This enemy1 launch passes speedMedium, where every other enemy1 launch in Wave1 passes
		// speedHigh.
		lc.LaunchEnemy (enemy1, speedMedium, "MoveForward 7", true);
		lc.LaunchEnemy (enemy3, speedLow, "Snaking 2", false);
	}

	/// <summary>
	/// The Wait values here add up to 17. The 6 after the first Strafing group is the largest Wait
	/// value anywhere in this stage.
	/// </summary>
	void Wave2 () {
		lc.Wait (1);
		lc.LaunchEnemyGroup (enemy2, speedMedium, "Strafing 1", false, 2.0f, 4);

		lc.Wait (6);
		lc.LaunchEnemyGroup (enemy2, speedMedium, "Strafing 2", false, 2.0f, 4);

		lc.Wait (2);
		lc.LaunchEnemy (enemy3, speedLow, "Circular 1", false);

		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 1", true, 0.3f, 5);

		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 2", true, 0.3f, 5);

		lc.Wait (2);
		lc.LaunchEnemy (enemy3, speedLow, "Snaking 1", false);

		lc.Wait (2);
		lc.LaunchEnemy (enemy3, speedLow, "Snaking 2", false);
	}

	/// <summary>
	/// Ten enemy1 launches come first, covering MoveForward 4 to 8 twice. No Wait separates them,
	/// so all ten are issued back to back.
	/// </summary>
	void Wave3 () {

		lc.LaunchEnemy (enemy1, speedLow, "MoveForward 4", true);
		lc.LaunchEnemy (enemy1, speedLow, "MoveForward 5", true);
		lc.LaunchEnemy (enemy1, speedLow, "MoveForward 6", true);
		lc.LaunchEnemy (enemy1, speedLow, "MoveForward 7", true);
		lc.LaunchEnemy (enemy1, speedLow, "MoveForward 8", true);

		lc.LaunchEnemy (enemy1, speedLow, "MoveForward 4", true);
		lc.LaunchEnemy (enemy1, speedLow, "MoveForward 5", true);
		lc.LaunchEnemy (enemy1, speedLow, "MoveForward 6", true);
		lc.LaunchEnemy (enemy1, speedLow, "MoveForward 7", true);
		lc.LaunchEnemy (enemy1, speedLow, "MoveForward 8", true);

		lc.Wait (2);
		// After this enemy4 launch, the enemy2 launches are paired on labels stepping outward
		// around 6: 5 and 7, 4 and 8, and so on out to 1 and 11. Each pair is one Wait(1) after
		// the last.
		lc.LaunchEnemy (enemy4, speedVLow, "MoveForward 6", false);
		lc.Wait (3);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 6", false);

		lc.Wait (1);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 5", false);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 7", false);

		lc.Wait (1);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 4", false);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 8", false);

		lc.Wait (1);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 3", false);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 9", false);

		lc.Wait (1);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 2", false);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 10", false);

		lc.Wait (1);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 1", false);
		lc.LaunchEnemy (enemy2, speedVLow, "MoveForward 11", false);

		// The last two enemy4 launches are 3 apart. Wave3's Wait values add up to 16.
		lc.Wait (3);
		lc.LaunchEnemy (enemy4, speedVLow, "Snaking 1", false);
		
		lc.Wait (3);
		lc.LaunchEnemy (enemy4, speedVLow, "Snaking 2", false);


	}
}
