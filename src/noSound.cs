using UnityEngine;

public class noSound : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		foreach(Transform child in transform)
		{
			// Hides every direct child once at start; grandchildren follow their hidden parents.
			child.gameObject.active=false;
		}
	}
}
