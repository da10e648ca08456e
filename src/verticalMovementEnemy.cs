using UnityEngine;

public class verticalMovementEnemy : MonoBehaviour {
		//original pos
		Vector3 originalPosition;
		//cache transform
		Transform myTransform;
		
		//the movement direction of this enemy
		public float moveMentSpeed ;
		
		//the textures of the animation
		public Texture[]runTextures;
		
		//for swapping direction
		float changedTime;
		
		//for animating
		private float runAnimationTextureCount; // dummy
		public float runAnimationTextureSpeed; 
		
		//this mat
		public Material mat;
		
		// Initialization
		void Start () {
				myTransform = transform;
				originalPosition = myTransform.position;
				
				//set by default at random x pos
				myTransform.position = new Vector3(Random.Range(-6,6) , originalPosition.y , originalPosition.z);
				mat = renderer.material;
				// Positive x scale matches the initial speed sign; it is flipped when turning.
				myTransform.localScale = new Vector3(.36f ,.2f ,7.2f);
		}
		
		// Update is called once per frame
		void Update () {

						if (staticSpeed.bPause == true)
								return;

						// Animation rate is per second of game time.
						runAnimationTextureCount += runAnimationTextureSpeed * Time.deltaTime; // play it in slow motion
						//run animation
						if (runAnimationTextureCount > runTextures.Length - 1) {
								runAnimationTextureCount = 0;
						}
						mat.mainTexture = runTextures [Mathf.RoundToInt (runAnimationTextureCount)];
						// Movement scales with player health, so the enemy stops when health is
						// zero.
						myTransform.Translate (moveMentSpeed * Time.deltaTime * player.health, 0, 0); // play it in slow motion
						//change direction at boundaries
						if (Time.timeSinceLevelLoad - changedTime > .3f) {
								changedTime = Time.timeSinceLevelLoad;
								// Past x 8 or -8 it reverses and mirrors its scale to face the new
								// way.
								if (myTransform.position.x > 8) {
										moveMentSpeed *= -1;
										myTransform.localScale = new Vector3 (.36f, .2f, 7.2f);
								} else if (myTransform.position.x < -8) {
										moveMentSpeed *= -1;
										myTransform.localScale = new Vector3 (-.36f, .2f, 7.2f);
								}
						}
				
		}
}
