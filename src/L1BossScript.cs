using UnityEngine;

public class L1BossScript : MonoBehaviour {
	
	public GameObject enemy1;
	public GameObject BG;
	
	private GameObject levelController;
	private LevelControllerScript lc;
	
	// Use this for initialization
	void Start () {
		
		// The level controller is parented to this stage object, so destroying the stage also
		// removes it.
		levelController = Instantiate(Resources.Load<GameObject>("Levels/LevelController"), transform.position, transform.rotation);
		levelController.transform.parent = gameObject.transform;
		// The calls below read as a queued script for LevelControllerScript, run in the order
		// written; reordering them changes the stage flow.
		lc = levelController.GetComponent<LevelControllerScript>();

// LEVEL INSTRUCTIONS
		
		//Changes Background
		lc.LoadBackground(BG);
		
		//Play music
		lc.PlayMusic(10);

		//Wait(seconds)
		lc.Wait(1f);
		
		//Show ship select frame
		lc.PlayerEquipSelectedFrame();
		
		//Wait 1.5 seconds
		lc.Wait(1.5f);
		
		//Display Message center @ x0 y0
		lc.DisplayMessage("Warning! \n Battleship 'Icarus'\n approaching", 5f, 0f, 0f);
		
		//Launch boss
		lc.LaunchEnemy(enemy1, 18f, "Boss 1A", "Boss 1B", false);
		
		//Wait(seconds)
		lc.Wait(2f);
				
		//Enable player weapons
		lc.PlayerEnableWeapons();
		
		//Wait until all enemies are destroyed
		lc.WaitUntilNoEnemies();

		//Wait(seconds)
		lc.Wait(3f);
		
		//Display Message @ x0.5 y0.5
		lc.DisplayMessage("Aldaran Space \n cleared!", 4f, 0.5f, 0.5f);

		//Wait(seconds)
		lc.Wait(3f);
		
		//Stage completed sequence
		lc.StageCompletedSequence();
		
		//Save Progress
		lc.SaveProgress("World 2", 1);

		// Waits after saving before leaving the stage.
		lc.Wait(4f);
		
		lc.ReturnToLevelSelect();
	}//end Start
}//end cs
