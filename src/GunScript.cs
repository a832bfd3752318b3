using UnityEngine;

public class GunScript : MonoBehaviour {
	public GameObject shot;												//Shot to fire
	public Transform shotSpawn;											//Ship's gun/turrent location
	public GameObject muzzleFlash;										//Flash animation

	public enum GunOwner{player, enemy};								//For collisions detection
	
	public GameObject muzzleCharging1Object;							//Charing animation for charing beam
	
	public bool triggerFire;											//True to fire
	public bool chargeRequired;											//For charging beam
	public float chargeTimeLevel1;										//Time required to charge for charging beam
	public float fireRate;												//Weapon reloading time
	public float accuracy;												//Random accuracy for gun fires
	public bool isBeam;													//For fireing beam
	public string shipInstalledOn;										//Debugger 
	public GunOwner gunOwner;											//See enum gunOwner
	
	public AudioClip muzzleSound;										//Sound when firing
	public AudioClip muzzleChargingSound;								//Sound while charging
	public bool chargingSoundPlaying;									
	
	
	private float nextAltFire;											//Reload timer
	private float nextFire;												//Reload timer
	
	private GameObject myShot;											//Temporary fired bullets
	private GameObject myMuzzleFlash;									//Temporary flash animation
	
	private GameObject gameController;									//Parent object for instantiation
	
	private float chargeTimeToCompleteLevel1;							//Functions for charing beams
	private enum ChargeStatus{idle, charging, level1};					//"			"
	private ChargeStatus gunStatus;										//"			"
	
	private GameObject myMuzzleCharging1;								//"			"	(creates a prefab object of chargingObject for animation)			

	private GameObject soundBox;										
	
	// Use this for initialization
	void Start () {
		if(chargeRequired==true){
			gunStatus = ChargeStatus.idle;
		}
		
		soundBox = GameObject.Find("[Sound]");
		audio.volume = soundBox.GetComponent<SoundBoxScript>().GetVolume();
		
		gameController = GameObject.Find("[GameController]");
	}
	
	// Update is called once per frame
	void Update () {
	
	// Plain guns fire every fireRate seconds while the trigger is held; charged guns use the block
	// below instead.
	if(triggerFire==true && chargeRequired==false && Time.time>nextFire){
		nextFire = Time.time+fireRate;
		if(muzzleSound!=null){
			audio.PlayOneShot(muzzleSound);
		}
		FireGun(shot, muzzleFlash);
	}
	
	if(chargeRequired==true){
		if(triggerFire==true && Time.time>nextFire){
			if(gunStatus == ChargeStatus.idle){
				gunStatus = ChargeStatus.charging;
				// Charge completes chargeTimeLevel1 seconds after the trigger first goes down,
				// e.g. 1.5 s charge pressed at t=10 is ready after t=11.5.
				chargeTimeToCompleteLevel1 = chargeTimeLevel1 + Time.time;	
				if(muzzleCharging1Object!=null){
					CreateChargeGunAnimation(muzzleCharging1Object);
				}
			}
			if(gunStatus == ChargeStatus.charging){
				if(chargingSoundPlaying==false && muzzleChargingSound!=null){
					audio.PlayOneShot(muzzleChargingSound);
					chargingSoundPlaying=true;
				}
				if(Time.time>chargeTimeToCompleteLevel1){
					gunStatus = ChargeStatus.level1;
				}
			}
		}
		// The shot goes out on trigger release, and only if the charge reached level1; an early
		// release just resets to idle with no reload delay.
		if(triggerFire==false && gunStatus != ChargeStatus.idle){
			Destroy(myMuzzleCharging1);
			chargingSoundPlaying=false;
			if(muzzleChargingSound!=null){
				// audio.Stop halts every clip on this source, including a muzzle sound still
				// playing.
				audio.Stop();
			}
			if(gunStatus == ChargeStatus.level1){
				FireGun(shot, muzzleFlash);
				nextFire = Time.time+fireRate;	
				if(muzzleSound!=null){
					audio.PlayOneShot(muzzleSound);
				}
			}
			gunStatus = ChargeStatus.idle;
		}
	}
	}//end update
	
	void FireGun(GameObject shot, GameObject muzzleFlash){
	
		// Each shot is spun by a random angle in [-accuracy, accuracy] degrees, so 0 gives a
		// straight shot.
		myShot = Instantiate(shot, shotSpawn.position, shotSpawn.rotation * Quaternion.Euler(0,0,Random.Range(-accuracy,accuracy)));
	
		if(gunOwner==GunOwner.player){
			if(isBeam){
				// Beams stay parented to the gun so they move with the ship; bolts go under the
				// controller so they fly on after the ship is destroyed.
				myShot.transform.parent = this.transform;
			}
			else{
				// Player bolts go on layer 9 and enemy bolts on layer 15 so the collision matrix
				// decides who they can hit.
				myShot.layer = 9;
				myShot.transform.parent = gameController.gameObject.transform;
			}
		}
		else{
			if(isBeam){
				myShot.transform.parent = this.transform;
			}
			else{
				myShot.layer = 15;
				myShot.transform.parent = gameController.gameObject.transform;
			}
		}
		
		if(muzzleFlash!=null){	
			myMuzzleFlash = Instantiate(muzzleFlash, shotSpawn.position, shotSpawn.rotation);
			myMuzzleFlash.transform.parent = gameObject.transform;
		}
	}//end FireGun
	
	void CreateChargeGunAnimation(GameObject muzzleChargingObject){
		myMuzzleCharging1 = Instantiate(muzzleChargingObject, shotSpawn.position, shotSpawn.rotation * Quaternion.Euler(0,0,Random.Range(-accuracy,accuracy)));
		myMuzzleCharging1.transform.parent = gameObject.transform;
	}
	
	/// <summary>
	/// Setting nextFire here stops a recharge from starting until the reload time passes.
	/// </summary>
	public void CancelBeamCharging(){
	
		if(myMuzzleCharging1!=null){
			Destroy(myMuzzleCharging1);
		}
		if(chargingSoundPlaying){
			audio.Stop();
			chargingSoundPlaying=false;
		}
		gunStatus = ChargeStatus.idle;
		nextFire = Time.time+fireRate;
	}
	
}//end cs
