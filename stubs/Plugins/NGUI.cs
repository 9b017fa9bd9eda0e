// Stand-in for the UI plug-in's widgets and helpers: widgets keep their state (text, colour,
// sprite, alpha, button sprites, slider value, anchor offset); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = Color.white;
	public void MakePixelPerfect() { }
}

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour { }

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = string.Empty;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

/// <summary>A button whose target sprite shows the normal or disabled sprite; a disabled one ignores clicks.</summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
	bool buttonEnabled = true;

	public bool isEnabled
	{
		get { return buttonEnabled; }
		set
		{
			buttonEnabled = value;
			if (target != null) target.spriteName = value ? normalSprite : disabledSprite;
		}
	}
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

/// <summary>Lays its children out in one row, cellWidth apart.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(cellWidth * i, 0f, child.localPosition.z);
			i++;
		}
	}

	void LateUpdate()
	{
		if (repositionNow) { repositionNow = false; Reposition(); }
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public void ResetPosition() { }
}

public class UIDragPanelContents : MonoBehaviour { }

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}

public static class NGUITools
{
	/// <summary>A new child of parent, at its origin.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		var go = new GameObject("GameObject");
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		var w = AddChild(go).AddComponent<T>();
		w.name = typeof(T).Name;
		w.depth = depth;
		return w;
	}

	/// <summary>A box collider around the object's widgets.</summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		return go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
	}

	/// <summary>One more than the highest depth of the widgets under go.</summary>
	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (var w in go.GetComponentsInChildren<UIWidget>()) if (w.depth > depth) depth = w.depth;
		return depth + 1;
	}

	/// <summary>Both ends inclusive.</summary>
	public static int RandomRange(int min, int max)
	{
		return min == max ? min : UnityEngine.Random.Range(min, max + 1);
	}
}
