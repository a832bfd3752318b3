/*
 * Moves an enemy along one or two named LeanTween splines and keeps the game controller's shared
 * enemy counter in step. Start finds the controller and increments counterEnemy unless
 * doNotIncrementEnemyCounter is set, then looks up the path under "[LeanTween Paths]". With only
 * path set, finishing the spline removes the enemy; with both set, finishing hands over to
 * MoveToPath2, which loops the second spline. A path that cannot be found removes the enemy at
 * once, and RemoveFromGame decrements the counter before destroying.
 */
using UnityEngine;

public class GenericAIScript : MonoBehaviour {

	public bool doNotIncrementEnemyCounter;

	public float speed;
	public GameObject ltPath;
	public GameObject ltPath2;
	public string path;
	public string path2;
	public bool orientToPath;
	public enum ActionType{
		None,
		DisplayMessage
	}
	public ActionType finalAction;
	private GameObject gameController;
	public int scorePoints;
	public int credits;
	
	// Use this for initialization
	void Start () {
		gameController = GameObject.Find("[GameController]");
		// When the controller is not found, the counter is not incremented.
		if(gameController == null){
			print("GenericAIscript: " + gameController + " not found");
		}
		else if(doNotIncrementEnemyCounter==false){
			gameController.GetComponent<GameControllerScript>().counterEnemy++;
		}
		
		// When path is empty, neither branch runs, so the object gets no tween and stays where it
		// was placed.
		if(path.Length!=0 && path2.Length==0){
			ltPath = GameObject.Find("[LeanTween Paths]/"+path);
			if(ltPath!=null){
				// One linear pass at the given speed, then RemoveFromGame drops the counter and
				// destroys the enemy.
				LeanTween.moveSpline(gameObject, ltPath.GetComponent<LeanTweenPath>().vec3, speed).setEase(LeanTweenType.linear).setOrientToPath2d(orientToPath).setOnComplete(RemoveFromGame);
			}
			else{
				print("Path not found: "+path);
				RemoveFromGame();
			}
		}
		else if(path.Length!=0 && path2.Length!=0){
			ltPath = GameObject.Find("[LeanTween Paths]/"+path);
			if(ltPath!=null){
				// No removal here: completion starts the second path instead.
				LeanTween.moveSpline(gameObject, ltPath.GetComponent<LeanTweenPath>().vec3, speed).setEase(LeanTweenType.linear).setOrientToPath2d(orientToPath).setOnComplete(MoveToPath2);
			}
			else{
				print("Path not found: "+path);
				RemoveFromGame();
			}
		}
		
	}
	
	private void MoveToPath2(){
		ltPath2 = GameObject.Find("[LeanTween Paths]/"+path2);
		if(ltPath2!=null){
			// setRepeat(-1) repeats indefinitely, so the path never ends this enemy; something
			// else has to destroy it.
			LeanTween.moveSpline(gameObject, ltPath2.GetComponent<LeanTweenPath>().vec3, speed).setEase(LeanTweenType.linear).setOrientToPath2d(orientToPath).setRepeat(-1);
		}
		else{
			print("Path2 not found: "+path2);
			RemoveFromGame();
		}
		
	}
	
	public void IncrementPlayerScore(){
		
	}
	
	public void IncrementPlayerCredits(){
		gameController.GetComponent<GameControllerScript>().IncrementGameCredits(credits);
	}
	
	public void DecrementEnemyCounter(){
		// Checks the same flag as Start, so only enemies that were counted are uncounted.
		if(doNotIncrementEnemyCounter==false){
			gameController.GetComponent<GameControllerScript>().counterEnemy--;
		}
	}
	
	public void DestroyGameObject(){
		// finalAction adds an effect before destruction; this path does not touch the enemy
		// counter.
		switch(finalAction){
		case ActionType.None:
			break;     
		case ActionType.DisplayMessage:
			GameObject levelObject;
 			// Looks up the instantiated LevelController by the "(Clone)" name Unity gives copies,
 			// then shows a 3-second message at this enemy's position.
 			levelObject = GameObject.Find("LevelController(Clone)");
		 	if(levelObject != null){
		 		LevelControllerScript levelController = levelObject.GetComponent<LevelControllerScript>();
				levelController.DisplayMessage("Generic AI talking", 3f, transform.position.x, transform.position.y);
			}
			print("testing..");
			break;
		}
	    SelfDestruct();		
	}
	
	/// <summary>
	/// Used both at the end of a one-path run and when a path lookup fails.
	/// </summary>
	void RemoveFromGame(){
		DecrementEnemyCounter();		
		SelfDestruct();
	}
	
	public void SelfDestruct(){
		Destroy(gameObject);
	}
}
