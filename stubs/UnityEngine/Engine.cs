// Stand-in for the Unity 4 engine (namespace UnityEngine), not the engine itself: time, screen, input,
// application, saved preferences, the Social service (no signed-in user), logging and GUI buttons, with
// only the members that the scripts in src/ call. Nothing is drawn: buttons are kept for the start to print.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width, height;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input {
		internal static bool clicked;
		internal static KeyCode held;
		/// <summary>Pixels, origin bottom-left.</summary>
		public static Vector3 mousePosition;
		public static bool GetMouseButtonUp (int button) { return button == 0 && clicked; }
		public static bool GetKey (KeyCode key) { return key == held; }
	}

	public static class Application {
		/// <summary>After the frame, the scene's objects are destroyed and the named scene is built.</summary>
		public static void LoadLevel (string name) { Loop.pendingLevel = name; }
		public static void Quit () { Loop.quitting = true; }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public static float GetFloat (string key) { float value; return floats.TryGetValue(key, out value) ? value : 0; }
		public static void SetFloat (string key, float value) { floats[key] = value; }
	}

	/// <summary>The sign-in, achievements and leaderboards service: it logs each report and answers false.</summary>
	public static class Social {
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			Debug.Log("Social: ReportProgress " + achievementID + " " + progress + " (no signed-in user)");
			callback(false);
		}

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Debug.Log("Social: ReportScore " + score + " to " + board + " (no signed-in user)");
			callback(false);
		}
	}

	public class GUIStyle {
		public int fontSize;
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static int depth;
		public static Color color = new Color(1, 1, 1, 1);

		/// <summary>Records the button and its screen rectangle; true when this frame's click is inside.</summary>
		public static bool Button (Rect position, string text, GUIStyle style) {
			Vector3 a = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
			var onScreen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			Loop.buttons.Add(new KeyValuePair<string, Rect>(text, onScreen));
			return Input.clicked && onScreen.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}
}
