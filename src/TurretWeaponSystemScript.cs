/*
 * Turns a turret toward the first object with a given tag and fires shots at it on a cooldown.
 * ActivateTurret picks the target and starts tracking, Update aims and fires, and deactivating
 * clears the target and eases the turret back to its rest rotation. The raise and lower calls move
 * the turret image between two sorting layers.
 */
using UnityEngine;

public class TurretWeaponSystemScript : MonoBehaviour {
	public enum GunOwner {enemy, player};

	public GameObject shot;
	public Transform shotSpawn;
	
	public GameObject lockOnTarget;
	public GameObject muzzleFlash;
	
	public GameObject turretImage;
	
	public float turningRate;
	public float fireRate;
	public float accuracy;
	public bool isBeam;

	public string targetTagName;
	public bool triggerFire;
	public bool trackTarget;
	public bool fireAtWill;

	private GameObject target;
	private bool targetLocked;
	private float nextFire;
	private GameObject myShot, myMuzzleFlash;
	
	public GunOwner gunOwner;
	
	public AudioClip muzzleSound;	
	private GameObject soundBox;

	// Use this for initialization
	void Start () {
		soundBox = GameObject.Find("[Sound]");
		audio.volume = soundBox.GetComponent<SoundBoxScript>().GetVolume();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (target != null && trackTarget){
				
			// lockOnTarget points straight at the target each frame; its local z angle then
			// decides the turn, positive below 180 and negative above.
			Vector3 targetDir = target.transform.position - lockOnTarget.transform.position;
			float angle = Mathf.Atan2(targetDir.x, targetDir.y) * Mathf.Rad2Deg;
			lockOnTarget.transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);		
			

			// Lock counts within one frame's turn (at least 1 degree) either side of 0.
			if (Mathf.Abs(Mathf.DeltaAngle(0f, lockOnTarget.transform.localEulerAngles.z)) < Mathf.Max(1f, Time.deltaTime*turningRate)){
				targetLocked = true;
			}else if(lockOnTarget.transform.localEulerAngles.z < 180){
				targetLocked = false;
				// With turningRate 90 and a 0.02 s frame, the turret turns 1.8 degrees per frame,
				// which is also the lock tolerance.
				transform.Rotate(0, 0, Time.deltaTime*turningRate);
			}else if(lockOnTarget.transform.localEulerAngles.z > 180){
				targetLocked = false;
				transform.Rotate(0, 0, -Time.deltaTime*turningRate);
			}			
			
		}
	
		if (target != null && triggerFire && Time.time > nextFire) 
		{
			// fireAtWill fires whenever the cooldown allows; otherwise a shot waits for the lock.
			if(fireAtWill)
			{
				Fire();
			}
			else
			{
				if (targetLocked)
				{
					Fire();
				}
			}
		}

	}
	
	void Fire()
	{
		// fireRate is the number of seconds between shots, not shots per second.
		nextFire = Time.time + fireRate;		
			// Each shot is rotated by a random spread of up to accuracy degrees either way.
			myShot = Instantiate (shot, shotSpawn.position, shotSpawn.rotation * Quaternion.Euler(0, 0, Random.Range(-accuracy, accuracy)));		
		
		if (muzzleSound != null && soundBox.GetComponent<SoundBoxScript>().soundEnabled)	
		{
			audio.PlayOneShot(muzzleSound);
		}
		
		if (gunOwner == GunOwner.player)
		{
			// Beam shots are parented to the turret so they move with it; other shots get layer 9
			// for the player and layer 15 for enemies.
			if(isBeam)
			{
			myShot.transform.parent = transform;
			}else
			{
			myShot.layer = 9;
			}
		}else
		{
			if(isBeam)
			{
			myShot.transform.parent = transform;
			}else
			{
			myShot.layer = 15;
			}
		}
		
		if (muzzleFlash != null) 
		{
			myMuzzleFlash = Instantiate(muzzleFlash, shotSpawn.position, shotSpawn.rotation);
			myMuzzleFlash.transform.parent = gameObject.transform;
		}
		
	}	
	
	public void ActivateTurret()
	{
		target = GameObject.FindWithTag(targetTagName);
		targetLocked = false;
		trackTarget=true;
	}

	public void DeActivateTurret()
	{
		target = null;
		trackTarget=false;			
		LeanTween.rotateLocal(gameObject,Vector3.zero, 0.5f);
	}
	
	public void RaiseTurret()
	{
		turretImage.renderer.sortingLayerName = "Top Weapon Mount Revealed";
	}

	public void RaiseAndActivateTurret()
	{
		turretImage.renderer.sortingLayerName = "Top Weapon Mount Revealed";
		ActivateTurret();
	}
	
	public void LowerTurret()
	{
		turretImage.renderer.sortingLayerName = "Top Weapon Mount";
	}
	
	public void LowerAndDisableTurret()
	{
		turretImage.renderer.sortingLayerName = "Top Weapon Mount";
		DeActivateTurret();
	}
}
