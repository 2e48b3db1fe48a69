using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers for the scene builders: what a scene file would hold, made in code. Positions are local to the parent.
/// </summary>
public static class SceneKit
{
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>An object named `name` holding a T.</summary>
	public static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>An object kept out of the scene, as a prefab asset, for Instantiate.</summary>
	public static GameObject Prefab(string name)
	{
		return Engine.Prefab(name);
	}

	/// <summary>Sets the object inactive and returns it.</summary>
	public static GameObject Off(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static Text Text(string name, GameObject parent = null, string text = "", float x = 0, float y = 0)
	{
		Text t = Add<Text>(name, parent, x, y);
		t.text = text;
		return t;
	}

	/// <summary>A TextMesh with its MeshRenderer.</summary>
	public static TextMesh TextMesh(string name, GameObject parent = null, string text = "", float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>An Image + Button; with a label, a child Text named name + "Text".</summary>
	public static Button Button(string name, GameObject parent = null, string label = null, string sprite = null, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		Image img = go.AddComponent<Image>();
		if (sprite != null) img.sprite = Sprite(sprite);
		Button b = go.AddComponent<Button>();
		if (label != null) Text(name + "Text", go, label);
		return b;
	}

	public static Image Image(string name, GameObject parent = null, string sprite = null, float x = 0, float y = 0)
	{
		Image img = Add<Image>(name, parent, x, y);
		if (sprite != null) img.sprite = Sprite(sprite);
		return img;
	}

	public static InputField Input(string name, GameObject parent = null, string text = "")
	{
		InputField f = Add<InputField>(name, parent);
		f.text = text;
		return f;
	}

	public static SpriteRenderer SpriteObj(string name, GameObject parent = null, string sprite = null, float x = 0, float y = 0)
	{
		SpriteRenderer r = Add<SpriteRenderer>(name, parent, x, y);
		if (sprite != null) r.sprite = Sprite(sprite);
		return r;
	}

	/// <summary>A blank placeholder sprite; one per name.</summary>
	public static Sprite Sprite(string name)
	{
		if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = new Sprite(name);
		return s;
	}

	public static Sprite[] Sprites(params string[] names)
	{
		var list = new Sprite[names.Length];
		for (int i = 0; i < names.Length; i++) list[i] = Sprite(names[i]);
		return list;
	}

	/// <summary>A silent placeholder clip; one per name.</summary>
	public static AudioClip Clip(string name)
	{
		if (!clips.TryGetValue(name, out AudioClip c)) clips[name] = c = new AudioClip(name);
		return c;
	}

	/// <summary>A w × h box collider (at the object's position) and, when given, the object's tag.</summary>
	public static BoxCollider2D Box(GameObject go, float w, float h, string tag = null)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		if (tag != null) go.tag = tag;
		return box;
	}
}
