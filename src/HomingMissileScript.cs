/*
 * A missile that stays inert until ignition is set, then thrusts forward and, after an optional
 * delay, steers toward the first object with a given tag for a limited time. Awake disables its
 * collider and picks a layer by missileType. Update triggers IgniteMissile once, turns the child
 * lockOnTarget to face the target and reads that child's local angle to decide which way to turn.
 * WaitAndTrack turns trackTargetDuration from a length into an absolute end time.
 */
using UnityEngine;
using System.Collections;

public class HomingMissileScript : MonoBehaviour {
	
	public enum MissileType{enemyNormal, enemyHeavy, player};
	
	public GameObject lockOnTarget;
	public GameObject exhaust;

	private GameObject target;
	public MissileType missileType;
	public float speed;
	public float turningRate;
	public float delayTrack;
	public string targetTagName;
	public float lifetime;
	public float trackTargetDuration;
	public bool ignition;
	public AudioClip launchSound;
	
	private GameObject soundBox;
	private bool thrusterOn;
	private bool trackTarget;
	
	void Awake (){

		
		// Uses BoxCollider2D when there is one; otherwise it expects a CircleCollider2D.
		if(GetComponent<BoxCollider2D>()){
			GetComponent<BoxCollider2D>().enabled = false;
		}
		else{
			GetComponent<CircleCollider2D>().enabled = false;
		}
		
			
		if(missileType==MissileType.enemyNormal){
			gameObject.layer = 16;
		}
		else if(missileType==MissileType.enemyHeavy){
			gameObject.layer = 14;
		}
		else{
			gameObject.layer = 10;
		}
		
		
		soundBox = GameObject.Find("[Sound]");
		audio.volume = soundBox.GetComponent<SoundBoxScript>().GetVolume();
	}
	
	void Update () {
		
		if(ignition==true){
			IgniteMissile();
			if(launchSound!=null){
				audio.PlayOneShot(launchSound);
			}
			// Cleared so ignition and the launch sound happen only once.
			ignition=false;
		}
		
		if(target!=null){
			Vector3 targetDirection = target.transform.position - lockOnTarget.transform.position;
		  
			// Atan2(x, y) measures clockwise from +Y; a target straight to the right gives 90, and
			// the turn about Vector3.back points lockOnTarget's up toward it.
			float angle = Mathf.Atan2(targetDirection.x, targetDirection.y) * Mathf.Rad2Deg;
			
			lockOnTarget.transform.rotation = Quaternion.AngleAxis( angle, Vector3.back );
		}
		
		// trackTarget is set only by WaitAndTrack, which runs only when delayTrack is above 0, so
		// with zero delay the missile flies straight.
		if(trackTarget==true && target!= null && Time.time<trackTargetDuration){
			// A local angle below 180 means the target is counter-clockwise, so the missile turns
			// positive; above 180 it turns clockwise; exactly 0 or 180 leaves the heading
			// unchanged.
			if(lockOnTarget.transform.localEulerAngles.z == 0){
			}
			else if(lockOnTarget.transform.localEulerAngles.z < 180){
			transform.Rotate( 0, 0, Time.deltaTime * turningRate);
			}
			else if(lockOnTarget.transform.localEulerAngles.z > 180){
			transform.Rotate( 0, 0, Time.deltaTime * -turningRate );
			}
		}
		
		if(thrusterOn == true){
		// Pushes along the missile's current facing every frame, so turning also changes the
		// direction of thrust.
		GetComponent<Rigidbody2D>().AddForce(gameObject.transform.up*speed); 
		}
		
	}
	
	void IgniteMissile(){
		target = GameObject.FindWithTag(targetTagName);
		exhaust.SetActive(true);
		if(GetComponent<BoxCollider2D>()){
			GetComponent<BoxCollider2D>().enabled = true;
		}
		else{
			GetComponent<CircleCollider2D>().enabled = true;
		}
		thrusterOn = true;
		if(delayTrack>0){
			StartCoroutine(WaitAndTrack(delayTrack));
		}
		
		// Detached so the missile stops moving with its launcher.
		transform.parent = null;
	}//end IgniteMissile
	
	IEnumerator WaitAndTrack(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		trackTarget = true;
		// For example, a duration of 2 with the wait ending at Time.time 10.5 allows tracking
		// until 12.5.
		trackTargetDuration +=Time.time;
	}
}//end cs
