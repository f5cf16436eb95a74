// Stand-in for the Unity engine, not the engine itself: saved settings, shaders and materials, scene loading,
// the browser and the UI components that the game's scripts use, with only the members they call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return ints.GetValueOrDefault (key, defaultValue);
		}

		public static void SetInt (string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	public class Shader : Object
	{
		internal static readonly HashSet<string> keywords = new HashSet<string> ();

		public static void EnableKeyword (string keyword)
		{
			keywords.Add (keyword);
		}

		public static void DisableKeyword (string keyword)
		{
			keywords.Remove (keyword);
		}

		public static bool IsKeywordEnabled (string keyword)
		{
			return keywords.Contains (keyword);
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4> ();
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public Vector4 GetVector (string name)
		{
			return vectors.GetValueOrDefault (name);
		}

		public void SetVector (string name, Vector4 value)
		{
			vectors[name] = value;
		}

		public float GetFloat (string name)
		{
			return floats.GetValueOrDefault (name);
		}

		public void SetFloat (string name, float value)
		{
			floats[name] = value;
		}
	}

	// There are no scenes and no browser here, so these print what they would load or open.
	public static class Application
	{
		public static void LoadLevel (string name)
		{
			Console.WriteLine ("[engine] load scene " + name);
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("[engine] open URL " + url);
		}
	}

	public class AsyncOperation
	{
		internal int buildIndex;
		public bool allowSceneActivation = true;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		// Each frame progress rises by 0.3 up to 0.9, where it stays one frame; then, if activation is allowed,
		// the scene is loaded. Returns whether it is done.
		internal bool Step ()
		{
			if (progress < 0.9f) {
				progress = Math.Min (progress + 0.3f, 0.9f);
			} else if (allowSceneActivation) {
				progress = 1;
				isDone = true;
				Console.WriteLine ("[engine] load scene build index " + buildIndex);
			}
			return isDone;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex)
		{
			var load = new AsyncOperation { buildIndex = sceneBuildIndex };
			PlayerLoop.loads.Add (load);
			return load;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public float fillAmount;
	}
}
