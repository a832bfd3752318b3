/*
 * Creates a LevelController from Resources as a child and gives it a fixed test run in order:
 * launch one enemy, complete the stage, save progress as "World 1", 5, wait, and return to level
 * select.
 */
using UnityEngine;

public class TestLevelScript : MonoBehaviour {
		
	private GameObject levelController;
	public GameObject enemy1,enemy2,enemy3,item1;
	
	private LevelControllerScript lc;
	
	private static float speedLow = 14;
	
	void Start () {
		levelController = Instantiate (Resources.Load<GameObject>("Levels/LevelController"), transform.position, transform.rotation);
		levelController.transform.parent=gameObject.transform;
		lc = levelController.GetComponent<LevelControllerScript>();
		
		lc.LaunchEnemy(enemy1,speedLow, "Circular 1",false);
		lc.StageCompletedSequence();
		lc.SaveProgress("World 1",5);
		lc.Wait(3.0f);
		lc.ReturnToLevelSelect();
	}
}
