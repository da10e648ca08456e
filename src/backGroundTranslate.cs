/*
 * Moves the background every 0.1 s by speed × player.health / 3, skips moves while
 * staticSpeed.bPause is set, and destroys it once off-screen.
 */
using UnityEngine;

public class backGroundTranslate : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		thisTransform = transform;
		InvokeRepeating("Updates",0f,0.1f);
	}
	
	void OnBecameInvisible ()
	{
		Destroy (gameObject);
	}
	void Updates(){
		if (staticSpeed.bPause) {
			return;
		}
		thisTransform.Translate (0,speed*player.health/3, 0);
	} 
	
	public float speed;

	private Transform thisTransform;
}
