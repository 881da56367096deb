// Makes scene objects the way the editor's scenes held them: a place, a sprite, and a collider box
// where the object can be tapped. Screen and world share units: 640 x 960, smaller z in front.
using UnityEngine;

public static class Make
{
	public static GameObject Obj(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Script<T>(string name) where T : Component, new()
	{
		return Obj(name, null, 0, 0, 0).AddComponent<T>();
	}

	static GameObject Drawn(string name, GameObject parent, float x, float y, float z, bool tap, float w, float h)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<Renderer>().size = new Vector3(w, h, 0);
		if (tap) go.AddComponent<Collider>().size = new Vector3(w, h, 10);
		return go;
	}

	// A 2D Toolkit sprite showing the named sprite (the object's name when none is given).
	public static tk2dSprite Sprite(string name, GameObject parent, float x, float y, float z, string sprite = null, bool tap = true, float w = 60, float h = 60)
	{
		tk2dSprite s = Drawn(name, parent, x, y, z, tap, w, h).AddComponent<tk2dSprite>();
		s.SetSprite(sprite ?? name);
		return s;
	}

	// An NGUI sprite widget.
	public static UISprite Widget(string name, GameObject parent, float x, float y, float z, bool tap = true, float w = 60, float h = 60)
	{
		GameObject go = Obj(name, parent, x, y, z);
		if (tap) go.AddComponent<Collider>().size = new Vector3(w, h, 10);
		UISprite s = go.AddComponent<UISprite>();
		s.spriteName = name;
		return s;
	}

	// An NGUI button: a widget whose click sends the message to the target (itself when none).
	public static GameObject Button(string name, GameObject parent, float x, float y, float z, GameObject target, string message, float w = 60, float h = 60)
	{
		UIButtonMessage b = Widget(name, parent, x, y, z, true, w, h).gameObject.AddComponent<UIButtonMessage>();
		b.target = target;
		b.functionName = message;
		return b.gameObject;
	}

	public static UILabel Label(string name, GameObject parent, float x, float y, float z)
	{
		return Obj(name, parent, x, y, z).AddComponent<UILabel>();
	}

	// An object held outside the scene to be copied by Instantiate, as the editor's prefabs were.
	public static GameObject Prefab(GameObject go)
	{
		foreach (GameObject o in Engine.Objects.ToArray())
			if (o.transform.root == go.transform) Engine.Objects.Remove(o);
		return go;
	}
}
