/*
 * Moves this object by staticSpeed.scrollingSpeed in each external Updates call unless paused;
 * once it passes below y -100 it moves up 150 and calls Gc.StartCreateGold.
 */
using UnityEngine;

public class newBoundGenerator : MonoBehaviour {
	Transform thisTransform;

	public GameController Gc;
	// Use this for initialization
	void Start () {
	thisTransform = transform;
	}
	public void Updates()
	{
		if (staticSpeed.bPause){
			return;
		}
		thisTransform.Translate(staticSpeed.scrollingSpeed*Time.deltaTime);
			if(thisTransform.position.y <-100)
			{
				thisTransform.position = new Vector3(0,thisTransform.position.y+150,0);
				Gc.StartCreateGold();
			}
	}
	
}
