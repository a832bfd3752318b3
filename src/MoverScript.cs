using UnityEngine;

public class MoverScript : MonoBehaviour {

	public float speed;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves along the object's local up at speed units per second. A negative speed moves it
		// backwards.
		transform.Translate(Vector2.up * Time.deltaTime * speed);
	}

}
