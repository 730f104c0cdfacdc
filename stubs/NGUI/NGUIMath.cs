// Stand-in for NGUI's NGUIMath: pivots, widget bounds, springs and the world-to-UI point mapping.
using UnityEngine;

public static class NGUIMath
{
	// (0,0) is the bottom-left corner, (1,1) the top-right.
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive) => CalculateRelativeWidgetBounds(trans, trans, considerInactive);

	// The bounds of the widgets under content, in relativeTo's space.
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
	{
		if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in content.gameObject.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!considerInactive && !w.enabled) continue;
			foreach (Vector3 c in w.worldCorners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(c);
				if (!any) { min = max = p; any = true; }
				else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
			}
		}
		if (!any) return new Bounds(Vector3.zero, Vector3.zero);
		return new Bounds((min + max) * 0.5f, max - min);
	}

	// How far a rect must move to sit inside the area (or cover it, when larger).
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float contentX = maxRect.x - minRect.x, contentY = maxRect.y - minRect.y;
		float areaX = maxArea.x - minArea.x, areaY = maxArea.y - minArea.y;
		if (contentX > areaX) { float diff = contentX - areaX; minArea.x -= diff; maxArea.x += diff; }
		if (contentY > areaY) { float diff = contentY - areaY; minArea.y -= diff; maxArea.y += diff; }
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}

	// A frame-rate independent approach of from towards to.
	public static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		deltaTime = 0.001f * strength;
		float cumulative = 0f;
		for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, deltaTime);
		return cumulative;
	}
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime) => Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));

	// A world point seen by worldCam, placed where uiCam shows the same spot, in relativeTo's space.
	public static Vector3 WorldToLocalPoint(Vector3 worldPos, Camera worldCam, Camera uiCam, Transform relativeTo)
	{
		worldPos = worldCam.WorldToViewportPoint(worldPos);
		worldPos = uiCam.ViewportToWorldPoint(worldPos);
		if (relativeTo == null) return worldPos;
		relativeTo = relativeTo.parent;
		if (relativeTo == null) return worldPos;
		return relativeTo.InverseTransformPoint(worldPos);
	}
}
