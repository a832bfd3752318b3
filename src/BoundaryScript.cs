using UnityEngine;

/// <summary>
/// Boundary trigger that either deletes whatever enters it or arms enemies as they cross into play.
/// </summary>
public class BoundaryScript : MonoBehaviour {

	public enum BoundaryType{DestroyEverything, EnemyCrossingLine};
	public BoundaryType boundaryType;

	void Start() {
		// Boundaries on the same layer would otherwise trigger each other.
		Physics2D.IgnoreLayerCollision(gameObject.layer,gameObject.layer);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (boundaryType == BoundaryType.DestroyEverything) {
			if (other.gameObject.GetComponent<GenericAIScript>() != null) {
				// The enemy count is lowered before destruction so that objects removed here are
				// still counted.
				other.gameObject.GetComponent<GenericAIScript>().DecrementEnemyCounter();
			}
			Destroy(other.gameObject);
		} else {
			//Remove invulnerability from all targets crossing the border
			if (other.gameObject.GetComponent<DamageControlSystemScript>() != null) {
				other.gameObject.GetComponent<DamageControlSystemScript>().Invulnerability = false;
			}
			//Enable weaponsAI, means we need to let enemies start weapons after crossing the border
			if (other.gameObject.GetComponent<WeaponsAIScript>() != null && !other.gameObject.GetComponent<WeaponsAIScript>().activationByActuatorScriptOnly) {
				other.gameObject.GetComponent<WeaponsAIScript>().enabled = true;
			}
			//Send spacepart to the battle
			if (other.gameObject.GetComponent<ActuatorScript>() != null) {
				other.gameObject.GetComponent<ActuatorScript>().enabled = true;
			}
		}
		
	}

}
