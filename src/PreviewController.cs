using UnityEngine;

/// <summary>
/// Sits on the preview model of the skin editor and puts a skin on a model.
/// </summary>
public class PreviewController : MonoBehaviour {

	/// <summary>
	/// Sets txt as the texture of every material of every renderer under obj, obj included.
	/// </summary>
	public static void SetTextureRecursivelyFrom(GameObject obj, Texture txt)
	{
		foreach (Renderer rend in obj.GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material m in rend.materials)
			{
				m.mainTexture = txt;
			}
		}
	}
}
