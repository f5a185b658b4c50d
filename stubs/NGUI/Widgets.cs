// Stand-in for NGUI's widgets (UIRect, UIWidget, sprites, texture, label, atlas, root): components keeping what code sets; no drawing.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	float mAlpha = 1f;

	public virtual float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value; }
	}
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// The size would follow the art, which the stand-in does not have.
	public void MakePixelPerfect()
	{
	}

	// The corners (x0, y0, x1, y1) of the drawn area in local space, centred on the widget.
	public virtual Vector4 drawingDimensions
	{
		get { return new Vector4(-width / 2f, -height / 2f, width / 2f, height / 2f); }
	}
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public int fontSize = 24;
	public int spacingY;
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	// Lines of the text once wrapped to the width, a character taking half the font size.
	public int lineCount
	{
		get
		{
			int perLine = System.Math.Max(1, Mathf.FloorToInt(width / (fontSize * 0.5f)));
			int lines = 0;
			foreach (string line in mText.Split('\n'))
			{
				lines += System.Math.Max(1, Mathf.CeilToInt(line.Length / (float)perLine));
			}
			return lines;
		}
	}

	// Top-pivoted: from (-width/2, -text height) to (width/2, 0), so |y| is the height of the text.
	public override Vector4 drawingDimensions
	{
		get { return new Vector4(-width / 2f, -lineCount * (fontSize + spacingY), width / 2f, 0f); }
	}
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement { get; set; }
}

public class UIRoot : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
}
