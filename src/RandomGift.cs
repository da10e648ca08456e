using UnityEngine;

public class RandomGift : MonoBehaviour {
	public static int whichGift=0;
	public GameObject mask;
	string[] costNames=new string[]{"2","8","10","15","20","0.1"};
	string[] itemCount=new string[]{"1y","8y","12y","16y","25y","1y"};
	public exSprite shieldCount;
	public exSprite thunderCount;
	public exSprite costRMB;
	// Use this for initialization
	void Start () 
	{
		// The range is 1 to 6, since the top value is excluded; index whichGift-1 picks entries 0
		// to 5.
		whichGift=Random.Range(1,7);
		Debug.Log("Create "+whichGift);
		// Gift 6 shows the mask overlay.
		if(whichGift==6)
		{
			mask.SetActive(true);	
		}
		else
		{
			mask.SetActive(false);	
		}
		
		SetSpriteByName(shieldCount,itemCount[whichGift-1]);
		SetSpriteByName(thunderCount,itemCount[whichGift-1]);
		SetSpriteByName(costRMB,costNames[whichGift-1]);
	}
	void SetSpriteByName(exSprite sprite,string name)
	{
		int	i=sprite.atlas.GetIndexByName(name);
		sprite.SetSprite(sprite.atlas,i,false);
	}
}
