/*
 * Shows this panel with text loaded by file name from a Resources Text folder, and hides the panel
 * again on close.
 */
using UnityEngine;

public class TextSelectorScript : MonoBehaviour {

	public GameObject gameObjectText;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void LoadText(string fileName)
	{
		TextAsset textFile = Resources.Load("Text/" + fileName) as TextAsset;
		gameObjectText.GetComponent<UnityEngine.UI.Text>().text = textFile.ToString();
		gameObject.SetActive(true);
		
	}
	
	public void CloseText()
	{
		gameObject.SetActive(false);
	}
	
}
