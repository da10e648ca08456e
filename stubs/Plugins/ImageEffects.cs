// Working replacement of the standard image-effect scripts the game uses, written from its callers:
// ImageEffectBase (its material from its shader), ImageEffects.RenderDistortion and GrayscaleEffect.
namespace UnityEngine
{
	public class ImageEffectBase : MonoBehaviour
	{
		public Shader shader;
		Material ownMaterial;

		protected Material material {
			get {
				if (ownMaterial == null) {
					ownMaterial = new Material (shader ?? Shader.Find (GetType ().Name));
				}
				return ownMaterial;
			}
		}
	}

	public static class ImageEffects
	{
		// Puts the twist's angle, centre and radius on the material, then passes the image through it.
		public static void RenderDistortion (Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
		{
			material.SetFloat ("_Angle", angle);
			material.SetVector ("_Center", center);
			material.SetVector ("_Radius", radius);
			Graphics.Blit (source, destination, material);
		}
	}

	public class GrayscaleEffect : ImageEffectBase
	{
		void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			Graphics.Blit (source, destination, material);
		}
	}
}
