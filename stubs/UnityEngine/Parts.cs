// Stand-in for the Unity engine: bodies, joints, animators, sprites, resources, cameras and player prefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	// Moved by Engine.Physics each fixed step.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public class DistanceJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public Vector2 connectedAnchor;
		public float distance = 1f;
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	// Every state is a 1 s clip; its time counts only while the animator is enabled.
	public class Animator : Behaviour
	{
		internal float stateTime;
		Dictionary<string, bool> bools; // made on first use, so that each copy of a prefab has its own

		public static int StringToHash(string name) { return name.GetHashCode(); }

		/// <summary>
		/// The hash is ignored: this stub only restarts the state clock, while Unity switches to
		/// the named state.
		/// </summary>
		public void Play(int stateNameHash)
		{
			stateTime = 0;
		}

		public void SetBool(string name, bool value)
		{
			bool old;
			if (destroyed) throw new NullReferenceException("The Animator of " + gameObject.name + " has been destroyed but is still accessed.");
			if (bools == null) bools = new Dictionary<string, bool>();
			if (bools.TryGetValue(name, out old) && old == value) return;
			bools[name] = value;
			stateTime = 0;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { normalizedTime = stateTime };
		}
	}

	public class Sprite : Object
	{
		public Vector2 size;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);

		public Bounds bounds
		{
			get
			{
				Vector3 size = (object)sprite == null ? Vector3.zero : Vector3.Scale(sprite.size, transform.lossyScale);
				// Only the size is set, so the centre stays at zero; Unity's bounds are centred on
				// the renderer in world space.
				return new Bounds { size = size };
			}
		}
	}

	public static class Resources
	{
		const float PixelsPerUnit = 100f;

		// The PNG files in Resources/<path>/ beside the program, in name order, each sized from its pixels.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(folder)) return new T[0];
			return Directory.GetFiles(folder, "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(f =>
			{
				byte[] head = File.ReadAllBytes(f);
				Func<int, int> word = i => head[i] << 24 | head[i + 1] << 16 | head[i + 2] << 8 | head[i + 3];
				return new Sprite { name = Path.GetFileNameWithoutExtension(f), size = new Vector2(word(16) / PixelsPerUnit, word(20) / PixelsPerUnit) };
			}).Cast<T>().ToArray();
		}
	}

	// Orthographic only.
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;

		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
		}

		float UnitsPerPixel { get { return orthographicSize * 2 / (rect.height * Screen.height); } }
		Vector3 Centre { get { return new Vector3((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height, 0); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 world = transform.position + (p - Centre) * UnitsPerPixel;
			// Here z passes through as given, whereas Unity places the point p.z units in front of
			// the camera.
			world.z = p.z;
			return world;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 screen = Centre + (p - transform.position) / UnitsPerPixel;
			screen.z = p.z - transform.position.z;
			return screen;
		}
	}

	// Kept in PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return values;
			}
		}

		static void Save() { File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value)); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
		public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
		/// <summary>
		/// Each write saves the file at once; Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}
