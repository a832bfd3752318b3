/*
 * Copies the assigned text asset into this UI Text at Start, if one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextReaderScript : MonoBehaviour {

	public TextAsset textFile;
	
	// Use this for initialization
	void Start () 
	{
		if (textFile != null)
		{
			this.GetComponent<Text>().text = textFile.text;
		}
	}
}
