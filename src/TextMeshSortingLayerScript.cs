/*
 * Sets this mesh's sorting layer and order from the inspector in Awake, before its first render.
 */
using UnityEngine;

public class TextMeshSortingLayerScript : MonoBehaviour {
	
	public string SortingLayerName;
	public int SortingOrder;
	
	void Awake () {
		gameObject.GetComponent<MeshRenderer>().sortingLayerName = SortingLayerName;	
		gameObject.GetComponent<MeshRenderer>().sortingOrder = SortingOrder;
	}
}
