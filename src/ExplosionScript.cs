/*
 * Destroys its own object whenever EndAnimation is called.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour {
	
	void EndAnimation() {
		Destroy(gameObject);
	}
}
