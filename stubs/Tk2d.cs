// Stand-in for the 2D Toolkit sprite plug-in: a sprite keeps its name and colour; nothing is drawn.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSprite : Behaviour
{
	tk2dSpriteDefinition definition = new tk2dSpriteDefinition { name = "" };
	public Color color = new Color(1, 1, 1, 1);

	public void SetSprite(string spriteName) { definition = new tk2dSpriteDefinition { name = spriteName }; }
	public tk2dSpriteDefinition GetCurrentSpriteDef() { return definition; }
	public Bounds GetUntrimmedBounds() { return new Bounds(new Vector3(0, 0, 0), renderer.size); }
}

// No clips: the host sees whether it is playing.
public class tk2dSpriteAnimator : Behaviour
{
	public bool Playing;
	public void Play() { Playing = true; Engine.Print("animation " + name + " plays"); }
	public void Stop() { Playing = false; }
}
