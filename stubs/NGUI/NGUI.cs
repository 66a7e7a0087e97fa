// Stand-in for the NGUI UI kit: widgets, labels, sprites, sliders, buttons and toggles as plain
// holders of their state (nothing is drawn); UICamera's current touch; NGUITools.SetActive.
// A button's OnClick/OnPress is sent by the host, as NGUI's UICamera would send it.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int width = 100, depth;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget { }

public class UIPanel : MonoBehaviour
{
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIImageButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject current;
	}

	// The touch being handled; the host sets its object before it sends OnPress.
	public static MouseOrTouch currentTouch = new MouseOrTouch();
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go) go.SetActive(state);
	}
}
