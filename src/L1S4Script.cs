/*
 * Scripts a stage through a LevelControllerScript that Start instantiates from Resources as a
 * child of this object. Start sets background, music, player frame and the Sector 4 title, enables
 * weapons, and runs Wave1, Wave2 and Wave3. It then waits for no enemies, runs completion, saves
 * and returns to level select. Wave1 and Wave2 use fixed path labels, while Wave3 asks the
 * controller for a path on every launch. The calls all run in one pass of Start.
 */
using UnityEngine;

public class L1S4Script : MonoBehaviour {
	private GameObject levelController;
	
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject enemy5;
	public GameObject enemy6;
	public GameObject BG;
	private LevelControllerScript lc;
	/// <summary>
	/// These are static and shared across instances. Only three values are defined here, 10, 14 and
	/// 18, with no speedHigh.
	/// </summary>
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

		lc.DisplayMessage ("Sector 4", 3, 0, 0);
		lc.Wait (1);

		lc.PlayerEnableWeapons ();

		Wave1 ();

		Wave2 ();

		Wave3 ();

		lc.WaitUntilNoEnemies ();
		lc.Wait (3);

		lc.StageCompletedSequence ();
		// Saves stage 5 under World 1, one above the number in the Sector message.
		lc.SaveProgress ("World 1", 5);
		lc.Wait (3);
		lc.ReturnToLevelSelect ();
	}
	
	void Wave1 () {
		
		
		// Only enemy1 launches pass true as the fourth argument in this file.
		lc.LaunchEnemyGroup (enemy1, speedLow, "Circular 3", true, 0.5f, 6);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedLow, "Circular 4", true, 0.5f, 6);

		lc.Wait (2);
		lc.LaunchEnemy (enemy3, speedVLow, "MoveForward 6", false);
		lc.LaunchEnemy (enemy3, speedVLow, "MoveForward 7", false);
		
		lc.Wait (1);
		lc.LaunchEnemy (enemy3, speedVLow, "MoveForward 3", false);

		lc.Wait (1);
		lc.LaunchEnemy (enemy3, speedVLow, "MoveForward 8", false);

		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy2, speedLow, "Circular 1", false, 1.0f, 6);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy4, speedVLow, "Strafing 3", false, 2.0f, 3);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy4, speedVLow, "Strafing 4", false, 2.0f, 3);
		

		
	}
	
	void Wave2 () {
		
		
		// Each of the six steps pairs one enemy1 Circular group, with 0.5f and 6, with one to
		// three other launches. Steps are 2 apart. The labels cycle Circular 1 to 4, then 1 and 2
		// again.
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 1", true, 0.5f, 6);
		lc.LaunchEnemy (enemy5, speedLow, "Snaking 1", false);
		lc.LaunchEnemy (enemy3, speedLow, "Snaking 2", false);
		lc.Wait (2);
		
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 2", true, 0.5f, 6);
		lc.LaunchEnemy (enemy5, speedLow, "Snaking 2", false);
		lc.Wait (2);
		
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 3", true, 0.5f, 6);
		lc.LaunchEnemy (enemy6, speedLow, "Snaking 1", false);
		lc.Wait (2);

		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 4", true, 0.5f, 6);
		lc.LaunchEnemy (enemy4, speedLow, "Snaking 1", false);
		lc.LaunchEnemy (enemy6, speedLow, "Snaking 2", false);
		lc.Wait (2);
		
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 1", true, 0.5f, 6);
		lc.LaunchEnemy (enemy6, speedLow, "Strafing 1", false);
		lc.LaunchEnemy (enemy4, speedLow, "Kamikaze 1", false);
		lc.LaunchEnemy (enemy5, speedLow, "Kamikaze 2", false);
		lc.Wait (2);
		
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 2", true, 0.5f, 6);
		lc.LaunchEnemy (enemy6, speedLow, "Strafing 2", false);
		lc.LaunchEnemy (enemy5, speedLow, "Kamikaze 1", false);
		lc.LaunchEnemy (enemy4, speedLow, "Kamikaze 2", false);
		lc.Wait (2);
		

		
	}
	
	void Wave3 () {
		
		// Each pass calls lc.RandomForwardPath once, so every launch gets its own call's result.
		// Counting all four loops plus the lone Wait(2), the Wait values come to 10 + 10 + 2 + 10
		// + 10 = 42.
		for (int i = 0; i < 10; i++) {
			lc.LaunchEnemy (enemy1, speedMedium, lc.RandomForwardPath(), true);
			lc.Wait (1);
		}

		for (int i = 0; i < 10; i++) {
			lc.LaunchEnemy (enemy3, speedLow, lc.RandomForwardPath(), false);
			lc.Wait (1);
		}
		
		lc.Wait (2);
		// Five launches two apart, so this loop and the next each add 10 in Wait values.
		for (int i = 0; i < 5; i++) {
			lc.LaunchEnemy (enemy4, speedLow, lc.RandomForwardPath(), false);
			lc.Wait (2);
		}
		
		for (int i = 0; i < 5; i++) {
			lc.LaunchEnemy (enemy6, speedVLow, lc.RandomForwardPath(), false);
			lc.Wait (2);
		}

	}
	

}
