using UnityEngine;

/// <summary>
/// Applies a fixed random drift and spin chosen once at start.
/// </summary>
public class RandomMotionScript : MonoBehaviour {

	float moveHorizontal;
	float moveVertical;
	float rotationSpeed;

	public bool randomMovement;
	public bool randomRotation;

	// Use this for initialization
	void Start () {
		if (randomMovement == true) {
			//Random speed specifically designed for bacteria motion
			moveHorizontal = Random.Range (-4f, 4f);
			moveVertical = Random.Range (-4f, 4f);
		}

		if (randomRotation == true) {
			// Spin of up to 400 degrees per second in either direction.
			rotationSpeed = Random.Range(-400f, 400f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (randomMovement == true) {
			transform.Translate(moveHorizontal * Time.deltaTime, moveVertical * Time.deltaTime, 0, Space.World);
		}

		if (randomRotation == true) {
			transform.Rotate(0,0,rotationSpeed * Time.deltaTime);
		}
	}
}
