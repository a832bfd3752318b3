using UnityEngine;

/// <summary>
/// Flies its modules in from set offsets and back out, and destroys itself when every module is
/// gone or after it leaves.
/// </summary>
public class BFrameScript : MonoBehaviour {
	
	public GameObject[] module;

	/// <summary>
	/// Needs one entry per module, in the same order, as local start offsets.
	/// </summary>
	public Vector3[] moduleInitialPosition;
	private Vector3[] moduleEndPosition;

	//Timer to provide smooth transition of graphics when module arrives and departs
	public float installTime;
	public LeanTweenType leanTweenType;

	//Count of modules online
	private int moduleOnline;
	public GameObject engineExhaust;
	//shopDisplay is used to activate the modules when enemy spaceships are displayed in the shop section.
	public bool shopDisplay;
	//Status of BFrame - keep ON or OFF
	private enum Status{On,Off};
	private Status status;

	public AudioClip frameSound;
	private GameObject soundBox;

	//Awake function
	void Awake() {
		//Ignore collision between spaceparts
		Physics2D.IgnoreLayerCollision(gameObject.layer,gameObject.layer);
		
		//Saving Modules's end position in local space as moduleEndPosition
		moduleEndPosition = new Vector3[module.Length];
		// The scene positions are taken as end positions before each module is moved to its start
		// offset for the fly-in.
		for(int i=0;i<module.Length;i++) {
			moduleEndPosition[i] = module[i].transform.localPosition;
			module[i].transform.localPosition = moduleInitialPosition[i];
		}
		
		status = Status.On;
		FrameOn();
	}

	//Start function
	void Start() {
		//Number of modules mounted
		moduleOnline = module.Length;

		soundBox = GameObject.Find("[Sound]");
		audio.volume = soundBox.GetComponent<SoundBoxScript>().GetVolume();

	}
	
	//Update function
	void Update () {
	}
	
	//Function to report module being destroyed
	public void ReportModuleDestroyed() {
		// Each call counts one module lost; the frame is destroyed on the call that reaches zero.
		if (--moduleOnline == 0) {
			Destroy(gameObject);
		}
	}
	
	//Framer enters the gamespace
	public void FrameOn() {
		//Trigger weapon systems on modules
		GetComponent<WeaponSystemScript>().EnableWeapons();

		for(int i=0;i<module.Length;i++) {
			if (module[i] != null) {
				module[i].SetActive(true);
				// The module is passed as a parameter so FrameOnComplete can switch that module's
				// layer once it arrives.
				LeanTween.moveLocal(module[i],moduleEndPosition[i],installTime).setEase(leanTweenType).setOnComplete(FrameOnComplete).setOnCompleteParam(new object[]{module[i]});
			}
		}
		status = Status.On;

		if (frameSound != null) {
			audio.PlayOneShot(frameSound);
		}
	}

	//Framer exits the gamespace
	public void FrameOff() {
		//Disnable weapon systems on modules
		GetComponent<WeaponSystemScript>().DisableWeapons();

		for(int i=0;i<module.Length;i++) {
			if (module[i] != null) {
				// Moving the module to layer 0 takes it out of the "SpacePart" layer for the exit.
				module[i].layer = 0;
				// Completing the exit tween destroys the whole frame, so it runs once for each
				// module still present.
				LeanTween.moveLocal(module[i],moduleInitialPosition[i],installTime).setEase(leanTweenType).setOnComplete(FrameOffAndDestroyComplete);
			}
		}
		status = Status.Off;

		if (frameSound != null) {
			audio.PlayOneShot(frameSound);
		}
	}

	//Initialize the modules after framer has entered the gamespace
	void FrameOnComplete(object param) {
		 audio.Stop();
		object[] parameters = param as object[];
		GameObject module = parameters[0] as GameObject;
		// Modules only join the "SpacePart" layer once installed.
		module.layer = 8; //Change to "SpacePart" layer
		if (GetComponent<WeaponSystemScript>() != null) {
			GetComponent<WeaponSystemScript>().enabled = true;
		}

		//Trigger engine exhaust
		if (engineExhaust != null) {
			engineExhaust.SetActive(true);
		}
	}

	//Deactivate the module after framer has exited the gamespace
	void FrameOffComplete(object param) {
		 audio.Stop();
		object[] parameters = param as object[];
		GameObject module = parameters[0] as GameObject;
		module.SetActive(false);
	}

	//Destroy the module after framer has exited the gamespace
	void FrameOffAndDestroyComplete() {
		 audio.Stop();
		Destroy(gameObject);
	}

}
