using UnityEngine;
using System.IO;

/// <summary>
/// Skins are PNG files under _PathBase: the bundled ones in basic/, the user's in userSkins/.
/// </summary>
public class SkinsManager {

	public static string _PathBase
	{
		get { return Path.Combine(Application.persistentDataPath, "Skins"); }
	}

	/// <summary>
	/// Writes name.png under _PathBase; a user's skin (isUserSkin) goes into userSkins/.
	/// </summary>
	public static void SaveTextureWithName(Texture2D texture, string name, bool isUserSkin)
	{
		string path = Path.Combine(_PathBase, (isUserSkin ? "userSkins/" : string.Empty) + name + ".png");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, texture.EncodeToPNG());
	}

	/// <summary>
	/// Reads name.png from under _PathBase; null when there is no such file.
	/// </summary>
	public static Texture TextureForName(string name)
	{
		string path = Path.Combine(_PathBase, name + ".png");
		if (!File.Exists(path))
			return null;
		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(File.ReadAllBytes(path));
		texture.name = ExtractFileName(name);
		return texture;
	}

	public static string ExtractFileName(string path)
	{
		return Path.GetFileName(path);
	}
}
