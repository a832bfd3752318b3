/*
 * Changes the color of a sprite, UI Image or GUITexture, either at once or tweened by LeanTween,
 * and can deactivate the target when done; imageType picks which component every method reads and
 * writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorChangeScript : MonoBehaviour {	
	public GameObject targetObject;
	public enum ImageType {sprite, GUI, Unity};
	public ImageType imageType;
	public LeanTweenType leanTweenType;
	
	private Color originalColor;
	
	// Use this for initialization
	void Awake () {
        // Falls back to this object when no target is set in the inspector.
        if (targetObject == null)
            targetObject = gameObject;

            if (imageType == ImageType.sprite)
			originalColor = targetObject.GetComponent<SpriteRenderer>().color;
		else if (imageType == ImageType.Unity)
			originalColor = targetObject.GetComponent<Image>().color;
		else 
			originalColor = targetObject.GetComponent<GUITexture>().color;
		
	}
	
	/// <summary>
	/// When instant is true, colorFrom, timeToChange and the ease are ignored and colorTo is
	/// applied directly.
	/// </summary>
	public void Transition (Color colorFrom, Color colorTo, bool DisableOnComplete, bool instant, float timeToChange) {
		if (instant) {
			if (imageType == ImageType.sprite)
				targetObject.GetComponent<SpriteRenderer>().color = colorTo;
			else if (imageType == ImageType.Unity)
				targetObject.GetComponent<Image>().color = colorTo;
			else 
				targetObject.GetComponent<GUITexture>().color = colorTo;	
			
			if (DisableOnComplete)
				ColorChangeComplete();
		}
		else {
			// Stops any tween already running on the target, so two transitions don't fight over
			// the color.
			LeanTween.cancel (targetObject);
			if (DisableOnComplete)
		   		LeanTween.value (targetObject,ColorChange,colorFrom,colorTo,timeToChange).setEase(leanTweenType).setOnComplete(ColorChangeComplete);
			else
				LeanTween.value (targetObject,ColorChange,colorFrom,colorTo,timeToChange).setEase(leanTweenType);
		}
	}

	/// <summary>
	/// LeanTween calls this with each interpolated color; the GUI type falls through to the
	/// GUITexture branch.
	/// </summary>
	void ColorChange(Color myColor) {
		if (imageType == ImageType.sprite)
        	targetObject.GetComponent<SpriteRenderer>().color = myColor;
		else if (imageType == ImageType.Unity)
        	targetObject.GetComponent<Image>().color = myColor;
		else
			targetObject.GetComponent<GUITexture>().color = myColor;
	}
	
	void ColorChangeComplete() {
		targetObject.SetActive(false);
	}
}
