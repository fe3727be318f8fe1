// Stand-in for the Unity engine's built-in components and assets the scripts touch: animation,
// audio, particles, rendering, meshes, colliders, cameras and the social API. Nothing is drawn or
// heard; each keeps the state the scripts set so the host can show it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public List<string> triggers = new List<string>();
		public static int StringToHash(string name) { return name.GetHashCode(); }
		public void SetBool(string name, bool value) { }
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		public Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public int plays;
		public AnimationState this[string name]
		{
			get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState(); return s; }
		}
		public void Play() { plays++; }
	}

	public class AudioClip : Object
	{
		public float length = 0.5f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public int plays;
		float end = -1f;
		public bool isPlaying { get { return Time.time < end; } }
		public void Play() { plays++; end = Time.time + (clip != null ? clip.length : 0.5f); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string name, Texture texture) { textures[name] = texture; }
		internal Material Copy() { return new Material { name = name, color = color, shader = shader, textures = new Dictionary<string, Texture>(textures) }; }
		public Texture mainTexture { get { Texture t; textures.TryGetValue("_MainTex", out t); return t; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material shared;
		public Material[] sharedMaterials = new Material[0];
		Material ownMaterial;
		Material[] ownMaterials;
		/// <summary>As in the engine, the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = shared == null ? new Material() : shared.Copy()); }
			set { shared = value; ownMaterial = null; }
		}
		/// <summary>The first read gives this renderer its own copies of the materials the scene gave it.</summary>
		public Material[] materials
		{
			get { return ownMaterials ?? (ownMaterials = Array.ConvertAll(sharedMaterials, m => m.Copy())); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public Vector2[] uv;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Bounds WorldBounds()
		{
			Vector3 scale = transform.lossyScale;
			return new Bounds(transform.TransformPoint(center),
				new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)));
		}
	}

	public class Collision
	{
		public Collider collider;
		public Collision(Collider other) { collider = other; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;

		public static Camera main
		{
			get
			{
				foreach (var go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						var c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint(p);
			return new Vector3(Screen.width / 2f + local.x * Screen.width / 2f, Screen.height / 2f + local.y * Screen.height / 2f, local.z);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { Active.ReportProgress(id, progress, callback); }
	}
}

namespace UnityEngine.UI
{
	/// <summary>Unity's uGUI namespace, imported by TrialDataController; nothing in it is used.</summary>
	internal static class Namespace
	{
	}
}
