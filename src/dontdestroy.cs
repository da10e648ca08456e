using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads.
/// </summary>
public class dontdestroy : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}

}
