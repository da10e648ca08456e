/*
 * Spawns the scrolling content of a run on a timer. Start sets the shared scroll speed and
 * schedules createNew. On each tick, createNew first places one gold formation if StartCreateGold
 * asked for one, then picks what to spawn from the score. Up to a score of 1000 it chooses tree,
 * wolf, monkey, ying or bao prefabs and tends to repeat the previous kind; above that it draws
 * from objects. Every spawned object is parented under this controller.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	enum ContentType{
		NoneType,TreeType,WolfType,MonkeyType,YingType,BaoType
	};
	public GameObject[] treeobjects;
	public GameObject[] wolfobjects;
	public GameObject[] monkeyobjects;
	public GameObject[] yingobjects;
	public GameObject[] baowuobjects;
	public GameObject[] objects;
	public GameObject[] GoldType;
	public Camera UiCam;

	bool bCreatGold = false;
	/// <summary>
	/// Kind chosen by the last content roll; together with repeattime it steers the next choice.
	/// NoneType, TreeType or BaoType, or 3 repeats in a row, make the next call roll a fresh kind.
	/// </summary>
	ContentType beforetype = ContentType.NoneType;
	int repeattime = 0;
	float repeatTime = 1.5f;
	
	/// <summary>
	/// Only sets a flag, so createNew places one formation on its next tick however often this is
	/// called.
	/// </summary>
	public void StartCreateGold()
	{
		if( !bCreatGold )
		{
			bCreatGold = true;
		}
	}


	// Use this for initialization
	void Start ()
	{
		staticSpeed.scrollingSpeed=new Vector3(0f,0f,0f);
		foreach(GameObject prefab in objects)
		{
			GameObject newcontent = Instantiate(prefab) as GameObject;
			Destroy(newcontent);
		}
		staticSpeed.scrollingSpeed=new Vector3(0f,-30f,0f);
		// The first spawn attempt comes after 4 seconds, then one every 1.5 seconds.
		InvokeRepeating("createNew",4,repeatTime);
	}

	void hideUiCam()
	{
	}

	/// <summary>
	/// Maps a roll to a ContentType value: 1-9 tree, 10 wolf, 11-12 monkey, 13-14 ying, 15-18 bao,
	/// anything else 0. The rolls passed in span 1..15, so bao comes only from 15.
	/// </summary>
	int GetType(int i)
	{
		int type = 0;
		if( i < 10 )
		{
			type = 1;
		}
		else if( i < 11 )
		{
			type = 2;
		}
		else if( i < 13 )
		{
			type = 3;
		}
		else if( i < 15 )
		{
			type = 4;
		}
		else if( i < 19 )
		{
			type = 5;
		}
		return type;
	}

	void createNew()
	{
		if( staticSpeed.bPause )
		{
			return;
		}
		if( player.health <= 0 )
		{
			return;
		}
		if( bCreatGold )
		{
			GameObject g = null;
			// Integer Random.Range excludes its maximum, giving 1..5. Cases 1 and 3 shift the
			// first formation to x -8 and x 8, and case 5 turns the second one 90 degrees.
			int randNum = Random.Range(1,6);
			switch(randNum)
			{
			case 1:
				g = Instantiate(GoldType[0]) as GameObject;
				g.transform.position = new Vector3(-8f,g.transform.position.y, g.transform.position.z);
				break;
			case 2:
				g = Instantiate(GoldType[0]) as GameObject;
				break;
			case 3:
				g = Instantiate(GoldType[0]) as GameObject;
				g.transform.position = new Vector3(8f,g.transform.position.y, g.transform.position.z);
				break;
			case 4:
				g = Instantiate(GoldType[1]) as GameObject;
				break;
			case 5:
				g = Instantiate(GoldType[1]) as GameObject;
				g.transform.localEulerAngles = new Vector3(0,0,90f);
				break;
			default:
				break;
			}
			if( g != null )
			{
				g.transform.parent = transform;
			}
			bCreatGold = false;
		}
		int maxrepeat = 16;
		bool bCreatBall = true;
		if( scoreDisplayer.score <= 1000f )
		{
			// Only values 0..3 go on, so content spawns on about 4 ticks in 10; a gold formation
			// placed above stays either way.
			int happyness = Random.Range(0,10);
			if( happyness > 3 )
			{
				return;
			}
			int rnum = 0;
			if( beforetype == ContentType.NoneType || beforetype == ContentType.TreeType || beforetype == ContentType.BaoType || repeattime >= 3 )
			{
				repeattime = 0;
				rnum = Random.Range(1,maxrepeat);
				rnum = GetType(rnum);
				beforetype = (ContentType)rnum;
			}
			else if( scoreDisplayer.score <= 300 )
			{
				// Rolls below 16 pick a kind through GetType, and higher rolls repeat beforetype.
				// The range shrinks as the score grows (1..85, then 1..42, then 1..27). Example:
				// after a wolf, a roll of 50 spawns a wolf again and sets repeattime to 1, while a
				// roll of 7 gives a tree and resets repeattime.
				rnum = Random.Range(1,86);
				if( rnum < maxrepeat )
				{
					rnum = GetType(rnum);
					if( rnum == (int)beforetype )
					{
						rnum = (int)beforetype;
						repeattime = repeattime+1;
					}
					else
					{
						beforetype = (ContentType)rnum;
						repeattime = 0;
					}
				}
				else
				{
					rnum = (int)beforetype;
					repeattime = repeattime+1;
				}
			}
			else if(scoreDisplayer.score > 300 && scoreDisplayer.score <= 600)
			{
				rnum = Random.Range(1,43);
				if( rnum < maxrepeat )
				{
					rnum = GetType(rnum);
					if( rnum == (int)beforetype )
					{
						rnum = (int)beforetype;
						repeattime = repeattime+1;
					}
					else
					{
						beforetype = (ContentType)rnum;
						repeattime = 0;
					}
				}
				else
				{
					rnum = (int)beforetype;
					repeattime = repeattime+1;
				}
			}
			else if(scoreDisplayer.score > 600 && scoreDisplayer.score <= 1000)
			{
				rnum = Random.Range(1,28);
				if( rnum < maxrepeat )
				{
					rnum = GetType(rnum);
					if( rnum == (int)beforetype )
					{
						rnum = (int)beforetype;
						repeattime = repeattime+1;
					}
					else
					{
						beforetype = (ContentType)rnum;
						repeattime = 0;
					}
				}
				else
				{
					rnum = (int)beforetype;
					repeattime = repeattime+1;
				}
			}

			GameObject g = null;
			ContentType toType = (ContentType)rnum;
			switch(toType)
			{
			case ContentType.TreeType:
				g = Instantiate(treeobjects[Random.Range(0,treeobjects.Length)]) as GameObject;
				break;
			case ContentType.WolfType:
				g = Instantiate(wolfobjects[Random.Range(0,wolfobjects.Length)]) as GameObject;
				break;
			case ContentType.MonkeyType:
				g = Instantiate(monkeyobjects[Random.Range(0,monkeyobjects.Length)]) as GameObject;
				break;
			case ContentType.YingType:
				g = Instantiate(yingobjects[Random.Range(0,yingobjects.Length)]) as GameObject;
				break;
			case ContentType.BaoType:
				g = Instantiate(baowuobjects[Random.Range(0,baowuobjects.Length)]) as GameObject;
				break;
			}
			g.transform.parent = transform;
		}
		else
		{
			if( scoreDisplayer.score < 2000 )
			{
				// Below a score of 2000, values 7..9 skip the spawn; from 2000 on every tick
				// spawns.
				int happyness = Random.Range(0,10);
				if( happyness > 6)
				{
					bCreatBall = false;
				}
			}
			if( bCreatBall )
			{
			   GameObject g = Instantiate(objects[Random.Range(0,objects.Length)]) as GameObject;
			   g.transform.parent = transform;
			}
		}
	}
}
