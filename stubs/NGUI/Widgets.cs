// Stand-ins for NGUI's widgets and UIRoot: they keep what the scripts set, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}

public class UIAnchor : MonoBehaviour
{
}
