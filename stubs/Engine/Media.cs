// Stand-in for the game engine (UnityEngine): cameras, renderers, audio, animation and the other
// media components, all without a screen or sound card. Sounds and animations are records with a
// length: playing a sound logs a line, and an animation lasts its length.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		private Material _material;
		public bool enabled = true;

		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }

		// Inside the main camera's view.
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!enabled || !gameObject.active || cam == null) return false;
				Vector3 d = transform.position - cam.transform.position;
				float halfHeight = cam.orthographicSize;
				float halfWidth = halfHeight * Screen.width / Screen.height;
				return Math.Abs(d.x) <= halfWidth && Math.Abs(d.y) <= halfHeight;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class ParticleEmitter : Component
	{
		public void Emit() { }
	}

	public class Camera : Behaviour
	{
		// Half the height of the view in world units; the width follows the screen's aspect.
		public float orthographicSize = 10f;

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera))) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;

		public void Play()
		{
			if (clip != null) EngineHost.Write("[audio] " + clip.name + (AudioListener.volume * volume <= 0f ? " (silent)" : string.Empty));
		}
		public void Stop() { }

		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { PlayClipAtPoint(c, position, 1f); }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume)
		{
			if (c != null) EngineHost.Write("[audio] " + c.name + (AudioListener.volume * volume <= 0f ? " (silent)" : string.Empty));
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> _events = new List<AnimationEvent>();
		public float length = 1f;
		public void AddEvent(AnimationEvent e) { _events.Add(e); }
	}

	// Plays its clip over clip.length seconds and sends the clip's events by name on the way.
	public class Animation : MonoBehaviour
	{
		private float _time = -1f;
		public AnimationClip clip;
		public bool playAutomatically = true;

		public bool isPlaying { get { return _time >= 0f; } }

		public bool Play()
		{
			if (clip == null) return false;
			_time = 0f;
			return true;
		}

		private void Start()
		{
			if (playAutomatically && !isPlaying) Play();
		}

		private void Update()
		{
			if (_time < 0f || clip == null) return;
			float before = _time;
			_time += Time.deltaTime;
			foreach (AnimationEvent e in clip._events.ToArray())
			{
				if (e.time > before - 1e-5f && e.time <= _time + 1e-5f && (e.time > before || before == 0f)) SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			}
			if (_time >= clip.length) _time = -1f;
		}
	}

	public class GUIStyle
	{
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public static class GUI
	{
		public static Color color = Color.white;
	}

	public static class GUILayout
	{
		public static string TextArea(string text) { return text; }
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	// An asset bundle: here only named after the file it was read from.
	public class AssetBundle : Object
	{
	}

	// Downloads: only file:// addresses can be read here; anything else answers an error.
	public class WWW
	{
		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public bool isDone { get { return true; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (bytes == null) return null;
				AssetBundle bundle = new AssetBundle();
				bundle.name = Path.GetFileName(url);
				return bundle;
			}
		}

		public WWW(string url)
		{
			this.url = url;
			if (!url.StartsWith("file://"))
			{
				error = "no network: " + url;
				return;
			}
			string path = url.Substring("file://".Length);
			if (File.Exists(path)) bytes = File.ReadAllBytes(path);
			else error = "file not found: " + path;
		}
	}
}
