/*
 * Shows a 0-to-1 value as one of a set of sprites loaded from Resources, and can pulse the bar's
 * colour with LeanTween while the value sits in a set range, or once on demand.
 */
using UnityEngine;

public class SpriteCustomBarScript : MonoBehaviour {

	public GameObject imageObject;
	public bool requireFlashing;
	public float flashMin;
	public float flashMax;
	public float flashTime;
	public float flashOnceTime;
	public float colorR;
	public float colorG;
	public float colorB;
	public float colorA;

	private bool flashing;
	private Color flashColor;
	private Color originalColor;
	public string spriteStringName;
	private Sprite[] spriteImage;
	private float onePart;
	private float[] part;
	public float valueHUD;
	public bool testFlash;
	
	void Awake () {
		originalColor = imageObject.GetComponent<SpriteRenderer>().color;
		flashColor = new Color(colorR,colorG,colorB,colorA);
		spriteImage = Resources.LoadAll<Sprite>(spriteStringName);
		// Thresholds sit one step apart, starting one step below zero: with 5 sprites onePart is
		// 0.25 and part is -0.25, 0, 0.25, 0.5, 0.75.
		onePart =  1f/ (spriteImage.Length-1);
		part = new float[spriteImage.Length];
		for (int i = spriteImage.Length-1; i>-1; i--)
		{
			part[i] = onePart*(i-1);
		}
	}
	
	void Start () {
		UpdateValue(valueHUD);
	}
	
	void Update () {
		if (testFlash)
		{
			FlashOnce();
			testFlash = false;
		}
	}
	
	public void UpdateValue(float value)
	{
		value = Mathf.Clamp(value, 0f, 1f);	
		valueHUD = value;
		int i;
		
		// Picks the highest sprite whose threshold the value exceeds; with 5 sprites, 0 gives
		// sprite 0, 0.5 gives sprite 2 and 1 gives sprite 4.
		for(i=spriteImage.Length-1;i>-1;i--)
		{
			if (value > part[i])
			{
				imageObject.GetComponent<SpriteRenderer>().sprite = spriteImage[i];
				break;
			}
		}
		
		if (requireFlashing)
		{
			FlashBar(value);
		}
	}

	void FlashBar(float value)
	{
		// The flashing flag stops a second looping tween from starting while one runs, and the
		// tween ends only once the value leaves the range.
		if (value <= flashMax && value >= flashMin && flashing == false)
		{
			LeanTween.value(imageObject,ColorChange, originalColor,flashColor,flashTime).setLoopPingPong();
			flashing = true;
		}
		else if ((value > flashMax || value < flashMin) && flashing) 
		{
			LeanTween.cancel(imageObject);
			ColorChange(originalColor);
			flashing = false;
		}
	}

	public void FlashOnce()
	{
		UpdateValue(valueHUD);
		LeanTween.value(imageObject,ColorChange, originalColor,flashColor,flashOnceTime).setEase(LeanTweenType.punch);
	}


	void ColorChange (Color myColor)
	{
		imageObject.GetComponent<SpriteRenderer>().color = myColor;
	}
		
}
