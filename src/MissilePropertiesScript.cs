using UnityEngine;

public class MissilePropertiesScript : MonoBehaviour {

	public GameObject explosionAnimation; 
    public GameObject exhaustTrail;
	public int damage;

	/// <summary>
	/// IgnoreLayerCollision changes the scene-wide layer matrix, not just this object, and every
	/// missile repeats it in Awake. Only layers 15/16 and 9/10 get the weapon rules; every layer
	/// gets the two rules at the end.
	/// </summary>
	void Awake () {

		if (gameObject.layer == 15 || gameObject.layer == 16) { //player weapon layers

			Physics2D.IgnoreLayerCollision(gameObject.layer, 14); // player weapon layer vs parrys
			Physics2D.IgnoreLayerCollision(gameObject.layer, 15); // player weapon layer vs player weapon layer
			Physics2D.IgnoreLayerCollision(gameObject.layer, 16);
			Physics2D.IgnoreLayerCollision(gameObject.layer, 17);
			Physics2D.IgnoreLayerCollision(gameObject.layer, 9); // player weapon layer vs enemy weapon layers
			Physics2D.IgnoreLayerCollision(gameObject.layer, 10);
			Physics2D.IgnoreLayerCollision(gameObject.layer, 11);
			
		}

		if (gameObject.layer == 9 || gameObject.layer == 10) { //Enemy and turret weapon layers

			Physics2D.IgnoreLayerCollision(gameObject.layer, 8); //Turret weapons Vs Immobolizer
			Physics2D.IgnoreLayerCollision(gameObject.layer, 9); //Turret weapons vs Turret weapons layer
			Physics2D.IgnoreLayerCollision(gameObject.layer, 10);
			Physics2D.IgnoreLayerCollision(gameObject.layer, 11);
			Physics2D.IgnoreLayerCollision(gameObject.layer, 15); //Turret weapons vs player weapons layer
			Physics2D.IgnoreLayerCollision(gameObject.layer, 16);
			Physics2D.IgnoreLayerCollision(gameObject.layer, 17);

		}

		Physics2D.IgnoreLayerCollision(gameObject.layer, 0); //projectile vs background
		Physics2D.IgnoreLayerCollision(gameObject.layer, 12); // inert layer exploding gameobject. "Stationary"
	}

	void OnTriggerEnter2D(Collider2D other) {
		
		//Missile touching the screen bounds collider is destroyed
		if (other.gameObject.layer == 20) {
			// Boundaries of any other type let the missile pass without exploding.
			if (other.gameObject.GetComponent<BoundaryScript>().boundaryType == BoundaryScript.BoundaryType.DestroyEverything) {
				Destroy (gameObject);
			}
		
		}else{ //normal script

			// Anything else explodes the missile, whether or not it can take damage.
			if (other.GetComponent <DamageControlSystemScript>() != null) {
				other.gameObject.GetComponent<DamageControlSystemScript>().ApplyDamage(damage, gameObject.tag);
			}
			
			Instantiate(explosionAnimation, transform.position, transform.rotation);	
		    // The trail is detached so its particles outlive the missile. Its emission stops and
		    // it is removed 2 seconds later.
		    exhaustTrail.transform.parent = null;
		    exhaustTrail.GetComponent<ParticleSystem> ().enableEmission = false;
		    Destroy (exhaustTrail, 2.0f);
			Destroy (gameObject);

		}
	}

}
