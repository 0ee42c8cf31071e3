// Stand-in for what the engine draws and plays: renderers, materials, shaders, textures, cameras,
// Graphics.Blit, colliders, legacy animations, particles, audio, GUI. Nothing is drawn or heard;
// each keeps its state (playing, enabled, colour, values set) so the scripts read back what they set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] materials = { new Material((Shader)null) };

		public bool enabled { get; set; } = true;
		/// <summary>
		/// Visible here means enabled on an active object, unlike Unity, where it means that some
		/// camera sees the renderer.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }

		/// <summary>
		/// material and sharedMaterial give the same object here, so a change made through material
		/// reaches every user of that material, unlike Unity, where reading material first gives
		/// the renderer its own copy.
		/// </summary>
		public Material material
		{
			get { return materials[0]; }
			set { materials[0] = value; }
		}

		public Material sharedMaterial
		{
			get { return materials[0]; }
			set { materials[0] = value; }
		}

		public Material[] sharedMaterials
		{
			get { return materials; }
			set { materials = value; }
		}

		public Bounds bounds
		{
			// The box is centred on the position and sized by the lossy scale, not by the mesh
			// extents that Unity uses.
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();

		public void SetVertexCount(int count)
		{
			points.Clear();
		}

		public void SetPosition(int index, Vector3 position)
		{
			points[index] = position;
		}

		public void SetWidth(float start, float end)
		{
		}

		public void SetColors(Color start, Color end)
		{
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; }
		public float startWidth { get; set; }
		public float endWidth { get; set; }
	}

	public class Shader : Object
	{
		public bool isSupported { get { return true; } }

		/// <summary>
		/// Any name gives a new shader here, unlike Unity, which returns null for a shader it can't
		/// find.
		/// </summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	/// <summary>Keeps the values the scripts set on it.</summary>
	public class Material : Object
	{
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			foreach (KeyValuePair<string, object> pair in source.values)
				values[pair.Key] = pair.Value;
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetColor(string name, Color value) { values[name] = value; }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public void SetVector(string name, Vector4 value) { values[name] = value; }

		public float GetFloat(string name)
		{
			object v;
			return values.TryGetValue(name, out v) && v is float ? (float)v : 0f;
		}

		public Color GetColor(string name)
		{
			object v;
			return values.TryGetValue(name, out v) && v is Color ? (Color)v : Color.white;
		}

		public Texture GetTexture(string name)
		{
			object v;
			return values.TryGetValue(name, out v) ? v as Texture : null;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
		public int anisoLevel { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// No image is decoded and the size stays as constructed; any non-empty data counts as
		/// success, whereas Unity resizes the texture to the image and returns false on data it
		/// can't read.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			return data != null && data.Length > 0;
		}

		public void Apply()
		{
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; set; } = string.Empty;
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public class Camera : Behaviour
	{
		internal readonly RenderTexture source = new RenderTexture(1280, 720, 24);

		public float orthographicSize { get; set; } = 1f;
		public bool orthographic { get; set; } = true;
		public float fieldOfView { get; set; } = 60f;
		public float aspect { get; set; } = 16f / 9f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public RenderTexture targetTexture { get; set; }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.allObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		/// <summary>An orthographic ray: straight into the screen from the point.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(p), transform.forward);
		}

		/// <summary>
		/// Both conversions give the point back unchanged, unlike Unity, which maps it through the
		/// camera's view and projection.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			return new Vector3(p.x, p.y, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public static class Graphics
	{
		/// <summary>How many times Blit ran, and the material of the last one (the image effects' output).</summary>
		public static int blitCount;
		public static Material lastBlitMaterial;

		public static void Blit(Texture source, RenderTexture dest)
		{
			blitCount++;
			lastBlitMaterial = null;
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			blitCount++;
			lastBlitMaterial = mat;
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
		{
			Blit(source, dest, mat);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public float length = 1f;
		public WrapMode wrapMode;
		public bool enabled;
	}

	/// <summary>Legacy animation: keeps which clip plays; a clip ends after its length.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		float startedAt;

		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (playing == null)
					return false;
				AnimationState s = this[playing];
				return s.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || Time.time - startedAt < s.length;
			}
		}

		public bool Play()
		{
			return Play(playing ?? "default");
		}

		public bool Play(string animation)
		{
			playing = animation;
			startedAt = Time.time;
			this[animation].enabled = true;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public bool IsPlaying(string name)
		{
			return playing == name && isPlaying;
		}

		public void Stop()
		{
			playing = null;
		}

		public void Stop(string name)
		{
			if (playing == name)
				playing = null;
		}

		public void Rewind()
		{
			startedAt = Time.time;
		}
	}

	/// <summary>Keeps whether it plays; a burst that does not loop ends after its duration.</summary>
	public class ParticleSystem : Component
	{
		bool playing;
		float startedAt;

		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 1f;
		public float startLifetime { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float duration { get; set; } = 1f;
		public float emissionRate { get; set; } = 10f;
		public float playbackSpeed { get; set; } = 1f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public bool enableEmission { get; set; } = true;

		public bool isPlaying
		{
			get { return playing && (loop || Time.time - startedAt < duration); }
		}

		public bool isStopped
		{
			get { return !isPlaying; }
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Play(bool withChildren)
		{
			Play();
		}

		public void Stop()
		{
			playing = false;
		}

		public void Stop(bool withChildren)
		{
			Stop();
		}

		/// <summary>
		/// Pausing is the same as stopping here, so isStopped turns true, unlike Unity, where a
		/// paused system is not stopped.
		/// </summary>
		public void Pause()
		{
			playing = false;
		}

		public void Clear()
		{
		}

		public bool IsAlive()
		{
			return isPlaying;
		}

		public bool IsAlive(bool withChildren)
		{
			return isPlaying;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	/// <summary>Keeps the clip and whether it plays; a clip that does not loop ends after its length.</summary>
	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get { return playing && (loop || clip == null || Time.time - startedAt < clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}

		public void Pause()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public class GUIStyle
	{
		public GUIStyle()
		{
		}

		/// <summary>
		/// The copy constructor copies nothing here, unlike Unity, which takes over the other
		/// style's settings.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
		}

		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	/// <summary>Immediate-mode GUI: the labels drawn in the last frame are kept.</summary>
	public static class GUI
	{
		public static List<string> labels = new List<string>();
		static int labelsFrame = -1;

		public static Color color { get; set; } = Color.white;

		public static void Label(Rect position, string text)
		{
			if (labelsFrame != Engine.frameCount)
			{
				labels.Clear();
				labelsFrame = Engine.frameCount;
			}
			labels.Add(text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}
}
