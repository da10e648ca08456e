/*
 * Scrolls with staticSpeed.scrollingSpeed and throws one shuriken at 0.8 s, plus a second at 1.2 s
 * if the score is above 1000. It is destroyed once off-screen.
 */
using UnityEngine;

public class climbingEnemy : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		thisTransform = transform;
		Invoke("trowShuriken",0.8f);
		if(scoreDisplayer.score>1000)		Invoke("trowShuriken",0.8f+0.4f);
	}
	
	void OnBecameInvisible ()
	{
		Destroy (gameObject);
	}
	
	void trowShuriken(){
		Instantiate (Shuriken, thisTransform.position, Quaternion.identity);
	
	}
	void Update ()
	{
		thisTransform.Translate (staticSpeed.scrollingSpeed * Time.deltaTime);
	}
	
	private Transform thisTransform;
	public GameObject Shuriken;
}
