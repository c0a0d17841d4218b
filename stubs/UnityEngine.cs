// A stand-in for the Unity engine, not the engine itself: only the members that the game's scripts
// call, plus the few that the host (the example program, the tests) uses to drive a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, LinuxPlayer
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}

	public struct Vector3
	{
		public static Vector3 zero = new Vector3(0f, 0f, 0f);
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public float angle;
		public Vector3 axis;

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion { angle = angle, axis = axis };
		}
	}

	public struct Matrix4x4
	{
		public Vector3 position, scale;
		public Quaternion rotation;

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4 { position = position, rotation = rotation, scale = scale };
		}
	}

	public class GUIStyle {}

	public class GUISkin {}

	// A blank placeholder: it plays nothing, it only notes that it was asked to.
	public class MovieTexture
	{
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	// Immediate mode: each control of a frame is kept, with its kind, name, position and text.
	public static class GUI
	{
		public class Control
		{
			public string kind, name, text;
			public Rect position;
		}

		public static readonly List<Control> drawn = new List<Control>();
		public static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
		public static string clicked;
		public static Matrix4x4 matrix;
		public static GUISkin skin;
		private static string nextName;

		public static void SetNextControlName(string name)
		{
			nextName = name;
		}

		public static void Box(Rect position, MovieTexture image)
		{
			Draw("box", position, "(video)");
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("label", position, text);
		}

		public static bool Button(Rect position, string text)
		{
			Draw("button", position, text);
			return text == clicked;
		}

		public static string TextField(Rect position, string text)
		{
			if (nextName != null && typed.Remove(nextName, out string typedText))
			{
				text = typedText;
			}
			Draw("field", position, text);
			return text;
		}

		private static void Draw(string kind, Rect position, string text)
		{
			drawn.Add(new Control { kind = kind, name = nextName, text = text, position = position });
			nextName = null;
		}
	}

	public static class Input
	{
		public static readonly HashSet<string> held = new HashSet<string>();
		public static readonly HashSet<string> pressed = new HashSet<string>();

		public static bool GetKey(string name)
		{
			return held.Contains(name);
		}

		public static bool GetKeyDown(string name)
		{
			return pressed.Contains(name);
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public class Camera
	{
		public static Camera main = new Camera();

		public float aspect
		{
			get { return 1f * Screen.width / Screen.height; }
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static readonly List<string> opened = new List<string>();

		public static void OpenURL(string url)
		{
			opened.Add(url);
		}
	}

	public static class PlayerPrefs
	{
		public static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}
	}

	public class WWWForm
	{
		public readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	// Posts the form's fields for real; a coroutine that yields it resumes once it is done.
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient();
		public readonly Task done;
		public string text;
		public string error;

		public WWW(string url, WWWForm form)
		{
			done = Post(url, form);
		}

		private async Task Post(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
				{
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	public class WaitForSeconds
	{
		public readonly DateTime until;

		public WaitForSeconds(float seconds)
		{
			until = DateTime.Now.AddSeconds(seconds);
		}
	}

	public class MonoBehaviour
	{
		public static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		// Runs the routine up to its first yield; later frames resume it.
		public void StartCoroutine_Auto(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				coroutines.Add(routine);
			}
		}

		// One frame as the engine runs it: Update, OnGUI for the host's input, OnGUI again to repaint
		// (what the host shows), then each coroutine whose wait is over resumes. The keys and the
		// click that the host gave count for this frame alone.
		public static void RunFrame(MonoBehaviour behaviour)
		{
			Application.opened.Clear();
			try
			{
				Send(behaviour, "Update");
				for (int pass = 0; pass < 2; pass++)
				{
					GUI.drawn.Clear();
					GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(0f, Vector3.zero), new Vector3(1f, 1f, 1f));
					Send(behaviour, "OnGUI");
					GUI.clicked = null;
				}
				foreach (IEnumerator routine in coroutines.ToArray())
				{
					WWW post = routine.Current as WWW;
					WaitForSeconds wait = routine.Current as WaitForSeconds;
					if ((post == null || post.done.IsCompleted) && (wait == null || DateTime.Now >= wait.until))
					{
						coroutines.Remove(routine);
						behaviour.StartCoroutine_Auto(routine);
					}
				}
			}
			finally
			{
				GUI.clicked = null;
				Input.held.Clear();
				Input.pressed.Clear();
			}
		}

		private static void Send(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, Type.EmptyTypes);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value);
		}
	}
}
