/*
 * Detaches an exhaust effect from its parent at Start and copies the parent's position every
 * frame. Once the parent is destroyed, emission stops and the object is destroyed after two
 * seconds.
 */
using UnityEngine;

public class ParticleSystemExhaustPersistScript : MonoBehaviour {

	private GameObject parentObject;

	void Start () {
		if (this.transform.parent != null) {
			parentObject = this.transform.parent.gameObject;
			this.transform.parent  = null;
		}
	}
	
	void Update () {
		if (parentObject != null) {
			this.gameObject.transform.position = parentObject.transform.position;
		} else {
			this.particleSystem.Stop();
			Destroy(this.gameObject, 2f);
		}
	}
}
