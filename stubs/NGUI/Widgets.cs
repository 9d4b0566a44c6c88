// NGUI replacement: widgets (UIRect, UIWidget, UISprite, UITexture, UILabel) and atlases; they keep their state and draw nothing.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public UIRect parent { get { return NGUITools.FindInParents<UIRect>(transform.parent); } }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;
	public int width = 100;
	public int height = 100;
	public AspectRatioSource keepAspectRatio;

	public float alpha { get { return color.a; } set { color.a = value; } }
	public Pivot rawPivot { get { return pivot; } set { pivot = value; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }

	internal Vector3[] worldCorners
	{
		get
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			float x0 = -po.x * width, y0 = -po.y * height, x1 = x0 + width, y1 = y0 + height;
			Transform t = transform;
			return new[] { t.TransformPoint(x0, y0, 0f), t.TransformPoint(x0, y1, 0f), t.TransformPoint(x1, y1, 0f), t.TransformPoint(x1, y0, 0f) };
		}
	}

	public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	public Type type;
	public Flip flip;
	public FillDirection fillDirection = FillDirection.Radial360;
	public float fillAmount = 1f;
}

public class UISpriteData
{
	public string name = "Sprite";
	public int width, height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;

	public override void MakePixelPerfect()
	{
		UISpriteData sd = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sd == null) return;
		width = sd.width;
		height = sd.height;
	}
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public Material material;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	public override void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeHeight, ResizeFreely }

	/// <summary>
	/// The markup is stripped from the measured text even when supportEncoding is false, while NGUI
	/// only treats it as markup when supportEncoding is true.
	/// </summary>
	static readonly Regex sSymbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");

	public Font trueTypeFont;
	public bool supportEncoding = true;
	public int fontSize = 16;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	string mText = "";
	Overflow mOverflow;

	public string text { get { return mText; } set { mText = value ?? ""; ProcessText(); } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; ProcessText(); } }

	/// <summary>
	/// NGUI measures each glyph with the font; this stub estimates instead: half of fontSize for a
	/// character below 0x100, a full fontSize otherwise, wrapping at width. With fontSize 16, width
	/// 100 and "ab\nc" it gives 16 wide and 32 high.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			float w = 0f, line = 0f, lines = 1f, max = mOverflow == Overflow.ResizeFreely ? float.MaxValue : width;
			foreach (char c in sSymbols.Replace(mText, ""))
			{
				float cw = c < 0x100 ? fontSize * 0.5f : fontSize;
				if (c == '\n' || line + cw > max) { lines++; line = 0f; if (c == '\n') continue; }
				line += cw;
				if (line > w) w = line;
			}
			return new Vector2(w, lines * fontSize);
		}
	}

	void ProcessText()
	{
		Vector2 ps = printedSize;
		if (mOverflow == Overflow.ResizeFreely) width = Mathf.Max(2, Mathf.CeilToInt(ps.x));
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) height = Mathf.Max(2, Mathf.CeilToInt(ps.y));
	}
}
