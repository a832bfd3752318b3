/*
 * Sets up collision filtering for a projectile and, on its first trigger contact outside layer 20,
 * applies its damage, spawns an explosion and destroys itself. Start turns off collisions between
 * this projectile's layer and a fixed set of layers, chosen by whether it sits on layer 15/16 or
 * 9/10. Layers 0 and 12 are ignored for every projectile.
 */
using UnityEngine;

public class ProjectilePropertiesScript : MonoBehaviour {

	public GameObject explosionLocation;
	public GameObject explosionAnimation;
	public int damage;

	void Start () {
		//For player shots
		if (this.gameObject.layer == 15 || this.gameObject.layer == 16) {
			// IgnoreLayerCollision is a global setting for every object on both layers, and it
			// stays until changed, not just for this projectile.
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 14);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 15);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 16);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 17);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 9);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 10);	
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 11);
		}
		if (this.gameObject.layer == 9 || this.gameObject.layer == 10) {
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 8);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 9);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 10);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 11);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 15);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 16);
			Physics2D.IgnoreLayerCollision(this.gameObject.layer, 17);
		}
		Physics2D.IgnoreLayerCollision (this.gameObject.layer, 0);	
		Physics2D.IgnoreLayerCollision (this.gameObject.layer, 12);
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.layer == 20) { //Ignore Collision with Beam
		} else {
			// Contact with an object lacking DamageControlSystemScript still destroys the
			// projectile, only without damage.
			if (other.GetComponent<DamageControlSystemScript> () != null) {
				other.gameObject.GetComponent<DamageControlSystemScript>().ApplyDamage(damage, this.gameObject.tag);
			}
			Instantiate (explosionAnimation, explosionLocation.transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}
}
