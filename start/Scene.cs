// The start's stand-in for the scene and prefab files that the engine would load: small helpers
// that the scene and prefab builders share. Art is blank placeholders.
using UnityEngine;
using UnityEngine.UI;

static partial class Scene
{
	// A new object under parent (a root when parent is null), at that local position.
	public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		go.layer = parent == null ? 0 : parent.layer;
		return go;
	}

	// A prefab registered under its Resources path, named after the path's last part.
	public static GameObject Prefab(string path, int layer = 0)
	{
		GameObject go = new GameObject(path);
		go.layer = layer;
		Resources.Register(path, go);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	public static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static AudioClip Clip(string name) { return new AudioClip(name); }

	public static SpriteRenderer Sprite(GameObject go, string name)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(name);
		return r;
	}

	public static BoxCollider2D Box(GameObject go, float width, float height)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	// A canvas element at a canvas-local position.
	public static GameObject Ui(string name, GameObject parent, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	public static Text Label(string name, GameObject parent, string text, float x = 0f, float y = 0f)
	{
		Text t = Ui(name, parent, x, y).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// A button with its label as a child Text named "Text".
	public static Button Button(string name, GameObject parent, float x, float y, System.Action onClick)
	{
		GameObject go = Ui(name, parent, x, y);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		b.onClick.AddListener(onClick);
		Label("Text", go, name);
		return b;
	}
}
