/*
 * Runs a timed beam. While beamDurationTime has not passed since Awake, each frame raycasts 100
 * units along the object's up axis against one layer. The LineRenderer is stretched to the hit
 * point or to full length, and a hit effect is placed at the contact. Damage to the hit body's
 * DamageControlSystemScript is limited to once per interval, and the object destroys itself when
 * time runs out.
 */
using UnityEngine;

public class BeamPropertiesScript : MonoBehaviour {

	public int damage;
	public GameObject beamHitObject;
	private GameObject beamHit;
	public float beamDurationTime;
	public float beamWidth;
	private float nextDamageTime;
	private float nextDamageInterval;
	private float beamStartTime;
	private LayerMask lMask;
	private LineRenderer beam;

	public enum DamageType{player,enemy};
	public DamageType damageType;

	private void Awake() {
		beamStartTime = Time.time;
		// The fixed 0.2-second gap means a target held in the beam for 1 second takes about five
		// hits.
		nextDamageInterval = 0.2f;

		beam = GetComponent<LineRenderer>();
		beam.SetWidth(beamWidth,beamWidth);
		//Setting beam's sorting layer and sorting order to the same value as the Barrel
		beam.sortingLayerID = gameObject.GetComponent<SpriteRenderer>().sortingLayerID;
		beam.sortingOrder = gameObject.GetComponent<SpriteRenderer>().sortingOrder;

		beamHit = Instantiate(beamHitObject, transform.position, transform.rotation);
		beamHit.transform.localScale = transform.localScale;
		// The hit effect is parented to the beam, so it goes away when the beam is destroyed.
		beamHit.transform.parent = transform;
		beamHit.SetActive(false);
	}

	void Start () {
		//Fire raycast on enemy or player depending on the origin
		if (damageType == DamageType.enemy) {
			// Enemy-type beams test only layer 14, and all others test only layer 8.
			lMask = 1 << 14;
		} else {
			lMask = 1 << 8;
		}
	}
	
	void Update () {
		if (Time.time < beamStartTime + beamDurationTime) {
			RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.up, 100, lMask.value);
			if (hit) {
				beamHit.SetActive(true);
				beam.SetPosition(0,transform.position);
				beam.SetPosition(1,hit.point);
				beamHit.transform.position = new Vector3(hit.point.x,hit.point.y,0);
				//Damage the object
				if (Time.time > nextDamageTime) {
					hit.rigidbody.gameObject.GetComponent<DamageControlSystemScript>().ApplyDamage(damage, gameObject.tag);
					nextDamageTime = Time.time + nextDamageInterval;
				}
			} else {
				beamHit.SetActive(false);
				beamHit.transform.position = new Vector3(0,50,0);
				beam.SetPosition(0,transform.position);
				beam.SetPosition(1,transform.position + transform.up * 100);
				// Resetting the timer on a miss makes the next hit deal damage on its first frame.
				nextDamageTime = Time.time;
			}
		} else {
			Destroy(gameObject);
		}
	}

}
