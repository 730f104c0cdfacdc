// Stand-in for NGUI's UITexture: a widget that shows a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public override Texture mainTexture
	{
		get => mTexture;
		set { if (mTexture != value) { mTexture = value; MarkAsChanged(); } }
	}

	// Takes the size of the texture.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mType == Type.Tiled || mTexture == null) return;
		if (mTexture.width > 0 && mTexture.height > 0) SetDimensions(mTexture.width, mTexture.height);
	}
}
