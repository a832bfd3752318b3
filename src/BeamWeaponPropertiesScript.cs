/*
 * While triggerFire is set, spawns a copy of shot at shotSpawn at most once per fireRate seconds,
 * parented to this object and placed on its layer.
 */
using UnityEngine;

public class BeamWeaponPropertiesScript : MonoBehaviour {

	//Weapon's basic properties
	public GameObject shot;
	public Transform shotSpawn;
	public bool triggerFire;
	public float fireRate;
	private float nextFire;
	private GameObject myShot;

	private void Start() {
	}

	private void Update() {
		//If true - fire the weapon
		if (triggerFire) {
			if (Time.time > nextFire) {
				nextFire = Time.time + fireRate;
				//Instantiate projectile
				myShot = Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
				myShot.transform.parent = gameObject.transform;
				myShot.layer = gameObject.layer;
			}
		}
	}

}
