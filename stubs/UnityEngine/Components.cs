// Stand-in for the game engine's built-in components: physics bodies and colliders (no
// simulation beyond velocity and gravity), renderers, camera mapping, animator and animation
// state, audio play state and particles. Nothing is drawn or sounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112, FreezePosition = 14, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true, freezeRotation;
		public RigidbodyConstraints constraints;

		/// <summary>A force over one physics step changes the velocity by force * step (a body of mass 1).</summary>
		public void AddForce(Vector3 force) { velocity = velocity + force * Time.fixedDeltaTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

		internal void Integrate(float dt)
		{
			if (useGravity) velocity = velocity + new Vector3(0, -9.81f, 0) * dt;
			var step = velocity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) step.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) step.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) step.z = 0;
			transform.position = transform.position + step;
		}
	}

	public class Collider : Component
	{
		public Rigidbody attachedRigidbody { get { return gameObject.rigidbody; } }

		/// <summary>World bounds: the box around the object's position, scaled like it.</summary>
		internal virtual void Bounds(out Vector3 min, out Vector3 max)
		{
			var s = transform.lossyScale;
			var half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			min = transform.position - half; max = transform.position + half;
		}

		/// <summary>Ray against the collider's box (slab test).</summary>
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Bounds(out var min, out var max);
			float tMin = 0f, tMax = maxDistance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-6f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
				if (tMin > tMax) return false;
			}
			hit.point = ray.GetPoint(tMin); hit.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			var s = transform.lossyScale;
			var c = transform.TransformPoint(center);
			var half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
			min = c - half; max = c + half;
		}
	}

	public struct ContactPoint { public Vector3 point; }

	/// <summary>A collision that the host delivers: the other object and the contact point.</summary>
	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
		public Collision(GameObject other, Vector3 point) { gameObject = other; contacts = new[] { new ContactPoint { point = point } }; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class Camera : Component
	{
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;
		/// <summary>The viewport, in parts of the screen; kept, not used by the mapping.</summary>
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get { var go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.camera; }
		}

		float Unit { get { return Screen.height / (2f * orthographicSize); } }

		/// <summary>Orthographic, looking along +z: the camera's x and y sit at the screen's centre.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) * Unit + Screen.width / 2f, (p.y - c.y) * Unit + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var c = transform.position;
			return new Vector3((s.x - Screen.width / 2f) / Unit + c.x, (s.y - Screen.height / 2f) / Unit + c.y, s.z + c.z);
		}

		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>Bools and a current state; the state is set by Play (the host stands in for the animation asset).</summary>
	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string state;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
		public void Play(string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
	}

	public class Animation : Component
	{
		public bool playAutomatically = true;
		public string playing;
		public bool Play(string clip) { playing = clip; return true; }
		public bool IsPlaying(string clip) { return playing == clip; }
		public void Stop() { playing = null; }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float started;
		/// <summary>Playing from Play until the clip's length has passed (a looping one until Stop).</summary>
		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - started < clip.length); } }
		public void Play() { playing = true; started = Time.time; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}

	/// <summary>A started recording gives a silent clip of the asked length.</summary>
	public static class Microphone
	{
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			return new AudioClip { name = "Microphone", length = lengthSec };
		}
		public static void End(string deviceName) { }
	}

	/// <summary>A particle system that is alive for its duration after it appears.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f, startDelay;
		float born = -1f;
		public bool IsAlive()
		{
			if (born < 0) born = Time.time;
			return Time.time - born < duration + startDelay;
		}
	}
}
