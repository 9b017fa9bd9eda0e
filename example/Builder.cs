// Builds a scene's objects in code, by path, as the engine would load them from a scene file.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameHost
{
	public class Builder
	{
		readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		public UIAtlas Atlas;

		public Builder()
		{
			Atlas = Prefab("UIAtlas", typeof(UIAtlas)).GetComponent<UIAtlas>();
		}

		/// <summary>The object at path (its parents made as needed), with the components added.</summary>
		public GameObject Go(string path, params Type[] components)
		{
			if (!made.TryGetValue(path, out var go))
			{
				int slash = path.LastIndexOf('/');
				go = new GameObject(slash < 0 ? path : path.Substring(slash + 1));
				if (slash >= 0) go.transform.parent = Go(path.Substring(0, slash)).transform;
				made[path] = go;
			}
			foreach (var t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>The component of type T on the object at path, added when missing.</summary>
		public T C<T>(string path) where T : Component
		{
			var go = Go(path);
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		public GameObject At(string path, float x, float y, float z)
		{
			var go = Go(path);
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public UIPanel Panel(string path, float alpha, params Type[] components)
		{
			var p = C<UIPanel>(path);
			p.alpha = alpha;
			Go(path, components);
			return p;
		}

		public UILabel Label(string path, string text = "")
		{
			var l = C<UILabel>(path);
			l.text = text;
			return l;
		}

		public UISprite Sprite(string path, string name = "")
		{
			var s = C<UISprite>(path);
			s.atlas = Atlas;
			s.spriteName = name;
			return s;
		}

		/// <summary>A button: collider, image button with its Background sprite, and the scripts that take its clicks.</summary>
		public UIImageButton Button(string path, params Type[] hooks)
		{
			var b = C<UIImageButton>(path);
			C<BoxCollider>(path);
			b.target = Sprite(path + "/Background", "button");
			b.normalSprite = b.hoverSprite = b.pressedSprite = "button";
			b.disabledSprite = "button_off";
			Go(path, hooks);
			return b;
		}

		public UISliderAdv Slider(string path)
		{
			var s = C<UISliderAdv>(path);
			s.mask = Sprite(path + "/Mask", "indicator");
			return s;
		}

		/// <summary>A prefab: built like the rest, then taken out of the scene.</summary>
		public GameObject Prefab(string name, params Type[] components)
		{
			return Go("#prefab/" + name, components);
		}

		/// <summary>Takes every prefab made so far out of the scene; call once all of them are complete.</summary>
		public void EndPrefabs()
		{
			if (!made.TryGetValue("#prefab", out var root)) return;
			foreach (Transform t in root.transform)
			{
				t.parent = null;
				Engine.MakePrefab(t.gameObject);
			}
			Engine.MakePrefab(root);
		}

		/// <summary>A plain model part that a skin can be put on.</summary>
		public GameObject Model(string path)
		{
			C<Renderer>(path);
			return Go(path);
		}

		public static AudioClip Clip(string name)
		{
			return new AudioClip { name = name };
		}
	}
}
