// Stand-in for NGUI's UIPanel and UIDrawCall: the widget container with depth, alpha and a clip region moved by scroll views.
using System;
using UnityEngine;

/// <summary>
/// Clipping here offers only None and SoftClip, without NGUI's TextureMask and
/// ConstrainButDontClip. The panel builds no draw calls, so Refresh and ParentHasChanged do
/// nothing, and its alpha reaches no widgets.
/// </summary>
public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None = 0, SoftClip = 3 }
}

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);
	[NonSerialized] public OnClippingMoved onClipMove;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);   // x, y: centre; z, w: size (before the clip offset)
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] int mDepth = 0;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get => mAlpha;
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth { get => mDepth; set => mDepth = value; }

	public UIDrawCall.Clipping clipping { get => mClipping; set => mClipping = value; }

	public UIPanel parentPanel
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIPanel p = NGUITools.Find<UIPanel>(t.gameObject);
				if (p != null) return p;
			}
			return null;
		}
	}

	public Vector2 clipOffset
	{
		get => mClipOffset;
		set
		{
			if (Mathf.Abs(mClipOffset.x - value.x) > 0.001f || Mathf.Abs(mClipOffset.y - value.y) > 0.001f)
			{
				mClipOffset = value;
				onClipMove?.Invoke(this);
			}
		}
	}

	public Vector4 finalClipRegion
	{
		get
		{
			if (mClipping == UIDrawCall.Clipping.None)
			{
				Vector2 s = GetViewSize();
				return new Vector4(mClipOffset.x, mClipOffset.y, s.x, s.y);
			}
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
		}
	}

	public Vector2 clipSoftness { get => mClipSoftness; set => mClipSoftness = value; }

	public Vector2 GetViewSize()
	{
		if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		return NGUITools.screenSize;
	}

	public override void ParentHasChanged() { }
	public void Refresh() { }
}
