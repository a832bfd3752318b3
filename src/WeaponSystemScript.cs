/// <summary>
/// Weapon system script.
/// </summary>
using UnityEngine;

/// <summary>
/// Mounts guns, turrets and missiles at Start, then copies the fire flags onto every mounted weapon
/// each frame.
/// </summary>
public class WeaponSystemScript : MonoBehaviour
{

	public bool triggerFire1;
	public string[] gunName;
	public GameObject[] gunMountLocation;
	public GameObject[] gunMounted;
	public bool turretTriggerFire1;
	public string[] turretName;
	public GameObject[] turretMountLocation;
	public GameObject[] turretMounted;
	public string[] missileName;
	public GameObject[] missileMountLocation;
	public GameObject[] missileMounted;
	private int missileCount;

	//Variables for setting weapons at start (it will instatiate the weapons or assign the name of your own prefabs)
	public enum SetupType { ByName, ByInstance }
	public SetupType setupType;


	private bool weaponsDisabled;

	void Start ()
	{
		
		// ByName fills slot i from the prefab in name[i] at mount location i, so each location
		// array must be at least as long as its name array. An empty gun or turret name leaves
		// that slot null.
		// ByInstance keeps the assigned arrays and only counts the missiles.
		if (setupType == SetupType.ByName) {
			
			gunMounted = new GameObject[gunName.Length];
			for (int i = 0; i < gunName.Length; i++) {
				if (gunName [i].Length > 0) {
					gunMounted [i] = MountGun (gunName [i], gunMountLocation [i]);
				}
			}
			
			//instantiate turrets and store their references in turretMounted array
			turretMounted = new GameObject[turretName.Length];
			for (int i = 0; i < turretName.Length; i++) {
				if (turretName [i].Length > 0) {
					turretMounted [i] = MountGun (turretName [i], turretMountLocation [i]);
				}
			}
			
			//instantiate missiles and store their references in missileMounted array
			missileCount = 0;
			missileMounted = new GameObject[missileName.Length];
			for (int i = 0; i < missileName.Length; i++) {
				if (missileName [i].Length > 0) {
					missileMounted [missileCount] = MountGun (missileName [i], missileMountLocation [i]);
					// Filled slots are packed from index 0, and missiles fire from index count-1
					// downward.
					missileCount = missileCount + 1;
				}
			}
		} else {
			missileCount = 0;
			for (int i = 0; i < missileMounted.Length; i++) {
				if (missileMounted [i] != null) {
					missileCount = missileCount + 1;
				}
			}
		}
	}
	
	void Update ()
	{	
		//set guns fire
		for (int i = 0; i < gunMounted.Length; i++) {
			if (gunMounted [i] != null) {
				CheckGunFire (triggerFire1, gunMounted [i]);
			}
		}
		
		//set turret "track" or "fire"
		for (int i = 0; i < turretMounted.Length; i++) {
			if (turretMounted [i] != null) {
				CheckTurretFire (turretTriggerFire1, turretMounted [i]);
			}
		}
	}
	
	void CheckGunFire (bool myTriggerFire, GameObject gunMounted)
	{
		// weaponsDisabled overrides the trigger, so disabled guns are forced to false every frame.
		if (myTriggerFire == true && !weaponsDisabled) {
			gunMounted.GetComponent<GunScript> ().triggerFire = true;
		} else {
			gunMounted.GetComponent<GunScript> ().triggerFire = false;
		}
		
	}
	
	void CheckTurretFire (bool myTriggerFire, GameObject turretMounted)
	{
		if (myTriggerFire == true && !weaponsDisabled) {
			turretMounted.GetComponent<TurretWeaponSystemScript> ().triggerFire = true;
		} else {
			turretMounted.GetComponent<TurretWeaponSystemScript> ().triggerFire = false;
		}
	}
	
	public void TriggerMissileFire ()
	{
		// With 3 missiles, calls fire slot 2, then 1, then 0. After that the count is 0 and
		// further calls do nothing.
		if (missileCount > 0 && !weaponsDisabled) {
			missileMounted [missileCount - 1].GetComponent<HomingMissileScript> ().ignition = true;
			missileCount = missileCount - 1;
		}
	}
	
	public void TurretIgnition ()
	{
		
		for (int i = 0; i < turretMounted.Length; i++) {
			if (turretMounted [i] != null) {
				turretMounted [i].GetComponent<TurretWeaponSystemScript> ().ActivateTurret ();
			}
		}
		
	}
	
	
	/// <summary>
	/// Does not clear the trigger flags. Update keeps pushing triggerFire1 and turretTriggerFire1
	/// to the weapons.
	/// </summary>
	public void WeaponDeactivation ()
	{
		for (int i = 0; i < turretMounted.Length; i++) {
			if (turretMounted [i] != null) {
				turretMounted [i].GetComponent<TurretWeaponSystemScript> ().DeActivateTurret ();
			}
		}
		
		for (int i = 0; i < gunMounted.Length; i++) {
			if (gunMounted [i] != null) {
				gunMounted [i].GetComponent<GunScript> ().CancelBeamCharging ();
			}
		}
	}
	
	//Get missile count
	public int ReturnMissileCount ()
	{
		return missileCount;
	}
	
	GameObject MountGun (string gun, GameObject gunMountLocation)
	{
		// The new gun is parented to the mount point's parent, so it is a sibling of the mount
		// point, not its child.
		gunMountLocation.layer = gameObject.layer;
		//mount and let the object be a child of the defined parent
		GameObject gMounted = Instantiate (Resources.Load<GameObject> (gun), gunMountLocation.transform.position, gunMountLocation.transform.rotation);
		gMounted.transform.parent = gunMountLocation.transform.parent;
		return gMounted;
	}
	
	void RemoveAllGuns ()
	{
		// Slots are not cleared. A destroyed object compares equal to null after the frame ends,
		// so Update skips it from then on.
		for (int i = 0; i < gunMounted.Length; i++) {
			Destroy (gunMounted [i]);
		}
	}

	/// <summary>
	/// Disables the weapons. For example, during a cutscene of the player entering a docking bay.
	/// </summary>
	public void DisableWeapons(){
		weaponsDisabled = true;
	}

	/// <summary>
	/// Enables the weapons.
	/// </summary>
	public void EnableWeapons(){
		weaponsDisabled = false;
	}
	
	/// <summary>
	/// Mounts the guns that belong to the given item name.
	/// </summary>
	/// <param name="name">Name.</param>
	public void ProcessItem (string name)
	{
		// Single guns use slot 0 and dual guns use slots 1 and 2, so at least three gun slots and
		// locations are needed. Each known item removes every gun first. An unknown name keeps the
		// current guns.
		switch (name) {

		case "Blaster":
			RemoveAllGuns ();
			gunMounted [0] = MountGun ("Weapons/Player Gun 1A", gunMountLocation [0]);
			break;	//instantiate the first gun
		case "Blaster II":
			RemoveAllGuns ();
			gunMounted [0] = MountGun ("Weapons/Player Gun 1B", gunMountLocation [0]);
			break;	//instantiate the first gun
		case "Blaster III":
			RemoveAllGuns ();
			gunMounted [0] = MountGun ("Weapons/Player Gun 1C", gunMountLocation [0]);
			break;	//instantiate the first gun
		case "Dual Blaster":
			RemoveAllGuns ();
			gunMounted [1] = MountGun ("Weapons/Player Gun 1A", gunMountLocation [1]);
			gunMounted [2] = MountGun ("Weapons/Player Gun 1A (Silent)", gunMountLocation [2]);
			//instantiate the second gun of one of the sides
			break;	//instantiate the first and second gun
		case "Dual Blaster II":
			RemoveAllGuns ();
			gunMounted [1] = MountGun ("Weapons/Player Gun 1B", gunMountLocation [1]);
			gunMounted [2] = MountGun ("Weapons/Player Gun 1B (Silent)", gunMountLocation [2]);
			break;	//instantiate the first and second gun
		case "Dual Blaster III":
			RemoveAllGuns ();
			gunMounted [1] = MountGun ("Weapons/Player Gun 1C", gunMountLocation [1]);
			gunMounted [2] = MountGun ("Weapons/Player Gun 1C (Silent)", gunMountLocation [2]);
			break;	//instantiate the first and second gun
			
		case "Plasma Gun":
			RemoveAllGuns ();
			gunMounted [0] = MountGun ("Weapons/Player Gun 2A", gunMountLocation [0]);
			break;	//instantiate the first gun
		case "Plasma Gun II":
			RemoveAllGuns ();
			gunMounted [0] = MountGun ("Weapons/Player Gun 2B", gunMountLocation [0]);
			break;	//instantiate the first gun
		case "Plasma Gun III":
			RemoveAllGuns ();
			gunMounted [0] = MountGun ("Weapons/Player Gun 2C", gunMountLocation [0]);
			break;	//instantiate the first gun
		case "Dual Plasma":
			RemoveAllGuns ();
			gunMounted [1] = MountGun ("Weapons/Player Gun 2A", gunMountLocation [1]);
			gunMounted [2] = MountGun ("Weapons/Player Gun 2A (Silent)", gunMountLocation [2]);
			//instantiate the second gun of one of the sides
			break;	//instantiate the first and second gun
		case "Dual Plasma II":
			RemoveAllGuns ();
			gunMounted [1] = MountGun ("Weapons/Player Gun 2B", gunMountLocation [1]);
			gunMounted [2] = MountGun ("Weapons/Player Gun 2B (Silent)", gunMountLocation [2]);
			break;	//instantiate the first and second gun
		case "Dual Plasma III":
			RemoveAllGuns ();
			gunMounted [1] = MountGun ("Weapons/Player Gun 2C", gunMountLocation [1]);
			gunMounted [2] = MountGun ("Weapons/Player Gun 2C (Silent)", gunMountLocation [2]);
			break;	//instantiate the first and second gun
		default:
			print ("unknown item");
			break;
		}
		
	}


}
