// Stand-in for the Go tween plug-in: Go.to moves a transform's position, local position, angles
// or scale to the configured value over the frames, then calls onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AbstractGoTween
{
}

public class GoTween : AbstractGoTween
{
}

public class GoTweenConfig
{
	internal readonly List<(string property, Vector3 value, bool relative)> properties = new List<(string, Vector3, bool)>();
	internal Action<AbstractGoTween> completed;

	public GoTweenConfig localPosition(Vector3 end, bool isRelative = false) { properties.Add(("localPosition", end, isRelative)); return this; }
	public GoTweenConfig position(Vector3 end, bool isRelative = false) { properties.Add(("position", end, isRelative)); return this; }
	public GoTweenConfig rotation(Vector3 end, bool isRelative = false) { properties.Add(("eulerAngles", end, isRelative)); return this; }
	public GoTweenConfig scale(Vector3 end, bool isRelative = false) { properties.Add(("localScale", end, isRelative)); return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { completed = onComplete; return this; }
}

public static class Go
{
	public static GoTween to(Transform target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween();
		var parts = new List<(Func<Vector3> get, Action<Vector3> set, Vector3 from, Vector3 to)>();
		foreach (var p in config.properties)
		{
			Func<Vector3> get; Action<Vector3> set;
			switch (p.property)
			{
				case "localPosition": get = () => target.localPosition; set = v => target.localPosition = v; break;
				case "position": get = () => target.position; set = v => target.position = v; break;
				case "eulerAngles": get = () => target.eulerAngles; set = v => target.eulerAngles = v; break;
				default: get = () => target.localScale; set = v => target.localScale = v; break;
			}
			Vector3 from = get();
			parts.Add((get, set, from, p.relative ? from + p.value : p.value));
		}
		float elapsed = 0;
		Engine.Add(() =>
		{
			if (!target) return true;
			elapsed += Time.deltaTime;
			float t = Math.Min(1f, elapsed / duration);
			foreach (var part in parts) part.set(part.from + (part.to - part.from) * t);
			if (t < 1f) return false;
			if (config.completed != null) config.completed(tween);
			return true;
		});
		return tween;
	}
}
