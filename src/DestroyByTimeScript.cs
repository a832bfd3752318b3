/*
 * Destroys its object after lifetime seconds, set in the inspector or through SetTimer.
 */
using UnityEngine;

public class DestroyByTimeScript : MonoBehaviour {

	public float lifetime;
	
	void Start () {
		if (lifetime > 0.0f) {
			Destroy(gameObject, lifetime);
		}
	}
	
	public void SetTimer(float countDown) {
		lifetime = countDown;
		Destroy(gameObject, lifetime);
	}
}
