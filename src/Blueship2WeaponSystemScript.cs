/*
 * Controls one enemy ship's weapons on fixed timers. Start replaces each assigned missile mount
 * marker with a homing missile loaded from Resources and parented to the ship. It then starts
 * coroutines that ignite each missile after its own delay and switch on turret tracking after
 * turretDelayTrack. Update runs both turrets through one shared fire window: off for
 * turretDelayFire, on for turretFireDuration, off for turretPauseFire, then repeating. It pushes
 * the current state into each turret's triggerFire every frame.
 */
using UnityEngine;
using System.Collections;

public class Blueship2WeaponSystemScript : MonoBehaviour {

	public GameObject turretMounted1,turretMounted2;
	public GameObject missileMountedL1,missileMountedL2,missileMountedL3,missileMountedR1,missileMountedR2,missileMountedR3;

	public bool turretTriggerFire1;
	public float turretDelayFire, turretPauseFire, turretFireDuration, turretDelayTrack;
	private float turretTimeToStopFiring, turretTimeToStartFiring;

	private string missileName;
	public float missileDelayFireL1, missileDelayFireL2, missileDelayFireL3, missileDelayFireR1, missileDelayFireR2, missileDelayFireR3;

	private void Start () {
		//Weapon Load
		missileName = "Weapons/Enemy Homing Missile 1";
		if (missileMountedL1 != null) {
			// The mount field is overwritten with the spawned missile, so the null checks and
			// coroutines below refer to the missile rather than the marker.
			missileMountedL1 = MountMissile(missileName, missileMountedL1);
		}
		if (missileMountedL2 != null) {
			missileMountedL2 = MountMissile(missileName, missileMountedL2);
		}
		if (missileMountedL3 != null) {
			missileMountedL3 = MountMissile(missileName, missileMountedL3);
		}
		if (missileMountedR1 != null) {
			missileMountedR1 = MountMissile(missileName, missileMountedR1);
		}
		if (missileMountedR2 != null) {
			missileMountedR2 = MountMissile(missileName, missileMountedR2);
		}
		if (missileMountedR3 != null) {
			missileMountedR3 = MountMissile(missileName, missileMountedR3);
		}

		//FireControl
		turretTimeToStartFiring = turretDelayFire + Time.time;
		turretTimeToStopFiring = turretTimeToStartFiring + turretFireDuration;

		StartCoroutine(WaitAndTrack(turretDelayTrack));

		if (missileMountedL1 != null) {
			StartCoroutine(WaitMissileTriggerFire(missileMountedL1, missileDelayFireL1));
		}
		if (missileMountedL2 != null) {
			StartCoroutine(WaitMissileTriggerFire(missileMountedL2, missileDelayFireL2));
		}
		if (missileMountedL3 != null) {
			StartCoroutine(WaitMissileTriggerFire(missileMountedL3, missileDelayFireL3));
		}
		if (missileMountedR1 != null) {
			StartCoroutine(WaitMissileTriggerFire(missileMountedR1, missileDelayFireR1));
		}
		if (missileMountedR2 != null) {
			StartCoroutine(WaitMissileTriggerFire(missileMountedR2, missileDelayFireR2));
		}
		if (missileMountedR3 != null) {
			StartCoroutine(WaitMissileTriggerFire(missileMountedR3, missileDelayFireR3));
		}
	}
	
	private void Update () {

		//Turret1 and Turret2 triggerfire
		if (Time.time > turretTimeToStartFiring) {
			turretTriggerFire1 = true;
		}
		// This test runs after the start test, so on the closing frame the flag ends false. With a
		// pause of 1 and a duration of 3, a window closing at 15 next fires from 16 to 19.
		if (Time.time > turretTimeToStopFiring) {
			turretTriggerFire1 = false;
			turretTimeToStartFiring = turretPauseFire + Time.time;
			turretTimeToStopFiring = turretTimeToStartFiring + turretFireDuration;
		}

		// Turrets are null-checked every frame, so a destroyed turret simply drops out of the
		// cycle.
		if (turretMounted1 != null) {
			CheckTurretFire(turretTriggerFire1, turretMounted1);
		}
		if (turretMounted2 != null) {
			CheckTurretFire(turretTriggerFire1, turretMounted2);
		}
	}
	
	/// <summary>
	/// The shared flag is copied into the turret every frame, both on and off, so the turret always
	/// follows the current window.
	/// </summary>
	private void CheckTurretFire(bool triggerFire, GameObject turretMounted) {
		if (triggerFire) {
			turretMounted.GetComponent<EnemyTurretWeaponSystemScript>().triggerFire = true;
		}else {
			turretMounted.GetComponent<EnemyTurretWeaponSystemScript>().triggerFire = false;
		}
	}
		
	private IEnumerator WaitMissileTriggerFire(GameObject missile,float waitTime) {
		yield return new WaitForSeconds(waitTime);
		// A missile destroyed during the wait is skipped instead of being ignited.
		if (missile != null) {
			missile.GetComponent<HomingMissileScript>().ignition = true;
		}
	}

	private IEnumerator WaitMissileSetActive(GameObject missile,float waitTime) {
		yield return new WaitForSeconds(waitTime);
		if (missile != null) {
			missile.SetActive(true);
		}
	}

	private IEnumerator WaitAndTrack(float waitTime) {
		// Tracking starts on its own delay, separate from when firing begins.
		yield return new WaitForSeconds(waitTime);
		if (turretMounted1 != null) {
			turretMounted1.GetComponent<EnemyTurretWeaponSystemScript>().ignition = true;
		}
		if (turretMounted2 != null) {
			turretMounted2.GetComponent<EnemyTurretWeaponSystemScript>().ignition = true;
		}
	}

	/// <summary>
	/// Spawns the prefab at the marker's world position and rotation and parents it to the ship so
	/// it moves with the ship.
	/// </summary>
	private GameObject MountMissile(string missile, GameObject MissileMountLocation) {
		GameObject mountedMissile = Instantiate(Resources.Load<GameObject>(missile), MissileMountLocation.transform.position, MissileMountLocation.transform.rotation);
		mountedMissile.transform.parent = gameObject.transform;
		return mountedMissile;
	}

}
