// Stand-in for NGUI's sprites: UIBasicSprite (type, fill, flip), UISprite (a named sprite of an atlas), UISpriteData.
using System;
using UnityEngine;

/// <summary>
/// Sprite types lack NGUI's Advanced, and flips lack Both. Nothing is drawn here. GetAtlasSprite
/// gives null for an empty name, while NGUI's falls back to the atlas's first sprite.
/// </summary>
public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }
	public enum Flip { Nothing, Horizontally, Vertically }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected Flip mFlip = Flip.Nothing;

	public Flip flip { get => mFlip; set { if (mFlip != value) { mFlip = value; MarkAsChanged(); } } }
	public float fillAmount
	{
		get => mFillAmount;
		set { float v = Mathf.Clamp01(value); if (mFillAmount != v) { mFillAmount = v; MarkAsChanged(); } }
	}
}

[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;

	public bool hasBorder => (borderLeft | borderRight | borderTop | borderBottom) != 0;
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get => mAtlas;
		set { if (mAtlas != value) { mAtlas = value; MarkAsChanged(); } }
	}

	public string spriteName
	{
		get => mSpriteName;
		set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } }
	}

	public override Texture mainTexture { get => mAtlas != null ? mAtlas.texture : null; set { } }

	public UISpriteData GetAtlasSprite() => mAtlas != null && !string.IsNullOrEmpty(mSpriteName) ? mAtlas.GetSprite(mSpriteName) : null;

	// Takes the size of the sprite as the atlas holds it (when the atlas knows the sprite).
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mType == Type.Tiled) return;
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		if (mType == Type.Simple || mType == Type.Filled || !sp.hasBorder)
		{
			int w = sp.width + sp.paddingLeft + sp.paddingRight;
			int h = sp.height + sp.paddingTop + sp.paddingBottom;
			if (w > 0 && h > 0) SetDimensions(w, h);
		}
	}

	public override string ToString() => "UISprite " + (gameObject != null ? gameObject.name : "") + " [" + mSpriteName + "]";
}
