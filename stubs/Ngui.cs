// Stand-in for the NGUI interface plug-in: labels, sprites, the UI camera and anchors keep their
// state; nothing is drawn.
using UnityEngine;

public class UILabel : Behaviour
{
	public string text = "";
}

public class UISprite : Behaviour
{
	public string spriteName = "";
}

public class UICamera : Behaviour
{
}

public class UIAnchor : Behaviour
{
	public Vector2 pixelOffset;
}
