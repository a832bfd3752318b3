/*
 * Scrolls repeating background layers downward. For each layer, Start spawns two copies of a
 * prefab from Resources/Background at random x, one at setY and one 39 units higher, and sets
 * their sort order. Update moves both copies down at the layer speed. Any copy that passes y -39
 * is recycled to y 39 at a new random x and re-rotated and resized when it has an
 * ImageRotationScript.
 */
using UnityEngine;

public class BackgroundGeneratorScript : MonoBehaviour {
	
	private GameObject[,] BG;
	
	[System.Serializable]
	public struct ObjectStruct {
		public string name;
		public float speed;
		public float setY;
		internal GameObject BG1,BG2;
	}
	public ObjectStruct[] objectBG;
	public bool isMainMenuBG;
		
	void Start() {
		for(int i=0; i<objectBG.Length; i++) {
			objectBG[i].BG1 = InitializeObjectBG(objectBG[i].name,RandomX(),0+objectBG[i].setY);
			// The 39-unit offset matches the -39 and 39 wrap points in MoveAndShiftBG, so the two
			// copies take turns covering the view.
			objectBG[i].BG2 = InitializeObjectBG(objectBG[i].name,RandomX(),39+objectBG[i].setY);
			if (isMainMenuBG && objectBG[i].BG1.GetComponent<ImageRotationScript>()) {
				objectBG[i].BG1.GetComponent<ImageRotationScript>().SetOrderInLayer(i);
				objectBG[i].BG2.GetComponent<ImageRotationScript>().SetOrderInLayer(i);
			} else if (objectBG[i].BG1.GetComponent<ImageRotationScript>()) {
				// Outside the main menu the order is shifted down by 10, so layer 0 sorts at -10
				// and layer 2 at -8.
				objectBG[i].BG1.GetComponent<ImageRotationScript>().SetOrderInLayer(i-10);
				objectBG[i].BG2.GetComponent<ImageRotationScript>().SetOrderInLayer(i-10);
			}
		}

	}
	
	void Update() {
		for(int i=0; i<objectBG.Length; i++) {
			MoveAndShiftBG(objectBG[i].BG1, objectBG[i].speed);
			MoveAndShiftBG(objectBG[i].BG2, objectBG[i].speed);
		}
	}

	private float RandomX() {
		return Random.Range(-9.0f, 9.0f);
	}
	
	private GameObject InitializeObjectBG(string BGName, float valueX, float valueY) {
		GameObject BG = Instantiate(Resources.Load<GameObject>("Background/"+BGName), new Vector3(valueX,valueY,0f), Quaternion.identity);
		BG.transform.parent = transform;
		return BG;
	}
	
	private void MoveAndShiftBG(GameObject BG, float mySpeed) {
		if (BG != null) {
			// The speed is negated so a positive value moves the copy down.
			BG.transform.Translate(Vector2.up * Time.deltaTime * -mySpeed);
			if (BG.transform.position.y < -39) {
				BG.transform.position = new Vector3(RandomX(), 39, 0);
				if (BG.GetComponent<ImageRotationScript>()) {
					BG.GetComponent<ImageRotationScript>().RotateImage();
					BG.GetComponent<ImageRotationScript>().ReSizeImage();
				}
			}
		}
	}

}
