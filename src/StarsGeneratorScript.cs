/*
 * Fills a scrolling background: Start scatters ten stars of the first kind across the view, then
 * Update spawns nebulae and three kinds of stars above the top edge, each on its own random timer.
 * Every spawned object becomes a child of this one and takes its speed from the matching field.
 */
using UnityEngine;

public class StarsGeneratorScript : MonoBehaviour {
	private GameObject star;
	private GameObject nebula;

	public string nebulaType;
	public float nebulaSpeed;
	public float nebulaRateMin;
	public float nebulaRateMax;
	
	public string star1Type;
	public float star1Speed;
	public float star1RateMin;
	public float star1RateMax;
	
	public string star2Type;
	public float star2Speed;
	public float star2RateMin;
	public float star2RateMax;
	
	public string star3Type;
	public float star3Speed;
	public float star3RateMin;
	public float star3RateMax;

	private float nebulaNext;
	private float star1Next;
	private float star2Next;
	private float star3Next;


	void Start () {
		// The pre-placed stars span y from -15 to 16, so the area is covered from the first frame
		// rather than only at the top edge.
		for (int i=0;i<10;i++){
			star = Instantiate(Resources.Load<GameObject>(star1Type), new Vector3(Random.Range(-8f,8f), Random.Range(-15f,16f), 0), transform.rotation);
			star.transform.parent = transform;
			star.GetComponent<starScript>().speed = star1Speed;
		}
	}
	
	void Update () {

		// The timers start at zero, so each kind spawns once on the first frame; after that, each
		// next spawn comes rateMin to rateMax seconds later.
		if (Time.time > nebulaNext) 
		{
			nebula = Instantiate(Resources.Load<GameObject>(nebulaType), new Vector3(Random.Range(-8f,8f), 25, 0), transform.rotation);	
			nebula.transform.parent = transform;
			nebula.GetComponent<MoverScript>().speed=nebulaSpeed;
			nebulaNext = Time.time + Random.Range(nebulaRateMin,nebulaRateMax);
		}	
		
		if (Time.time > star1Next) 
		{
			star = Instantiate(Resources.Load<GameObject>(star1Type), new Vector3(Random.Range(-8f,8f), 16, 0), transform.rotation);	
			star.transform.parent = transform;
			star.GetComponent<starScript>().speed=star1Speed;
			star1Next = Time.time + Random.Range(star1RateMin,star1RateMax);
		}	
		
		if (Time.time > star2Next) 
		{
			star = Instantiate(Resources.Load<GameObject>(star2Type), new Vector3(Random.Range(-8f,8f), 16, 0), transform.rotation);	
			star.transform.parent = transform;
			star.GetComponent<starScript>().speed=star2Speed;
			star2Next = Time.time + Random.Range(star2RateMin,star2RateMax);
		}	
		
		if (Time.time > star3Next) 
		{
			star = Instantiate(Resources.Load<GameObject>(star3Type), new Vector3(Random.Range(-8f,8f), 16, 0), transform.rotation);	
			star.transform.parent = transform;
			star.GetComponent<starScript>().speed=star3Speed;
			star3Next = Time.time + Random.Range(star3RateMin,star3RateMax);
		}
	}
}
