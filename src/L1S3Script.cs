/*
 * Issues one stage as a fixed call sequence to a LevelControllerScript that Start loads from
 * Resources and parents under this object. After background, music, player frame, the Sector 3
 * title and weapon enabling, it runs Wave1, Wave2 and Wave3. It ends by waiting for no enemies,
 * running the completion sequence, saving progress and returning to level select. Start is an
 * ordinary method, so the whole sequence is issued in one pass, and any timing between launches
 * rests on the controller working through the calls in order.
 */
using UnityEngine;

public class L1S3Script : MonoBehaviour {
	private GameObject levelController;

	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject enemy5;
	public GameObject enemy6;
	public GameObject BG;
	private LevelControllerScript lc;
	private float nextEvent;
	private float eventRate;
	/// <summary>
	/// These are static, shared by all instances of this class. They range from 8 for speedHigh to
	/// 18 for speedVLow.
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

		lc.DisplayMessage ("Sector 3", 3, 0, 0);
		lc.Wait (1);

		lc.PlayerEnableWeapons ();

		Wave1 ();
		
		Wave2 ();
		
		Wave3 ();
		
		lc.WaitUntilNoEnemies ();
		lc.Wait (3);

		lc.StageCompletedSequence ();
		// Saves stage 4 under World 1, one above the number in the Sector message.
		lc.SaveProgress ("World 1", 4);
		lc.Wait (3);
		lc.ReturnToLevelSelect ();
	}
	
	/// <summary>
	/// Alternates enemy1 Circular groups with enemy3 or enemy4 launches, two apart except for a 4
	/// before the second half. In that second half the last argument of the enemy1 groups doubles
	/// from 6 to 12 and the interval argument from 0.1f to 0.2f. The Wait values total 16.
	/// </summary>
	void Wave1 () {


		lc.LaunchEnemy (enemy3, speedMedium, "Kamikaze 1", false);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 1", true, 0.1f, 6);
		lc.Wait (2);
		lc.LaunchEnemy (enemy3, speedMedium, "Kamikaze 2", false);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 2", true, 0.1f, 6);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy4, speedVLow, "Strafing 1", false, 1.5f, 3);



		lc.Wait (4);
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 1", true, 0.2f, 12);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy4, speedVLow, "Strafing 2", false, 1.5f, 3);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedMedium, "Circular 2", true, 0.2f, 12);

	}
	
	void Wave2 () {

		// Wave2 opens with two enemy1 Kamikaze groups, each with a last argument of 10, three
		// apart.
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Kamikaze 1", true, 0.1f, 10);
		lc.Wait (3);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Kamikaze 2", true, 0.1f, 10);

		lc.Wait (1);
		// Both enemy4 groups are issued together with no Wait between them, on Kamikaze 3 and 4
		// with 2.5f and 3.
		lc.LaunchEnemyGroup (enemy4, speedMedium, "Kamikaze 3", false, 2.5f, 3);
		lc.LaunchEnemyGroup (enemy4, speedMedium, "Kamikaze 4", false, 2.5f, 3);
		lc.Wait (2);
		lc.LaunchEnemy (enemy5, speedLow, "Circular 1", false);
		lc.LaunchEnemy (enemy5, speedLow, "Circular 2", false);
		lc.Wait (2);

		// Four enemy1 groups go out with no Wait between them, one for each Kamikaze label 1 to 4,
		// each with 0.1f and 3.
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Kamikaze 3", true, 0.1f, 3);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Kamikaze 4", true, 0.1f, 3);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Kamikaze 1", true, 0.1f, 3);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Kamikaze 2", true, 0.1f, 3);
		lc.Wait (2);
		// Four rounds of paired enemy3 launches on MoveForward 1 and 11 are spaced three apart.
		// Wave2's Wait values add up to 25.
		lc.LaunchEnemy (enemy3, speedLow, "MoveForward 1", false);
		lc.LaunchEnemy (enemy3, speedLow, "MoveForward 11", false);
		lc.Wait (3);
		lc.LaunchEnemy (enemy3, speedLow, "MoveForward 1", false);
		lc.LaunchEnemy (enemy3, speedLow, "MoveForward 11", false);
		lc.Wait (3);
		lc.LaunchEnemy (enemy3, speedLow, "MoveForward 1", false);
		lc.LaunchEnemy (enemy3, speedLow, "MoveForward 11", false);
		lc.Wait (3);
		lc.LaunchEnemy (enemy3, speedLow, "MoveForward 1", false);
		lc.LaunchEnemy (enemy3, speedLow, "MoveForward 11", false);
		lc.Wait (2);
		lc.LaunchEnemy (enemy5, speedLow, "Circular 1", false);
		lc.LaunchEnemy (enemy5, speedLow, "Circular 2", false);
		lc.Wait (2);

		lc.LaunchEnemyGroup (enemy1, speedHigh, "Kamikaze 1", true, 0.1f, 10);
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy1, speedHigh, "Kamikaze 2", true, 0.1f, 10);

		
	}
	
	/// <summary>
	/// Only this wave launches enemy2, and here enemy2 gets true as the fourth argument, just like
	/// enemy1 does in this file. Seven enemy2 launches with six Wait(0.5f) between them use 3 in
	/// Wait values.
	/// </summary>
	void Wave3 () {
		lc.LaunchEnemy (enemy2, speedMedium, "MoveForward 4", true);
		lc.Wait (0.5f);
		lc.LaunchEnemy (enemy2, speedMedium, "MoveForward 3", true);
		lc.Wait (0.5f);
		lc.LaunchEnemy (enemy2, speedMedium, "MoveForward 6", true);
		lc.Wait (0.5f);
		lc.LaunchEnemy (enemy2, speedMedium, "MoveForward 8", true);
		lc.Wait (0.5f);
		lc.LaunchEnemy (enemy2, speedMedium, "MoveForward 5", true);
		lc.Wait (0.5f);
		lc.LaunchEnemy (enemy2, speedMedium, "MoveForward 2", true);
		lc.Wait (0.5f);
		lc.LaunchEnemy (enemy2, speedMedium, "MoveForward 3", true);
		// Shares the last step of the enemy2 run with no Wait before it.
		lc.LaunchEnemy (enemy5, speedVLow, "MoveForward 6", false);
		
		lc.Wait (2);
		lc.LaunchEnemy (enemy5, speedVLow, "MoveForward 4", false);
		lc.LaunchEnemy (enemy5, speedVLow, "MoveForward 8", false);

		lc.Wait (2);
		lc.LaunchEnemy (enemy6, speedVLow, "MoveForward 3", false);
		lc.LaunchEnemy (enemy6, speedVLow, "MoveForward 9", false);
		
		lc.Wait (2);
		lc.LaunchEnemyGroup (enemy2, speedMedium, "Circular 3", true, 0.2f, 8);
		
		lc.Wait (4);
		lc.LaunchEnemyGroup (enemy2, speedMedium, "Circular 4", true, 0.2f, 8);
		
		lc.Wait (4);
		lc.LaunchEnemy (enemy6, speedVLow, "MoveForward 3", false);
		lc.LaunchEnemy (enemy6, speedVLow, "MoveForward 9", false);
		
		lc.Wait (3);
		// The enemy3 groups take false with 1.0f and 3, while the enemy2 groups just above take
		// true with 0.2f and 8.
		lc.LaunchEnemyGroup (enemy3, speedMedium, "Circular 3", false, 1.0f, 3);
		
		lc.Wait (3);
		lc.LaunchEnemyGroup (enemy3, speedMedium, "Circular 4", false, 1.0f, 3);

		// Issued right after the Circular 4 group with nothing between them. Wave3's Wait values
		// total 25.
		lc.LaunchEnemy (enemy6, speedVLow, "MoveForward 6", false);
		
		lc.Wait (2);
		lc.LaunchEnemy (enemy6, speedVLow, "MoveForward 4", false);
		lc.LaunchEnemy (enemy6, speedVLow, "MoveForward 8", false);
	}
}
