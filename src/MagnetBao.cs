/*
 * Scrolls a magnet pickup with the shared scroll speed and destroys it below y -30. On touching
 * the player it hides itself and plays the MagnetGet sound.
 */
using UnityEngine;

public class MagnetBao : MonoBehaviour {
	public GameObject GetPar;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( transform.position.y < -30f )
		{
			DestroyObject(gameObject);
		}
		if( staticSpeed.bPause )
		{
			return;
		}
		transform.Translate(staticSpeed.scrollingSpeed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider c)
	{
		if( c.gameObject.name == "player" )
		{
			GameObject messO = transform.GetChild(0).gameObject;
			messO.SetActive(false);
			playsound();
			// The collider stays enabled, so later contacts with the player play the sound again.
			renderer.enabled = false;
		}
	}
	public void playsound()
	{
		if( staticSpeed.bSound )
		{
			GameObject markbut = GameObject.Find("MagnetGet");
			if (markbut.audio.isPlaying)
			{
				markbut.audio.Stop();
			}
			markbut.audio.Play();
		}
	}
}
