// Stand-in for the Unity engine: assets and the camera, sound, drawing and animation components.
// Drawing, sound and animation only keep their values; nothing is rendered or played.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
		public override string ToString() { return text; }
	}

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(string name) { this.name = name; } }
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				c.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, c.z + position.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }
		/// <summary>
		/// Play here only sets isPlaying, to false when there is no clip. isPlaying then stays true
		/// until Stop, whereas Unity clears it when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingLayerID;
		public int sortingOrder;
		Material materialField;
		public Material material { get { return materialField ?? (materialField = new Material()); } set { materialField = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float width;
		/// <summary>
		/// The end width is ignored in this stub, while Unity's SetWidth sets both the start and
		/// the end width.
		/// </summary>
		public void SetWidth(float start, float end) { width = start; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying = true;
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour { public float intensity = 1f; }

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class TextMesh : Component { public string text; }

	// Plays one clip of eventTime seconds and then sends eventFunction to its object, as an
	// animation event at the clip's end does.
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public float eventTime;
		public string eventFunction;
		float playTime;

		internal void Advance(float deltaTime)
		{
			if (string.IsNullOrEmpty(eventFunction) || playTime >= eventTime) return;
			playTime += deltaTime * speed;
			if (playTime >= eventTime) gameObject.SendMessage(eventFunction);
		}
	}
}
