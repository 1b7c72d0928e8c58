// Engine stand-in: Unity 4's rendering, camera, physics, animation, audio, particle and Android bridge types (plain state; sound, animation and Android calls are logged).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Camera.allCameras and Camera.main read the engine's object list, counting only enabled
	/// cameras on objects active in the hierarchy, while Animation, AudioSource and
	/// AndroidJavaObject report through Engine.Write and most other types just hold values.
	/// </summary>
	public enum TextureFormat { RGBA32 = 4 }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		byte[] data = new byte[0];
		public Texture2D(int w, int h) { }
		public Texture2D(int w, int h, TextureFormat f, bool mip) : this(w, h) { }
		/// <summary>
		/// LoadImage keeps the bytes undecoded and EncodeToPNG hands them back as given, whereas
		/// Unity decodes the image on load and encodes pixels to PNG.
		/// </summary>
		public bool LoadImage(byte[] b) { data = b; return true; }
		public byte[] EncodeToPNG() => data;
	}

	public class Shader : Object { public static Shader Find(string n) => new Shader { name = n }; }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader s) { }
		public void SetTexture(string p, Texture t) { if (p == "_MainTex") mainTexture = t; else props[p] = t; }
		public void SetColor(string p, Color c) { if (p == "_Color") color = c; else props[p] = c; }
		public void SetTextureOffset(string p, Vector2 v) => props[p + ".offset"] = v;
		public void SetTextureScale(string p, Vector2 v) => props[p + ".scale"] = v;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material(null) };
		public Material material { get => materials[0]; set => materials[0] = value; }
	}
	public class MeshRenderer : Renderer { }
	// The menu player's and wall players' meshes have four materials.
	public class SkinnedMeshRenderer : Renderer { public SkinnedMeshRenderer() { materials = new[] { material, new Material(null), new Material(null), new Material(null) }; } }
	public class TrailRenderer : Renderer { }

	public class TextMesh : Component { public string text = ""; }

	public class Camera : Behaviour
	{
		public float depth, fieldOfView = 60, orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>
		/// The aspect is fixed at 0.6 and ScreenToWorldPoint returns its input, whereas Unity
		/// derives both from the screen and the camera.
		/// </summary>
		public float aspect => 0.6f;
		public static Camera[] allCameras => Engine.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Camera>().Where(c => c.enabled).ToArray();
		/// <summary>
		/// With no enabled camera tagged MainCamera this falls back to any enabled camera, whereas
		/// Unity returns null then.
		/// </summary>
		public static Camera main => allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? allCameras.FirstOrDefault();
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
	}

	public class Light : Behaviour { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Collider collider => gameObject.GetComponent<Collider>();
	}

	public struct RaycastHit { public Collider collider => null; }

	// Nothing is hit: collisions come from the host's commands.
	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit) { hit = default; return false; }
	}

	public class AnimationState { public float speed = 1; }

	// Clips do not play: Play/CrossFade record and log the clip ("anim <object> <clip>"); lastClip is the last one played.
	public class Animation : Behaviour
	{
		public string lastClip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string n] { get { if (!states.TryGetValue(n, out var s)) states[n] = s = new AnimationState(); return s; } }
		// The pose a clip ends in, given by the scene (clips themselves do not play).
		public Dictionary<string, Action> poses = new Dictionary<string, Action>();
		public bool Play(string n) { lastClip = n; Engine.Write("anim " + name + " " + n); if (poses.TryGetValue(n, out var p)) p(); return true; }
		public bool Play() => Play("");
		public void CrossFade(string n, float fade = 0.3f) => Play(n);
		public void Stop() { }
	}

	public class AudioClip : Object { }

	// Sound is logged, not played: "sound <clip name> <volume>".
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		static void Log(AudioClip c, float v) => Engine.Write("sound " + (c ? c.name : "null") + " " + v.ToString(CultureInfo.InvariantCulture));
		public void Play() { isPlaying = true; Log(clip, volume); }
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip c, float v = 1) => Log(c, volume * v);
	}

	public class ParticleEmitter : Component { public bool emit = true; public void Emit() { } }
	public class ParticleAnimator : Component { public Color[] colorAnimation = new Color[5]; }

	public class ParticleSystem : Component
	{
		public float emissionRate = 10, startLifetime = 5, time;
		public int maxParticles = 1000;
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	// Android side: calls are logged as "android <class>.<method>(args)".
	public class AndroidJavaObject : IDisposable
	{
		string cls;
		public AndroidJavaObject(string className) { cls = className; }
		public void CallStatic(string m, params object[] a) => Engine.Write("android " + cls + "." + m + "(" + string.Join(", ", a.Select(x => x is AndroidJavaObject j ? j.cls : x)) + ")");
		public T GetStatic<T>(string f) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(f) : default;
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
