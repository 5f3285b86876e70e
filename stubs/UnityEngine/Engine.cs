// Stands in for the Unity engine: the frame loop, GUI pass, input and settings that a host drives.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part, driven by a host: frames, GUI passes and an empty scene.
	/// </summary>
	public static class Engine
	{
		// Behaviours new since the last frame wake, all of them before any starts; then
		// FixedUpdate and Update run, and at the end destroyed objects go and input is cleared.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> live = Behaviours();
			List<MonoBehaviour> fresh = live.Where(behaviour => !behaviour.started).ToList();
			foreach(MonoBehaviour behaviour in fresh)
				behaviour.Call("Awake");
			foreach(MonoBehaviour behaviour in fresh)
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach(MonoBehaviour behaviour in live)
				behaviour.Call("FixedUpdate");
			foreach(MonoBehaviour behaviour in live)
				behaviour.Call("Update");
			EndFrame();
		}

		public static void GUIPass()
		{
			GUI.labels.Clear();
			foreach(MonoBehaviour behaviour in Behaviours().Where(behaviour => behaviour.started))
				behaviour.Call("OnGUI");
		}

		public static void Reset()
		{
			GameObject.all.Clear();
			EndFrame();
			GUI.labels.Clear();
			Screen.width = 800;
			Screen.height = 480;
			Application.loadedLevel = 0;
		}

		static void EndFrame()
		{
			Object.DestroyDoomed();
			Input.touches = new Touch[0];
			Input.keys.Clear();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return GameObject.Scene().SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
		}
	}

	/// <summary>
	/// Frame time.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// Screen size in pixels, set by the host.
	/// </summary>
	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	/// <summary>
	/// Build index of the loaded level, set by the host.
	/// </summary>
	public static class Application
	{
		public static int loadedLevel;
	}

	/// <summary>
	/// World settings.
	/// </summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	/// <summary>
	/// The frame's touches and keys, set by the host and cleared after the frame.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static void PressKey(KeyCode key)
		{
			keys.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}
	}

	/// <summary>
	/// One finger on the screen; positions in pixels from the bottom left.
	/// </summary>
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// Where a touch is in its life.
	/// </summary>
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	/// <summary>
	/// Keyboard keys.
	/// </summary>
	public enum KeyCode
	{
		Space = 32
	}

	/// <summary>
	/// Immediate GUI: keeps the labels of the last pass for the host to read.
	/// </summary>
	public static class GUI
	{
		public static readonly List<(Rect position, string text)> labels = new List<(Rect position, string text)>();

		public static void Label(Rect position, string text)
		{
			labels.Add((position, text));
		}
	}
}
