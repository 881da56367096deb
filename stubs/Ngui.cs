// Stand-in for the NGUI interface plug-in: labels, sprites and anchors keep their state; nothing is
// drawn. The UI camera tells the object pressed and released under the finger of the click, and a
// button message sends its message by name to its target on that click.
using UnityEngine;

public class UILabel : Behaviour
{
	public string text = "";
}

public class UISprite : Behaviour
{
	public string spriteName = "";
}

public class UICamera : MonoBehaviour
{
	GameObject pressed;

	void Update()
	{
		if (Input.GetMouseButtonDown(0)) pressed = Engine.Hit(Input.mousePosition);
		if (!Input.mouseUp) return;
		if (pressed && Engine.Hit(Input.mousePosition) == pressed) pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		pressed = null;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() { (target ?? gameObject).SendMessage(functionName, SendMessageOptions.DontRequireReceiver); }
}

// Places its object each frame at its built place moved by pixelOffset.
public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
	Vector3 built;

	void Awake() { built = transform.localPosition; }
	void Update() { transform.localPosition = built + pixelOffset; }
}
