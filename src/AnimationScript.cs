/*
 * Drives two optional effects on this object: a tweened spotlight intensity and a frame-by-frame
 * image animation. Start can launch a LeanTween value tween that feeds Lighting on each step. It
 * then either loads one texture frame for a still image or loads every frame from a Resources path
 * and arms imageAnimation. Update then swaps to the next frame every animationSpeed seconds and
 * loops back to the first.
 */
using UnityEngine;

public class AnimationScript : MonoBehaviour {

	[System.Serializable]
	public struct SpotLight {
		public GameObject spotLight;
		public float lightTime;
		public float lightFrom;
		public float lightTo;
		public int lightRepeat;
		public bool lightAnimation;
	}

	public LeanTweenType leanTweenType;
	public SpotLight spotLight;
	public ImageType imageType;
	public enum ImageType {sprite, texture2D};
	public float animationSpeed;
	public string imageLocation;
	public bool showSpecificFrame;
	public int frameNumber;
	private Sprite[] imageSprite;
	private Texture2D[] imageTexture;
	private float nextImageTime;
	private int currentImage;
	private bool imageAnimation;

	void Start() {
		if (spotLight.lightAnimation && spotLight.spotLight != null) {
			// LeanTween passes each interpolated value between lightFrom and lightTo, over
			// lightTime seconds, to Lighting as the light's intensity.
			LeanTween.value(gameObject,Lighting,spotLight.lightFrom,spotLight.lightTo,spotLight.lightTime).setEase(leanTweenType).setRepeat(spotLight.lightRepeat);
		}

		if (showSpecificFrame) {
			switch (imageType) {
				case (ImageType.sprite):
					//May be used for UI image sprites.
					//Not implemented in this version.
					break;
				case (ImageType.texture2D):
					imageTexture = Resources.LoadAll<Texture2D>(imageLocation);
					gameObject.GetComponent<LineRenderer>().material.mainTexture = imageTexture[frameNumber];
					break;
			}
		} else {
			// The animation arms only when a Resources path is set and the interval is positive.
			if (imageLocation != "" && animationSpeed > 0) {
				// The first frame is applied only after one full interval has passed, not at once.
				nextImageTime = Time.time + animationSpeed;
				currentImage = 0;
				imageAnimation = true;
				switch (imageType) {
					case (ImageType.sprite):
						imageSprite = Resources.LoadAll<Sprite>(imageLocation);
						break;
					case (ImageType.texture2D):
						imageTexture = Resources.LoadAll<Texture2D>(imageLocation);
						break;
				}
			}
		}
	}

	void Update() {
		if (imageAnimation) {
			if (Time.time > nextImageTime) {
				switch (imageType) {
					case (ImageType.sprite):
						gameObject.GetComponent<SpriteRenderer>().sprite = imageSprite[currentImage];
						// The index wraps to 0 after the last frame, so with 3 frames the order is
						// 0, 1, 2, 0.
						if (currentImage == (imageSprite.Length-1)) {
							currentImage = 0;
						} else {
							currentImage ++;
						}
						break;
					case (ImageType.texture2D):
						gameObject.GetComponent<LineRenderer>().material.mainTexture = imageTexture[currentImage];
						if (currentImage == (imageTexture.Length-1)) {
							currentImage = 0;
						} else {
							currentImage ++;
						}
						break;
				}
				// The interval is added to the previous deadline rather than to Time.time, which
				// keeps frames on a fixed schedule; with speed 0.1, a deadline of 1.0 checked at
				// 1.03 gives a next deadline of 1.1.
				nextImageTime += animationSpeed;
			}
		}
	}

	private void Lighting(float myValue) {
		spotLight.spotLight.GetComponent<Light>().intensity = myValue;
	}

}
