using UnityEngine;

/// <summary>
/// The skin or item texture that a wardrobe key shows.
/// </summary>
public class TextureObj : MonoBehaviour {

	public Texture texture;
	public bool active;
}
