/*
 * Shows a rotating banner ad on this object and opens the shown ad's link when it is clicked. Ads
 * come from the ManageAd component on the object tagged "adweb", through its AdList and its index
 * methods. Each ad stays up for LongTime seconds. Meanwhile the DownloadPic coroutine fetches the
 * next ad's picture. Update switches ads only once the timer has run out and bComplete says that
 * fetch has ended. Update also enlarges the sprite while the mouse is pressed over it.
 */
using UnityEngine;
using System.Collections;

public class AdClick : MonoBehaviour {

	RaycastHit hitt;

	ManageAd mad;

	float StartTime;

	int AdIndex=-1;
	
	float LongTime=20f;
	
	int NextIndex;

	bool bComplete;
	
	void Start () {
		GameObject mo=GameObject.FindGameObjectWithTag("adweb");
		mad=(ManageAd)mo.GetComponent(typeof(ManageAd));
		
		if(mad.globladis){
			if(mad.AdList.Count>0)
			{
					// Backdates the timer so the first switch comes 5 s after start, not 20: at
					// fixedTime 100, StartTime is 85, and 85+20 < now holds from 105.
					StartTime= Time.fixedTime-LongTime+5f;
					
					AdIndex=mad.GetExistDisplay();
					
					renderer.material.mainTexture = mad.AdList[AdIndex].localtex;
					
					NextIndex=mad.GetNextAd();
					bComplete=false;
					// Update will not switch until this coroutine sets bComplete, whether the
					// fetch worked or failed.
					StartCoroutine(DownloadPic(NextIndex));
			}
			else gameObject.active=false;
		}
		else gameObject.active=false;
	}
	
	IEnumerator DownloadPic(int index){
		// An ad with an empty picurl uses its local texture. An ad whose adtex is already set is
		// not fetched again. A failed fetch leaves adtex null.
		if( mad.AdList[index].picurl.Length>0 ){
			if( mad.AdList[index].adtex==null ){
				WWW www=null;
				Debug.Log("Begin Download"+mad.AdList[index].name);
				www = new WWW(mad.AdList[index].picurl);
				yield return www;
				if(www.error!=null){
					bComplete =true;
					mad.AdList[index].adtex=null;
					Debug.Log("End Download Error:"+mad.AdList[index].name);
				}
				else if ( www.isDone )
				{
					bComplete =true;
					mad.AdList[index].adtex=www.texture;
					Debug.Log("End Download OK:"+mad.AdList[index].name);
				}
			}else bComplete=true;
		}else {
				mad.AdList[index].adtex=mad.AdList[index].localtex;
				bComplete=true;
		}

		yield return null;
	}

		void Update () {
		if(mad.globladis){
			if(StartTime+LongTime<Time.fixedTime && bComplete)
			{
					// A null texture means the fetch failed. The current ad and its timer stay,
					// and the next ad is tried as soon as its fetch ends.
					if(mad.AdList[NextIndex].adtex!=null){
						renderer.material.mainTexture = mad.AdList[NextIndex].adtex;
						AdIndex=NextIndex;
						StartTime= Time.fixedTime;
					}
					NextIndex=mad.GetNextAd();
					bComplete=false;
					StartCoroutine(DownloadPic(NextIndex));
			}
		}

			
			// The raycast uses layer mask 512. A press on this object scales it to 1.1, and a
			// release on it restores 1 and opens AdList[AdIndex].adurl. A press or release
			// elsewhere only restores the scale.
			if(Input.GetMouseButtonDown(0)){
				Camera mc=(Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			  if(mc!=null){
			  	Ray ray=mc.ScreenPointToRay(Input.mousePosition);
			  	Physics.Raycast(ray,out hitt,Mathf.Infinity,512);
			  	if(null!= hitt.transform && hitt.transform.gameObject==gameObject){
			  		exSprite es=(exSprite)GetComponent(typeof(exSprite));
			  		if(es.scale.x<1.1f){
			  			es.scale=new Vector2(1.1f,1.1f);
			  		}
			  	}else{
			  		exSprite es=(exSprite)GetComponent(typeof(exSprite));
			  		if(es.scale.x>1f){
			  			es.scale=new Vector2(1f,1f);
			  		}
			  	}
			  }
			}else if(Input.GetMouseButtonUp(0)){
				Camera mc=(Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			  if(mc!=null){
			  	Ray ray=mc.ScreenPointToRay(Input.mousePosition);
			  	Physics.Raycast(ray,out hitt,Mathf.Infinity,512);
			  	if(null!= hitt.transform && hitt.transform.gameObject==gameObject){
			  		exSprite es=(exSprite)GetComponent(typeof(exSprite));
			  		es.scale=new Vector2(1f,1f);
			  		Application.OpenURL(mad.AdList[AdIndex].adurl);
			  	}else{
			  		exSprite es=(exSprite)GetComponent(typeof(exSprite));
			  		if(es.scale.x>1f){
			  			es.scale=new Vector2(1f,1f);
			  		}
			  	}
			  }
			}

	}
}
