/*
 * Runs the title menu: a click is raycast up to 5000 units from cam, the hit collider's name picks
 * the action, and Escape quits.
 */
using System;
using UnityEngine;

public class mainMenu : MonoBehaviour
{
	public RaycastHit hit;
	public string url;
	public Camera cam;
	public Material playMaterial;
	public Texture loading;
	public Texture playTex;

	// Use this for initialization
	void Start ()
	{
		playMaterial.mainTexture = playTex;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Mouse0)) {
			control (Input.mousePosition);
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	void control (Vector3 screenPos)
	{
		Ray ray = cam.ScreenPointToRay (screenPos);
		if (Physics.Raycast (ray, out hit, 5000f)) {
			string hitName = hit.collider.name;
			Debug.Log ("hitedname is " + hitName);
			// The loading texture replaces the play texture before the level load starts. Exit is
			// tested in its own if, after the play/more chain.
			if (hitName.Contains ("play")) {
				playMaterial.mainTexture = loading;
				Application.LoadLevel ("GamePlay");
			} else if (hitName.Contains ("more")) {
				Application.OpenURL (url);
			}
			if (hitName.Contains ("exit")) {
				Application.Quit ();
			}
		}
	}
}
