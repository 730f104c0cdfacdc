// Stand-in for NGUI's UIWidget: a rectangle with colour, alpha, size and pivot that the UI shows.
using System;
using UnityEngine;

/// <summary>
/// A rectangle with colour, pivot and size that nothing draws in this stub. Setters only set
/// mChanged and build no geometry, unlike NGUI's widgets. Width and height stay at least 2 and
/// follow aspectRatio only when keepAspectRatio names the side being set. The corner properties are
/// placed around the pivot.
/// </summary>
public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;

	[NonSerialized] protected bool mChanged = true;

	public Color color
	{
		get => mColor;
		set { if (mColor != value) { mColor = value; mChanged = true; } }
	}

	public override float alpha
	{
		get => mColor.a;
		set { if (mColor.a != value) { mColor.a = value; mChanged = true; } }
	}

	public Pivot pivot
	{
		get => mPivot;
		set { if (mPivot != value) { mPivot = value; mChanged = true; } }
	}

	public Vector2 pivotOffset => NGUIMath.GetPivotOffset(mPivot);

	public virtual int minWidth => 2;
	public virtual int minHeight => 2;

	public int width
	{
		get => mWidth;
		set
		{
			int w = Mathf.Max(value, minWidth);
			if (mWidth == w) return;
			mWidth = w;
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
			DimensionsChanged();
		}
	}

	public int height
	{
		get => mHeight;
		set
		{
			int h = Mathf.Max(value, minHeight);
			if (mHeight == h) return;
			mHeight = h;
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
			DimensionsChanged();
		}
	}

	public Vector2 localSize
	{
		get { Vector3 s = transform.localScale; return new Vector2(mWidth * s.x, mHeight * s.y); }
	}

	// The four corners (and the edges) in the widget's own space: bottom-left, top-left, top-right, bottom-right.
	public Vector3[] localCorners
	{
		get
		{
			Vector2 o = pivotOffset;
			float x0 = -o.x * mWidth, y0 = -o.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}
	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			for (int i = 0; i < 4; i++) c[i] = transform.TransformPoint(c[i]);
			return c;
		}
	}
	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 o = pivotOffset;
			float x0 = -o.x * mWidth, y0 = -o.y * mHeight;
			return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
		}
	}

	public virtual Texture mainTexture { get => null; set { } }

	public void SetDimensions(int w, int h)
	{
		mWidth = Mathf.Max(w, minWidth);
		mHeight = Mathf.Max(h, minHeight);
		DimensionsChanged();
	}

	protected void DimensionsChanged()
	{
		mChanged = true;
	}

	public virtual void MarkAsChanged() { mChanged = true; }
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
	}

	public override string ToString() => GetType().Name + " " + (gameObject != null ? gameObject.name : "");
}
