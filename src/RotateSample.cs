/*
 * On start, tilts this object to 30 degrees about x and back forever, after a 0.4 second delay.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour
{
	void Start()
	{
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (30, 0, 0), "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
