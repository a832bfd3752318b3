/*
 * Sets up a stage by creating the LevelController prefab from Resources under this object and
 * feeding its script a fixed series of calls. The calls cover background, music, player frame, the
 * Sector 5 title and weapon enabling, then three waves, then the no-enemies wait, completion, save
 * and return to level select. Wave3 draws its paths from lc.RandomForwardPath rather than fixed
 * labels. Everything is issued in one pass of Start, in order.
 */
using UnityEngine;

public class L1S5Script : MonoBehaviour {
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
	/// These are static, so one copy serves every instance. Values rise from 8 for speedHigh to 18
	/// for speedVLow.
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
		
		lc.DisplayMessage ("Sector 5", 3, 0, 0);
		lc.Wait (1);
		
		lc.PlayerEnableWeapons ();

		Wave1 ();

		Wave2 ();

		Wave3 ();

		lc.WaitUntilNoEnemies ();
		lc.Wait (3);
		
		lc.StageCompletedSequence ();
		// Saves stage 6 under World 1, one above the number in the Sector message.
		lc.SaveProgress ("World 1", 6);
		lc.Wait (3);
		lc.ReturnToLevelSelect ();
	}
	
	/// <summary>
	/// The enemy1 groups here use speedHigh with 0.2f and 6. The enemy3 and enemy2 launches on
	/// FwdRetreat 1 to 4 go out in pairs, with no Wait inside a pair.
	/// </summary>
	void Wave1 () {
		

		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 3", true, 0.2f, 6);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 4", true, 0.2f, 6);
		
		lc.Wait (2);
		lc.LaunchEnemy (enemy3, speedLow, "FwdRetreat 1", false);
		lc.LaunchEnemy (enemy3, speedLow, "FwdRetreat 2", false);
		
		lc.Wait (1);
		lc.LaunchEnemy (enemy2, speedLow, "FwdRetreat 3", false);
		lc.LaunchEnemy (enemy2, speedLow, "FwdRetreat 4", false);

		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 1", true, 0.2f, 6);
	
		lc.Wait (2);
		// The two Strafing groups differ: enemy4 at speedMedium with 2.0f, and enemy2 at speedLow
		// with 3.0f.
		lc.LaunchEnemyGroup (enemy4, speedMedium, "Strafing 3", false, 2.0f, 3);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy2, speedLow, "Strafing 4", false, 3.0f, 3);
		


	}
	
	/// <summary>
	/// Six steps two apart, each issuing one enemy1 group and two other launches together. The
	/// groups cycle through Circular 1 to 4, then 1 and 2. In this method enemy4 always gets
	/// speedMedium, while enemy5 and enemy6 get speedLow.
	/// </summary>
	void Wave2 () {
		
		
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 1", true, 0.2f, 6);
		lc.LaunchEnemy (enemy5, speedLow, "Snaking 1", false);
		lc.LaunchEnemy (enemy4, speedMedium, "Snaking 2", false);
		lc.Wait (2);
		
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 2", true, 0.2f, 6);
		lc.LaunchEnemy (enemy4, speedMedium, "Snaking 1", false);
		lc.LaunchEnemy (enemy5, speedLow, "Snaking 2", false);
		lc.Wait (2);
		
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 3", true, 0.2f, 6);
		lc.LaunchEnemy (enemy6, speedLow, "Snaking 1", false);
		lc.LaunchEnemy (enemy4, speedMedium, "Snaking 1", false);
		lc.Wait (2);
		
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 4", true, 0.2f, 6);
		lc.LaunchEnemy (enemy6, speedLow, "Snaking 2", false);
		lc.LaunchEnemy (enemy4, speedMedium, "Snaking 1", false);
		lc.Wait (2);
		
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 1", true, 0.2f, 6);
		lc.LaunchEnemy (enemy6, speedLow, "Strafing 1", false);
		lc.LaunchEnemy (enemy4, speedMedium, "Kamikaze 1", false);

		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Circular 2", true, 0.2f, 6);
		lc.LaunchEnemy (enemy6, speedLow, "Strafing 2", false);
		lc.LaunchEnemy (enemy4, speedMedium, "Kamikaze 2", false);
		lc.Wait (2);
		

		
		
	}
	
	/// <summary>
	/// Each launch makes its own lc.RandomForwardPath call. The loops' Wait values come to 10, 15,
	/// 7.5 and 15, plus the lone Wait(2), for 49.5 in all.
	/// </summary>
	void Wave3 () {
		
		for (int i = 0; i < 10; i++) {
			lc.LaunchEnemy (enemy1, speedMedium, lc.RandomForwardPath(), true);
			lc.Wait (1);
		}
		
		for (int i = 0; i < 10; i++) {
			lc.LaunchEnemy (enemy3, speedMedium, lc.RandomForwardPath(), false);
			lc.Wait (1.5f);
		}
		
		lc.Wait (2);
		for (int i = 0; i < 5; i++) {
			lc.LaunchEnemy (enemy4, speedMedium, lc.RandomForwardPath(), false);
			lc.Wait (1.5f);
		}
		
		for (int i = 0; i < 5; i++) {
			lc.LaunchEnemy (enemy6, speedVLow, lc.RandomForwardPath(), false);
			lc.Wait (3);
		}
		
	}
	
	
}
