// One run of the game: builds a scene through the engine stand-in, turns each command into the
// input of a few frames, runs frames until what the command started has settled, and prints what
// changed on screen as it happens (what moved, at the command's end). The Player program and the
// tests both play through this class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Play
{
	const float SettleLimit = 10f;
	readonly Action<string> print;
	Dictionary<GameObject, Look> last, before;
	int loads, quiet;

	record struct Look(bool shown, string sprite, string text, Vector3 place, Vector3 angles, Vector3 scale);
	Vector3 held;

	public Play(string scene, int seed = 1, string prefsFile = null, Action<string> output = null)
	{
		print = output ?? (line => { });
		Engine.Reset(seed);
		PlayerPrefs.File = prefsFile;
		GameServer.Posts.Clear();
		AudioController.Played.Clear();
		NativeAlertObject.Shown.Clear();
		InstallCheckPlugin.Installed.Clear();
		Engine.SceneBuilder = Scenes.Build;
		Engine.Output = line => print("  " + line);
		Engine.LoadNow(scene);
		last = Snapshot();
		loads = Engine.Loads;
		quiet = 1;
		Settle();
	}

	// Runs one command line; false when it could not be carried out (the reason is printed).
	public bool Do(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Engine.Generation++;
		before = last;
		int loaded = Engine.Loads;
		bool ok = true;
		switch (w[0])
		{
			case "tap":
				ok = Tap(w[1], w.Length > 2 ? int.Parse(w[2]) : 1, 0);
				break;
			case "swipe":
				ok = Tap(w[1], 1, Num(w[2]));
				break;
			case "hold":
				Vector3? at = TapPoint(w[1]);
				if (at == null) { ok = Fail(w[1]); break; }
				held = at.Value;
				Input.SetTouches(TouchPhase.Began, held);
				Input.SetMouse(held, true, true, false);
				Settle();
				break;
			case "drag":
				held = new Vector3(Num(w[1]), held.y, 0);
				Input.SetTouches(TouchPhase.Moved, held);
				Input.SetMouse(held, false, true, false);
				Settle();
				break;
			case "release":
				Input.SetTouches(TouchPhase.Ended, held);
				Input.SetMouse(held, false, false, true);
				Settle();
				break;
			case "tilt":
				Input.SetAcceleration(new Vector3(Num(w[1]), 0, 0));
				Settle();
				break;
			case "send":
				ok = Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
				break;
			case "wait":
				for (float t = 0; t < Num(w[1]) - Engine.Step / 2; t += Engine.Step) Frame();
				break;
			case "pause":
			case "resume":
				foreach (GameObject go in Engine.Objects.ToArray())
					go.SendMessage("OnApplicationPause", w[0] == "pause", SendMessageOptions.DontRequireReceiver);
				Settle();
				break;
			case "look":
				print("  tappable: " + string.Join(", ", Engine.Objects.Where(go => TapPoint(go) != null).Select(go => go.name).Distinct()));
				break;
			default:
				print("  unknown command " + w[0]);
				return false;
		}
		if (Engine.Loads == loaded) PrintMoved();
		return ok;
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	bool Fail(string name)
	{
		print("  " + name + " is not on screen to be tapped");
		return false;
	}

	// A touch (and the mouse the engine makes of it) that begins on the object and ends dx further.
	bool Tap(string name, int fingers, float dx)
	{
		Vector3? at = TapPoint(name);
		if (at == null) return Fail(name);
		Vector3 p = at.Value, end = new Vector3(p.x + dx, p.y, 0);
		Input.SetTouches(TouchPhase.Began, Enumerable.Repeat((Vector2)p, fingers).ToArray());
		Input.SetMouse(p, true, true, false);
		Frame();
		Input.SetTouches(TouchPhase.Ended, Enumerable.Repeat((Vector2)end, fingers).ToArray());
		Input.SetMouse(end, false, false, true);
		Settle();
		return true;
	}

	bool Send(string name, string message, string arg)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { print("  no active object " + name); return false; }
		object value = arg;
		foreach (Component c in go.components)
			foreach (var m in c.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
				if (arg != null && m.Name == message && m.GetParameters().Length == 1)
					value = Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
		go.SendMessage(message, value);
		Settle();
		return true;
	}

	// Frames until the work the command started has ended and a scene it loaded has started (at
	// least one frame, at most ten seconds).
	void Settle()
	{
		float start = Engine.Now;
		do Frame();
		while ((Engine.Pending || quiet > 0) && Engine.Now - start < SettleLimit);
	}

	Vector3? TapPoint(string name)
	{
		foreach (GameObject go in Engine.Objects.Where(o => o.name == name).ToArray())
		{
			Vector3? p = TapPoint(go);
			if (p != null) return p;
		}
		return null;
	}

	// A point on screen where a touch lands on this object and not on one in front of it.
	static Vector3? TapPoint(GameObject go)
	{
		Collider c = go.collider;
		if (c == null || !c.enabled || !go.activeInHierarchy) return null;
		Bounds b = c.bounds;
		for (int i = 0; i < 81; i++)
		{
			int k = (i + 40) % 81;
			Vector3 p = new Vector3(b.min.x + b.size.x * (k % 9 + 1) / 10f, b.min.y + b.size.y * (k / 9 + 1) / 10f, 0);
			if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) continue;
			if (Engine.Hit(p) == go) return p;
		}
		return null;
	}

	public static bool Shown(GameObject go)
	{
		if (!go.activeInHierarchy) return false;
		Vector3 p = go.transform.position;
		if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) return false;
		Renderer r = go.renderer;
		Behaviour w = (Behaviour)go.GetComponent<UISprite>() ?? go.GetComponent<UILabel>();
		return (r == null || r.enabled) && (w == null || w.enabled);
	}

	static Dictionary<GameObject, Look> Snapshot()
	{
		Dictionary<GameObject, Look> s = new Dictionary<GameObject, Look>();
		foreach (GameObject go in Engine.Objects)
		{
			tk2dSprite tk = go.GetComponent<tk2dSprite>();
			UISprite ui = go.GetComponent<UISprite>();
			UILabel label = go.GetComponent<UILabel>();
			if (go.renderer == null && ui == null && label == null) continue;
			Transform t = go.transform;
			s[go] = new Look(Shown(go), tk != null ? tk.GetCurrentSpriteDef().name : ui != null ? ui.spriteName : null, label != null ? label.text : null, t.position, t.eulerAngles, t.localScale);
		}
		return s;
	}

	// One frame, then what it showed, hid, changed or said. In the frame that loads a scene and
	// the one after (its Start), only the scene's name (the engine prints it) and speech are printed.
	void Frame()
	{
		Engine.Frame();
		var now = Snapshot();
		if (Engine.Loads != loads) { loads = Engine.Loads; quiet = 2; }
		bool all = quiet-- <= 0;
		List<string> shown = new List<string>(), hidden = new List<string>();
		foreach (var kv in now)
		{
			last.TryGetValue(kv.Key, out var was);
			var look = kv.Value;
			if (all && look.shown && !was.shown) shown.Add(kv.Key.name);
			if (all && !look.shown && was.shown) hidden.Add(kv.Key.name);
			if (all && look.sprite != was.sprite && look.sprite != null && (look.shown || was.shown)) print("  sprite " + kv.Key.name + ": " + look.sprite);
			if (look.text != null && look.shown && (look.text != was.text || !was.shown) && look.text.Length > 0)
				print("  " + kv.Key.name + ": " + look.text.Replace("\n", " "));
		}
		if (all) foreach (var kv in last) if (!now.ContainsKey(kv.Key) && kv.Value.shown) hidden.Add(kv.Key.name);
		if (shown.Count > 0) print("  shown: " + string.Join(", ", shown));
		if (hidden.Count > 0) print("  hidden: " + string.Join(", ", hidden));
		last = now;
	}

	// What is shown at the command's end in another place, turn or size than at its start (not
	// printed after a load).
	void PrintMoved()
	{
		List<string> moved = new List<string>();
		foreach (var (go, look) in last)
			if (look.shown && before.TryGetValue(go, out var was) && was.shown && (look.place != was.place || look.angles != was.angles || look.scale != was.scale))
				moved.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0}, {2:0})", go.name, look.place.x, look.place.y));
		if (moved.Count > 0) print("  moved: " + string.Join(", ", moved));
	}
}
