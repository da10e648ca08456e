/*
 * Scrolls this object's texture without end by shifting its offset every frame.
 */
using UnityEngine;

public class scrollWAll : MonoBehaviour {
		public int materialIndex =0;
		public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
		public string textureName = "_MainTex";
		
		Vector2 uvOffset = Vector2.zero;
		
		void LateUpdate() 
		{
		// The offset grows by rate times frame time, so a rate of (1, 0) moves one texture width
		// per second.
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		renderer.material.SetTextureOffset( textureName, uvOffset );
		}

}
