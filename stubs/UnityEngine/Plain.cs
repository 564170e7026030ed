// Stands in for the Unity engine: the components and assets that need a device (camera, renderers, particles, audio, animation),
// and colliders. They keep their settings and draw or play nothing. The download classes are in Download.cs.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// This stub's camera starts orthographic with size 1 and clip planes -10 and 10, while a
		/// Camera added in Unity starts perspective with orthographicSize 5 and clip planes 0.3 and
		/// 1000.
		/// </summary>
		public float orthographicSize { get; set; } = 1f;
		public bool orthographic { get; set; } = true;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = -10f;
		public float farClipPlane { get; set; } = 10f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = Color.black;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }

		public Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}

		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { Rect r = pixelRect; return r.height == 0f ? 1f : r.width / r.height; } }

		/// <summary>The first enabled camera in the scene.</summary>
		public static Camera main
		{
			// Unity returns only an enabled camera tagged MainCamera; this stub ignores tags.
			get
			{
				foreach (GameObject go in Engine.AllSceneObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.isActiveAndEnabled)
						return c;
				}
				return null;
			}
		}

		/// <summary>Orthographic: the viewport's half height is orthographicSize world units, centred on the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Always orthographic here: orthographic and fieldOfView are ignored, whereas Unity
			// projects through the field of view for a perspective camera.
			Rect r = pixelRect;
			float unit = r.height == 0f ? 0f : orthographicSize * 2f / r.height;
			Vector3 local = new Vector3((p.x - r.center.x) * unit, (p.y - r.center.y) * unit, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Rect r = pixelRect;
			float unit = orthographicSize == 0f ? 0f : r.height / (orthographicSize * 2f);
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x * unit + r.center.x, local.y * unit + r.center.y, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			return ScreenToWorldPoint(new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z));
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(r.width == 0f ? 0f : (s.x - r.x) / r.width, r.height == 0f ? 0f : (s.y - r.y) / r.height, s.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(p), transform.forward);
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

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		/// <summary>
		/// Same object as material here; in Unity, reading material gives the renderer its own
		/// copy.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public int sortingOrder { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		float m_Duration = 5f;
		bool m_Loop = true;
		bool m_Playing;

		public struct MainModule
		{
			readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system) { m_System = system; }

			public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
			public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
		}

		public MainModule main { get { return new MainModule(this); } }
		public bool isPlaying { get { return m_Playing; } }
		/// <summary>
		/// Pause also makes this true here, and a non-looping system never stops by itself; in
		/// Unity a paused system is not stopped.
		/// </summary>
		public bool isStopped { get { return !m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Play(bool withChildren) { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Stop(bool withChildren) { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t, bool withChildren, bool restart) { }
		public void Simulate(float t) { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		/// <summary>
		/// Always false even after Play, unlike Unity.
		/// </summary>
		public bool isPlaying { get { return false; } }
		public void Play() { }
		public void Stop() { }
		public void Pause() { }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		public void SetBool(string name, bool value) { }
		public void SetTrigger(string name) { }
		public void SetInteger(string name, int value) { }
		public void SetFloat(string name, float value) { }
		public void Play(string stateName) { }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip { get; set; }
		public bool isPlaying { get { return false; } }
		public bool playAutomatically { get; set; } = true;
		public bool Play() { return true; }
		public bool Play(string animation) { return true; }
		public void Stop() { }
		public void Stop(string name) { }
		public bool IsPlaying(string name) { return false; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Always 0 here; Unity gives the clip's length in seconds.
		/// </summary>
		public float length { get { return 0f; } }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Gives a shader for any name; Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { m_Name = name }; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			if (source == null)
				return;
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
			renderQueue = source.renderQueue;
		}
		internal Material() { }

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 3000;
		public void SetColor(string name, Color value) { }
		public void SetFloat(string name, float value) { }
		public void SetTexture(string name, Texture value) { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Only checks that data is non-empty; unlike Unity, it decodes no image and keeps width
		/// and height.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void Apply() { }
		public static Texture2D whiteTexture { get { return new Texture2D(4, 4) { m_Name = "white" }; } }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		internal RenderTexture() { }

		public int depth { get; set; }
		public bool Create() { return true; }
		public void Release() { }
	}

	public class Font : Object
	{
		public Material material { get; set; }
	}

	public class Sprite : Object
	{
		public Rect rect { get; set; }
		public Texture2D texture { get; set; }
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic,
	}

	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear,
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp,
	}

	#region Attributes
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
		public AddComponentMenu(string menuName, int order) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SpaceAttribute : Attribute
	{
		public SpaceAttribute() { }
		public SpaceAttribute(float height) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }

		public Type m_Type0;
	}
	#endregion
}
