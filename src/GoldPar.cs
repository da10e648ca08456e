using UnityEngine;

/// <summary>
/// Carries no logic, so attaching it changes no behaviour.
/// </summary>
public class GoldPar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
