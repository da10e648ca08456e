using UnityEngine;

public class ClimbControl : MonoBehaviour {
	public GameObject BanaObj;
	private exSpriteAnimation exspre;
	// Use this for initialization
	void Start () {
		// Plays the throw animation after 0.5 s. Above score 1000 a second throw follows 0.4 s
		// later.
		Invoke("trowShuriken",0.5f);
		if(scoreDisplayer.score>1000f){
			Invoke("trowShuriken",0.5f+0.4f);
		}
	}

	/// <summary>
	/// Removed as soon as no camera renders it.
	/// </summary>
	void OnBecameInvisible(){
		Object.Destroy(gameObject);
	}

	/// <summary>
	/// Spawns BanaObj 5 units toward x = 0 and 2 units up, so it always lands on the inner side.
	/// </summary>
	void StartPush() {
		if(transform.position.x>0) {
			Object.Instantiate(BanaObj,new Vector3(transform.position.x-5f,transform.position.y+2f,transform.position.z),Quaternion.identity);
			}
		else
			{
			Object.Instantiate(BanaObj,new Vector3(transform.position.x+5f,transform.position.y+2f,transform.position.z),Quaternion.identity);
			}
		
	}

	void trowShuriken() {
		exSpriteAnimation	exspre=(exSpriteAnimation)gameObject.GetComponent(typeof(exSpriteAnimation));
		exspre.PlayDefault();
	}
	// Update is called once per frame
	void Update () {
		if(staticSpeed.bPause) return ;
		transform.Translate(staticSpeed.scrollingSpeed*Time.deltaTime );
	}
}
