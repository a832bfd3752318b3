/*
 * Runs a player beam for beamDurationTime seconds and then destroys it. Each frame it raycasts 100
 * units upward against layer 14 only. A hit draws the beam to the hit point, shows beamHit there
 * and deals damage at most every 0.2 seconds. A miss draws a 30-unit beam and hides beamHit.
 */
using UnityEngine;

public class PlayerBeamPropertiesScript : MonoBehaviour {

	public int damage;
	public GameObject beamHit;
	public float beamDurationTime;

	float nextDamageTime; //the next time the player object can hit an enemy
	float nextDamageInterval; //time between each hits

	float beamStartTime;

	LayerMask lMask;

	LineRenderer beam;

	void Start () {
		beamStartTime = Time.time;

		nextDamageInterval = 0.2f;

		lMask = 1<<14; //only raycast to target layer

		beam = GetComponent<LineRenderer>();

		beam.renderer.sortingOrder = 3;
	}

	void Update () {

		if(Time.time < beamStartTime + beamDurationTime) {
			RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.up, 100f, lMask.value);

			if(hit) {
				beamHit.SetActive (true);
				beam.SetPosition(0, transform.position);
				beam.SetPosition(1, hit.point);
				
				beamHit.renderer.enabled = true;
				beamHit.transform.position = new Vector3(hit.point.x, hit.point.y, 0);

				if (Time.time > nextDamageTime) {
					// Needs the hit collider to have an attached rigidbody whose object carries
					// DamageControlSystemScript.
					hit.rigidbody.gameObject.GetComponent<DamageControlSystemScript>().ApplyDamage(damage, this.gameObject.tag);
					nextDamageTime = Time.time + nextDamageInterval;
				}
			} else {
				beamHit.renderer.enabled = false;
				beam.SetPosition(0, transform.position);
				beam.SetPosition(1, transform.position + new Vector3(0,30,0));
				// Resetting the timer on a miss lets the next hit deal damage at once.
				nextDamageTime = Time.time;
			}
		} else {
			Destroy (this.gameObject);
		}

	}
}
