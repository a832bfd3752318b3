using UnityEngine;

public class starScript : MonoBehaviour
{
	//VARIABLES
	public float speed;

    Animator anim;

    //METHODS
    void Start ()
	{
        anim = GetComponent<Animator>();
        // About half of the stars animate, each at a random speed from 0 to 5.
        if(Random.value > 0.5 && anim != null)
        {
            anim.enabled = true;
            anim.speed = Random.Range(0, 5f);
        }
	}

	// Update is called once per frame
	void Update ()
	{
		//Moves the object upwards at the given speed
		transform.Translate (Vector2.up * Time.deltaTime * speed);

	}
}
