// Plain stand-in for the Unity engine (not Unity's code): time, input, screen, application,
// PlayerPrefs, logging, textures, materials, camera, animator, audio, WWWForm and the phone's Java
// bridge, written from the game's scripts. There is no renderer and no sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public enum KeyCode { B, Escape }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Held keys, axes, touches and tilt are set by the host.</summary>
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetKey(KeyCode key, bool isHeld)
		{
			if (isHeld && held.Add(key)) down.Add(key);
			if (!isHeld) held.Remove(key);
		}
		public static void SetTouch(params Vector2[] positions) { touches = positions.Select(p => new Touch { position = p }).ToArray(); }
		internal static void EndFrame() { down.Clear(); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BallGame");

		/// <summary>The named scene replaces this one at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		/// <summary>
		/// Only prints the URL, unlike Unity, which opens it with the system's browser or URL
		/// handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Opened URL: " + url); }
		/// <summary>
		/// Prints and sets Engine.Quitted, but the process keeps running, unlike Unity's Quit,
		/// which shuts the running player down.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application quit"); Engine.Quitted = true; }
	}

	/// <summary>Kept in a file in Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, string> Values()
		{
			if (loadedFrom != FilePath)
			{
				loadedFrom = FilePath;
				values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
			}
			return values;
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static string GetString(string key, string defaultValue) { string v; return Values().TryGetValue(key, out v) ? v : defaultValue; }
		/// <summary>
		/// Writes the whole file on every call, unlike Unity, which keeps changed prefs in memory
		/// until PlayerPrefs.Save or the application quits.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum TextureFormat { RGB24 }

	/// <summary>Blank: with no renderer, the screen it reads is black.</summary>
	public class Texture2D : Object
	{
		public int width, height;
		byte[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>The screen can be read only once the frame is drawn (after WaitForEndOfFrame).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			if (!Engine.drawn) throw new UnityException("ReadPixels was called to read pixels from system frame buffer, while not inside drawing frame.");
			// Ignores source, destX and destY and leaves every pixel zero, unlike Unity, which
			// copies that screen region into the texture at destX, destY.
			Array.Clear(pixels, 0, pixels.Length);
		}
		/// <summary>
		/// Does nothing, unlike Unity, which uploads the texture's pixels to the graphics card.
		/// </summary>
		public void Apply() { }

		/// <summary>A real PNG (8-bit RGB) of the texture's pixels.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++)
				{
					z.WriteByte(0);
					z.Write(pixels, y * width * 3, width * 3);
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head);
			s.Write(data);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in head.Skip(4).Concat(data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, (int)~crc);
			s.Write(tail);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		/// <summary>
		/// Keeps only the texture and ignores rect and pivot, unlike Unity, whose sprite shows just
		/// that rect of the texture around that pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	/// <summary>Keeps the values set on it.</summary>
	public class Material : Object
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { values = new Dictionary<string, object>(source.values); }
		public void SetColor(string name, Color value) { values[name] = value; }
		public void SetVector(string name, Vector4 value) { values[name] = value; }
		public Vector4 GetVector(string name) { object v; return values.TryGetValue(name, out v) ? (Vector4)v : new Vector4(); }
		public void SetTextureOffset(string name, Vector2 value) { values[name + "_Offset"] = value; }
		public Vector2 GetTextureOffset(string name) { object v; return values.TryGetValue(name + "_Offset", out v) ? (Vector2)v : new Vector2(); }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		bool own;
		/// <summary>This renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!own) { sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); own = true; }
				return sharedMaterial;
			}
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public struct AnimatorStateInfo
	{
		/// <summary>With no animation assets, every animator stays in its Idle state.</summary>
		public bool IsName(string name) { return name == "Base.Idle" || name == "Idle"; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public List<string> triggers = new List<string>();
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying;
		public AudioClip lastOneShot;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Only records the clip and ignores volumeScale, so no sound plays, unlike Unity.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public class WWWForm
	{
		List<byte[]> parts = new List<byte[]>();
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { parts.Add(contents); }
		/// <summary>
		/// Joins the added byte arrays end to end and drops field names, file names and MIME types,
		/// unlike Unity, which builds a multipart/form-data body from them.
		/// </summary>
		public byte[] data { get { return parts.SelectMany(p => p).ToArray(); } }
	}

	/// <summary>
	/// The phone's Java bridge: prints the calls it gets, keeps an intent's action, type and
	/// extras, prints a started activity with them, and answers java.io.File's exists from the real
	/// file.
	/// </summary>
	public class AndroidJavaObject
	{
		string className;
		object[] args;
		string action, type;
		Dictionary<string, object> extras = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; this.args = args; }

		public override string ToString() { return className + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : ""); }

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(string)) return (T)(object)(className + "." + fieldName);
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] callArgs)
		{
			Console.WriteLine("Java call: " + className + "." + methodName + "(" + string.Join(", ", callArgs) + ")");
			if (methodName == "fromFile") return (T)(object)new AndroidJavaObject("android.net.Uri", "file://" + ((AndroidJavaObject)callArgs[0]).args[0]);
			return (T)(object)new AndroidJavaObject(className, callArgs);
		}

		public T Call<T>(string methodName, params object[] callArgs)
		{
			Console.WriteLine("Java call: " + className + "." + methodName + "(" + string.Join(", ", callArgs) + ")");
			if (methodName == "exists") return (T)(object)File.Exists((string)args[0]);
			if (methodName == "setAction") action = (string)callArgs[0];
			else if (methodName == "setType") type = (string)callArgs[0];
			else if (methodName == "putExtra") extras[(string)callArgs[0]] = callArgs[1];
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] callArgs)
		{
			if (methodName != "startActivity") { Console.WriteLine("Java call: " + className + "." + methodName); return; }
			AndroidJavaObject chooser = (AndroidJavaObject)callArgs[0];
			AndroidJavaObject intent = (AndroidJavaObject)chooser.args[0];
			Console.WriteLine("Activity started: " + chooser.args[1] + ": action=" + intent.action + ", type=" + intent.type + ", extras={"
				+ string.Join(", ", intent.extras.Select(e => e.Key + "=" + e.Value)) + "}");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
