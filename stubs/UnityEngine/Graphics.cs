// Stand-in for Unity's camera, IMGUI, textures, text, animation, audio and effects (Unity is not
// on these machines): nothing is rendered; IMGUI records what it draws each frame.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Perspective, with a vertical field of view over the whole screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		/// <summary>Z is the depth along the camera's forward; a negative depth lies behind.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float half = Screen.height / 2f, slope = (float)Math.Tan(fieldOfView * Math.PI / 360) * position.z;
			Vector3 local = new Vector3((position.x - Screen.width / 2f) / half * slope, (position.y - half) / half * slope, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>From the near plane (0.3) through the pixel; z is ignored.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, 0.3f));
			return new Ray(near, near - transform.position);
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public enum ScaleMode { StretchToFill }

	/// <summary>A style given as a string keeps that text as its name.</summary>
	public class GUIStyle
	{
		public string name;

		public static implicit operator GUIStyle(string str) => new GUIStyle { name = str };
	}

	public class GUIContent
	{
		public string text;
		public Texture image;

		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	/// <summary>Immediate mode: each call records what it draws; a button under this frame's click returns true once.</summary>
	public static class GUI
	{
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Driver.Draw("button " + image?.name + " \"" + style?.name + "\"", position);
			return Driver.Clicked(position);
		}

		public static bool Button(Rect position, GUIContent content)
		{
			Driver.Draw("button " + content.image?.name + " \"" + content.text + "\"", position);
			return Driver.Clicked(position);
		}

		public static bool Button(Rect position, string text)
		{
			Driver.Draw("button \"" + text + "\"", position);
			return Driver.Clicked(position);
		}

		public static void DrawTexture(Rect position, Texture image) => Driver.Draw("texture " + image?.name, position);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Animation : Behaviour
	{
		string playing;

		public void CrossFade(string animation, float fadeLength = 0.3f) { playing = animation; }
		public bool IsPlaying(string name) => playing == name;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class Light : Behaviour { }

	public class LineRenderer : Behaviour
	{
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) => positions[index];
	}

	public class ParticleSystem : Component { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>An empty placeholder, so that the game's using directives compile.</summary>
	public class GameCenterPlatform { }
}
