// Stand-in for NGUI's UILabel: a widget that shows a text (with font size, style, effect and gradient).
using System;
using UnityEngine;

/// <summary>
/// A widget holding text and style values whose setters only mark it changed. There is no font,
/// layout or drawing in this stub, and Effect has only None, while NGUI also offers Shadow, Outline
/// and Outline8.
/// </summary>
public class UILabel : UIWidget
{
	public enum Effect { None }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] FontStyle mFontStyle = FontStyle.Normal;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] bool mApplyGradient = false;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

	// 글자 밀도 (UILabelDensity 가 넣는 값)
	[NonSerialized] public float mDensity = 1f;

	public string text
	{
		get => mText;
		set
		{
			if (value == null) value = "";
			if (mText == value) return;
			mText = value;
			MarkAsChanged();
		}
	}

	public int fontSize { get => mFontSize; set { value = Mathf.Clamp(value, 0, 256); if (mFontSize != value) { mFontSize = value; MarkAsChanged(); } } }
	public FontStyle fontStyle { get => mFontStyle; set { if (mFontStyle != value) { mFontStyle = value; MarkAsChanged(); } } }
	public Effect effectStyle { get => mEffectStyle; set { if (mEffectStyle != value) { mEffectStyle = value; MarkAsChanged(); } } }
	public Color effectColor { get => mEffectColor; set { if (mEffectColor != value) { mEffectColor = value; MarkAsChanged(); } } }
	public Vector2 effectDistance { get => mEffectDistance; set { if (mEffectDistance != value) { mEffectDistance = value; MarkAsChanged(); } } }
	public bool applyGradient { get => mApplyGradient; set { if (mApplyGradient != value) { mApplyGradient = value; MarkAsChanged(); } } }
	public Color gradientTop { get => mGradientTop; set { if (mGradientTop != value) { mGradientTop = value; MarkAsChanged(); } } }
	public Color gradientBottom { get => mGradientBottom; set { if (mGradientBottom != value) { mGradientBottom = value; MarkAsChanged(); } } }

	public override string ToString() => "UILabel " + (gameObject != null ? gameObject.name : "") + " \"" + mText + "\"";
}
