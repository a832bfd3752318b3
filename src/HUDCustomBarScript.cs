/*
 * Shows a fill level by swapping among textures loaded from Resources instead of scaling. Awake
 * loads every Texture2D under imageStringName and computes a threshold for each. UpdateValue
 * clamps the value to 0–1 and shows the highest-index texture whose threshold the value exceeds.
 * With polling on, Update reads hitPointsPercentage from the named object's
 * DamageControlSystemScript each frame, showing 0 until that object is found.
 */
using UnityEngine;

/// <summary>
/// Image based HUD bars.
/// </summary>

public class HUDCustomBarScript : MonoBehaviour {
	
	public GameObject imageObject;
	
	public bool polling;
	public string gameObjectName;
	public bool requireFlashing;
	public float flashMin;
	public float flashMax;
	public float flashTime;
	public float flashOnceTime;
	public float colorR;
	public float colorG;
	public float colorB;
	private bool flashing;
	private Color flashColor;
	private Color originalColor;
	private bool itweenInProgress;
	private GameObject objectToPoll;
	
	public string imageStringName;
	private Texture2D[] imageTexture;
	private float onePart;
	private float[] part;
	
	public float valueHUD;
	public bool testFlash;
	
	void Awake () {
		originalColor = imageObject.GetComponent<GUITexture>().color;
		// Alpha is fixed at 1.
		flashColor = new Color(colorR, colorG, colorB, 1f);
		
		imageTexture = Resources.LoadAll<Texture2D>(imageStringName);
		
		// With 5 textures, onePart is 0.25 and the thresholds are -0.25, 0, 0.25, 0.5 and 0.75.
		onePart = 1f/(imageTexture.Length-1);
		part = new float[imageTexture.Length];
		for(int i = imageTexture.Length-1; i>-1; i--){
			part[i] = onePart * (i-1);
		}
	}
	
	void Update () {
		
		if(polling==true){
			if(objectToPoll==null){
				objectToPoll = GameObject.Find(gameObjectName);
				// Shows an empty bar on the frames where the object has not been found yet.
				UpdateValue(0f);
			}
			else{
				UpdateValue(objectToPoll.GetComponent<DamageControlSystemScript>().hitPointsPercentage);
			}
		}
		
		if(testFlash==true){
			FlashOnce();
			testFlash=false;
		}
	}
	
	public void UpdateValue(float value){
		
		value = Mathf.Clamp(value, 0f, 1f);
		valueHUD = value;
		// Scans from the top; with the 5-texture thresholds, 0.6 fails 0.75 and stops at index 3,
		// and 0 falls through to index 0 because only -0.25 is below it.
		for(int i = imageTexture.Length-1; i>-1; i--){
			
			if(value>part[i]){
				imageObject.GetComponent<GUITexture>().texture = imageTexture[i];
				break;
			}
			
		}//end for
		
		if(requireFlashing==true){
			FlashBar(value);
		}
	}//end UpdateValue
	
	private void FlashBar(float value){
		if(value<=flashMax && value>=flashMin && flashing==false){
			// Cancellation below cancels every tween on imageObject, so no id is kept.
			LeanTween.value(imageObject, ColorChange, originalColor, flashColor, flashTime).setLoopPingPong();
			flashing=true;
		}
		else if((value>flashMax || value<flashMin) && flashing==true){
			// This cancels every tween on imageObject and puts the original colour back.
			LeanTween.cancel(imageObject);
			ColorChange(originalColor);
			flashing=false;
		}
	}//end FlashBar
	
	public void FlashOnce(){
		UpdateValue(valueHUD);
		// Runs even while the looping flash is active, since nothing checks for an existing tween.
		LeanTween.value(imageObject, ColorChange, originalColor, flashColor, flashOnceTime).setEase(LeanTweenType.punch);
	}//end FlashOnce
	
	private void ColorChange(Color myColor){
		imageObject.GetComponent<GUITexture>().color = myColor;
	}
}
