// Stand-in for Unity's engine services (namespace UnityEngine): time, screen, input, PlayerPrefs,
// Application, the log, resources, cameras, animation, audio, terrain and the built-in components
// the scripts use. Nothing is rendered or played: what a user would see or hear goes to the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public static class Time
	{
		public static int frameCount;
		/// <summary>
		/// Every frame lasts exactly 1/30 s here, where Unity measures each frame; time is
		/// frameCount/30, so 90 frames give 3 seconds.
		/// </summary>
		public static float deltaTime => 1f / 30;
		public static float time => frameCount * deltaTime;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>
		/// Mouse, axes and tilt are fixed here, where Unity reads the device: the position is zero,
		/// no button is held, every axis is 0 and acceleration is (0, 0, -1).
		/// </summary>
		public static Vector3 mousePosition => Vector3.zero;
		public static bool GetMouseButton(int button) => false;
		public static float GetAxis(string axisName) => 0;
		public static Vector3 acceleration => new Vector3(0, 0, -1);

		internal static void EndFrame()
		{
			keysDown.Clear();
			touches = new Touch[0];
		}
	}

	/// <summary>Typed values kept in memory; Save writes them to the host's file, if it has one.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t', 3);
				if (p.Length < 3) continue;
				values[p[1]] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(v => (v.Value is int ? "int" : v.Value is float ? "float" : "string")
				+ "\t" + v.Key + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Host.LoadLevel(name);
		public static void OpenURL(string url) => Log.Add("open URL " + url);
		public static void Quit() { Log.Add("quit"); Host.quit = true; }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle s) => style = s;
		public static void StartActivityIndicator() => Log.Add("spinner " + style);
	}

	public static class Debug
	{
		public static void Log(object message) => StandIn.Log.Add(Convert.ToString(message));
	}

	/// <summary>
	/// Load gives a blank texture for any path here, where Unity gives null when no asset is found.
	/// </summary>
	public static class Resources
	{
		/// <summary>A blank placeholder texture named after its path.</summary>
		public static Object Load(string path, Type type) => new Texture2D { name = path };
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects = false;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class Texture : Object
	{
		public int width = 128, height = 128;
	}

	public class Texture2D : Texture { }

	public class Shader : Object
	{
		public bool isSupported;
	}

	public class Material : Object
	{
		public Material(Shader shader) { name = "Material"; }
	}

	public class GUIText : Behaviour { }

	public class AnimationClip : Object { }

	public class AudioClip : Object
	{
		public float length = 1;
	}

	/// <summary>Plays named clips; isPlaying holds for the clip's length (set per name, else defaultLength).</summary>
	public class Animation : Behaviour
	{
		public Dictionary<string, float> lengths = new Dictionary<string, float>();
		public float defaultLength = 0.5f;
		float playingUntil = -1;

		public bool Play(string name)
		{
			// Play returns true even for a name with no clip, which then runs defaultLength; Unity
			// returns false when it has no such clip.
			playingUntil = Time.time + (lengths.TryGetValue(name, out float l) ? l : defaultLength);
			return true;
		}

		public void Stop() => playingUntil = -1;
		public bool isPlaying => Time.time < playingUntil - 1e-4f;
	}

	/// <summary>Plays its clip: each sound a user would hear is a log line "sound NAME".</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake;
		float playingUntil = -1, oneShotUntil = -1;
		AudioClip oneShot;

		public bool isPlaying => Time.time < playingUntil - 1e-4f;

		public void Play()
		{
			if (clip == null) return;
			playingUntil = Time.time + clip.length;
			Heard(clip);
		}

		public void Stop() => playingUntil = -1;

		/// <summary>A one-shot that is still sounding is not started again.</summary>
		public void PlayOneShot(AudioClip shot)
		{
			// Unity overlaps one-shots; here the same clip asked for again while it still sounds
			// is skipped.
			if (shot == oneShot && Time.time < oneShotUntil) return;
			oneShot = shot;
			oneShotUntil = Time.time + shot.length;
			Heard(shot);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Heard(clip);

		static void Heard(AudioClip clip)
		{
			if (clip != null && !AudioListener.pause) Log.Add("sound " + clip.name);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main => Host.Live().Where(g => g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>A ray from the camera through a viewport point (0..1, bottom left), after its field of view and the screen's aspect.</summary>
		public Ray ViewportPointToRay(Vector3 p)
		{
			float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((2 * p.x - 1) * tan * aspect, (2 * p.y - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public struct TreeInstance
	{
		public Vector3 position;
	}

	public class TerrainData : Object
	{
		public Vector3 size;
		public TreeInstance[] treeInstances = new TreeInstance[0];
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
	}
}
