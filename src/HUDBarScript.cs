/*
 * Draws a horizontal HUD bar by scaling a filler object's X to a value, and can pulse the filler's
 * colour while the value sits inside a range. UpdateValue is the single entry point: it hides the
 * filler at zero or below, stores the value, scales it, then runs FlashBar when flashing is
 * required. FlashBar starts one looping colour tween when the value enters [flashMin, flashMax]
 * and cancels it on leaving. With polling on, Update reapplies valueHUD every frame.
 */
using UnityEngine;

public class HUDBarScript : MonoBehaviour {
	
	public GameObject filler;
	public GameObject fillerTexture;
	public bool instantChange;
	public bool polling;
	public bool requireFlashing;
	public float flashMin;
	public float flashMax;
	public float flashTime;
	public float flashOnceTime;
	
	private GameObject shipComponent;
	public float colorA;
	public float colorR;
	public float colorG;
	public float colorB;
	private bool flashing;
	private Color flashColor;
	private Color originalColor;
	
	public bool testFlash;
	public float valueHUD;
	private int tweenID;
	
	// Use this for initialization
	void Start () {
		originalColor = fillerTexture.GetComponent<GUITexture>().color;
		// Alpha comes from colorA here, unlike the image-based bar, which always uses 1.
		flashColor = new Color(colorR,colorG,colorB,colorA);
		
		UpdateValue(valueHUD);
	}
	
	// Update is called once per frame
	void Update () {
		if(polling==true){
			UpdateValue(valueHUD);
		}
		
		if(testFlash==true){
			FlashOnce();
			testFlash=false;
		}
	}
	
	public void UpdateValue(float value){

		// The value is not clamped, so the X scale equals it directly; 0.5 draws half of a full
		// bar at 1.
		if(value<=0){
			filler.SetActive(false);
		}
		else{
			filler.SetActive(true);
		}
		
		valueHUD=value;
		
		if(instantChange==false){
			// Tweens to the new width over 0.2 seconds instead of jumping.
			LeanTween.scaleX(filler, value, 0.2f);
		}
		else{
			filler.transform.localScale = new Vector3(value, filler.transform.localScale.y, filler.transform.localScale.z);
		}
		
		if(requireFlashing==true){
			FlashBar(value);
		}
	}//end UpdateValue
	
	private void FlashBar(float value){
		if(value<=flashMax && value>=flashMin && flashing==false){
			// The tween id is kept so only this ping-pong is cancelled later, and the flashing
			// flag stops a second one from starting.
			tweenID = LeanTween.value(fillerTexture, ColorChange, originalColor, flashColor, flashTime).setLoopPingPong().id;
			flashing=true;
		}
		else if(value>flashMax || value<flashMin){
			if(flashing==true){
			LeanTween.cancel(fillerTexture, tweenID);
			// Restores the colour captured in Start, because the cancelled tween may stop
			// mid-colour.
			fillerTexture.GetComponent<GUITexture>().color = originalColor;
			flashing=false;
			}
		}
	}//end FlashBar
	
	public void FlashOnce(){
		UpdateValue(valueHUD);
		// The punch is skipped while any tween is running on fillerTexture, including the looping
		// flash.
		if(LeanTween.isTweening(fillerTexture)==false){
			LeanTween.value(fillerTexture, ColorChange, originalColor, flashColor, flashOnceTime).setEase(LeanTweenType.punch);
		}
	}//end FlashOnce
	
	private void ColorChange(Color myColor){
		fillerTexture.GetComponent<GUITexture>().color = myColor;
	}
}
