// Replacement of the LeanTween plug-in, written from the game's calls: a path for LeanTween.moveSpline.
using UnityEngine;

public class LeanTweenPath : MonoBehaviour {

	public Vector3[] vec3;		// the points of the path, in world positions
}
