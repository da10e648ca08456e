/*
 * On start, sends this object along a named path and back forever, turning to face its travel.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour
{
	void Start()
	{
		Vector3[] path = iTweenPath.GetPath("Path1");

		iTween.MoveTo(gameObject, iTween.Hash("path", path, "easetype", "easeInOutExpo", "looptype", "pingPong", "time", 5, "orienttopath", true, "lookahead", .1));
	}
}
