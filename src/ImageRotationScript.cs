/*
 * Gives a child image a random orientation, and optionally a random uniform scale, once at start.
 * RotateImage uses any whole-degree angle or one of four right angles, depending on rotateType,
 * and does nothing for none. ReSizeImage picks a size between minSize and maxSize only when
 * randomSize is set.
 */
using UnityEngine;

public class ImageRotationScript : MonoBehaviour {
	
	public GameObject image;
	public float minSize;
	public float maxSize;
	private float size;
	public bool randomSize;
	public enum RotateType{unlimited, fourSides, none};
	public RotateType rotateType;

	// Use this for initialization
	void Start () {
		RotateImage();
		ReSizeImage();
	}
	
	public void RotateImage(){
		
		if(rotateType==RotateType.unlimited){
			// The integer overload excludes 360, so the angle is 0–359.
			image.transform.eulerAngles = new Vector3(0,0,Random.Range(0,360));
		}
		else if(rotateType==RotateType.fourSides){
			image.transform.eulerAngles = new Vector3(0,0, RandomRotation4());
		}
	}//end
	
	public void ReSizeImage(){
		
		if(randomSize==true){
			size = Random.Range(minSize, maxSize);
			image.transform.localScale = new Vector3(size, size, 1f);
		}
		
	}//end ReSize
	
	public void SetOrderInLayer(int order){
		// Needs a SpriteRenderer on the image.
		image.GetComponent<SpriteRenderer>().sortingOrder = order;
	}
	
	
	
	
	private float RandomRotation4(){
		// The integer range excludes 4, so only cases 0–3 are reached.
		int num = Random.Range(0, 4);
		switch(num){
			case 0 : return 0;
			case 1 : return 90f;
			case 2 : return 180f;
			case 3 : return 270f;
		
			default : return 0;
		}
	
	}
}
