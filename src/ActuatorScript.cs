/*
 * Moves a set of objects between two local layouts and fires configured actions around each move.
 * Start records each component's starting local position as the Mode1 layout. Update watches the
 * public engage flag, and when it disagrees with the current mode it starts LeanTween moves toward
 * newPosition or back to the recorded positions. Actions in actionOnMode2 run when the first tween
 * of the move to Mode2 completes, and actions in actionOnMode1 run just before the move back. An
 * optional sound plays in step with each move.
 */
using UnityEngine;
using System.Collections;

public class ActuatorScript : MonoBehaviour {

	/// <summary>
	/// Requested mode: true asks for Mode2 and false for Mode1. Update compares it with status
	/// every frame, and other actuators can set it through EngageAction.
	/// </summary>
	public bool engage = false;

	/// <summary>
	/// Seconds after Start before engage is forced true; zero or less leaves engage as set in the
	/// inspector.
	/// </summary>
	public float delay = 0f;

	[System.Serializable]
	public struct ComponentStruct{
		public GameObject shipComponent;
		public Vector3 newPosition;
		/// <summary>
		/// Filled in Start from the component's local position and used as the target of every
		/// ChangeToMode1 tween.
		/// </summary>
		internal Vector3 originalPosition ;

	}

	// Public Variables
	public ComponentStruct[] componentArray;
	public float changeTime = 0.0f;
	/// <summary>
	/// Seconds each tween and the sound wait before starting, so that motion and audio begin
	/// together.
	/// </summary>
	public float delayModeChange;



	private enum Status{
		Mode1,
		Transitioning,
		Mode2
	}

	// Internal Variables
	private bool Mode1CompleteCalled = false;
	/// <summary>
	/// Guards actionOnMode2, because every component tween calls ActionAfterChangingToMode2 on
	/// completion; with three components there are three callbacks but the actions run once.
	/// </summary>
	private bool Mode2CompleteCalled = false;

	public enum ActionType{
		None,
		ActivateWeaponsAIonThisGameObject,
		DeActivateWeaponsAIonThisGameObject,
		RaiseAndActivateTurretOnActionGameObject,
		LowerAndDisableTurretOnActionGameObject,
		EngageActionGameObject,
		DisengageOnActionGameObject,
		ActivateWeaponsAIonGameActionObject,
		RaiseAndActivateTurretOnThisGameObject
	}

	public ActionType[] actionOnMode1;
	public ActionType[] actionOnMode2;

	public GameObject actionGameObject;

	private Status status;

	public AudioClip actuatorSound;
	private GameObject soundBox;

	// Use this for initialization
	void Start () {
		status = Status.Mode1;
		for (int i = 0; i < componentArray.Length; i++) {
			componentArray [i].originalPosition = componentArray [i].shipComponent.transform.localPosition;
		}


		if (delay > 0) {
			StartCoroutine (WaitBeforeEngage (delay));
		}

		soundBox = GameObject.Find ("[Sound]");

		if (actuatorSound != null) {
			// The volume is read once, from the SoundBoxScript on the object found by name, and
			// only when a clip is assigned.
			audio.volume = soundBox.GetComponent<SoundBoxScript> ().GetVolume ();
		}

	}	

	// Update is called once per frame
	void Update () {

		// Transitioning lasts a single frame: the next Update settles on Mode2 or Mode1 from
		// engage alone, without waiting for the tweens to finish.
		if (status == Status.Mode1 && engage == true) {
			status = Status.Transitioning;
			ChangeToMode2 ();
		} else if (status == Status.Transitioning) {
			if (engage == true) {
				status = Status.Mode2;
			} else {
				status = Status.Mode1;
			}
		} else if (status == Status.Mode2 && engage == false) {
			status = Status.Transitioning;
			// Mode1 actions run before the components start moving back, not after they arrive.
			ActionBeforeChangingToMode1 ();
			ChangeToMode1 ();

		}
	}

	IEnumerator WaitBeforeEngage(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		engage = true;

	}

	IEnumerator SyncPlayingSound(AudioClip actuatorSound, float waitTime) {
		yield return new WaitForSeconds (waitTime);
		audio.PlayOneShot (actuatorSound);
	}

	void ChangeToMode2(){
		status = Status.Transitioning;
		Mode2CompleteCalled = false;
		for (int i = 0; i < componentArray.Length; i++) {
			if (componentArray [i].shipComponent != null) {
				// With changeTime 2 and delayModeChange 0.5, each component starts moving 0.5 s
				// after this call and reaches newPosition 2.5 s after it, at constant speed.
				LeanTween.moveLocal (componentArray [i].shipComponent, componentArray [i].newPosition, changeTime).setEase(LeanTweenType.linear).setDelay(delayModeChange).setOnComplete (ActionAfterChangingToMode2);
			}
		}
		if (actuatorSound != null) {
			StartCoroutine(SyncPlayingSound(actuatorSound, delayModeChange));

		}
	}

	void ChangeToMode1(){
		status = Status.Transitioning;
		Mode1CompleteCalled = false;
		for (int i = 0; i < componentArray.Length; i++) {
			if (componentArray [i].shipComponent != null) {
				LeanTween.moveLocal (componentArray [i].shipComponent, componentArray [i].originalPosition, changeTime).setEase(LeanTweenType.linear).setDelay(delayModeChange).setOnComplete (ActionAfterChangingToMode1);
			}
		}
		if (actuatorSound != null) {
			StartCoroutine(SyncPlayingSound(actuatorSound, delayModeChange));

		}

	}

	void ActionAfterChangingToMode2(){
		// The flag is reset by ChangeToMode2, so each move to Mode2 runs the actions at most once.
		if (Mode2CompleteCalled == false) {

			for (int i = 0; i < actionOnMode2.Length; i++) {
				EngageAction (actionOnMode2 [i]);
			}

			Mode2CompleteCalled = true;
		}

		if (actuatorSound != null) {
			// Runs on every component callback, so the sound is cut when the first tween finishes.
			audio.Stop();

		}

	}

	void ActionAfterChangingToMode1(){
		if (Mode1CompleteCalled == false) {

			Mode1CompleteCalled = true;

		}

		if (actuatorSound != null) {
			audio.Stop();

		}

	}

	void ActionBeforeChangingToMode1(){
		for (int i = 0; i < actionOnMode1.Length; i++) {
			EngageAction (actionOnMode1 [i]);
		}
	}
	/// <summary>
	/// Action targets come from either this object or actionGameObject, and each case looks up the
	/// needed component at the time of the call.
	/// </summary>
	void EngageAction(ActionType myAction){
		switch (myAction) {
			case (ActionType.ActivateWeaponsAIonThisGameObject):
				gameObject.GetComponent<WeaponsAIScript>().enabled = true;
				break;
			case(ActionType.DeActivateWeaponsAIonThisGameObject):
				gameObject.GetComponent<WeaponsAIScript>().enabled = false;
				break;

			case(ActionType.RaiseAndActivateTurretOnActionGameObject):
				actionGameObject.GetComponent<TurretWeaponSystemScript>().RaiseTurret();
				break;
			case(ActionType.LowerAndDisableTurretOnActionGameObject):
				actionGameObject.GetComponent<TurretWeaponSystemScript>().LowerAndDisableTurret();
				break;
			case(ActionType.EngageActionGameObject):
				// Chains actuators: the other actuator starts its own move on its next Update.
				actionGameObject.GetComponent<ActuatorScript>().engage = true;
				break;
			case(ActionType.DisengageOnActionGameObject):
				actionGameObject.GetComponent<ActuatorScript>().engage = false;
				break;
			case(ActionType.ActivateWeaponsAIonGameActionObject):
				actionGameObject.GetComponent<WeaponsAIScript>().enabled = true;
				break;
			case(ActionType.RaiseAndActivateTurretOnThisGameObject):
				gameObject.GetComponent<TurretWeaponSystemScript>().RaiseTurret();
				break;
			default:
				break;
		}
	}
}
