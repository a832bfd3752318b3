using UnityEngine;

public class CoreshipScript : MonoBehaviour {
	enum Status {Mode1,Mode2};
	public GameObject[] module;
	public Vector3[] moduleMode2Position;
	private Vector3[] moduleInitialPosition;
	
	public float installTime;
	
	public LeanTweenType leanTweenType;
	
	//effects
	private int moduleOnline;
	
	//Skins
	public GameObject engineExhaust;
	
	Status status;
	// Use this for initialization
	void Start () {
		
		status = Status.Mode1;
		
		//Ignore colision with the same layer
		Physics2D.IgnoreLayerCollision (gameObject.layer, gameObject.layer);
		
		//Get the modules position when they are not instantiated.
		moduleInitialPosition = new Vector3[module.Length];
		// Records each module's resting local position so ChangeToMode1 can tween back to it.
		// Every module entry must be non-null here.
		for (int i = 0; i < module.Length; i++) {
       		moduleInitialPosition[i] = module[i].transform.localPosition;
			module[i].transform.localPosition = moduleInitialPosition[i];
   		}
        
	}
	
	// Update is called once per frame
	void Update () {
		//check if all modules are online 
		
		for (int i = 0; i < module.Length; i++) {
			// A destroyed module reads as null. Losing any one module destroys the whole ship, and
			// this is checked every frame.
			if (module[i]==null) {
				gameObject.GetComponent<DamageControlSystemScript>().SelfDestruct();
			} 
   		}
	}
	
	public void ChangeToMode1() {
		for (int i = 0; i < module.Length; i++) {
			LeanTween.moveLocal(module[i],moduleInitialPosition[i],installTime);
   		}
		
		engineExhaust.SetActive(true);
		status = Status.Mode1;
		GetComponent<DamageControlSystemScript>().Invulnerability = false;
	}
	
	/// <summary>
	/// moduleMode2Position needs at least as many entries as module, one target per module by
	/// index.
	/// </summary>
	public void ChangeToMode2() {
		for (int i = 0; i < module.Length; i++) {
			LeanTween.moveLocal(module[i],moduleMode2Position[i],installTime);
   		}
		
		engineExhaust.SetActive(false);
		status = Status.Mode2;
		GetComponent<DamageControlSystemScript>().Invulnerability = true;
	}
	
	
}
