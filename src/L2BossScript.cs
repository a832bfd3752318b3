/*
 * Runs a boss stage whose content comes from public fields. Start loads the controller prefab
 * under this object, shows a warning built from enemyName, and launches enemy1 once with both boss
 * paths. It enables weapons after a Wait(2), then waits for the field to clear. Finally it shows
 * the cleared message and saves progress only when world is set.
 */
using UnityEngine;

public class L2BossScript : MonoBehaviour {
	private GameObject levelController;
	public GameObject enemy1;
	public string bossPath1;
	public string bossPath2;
	public string enemyName;
	public string stageName;
	public GameObject BG;
	public int musicTrack;
	public string world;
	public int sector;
	
	private LevelControllerScript lc;

	// Use this for initialization
	void Start () {
		levelController = Instantiate(Resources.Load<GameObject>("Levels/LevelController"), transform.position, transform.rotation);
		levelController.transform.parent = this.gameObject.transform;
		
		lc = levelController.GetComponent<LevelControllerScript>();
		
		lc.LoadBackground(BG);
		lc.PlayMusic (musicTrack);
		
		lc.Wait (1);
		lc.PlayerEquipSelectedFrame ();
		lc.Wait (1.5f);

		lc.DisplayMessage ("Warning! \n" + enemyName + "\n approaching", 5.0f, 0f, 0f);
		// Uses the overload taking two path fields, with speed 0.0f.
		lc.LaunchEnemy (enemy1, 0.0f, bossPath1, bossPath2, false);
		lc.Wait (2);
		lc.PlayerEnableWeapons ();
		
		lc.WaitUntilNoEnemies ();
		lc.Wait (3);
		
		lc.DisplayMessage (stageName + "\n cleared!", 4.0f, 0.5f, 0.5f);
		lc.Wait (3);
		
		lc.StageCompletedSequence ();
		// A null or empty world skips saving. Otherwise the key is "World " plus world, so world
		// "2" with sector 3 saves stage 3 under "World 2".
		if (!string.IsNullOrEmpty(world)) {
			lc.SaveProgress ("World " + world, sector);
		}
		else {
			print ("Not saving progress");
		}
		lc.Wait (3);
		lc.ReturnToLevelSelect ();
	}

}
