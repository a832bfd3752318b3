/*
 * Moves this particle system's renderer to the "Explosions" sorting layer at start.
 */
using UnityEngine;

public class ParticleSystemScript : MonoBehaviour {

	void Start () {
		this.particleSystem.renderer.sortingLayerName = "Explosions";
	}
	
}
