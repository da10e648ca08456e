/*
 * Spawns the scrolling level content. From 4 seconds after start, createNew runs every repeatTime
 * seconds and instantiates a random prefab of one of five kinds as a child of this object. A kind
 * tends to repeat, with the chance of switching rising with the score. Spawning stops once the
 * player's health reaches 0.
 */
using System;
using UnityEngine;

public class controlgame : MonoBehaviour
{
	public float repeatTime=1.5f;
	private ContentType beforetype=ContentType.NoneType;
	public GameObject[] treeobjects;
	public GameObject[] wolfobjects;
	public GameObject[] monkeyobjects;
	public GameObject[] yingobjects;
	public GameObject[] baowuobjects;
	public Camera UiCam;
	private int repeattime;
	enum ContentType
	{
		NoneType,
		TreeType,
		WolfType,
		MonkeyType,
		YingType,
		BaoType
	}
	void Start ()
	{
		// Sets the shared downward scroll speed that objects such as climbingEnemy read.
		staticSpeed.scrollingSpeed=new Vector3(0f,-30f,0f);
		InvokeRepeating ("createNew", 4, repeatTime); 
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	void hideUiCam(){
		Destroy(gameObject);
	}
	void createNew ()
	{
		if (staticSpeed.bPause) {
			return;
		}
		if(player.health<=0){
			// At health 0 nothing more spawns, and this object is destroyed half a second later.
			Invoke("hideUiCam", 0.5f);
			return;
		}
		int targetobject = 0;
		// A fresh kind is rolled after no kind, a tree or BaoType, after three repeats, or at any
		// score above 1500.
		if (beforetype==ContentType.NoneType||beforetype==ContentType.TreeType || beforetype==ContentType.BaoType || repeattime>=3||
			scoreDisplayer.score>1500) { 
			repeattime=0;			//to change object
			// Range(1, 15) gives 1 to 14: 1-6 is a tree (6 in 14), 7-8 wolf, 9-10 monkey, 11-12
			// ying, 13-14 BaoType.
			targetobject = UnityEngine.Random.Range (1, 15);
			if (targetobject < 7) {
				targetobject = 1;
			} else if (targetobject < 9) {
				targetobject =2;
			} else if (targetobject < 11) {
				targetobject =3;
			} else if (targetobject < 13) {
				targetobject =4;
			} else if (targetobject < 15) {
				targetobject =5;
			}
			beforetype = (ContentType)targetobject;
		} else if (scoreDisplayer.score <= 500) {
			// A roll of 1 to 5 other than the current type becomes the new type and resets the
			// repeat count; any other roll keeps the type and counts a repeat.
			targetobject = UnityEngine.Random.Range (1, 26);
			if (targetobject < 6) {
				if (targetobject == (int)beforetype) {
					targetobject = (int)beforetype;
					repeattime++;
				} else {
					beforetype = (ContentType)targetobject;
					repeattime = 0;
				}
			} else {
				targetobject = (int)beforetype;
				repeattime++;
			}
		} else if (scoreDisplayer.score <= 1000) {
			// Rolls of 1-5 can change the kind, so 1 to 13 switches more often than the 1-to-25
			// roll below score 500, and the 1-to-8 roll above 1000 more often still.
			targetobject = UnityEngine.Random.Range (1, 14);
			if (targetobject < 6) {
				if (targetobject == (int)beforetype) {
					targetobject = (int)beforetype;
					repeattime++;
				} else {
					beforetype = (ContentType)targetobject;
					repeattime = 0;
				}
			} else {
				targetobject = (int)beforetype;
				repeattime++;
			}
		} else if (scoreDisplayer.score <= 1500) {
			targetobject = UnityEngine.Random.Range (1, 9);
			if (targetobject < 6) {
				if (targetobject == (int)beforetype) {
					targetobject = (int)beforetype;
					repeattime++;
				} else {
					beforetype = (ContentType)targetobject;
					repeattime = 0;
				}
			} else {
				targetobject = (int)beforetype;
				repeattime++;
			}
		}

		GameObject Obj = null;
			
		switch ((ContentType)targetobject) {
			case ContentType.TreeType: 
				Obj = Instantiate (treeobjects [UnityEngine.Random.Range (0, treeobjects.Length)]) as GameObject;
				
				
				break;
			case ContentType.WolfType: 
				Obj = Instantiate (wolfobjects [UnityEngine.Random.Range (0, wolfobjects.Length)]) as GameObject;
				break;
			case ContentType.MonkeyType: 
				Obj = Instantiate (monkeyobjects [UnityEngine.Random.Range (0, monkeyobjects.Length)]) as GameObject;
				break;
			case ContentType.YingType: 
				Obj = Instantiate (yingobjects [UnityEngine.Random.Range (0, yingobjects.Length)]) as GameObject;
				break;
			case ContentType.BaoType: 
				Obj = Instantiate (baowuobjects [UnityEngine.Random.Range (0, baowuobjects.Length)]) as GameObject;
				break;
			}
		// Because of this parenting, destroying this object in hideUiCam also destroys spawned
		// content still alive.
		Obj.transform.parent=transform;
	}
}
