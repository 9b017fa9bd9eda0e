// The host's commands: what the engine and the phone would do (load a scene, step frames,
// deliver taps, touches, tilt, keys, collisions and triggers) and what a person would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace GameHost
{
	public class Host
	{
		public bool Quit;
		/// <summary>As the phone does at a start, the scripts hear OnApplicationPause(false) after the first frame.</summary>
		bool starting = true;
		readonly StringBuilder output = new StringBuilder();
		/// <summary>Triggers entered and not yet left: each gets OnTriggerStay every frame, as the engine's physics sends it.</summary>
		readonly List<(GameObject obj, Collider other)> contacts = new List<(GameObject, Collider)>();

		/// <summary>A start of the game on the data folder: scene 1 is loaded.</summary>
		public Host(string dataDir, int seed)
		{
			Engine.Reset();
			FreshStatics(typeof(playerProperties).Assembly);
			EtceteraAndroid.Scheduled.Clear();
			GoogleIAB.Paid = false;
			Application.persistentDataPath = dataDir;
			Directory.CreateDirectory(dataDir);
			UnityEngine.Random.seed = seed;
			Engine.Levels = Scenes.Levels;
			Engine.SceneBuilder = Scenes.Build;
			Engine.LoadNow(Engine.Levels[1]);
		}

		static List<(FieldInfo field, object value)> firstStatics;

		/// <summary>The game's static fields as a new process has them: their values as first seen are put back.</summary>
		static void FreshStatics(Assembly game)
		{
			if (firstStatics == null)
			{
				firstStatics = new List<(FieldInfo, object)>();
				foreach (var t in game.GetTypes())
					if (!t.IsGenericTypeDefinition)
						foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
							if (!f.IsLiteral && !f.IsInitOnly) firstStatics.Add((f, f.GetValue(null)));
			}
			foreach (var (field, value) in firstStatics) field.SetValue(null, value);
		}

		/// <summary>Runs one command line and returns what it printed.</summary>
		public string Do(string line)
		{
			output.Clear();
			var w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return string.Empty;
			try { Run(w); }
			catch (HostError e) { output.AppendLine("error: " + e.Message); }
			return output.ToString();
		}

		class HostError : Exception { public HostError(string m) : base(m) { } }

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>The active object at path; "Name[k]" is the k-th (from 0) active object of that name.</summary>
		static GameObject Obj(string path)
		{
			int open = path.LastIndexOf('[');
			GameObject go = null;
			if (open > 0 && path.EndsWith("]"))
			{
				string name = path.Substring(0, open);
				int k = int.Parse(path.Substring(open + 1, path.Length - open - 2));
				go = Engine.SceneObjects.Where(o => o.activeInHierarchy && o.name == name).ElementAtOrDefault(k);
			}
			else go = GameObject.Find(path);
			return go ?? throw new HostError("no active object " + path);
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n; i++) Step();
		}

		void Step()
		{
			contacts.RemoveAll(c => c.obj == null || c.other == null);
			foreach (var c in contacts.ToArray()) c.obj.SendMessage("OnTriggerStay", c.other);
			Engine.Step();
			if (starting) { starting = false; Engine.Broadcast("OnApplicationPause", false); }
		}

		/// <summary>The words from the second on: an object's path may hold spaces ("Main Camera").</summary>
		static string Rest(string[] w, int from, int trim = 0)
		{
			return string.Join(" ", w, from, w.Length - from - trim);
		}

		void Run(string[] w)
		{
			switch (w[0])
			{
				case "load": Engine.LoadNow(w[1]); break;
				case "frames": Frames(int.Parse(w[1])); break;
				case "wait": Frames((int)Math.Ceiling(F(w[1]) / Time.fixedDeltaTime - 1e-3)); break;
				case "click":
					var button = Obj(Rest(w, 1)).GetComponent<UIImageButton>();
					if (button == null || button.isEnabled) Obj(Rest(w, 1)).SendMessage("OnClick");
					break;
				case "press": Obj(Rest(w, 1)).SendMessage("OnPress", true); break;
				case "release": Obj(Rest(w, 1)).SendMessage("OnPress", false); break;
				case "touch": Input.AddTouch(Phase(w[1]), F(w[2]), F(w[3])); Step(); break;
				case "touchobj":
					var p = Camera.main.WorldToScreenPoint(Obj(Rest(w, 2)).transform.position);
					Input.AddTouch(Phase(w[1]), p.x, p.y);
					Step();
					break;
				case "tilt": Input.acceleration = new Vector3(F(w[1]), 0, 0); break;
				case "key": Input.PressKey(w[1]); Step(); break;
				case "tap": GUI.Tap(F(w[1]), F(w[2])); Step(); break;
				case "trigger":
					GameObject obj = Obj(w[2]);
					var other = Obj(w[3]).GetComponent<Collider>() ?? throw new HostError(w[3] + " has no collider");
					if (w[1] != "stay") contacts.RemoveAll(c => c.obj == obj && c.other == other);
					if (w[1] == "enter") contacts.Add((obj, other));
					obj.SendMessage("OnTrigger" + char.ToUpper(w[1][0]) + w[1].Substring(1), other);
					break;
				case "collide":
					GameObject a = Obj(w[1]), b = Obj(w[2]);
					a.SendMessage("OnCollisionEnter", new Collision(b, (a.transform.position + b.transform.position) * 0.5f));
					break;
				case "anim":
					var animator = Obj(Rest(w, 1, 1)).GetComponentInChildren<Animator>() ?? throw new HostError(w[1] + " has no animator");
					animator.Play(w[w.Length - 1]);
					break;
				case "pause": Engine.Broadcast("OnApplicationPause", true); break;
				case "resume": Engine.Broadcast("OnApplicationPause", false); break;
				case "quit": Engine.Broadcast("OnApplicationPause", true); Quit = true; break;
				case "show": Show(); break;
				case "get": output.AppendLine(Format(Get(Obj(Rest(w, 1, 1)), w[w.Length - 1]))); break;
				default: throw new HostError("unknown command " + w[0]);
			}
		}

		static TouchPhase Phase(string s)
		{
			return (TouchPhase)Enum.Parse(typeof(TouchPhase), s, true);
		}

		/// <summary>A field or property of a component (by type name), of the object itself, or of its transform.</summary>
		public static object Get(GameObject go, string spec)
		{
			int dot = spec.IndexOf('.');
			string type = spec.Substring(0, dot), member = spec.Substring(dot + 1);
			object target = type == "GameObject" ? go : (object)go.GetComponent(type) ?? throw new HostError(go.name + " has no " + type);
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(member, all);
				if (f != null) return f.GetValue(target);
				var pr = t.GetProperty(member, all);
				if (pr != null) return pr.GetValue(target);
			}
			throw new HostError(type + " has no " + member);
		}

		static string Format(object v)
		{
			if (v is string s) return s;
			if (v is UnityEngine.Object o && o == null) return "null";
			if (v is IEnumerable e)
			{
				var parts = new List<string>();
				foreach (var x in e) parts.Add(Format(x));
				return "[" + string.Join(", ", parts) + "]";
			}
			return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		/// <summary>Active, and no panel above it (itself included) has alpha 0.</summary>
		static bool Visible(GameObject go)
		{
			if (!go.activeInHierarchy) return false;
			for (var t = go.transform; t != null; t = t.parent)
			{
				var panel = t.GetComponent<UIPanel>();
				if (panel != null && panel.alpha <= 0) return false;
			}
			return true;
		}

		/// <summary>What is on screen: shown panels, labels with text, sprites, GUI draws, opened pages, notifications, sounds.</summary>
		void Show()
		{
			output.AppendLine("scene " + Application.loadedLevelName);
			foreach (var go in Engine.SceneObjects)
			{
				if (!Visible(go)) continue;
				string path = PathOf(go.transform);
				var panel = go.GetComponent<UIPanel>();
				if (panel != null && panel.alpha > 0) output.AppendLine("panel " + path + " " + Format(panel.alpha));
				var label = go.GetComponent<UILabel>();
				if (label != null && label.enabled && label.text.Length > 0) output.AppendLine("label " + path + ": " + label.text);
				var sprite = go.GetComponent<UISprite>();
				if (sprite != null && sprite.enabled && sprite.atlas != null) output.AppendLine("sprite " + path + ": " + sprite.spriteName);
				foreach (var source in go.GetComponents<AudioSource>())
					if (source.isPlaying) output.AppendLine("sound " + source.clip.name);
			}
			foreach (var d in GUI.Draws) output.AppendLine("gui " + d);
			foreach (var url in Engine.OpenedUrls) output.AppendLine("url " + url);
			foreach (var n in EtceteraAndroid.Scheduled) output.AppendLine("notification " + n.id + " in " + n.secondsFromNow + "s: " + n.text);
		}
	}
}
