using UnityEngine;

/// <summary>
/// Fires the shot prefab every fireRate seconds while triggerFire is on, with no aiming.
/// </summary>
public class EnemyGunPropertiesScript : MonoBehaviour {
	
	public GameObject shot;
	public Transform shotSpawn;
	public GameObject muzzleFlash;
	
	public bool triggerFire;		// Allows to switch the turret on or off
	public float fireRate;			// 0.2 is okay. given in seconds
	private float nextFire;			// To set the nest time to fire.
	
	private GameObject myShot;
	private GameObject myMuzzleFlash;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if ( triggerFire && Time.time > nextFire) {
			nextFire = Time.time + fireRate;
			// Shots are children of the gun and move with it.
			myShot = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
			myShot.transform.parent = gameObject.transform;
			// Layer 15 marks these as enemy shots for collision filtering.
			myShot.layer = 15;
			if (muzzleFlash != null) {
				myMuzzleFlash = Instantiate(muzzleFlash, shotSpawn.position, shotSpawn.rotation);	
				myMuzzleFlash.transform.parent = gameObject.transform;
			}
		}
	}
}
