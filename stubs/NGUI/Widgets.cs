// Stand-in for NGUI's widgets (UIRect, UIWidget, sprites, texture, label, atlas, root): components keeping what code sets; no drawing.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
	public int width = 100;

	// The size would follow the art, which the stand-in does not have.
	public void MakePixelPerfect()
	{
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

	// Top-pivoted: y is minus the height of the text.
	public Vector4 drawingDimensions
	{
		get { return new Vector4 { y = -lineCount * fontSize }; }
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
