/*
 * Controls a ship's gun, two turrets and up to six missiles on timers. Start sets separate fire
 * windows for the gun and for the turrets and schedules turret tracking. It also replaces each
 * assigned missile mount marker with a missile from Resources that ignites after its own delay.
 * Every frame, Update advances each window, on for its fire duration and then off for its pause.
 * It writes the resulting flag into the gun's GunScript and each turret's triggerFire.
 */
using UnityEngine;
using System.Collections;

public class Blueship3WeaponSystemScript : MonoBehaviour {

	public GameObject gunMounted1;
	public float gunDelayFire, gunPauseFire, gunFireDuration;
	public bool gunTriggerFire1;
	private float gunTimeToStopFiring, gunTimeToStartFiring;

	public GameObject turretMounted1,turretMounted2;
	public bool turretTriggerFire1;
	public float turretDelayFire, turretPauseFire, turretFireDuration, turretDelayTrack;
	private float turretTimeToStopFiring, turretTimeToStartFiring;

	private string missileName;
	public float missileDelayFireL1, missileDelayFireL2, missileDelayFireL3, missileDelayFireR1, missileDelayFireR2, missileDelayFireR3;
	public GameObject missileMountedL1,missileMountedL2,missileMountedL3,missileMountedR1,missileMountedR2,missileMountedR3;

	private void Start () {
		//FireControl
		gunTimeToStartFiring = gunDelayFire + Time.time;
		gunTimeToStopFiring = gunTimeToStartFiring + gunFireDuration;

		turretTimeToStartFiring = turretDelayFire + Time.time;
		turretTimeToStopFiring = turretTimeToStartFiring + turretFireDuration;

		// Tracking starts on its own delay, regardless of when the turrets begin firing.
		StartCoroutine(WaitAndTrack(turretDelayTrack));

		//Weapon Load
		missileName = "Weapons/Enemy Dumb Missile 1";
		if (missileMountedL1 != null) {
			// The mount field now holds the spawned missile, which the null checks and coroutines
			// below use.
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
		//Gun1 triggerfire
		if (Time.time > gunTimeToStartFiring) {
			gunTriggerFire1 = true;
		}
		// The stop test runs after the start test, so the closing frame leaves the gun off. The
		// next window begins gunPauseFire seconds after that frame; with a pause of 1, a window
		// closing at 8 reopens at 9.
		if (Time.time > gunTimeToStopFiring) {
			gunTriggerFire1 = false;
			gunTimeToStartFiring = gunPauseFire + Time.time;
			gunTimeToStopFiring = gunTimeToStartFiring + gunFireDuration;
		}
		// The gun is null-checked every frame, so a destroyed gun drops out while the timers keep
		// running.
		if (gunMounted1 != null) {
			CheckGunFire(gunTriggerFire1, gunMounted1);
		}
		
		//Turret triggerfire
		if (Time.time > turretTimeToStartFiring) {
			turretTriggerFire1 = true;
		}
		// Both turrets share one flag and one window, separate from the gun's, so they fire and
		// pause together.
		if (Time.time > turretTimeToStopFiring) {
			turretTriggerFire1 = false;
			turretTimeToStartFiring = turretPauseFire + Time.time;
			turretTimeToStopFiring = turretTimeToStartFiring + turretFireDuration;
		}
		
		if (turretMounted1 != null) {
			CheckTurretFire(turretTriggerFire1, turretMounted1);
		}
		if (turretMounted2 != null) {
			CheckTurretFire(turretTriggerFire1, turretMounted2);
		}

	}
	
	/// <summary>
	/// The flag is written every frame, so the gun follows the window both on and off.
	/// </summary>
	private void CheckGunFire(bool triggerFire, GameObject gunMounted) {
		if (triggerFire) {
			gunMounted.GetComponent<GunScript>().triggerFire = true;
		}else {
			gunMounted.GetComponent<GunScript>().triggerFire = false;
		}
	}

	private IEnumerator WaitAndTrack(float waitTime) {
		// Ignition is set only on turrets still present after the wait.
		yield return new WaitForSeconds(waitTime);
		if (turretMounted1 != null) {
			turretMounted1.GetComponent<EnemyTurretWeaponSystemScript>().ignition = true;
		}
		if (turretMounted2 != null) {
			turretMounted2.GetComponent<EnemyTurretWeaponSystemScript>().ignition = true;
		}
	}
	
	/// <summary>
	/// Pushes the shared turret flag into the turret each frame, both on and off.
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
		// A missile destroyed before its delay runs out is skipped.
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

	/// <summary>
	/// Spawned at the marker's world position and rotation and parented to the ship, so it moves
	/// with the ship.
	/// </summary>
	private GameObject MountMissile(string missile, GameObject MissileMountLocation) {
		GameObject mountedMissile = Instantiate(Resources.Load<GameObject>(missile), MissileMountLocation.transform.position, MissileMountLocation.transform.rotation);
		mountedMissile.transform.parent = gameObject.transform;
		return mountedMissile;
	}

}
