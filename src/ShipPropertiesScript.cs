/*
 * Holds ship speed for the player controller; Start zeroes both control fields.
 */
using UnityEngine;

public class ShipPropertiesScript : MonoBehaviour {

	public float horizontalControl;
	public float verticalControl;
	public float speed;
	
	void Start () {
		horizontalControl = 0f;
		verticalControl = 0f;
	}
}
