/*
 * Controls one coin. It starts its sprite animation after a random delay and can be pulled toward
 * the player by MoveToRole. On pickup it hides itself and spawns a particle effect and a coin
 * sound. Those effect and sound objects are destroyed along with the coin, whether it falls below
 * y -30 or is destroyed some other way.
 */
using UnityEngine;

public class Gold : MonoBehaviour {
	public GameObject GetPar;
	public GameObject CoinSound;
	GameObject UseSound;
	GameObject parobj;
	bool bMove = false;
	bool bBao = false;
	GameObject Role;

	// Use this for initialization
	void Start () {
		parobj = null;
		// The random delay keeps the coins' animations out of step with each other.
		Invoke("StarAnim",Random.Range(0.2f,1.5f));
		UseSound = null;
		Role = GameObject.Find("player");
	}

	// Update is called once per frame
	void Update () {
		if(transform.position.y<-30){
			if( UseSound != null )
			{
				DestroyObject(UseSound);
				UseSound = null;
			}
			if( parobj != null )
			{
				DestroyObject(parobj);
				parobj = null;
			}
			DestroyObject(gameObject);
		}
	}

	void StarAnim()
	{
		exSpriteAnimation exSAnim = (exSpriteAnimation)GetComponent(typeof(exSpriteAnimation));
		exSAnim.PlayDefault();
	}
	void OnDestroy()
	{
		if( UseSound != null )
		{
			DestroyObject(UseSound);
		}
		if( parobj != null )
		{
			DestroyObject(parobj);
		}
	}

	public void MoveToRole(Vector3 Pos, bool bCreatBao)
	{
		if( bCreatBao )
		{
			if( !bMove )
			{
				// One 0.2 second linear move to Pos that keeps z; with bCreatBao, its completion
				// calls ContinueMove. Once bMove is set, later calls do nothing until Dispear
				// clears it.
				iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(Pos.x,Pos.y,transform.position.z),"time",0.2f,"easetype",iTween.EaseType.linear,"delay",0,"oncomplete","ContinueMove"));
				bMove = true;
			}
		}
		else
		{
			if( !bMove )
			{
				iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(Pos.x,Pos.y,transform.position.z),"time",0.2f,"easetype",iTween.EaseType.linear,"delay",0));
				bMove = true;
			}
		}
	}

	public void ContinueMove()
	{
		// Chains further 0.2 second moves toward the player's current position, so the coin homes
		// in until Dispear sets bMove false.
		if( bMove )
		{
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(Role.transform.position.x,Role.transform.position.y,transform.position.z),"time",0.2f,"easetype",iTween.EaseType.linear,"delay",0,"oncomplete","ContinueMove"));
		}
	}
	
	public void Dispear()
	{
		renderer.enabled = false;
		gameObject.collider.enabled = false;
		gameObject.rigidbody.useGravity = false;
		gameObject.rigidbody.isKinematic = true;
		bMove = false;
	}

	public void StartPar()
	{
		if( parobj == null )
		{
			parobj = Instantiate(GetPar) as GameObject;
			parobj.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z);
			// Parented to the coin's parent, so the effect keeps scrolling with the formation.
			parobj.transform.parent = transform.parent;
			playsound();
		}
	}

	public void playsound()
	{
		if( staticSpeed.bSound )
		{
			UseSound = Instantiate(CoinSound) as GameObject;
			UseSound.transform.parent = GameObject.Find("Main Camera").transform;
			UseSound.transform.localPosition = new Vector3(0f,0f,0f);
		}
	}
}
