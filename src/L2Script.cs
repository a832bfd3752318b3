/*
 * Builds a whole level in one frame. Start instantiates the level controller from Resources under
 * this object, then enqueues the full script on it: background, music, sector message, enemy
 * waves, completion sequence, saving and the return to level select. The controller then plays the
 * queued events over time, so none of the calls here waits itself.
 */
using UnityEngine;

public class L2Script : MonoBehaviour {

	GameObject levelController;

	public GameObject[] enemyLight;
	public GameObject[] enemyMedium;
	public GameObject[] enemyHeavy;

	public int cycles;
	public int amountLight;
	public int amountMedium;
	public int amountHeavy;

	public float waitLight;
	public float waitMedium;
	public float waitHeavy;
	public float waitCycle;

	public GameObject BG;

	public int musicTrack;

	public string world;
	public int sector;

	LevelControllerScript lc;

	void Start () {

		levelController = Instantiate(Resources.Load<GameObject>("Levels/LevelController"), transform.position, transform.rotation);
		levelController.transform.parent = gameObject.transform;

		lc = levelController.GetComponent<LevelControllerScript>();

		if (BG != null) {
			lc.LoadBackground(BG);
		}

		lc.PlayMusic (musicTrack);
		lc.Wait (1.0f);

		lc.PlayerEquipSelectedFrame ();
		lc.Wait (1.5f);

		// Start Level
		lc.DisplayMessage ("Sector " + sector, 3f, 0f,0f);
		lc.Wait (1.0f);
		lc.PlayerEnableWeapons();

		//Play Back Stuff Here
		Wave1();
		lc.WaitUntilNoEnemies ();

		lc.Wait (3.0f);
		lc.StageCompletedSequence ();

		if (!string.IsNullOrEmpty(world)) {
			// Stores the next sector as the progress value, so sector 3 saves 4 under the world
			// key.
			lc.SaveProgress ("World " + world, (sector + 1));
		} else {
			print ("Not saving progress");
		}

		lc.Wait (3.0f);
		lc.ReturnToLevelSelect ();

	}

	void Wave1(){
		// Enqueues cycles × (amountLight + amountMedium + amountHeavy) random launches, each
		// followed by its own wait. For example, 2 cycles of 3, 1 and 0 give 8 launches. A speed
		// of 0 keeps each prefab's own speed.
		for (int i = 0; i < cycles; i++) {
			for (int j = 0; j < amountLight; j++) {
				lc.LaunchRandomEnemy (enemyLight, 0);
				lc.Wait (waitLight);
			}

			for (int k = 0; k < amountMedium; k++) {
				lc.LaunchRandomEnemy (enemyMedium, 0);
				lc.Wait (waitMedium);
			}

			for (int l = 0; l < amountHeavy; l++) {
				lc.LaunchRandomEnemy (enemyHeavy, 0);
				lc.Wait (waitHeavy);
			}

			lc.Wait (waitCycle);
		}

	}

	void Wave2(){
		
	}

	void Wave3(){
		
	}
}
