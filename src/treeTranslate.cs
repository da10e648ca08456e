using UnityEngine;

public class treeTranslate : MonoBehaviour {
	
	//cache transform
	Transform thisTransform;

	void Start () {
		//cache transform
		thisTransform = transform;
	}
	
	void OnBecameInvisible()
	{
		//improve for speed deatroys object automatically if goe outside view window
		Destroy (gameObject);
	}
	
	
	void Update () {

				if (staticSpeed.bPause == true)
					return;
			//smooth movement
		thisTransform.Translate(staticSpeed.scrollingSpeed * Time.deltaTime,Space.World);
	
	
	}
		
}
