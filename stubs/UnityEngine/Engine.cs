// Stand-in for the Unity engine: input, time, saved settings, GUI labels and the frame loop.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Input {
		internal static string held = "", last = "";
		/// <summary>
		/// A button is held when its name appears anywhere in the frame's input string, so "10"
		/// holds both 1 and 0; Unity instead reads buttons set up by name in its input settings.
		/// </summary>
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && !last.Contains(buttonName);
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Load() => File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => Load().TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) {
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class GUILayout {
		public static readonly List<string> labels = new List<string>();
		public static void Label(string text) { labels.Add(text); }
	}

	// What Unity's player loop does: Start once, then each frame FixedUpdate, Update and OnGUI, 0.02 s apart.
	public static class Engine {
		public static void Clear() {
			GameObject.scene.Clear();
			Time.time = 0;
			Input.held = Input.last = "";
		}

		public static void Frame(string buttons) {
			Input.last = Input.held;
			Input.held = buttons;
			List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			Time.time += 0.02f;
			behaviours.ForEach(b => Send(b, "FixedUpdate"));
			behaviours.ForEach(b => Send(b, "Update"));
			GUILayout.labels.Clear();
			behaviours.ForEach(b => Send(b, "OnGUI"));
		}

		static void Send(MonoBehaviour behaviour, string message) {
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
		}
	}
}
