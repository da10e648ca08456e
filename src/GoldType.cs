using UnityEngine;

public class GoldType : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// A group removes itself once no children remain, even while paused.
		if( transform.childCount <= 0 )
		{
			DestroyObject(gameObject);
			return;
		}
		if( staticSpeed.bPause )
		{
			return;
		}
		transform.Translate(staticSpeed.scrollingSpeed * Time.deltaTime, Space.World);
	}
}
