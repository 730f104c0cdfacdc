// Stand-in for NGUI's UIScrollView and UIDragScrollView: a clipped panel whose content is moved (panel position against clip offset).
using System;
using UnityEngine;

/// <summary>
/// Scrolls by moving the panel's transform and subtracting the same amount from clipOffset, so the
/// clip region stays put while the content slides. Press, drag, wheel and pan input all move the
/// content through MoveRelative, and when needed RestrictWithinBounds pulls it back inside the clip
/// region, either at once or with a SpringPanel.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public float scrollWheelFactor = 0.25f;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	[NonSerialized] public OnDragNotification onDragStarted;
	[NonSerialized] public OnDragNotification onDragFinished;

	/// <summary>
	/// This is only ever reset to zero. Drags and the wheel move the content at once, while NGUI's
	/// build momentum that is spent over later frames.
	/// </summary>
	[NonSerialized] public Vector3 currentMomentum = Vector3.zero;
	[NonSerialized] UIPanel mPanel;
	[NonSerialized] UICenterOnChild mCenterOnChild;
	[NonSerialized] bool mPressed = false;
	[NonSerialized] bool mDragStarted = false;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = NGUITools.Find<UIPanel>(gameObject);
			return mPanel;
		}
	}

	public UICenterOnChild centerOnChild
	{
		get
		{
			if (mCenterOnChild == null) mCenterOnChild = NGUITools.FindInChildren<UICenterOnChild>(gameObject);
			return mCenterOnChild;
		}
		set => mCenterOnChild = value;
	}

	// The content's bounds in the panel's space.
	public virtual Bounds bounds => NGUIMath.CalculateRelativeWidgetBounds(transform, transform, false);

	public bool canMoveHorizontally => movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f);
	public bool canMoveVertically => movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f);

	public virtual bool shouldMoveHorizontally
	{
		get
		{
			float size = bounds.size.x;
			if (panel != null && panel.clipping == UIDrawCall.Clipping.SoftClip) size += panel.clipSoftness.x * 2f;
			return panel != null && Mathf.RoundToInt(size - panel.finalClipRegion.z) > 0;
		}
	}
	public virtual bool shouldMoveVertically
	{
		get
		{
			float size = bounds.size.y;
			if (panel != null && panel.clipping == UIDrawCall.Clipping.SoftClip) size += panel.clipSoftness.y * 2f;
			return panel != null && Mathf.RoundToInt(size - panel.finalClipRegion.w) > 0;
		}
	}

	protected virtual bool shouldMove
	{
		get
		{
			if (!disableDragIfFits) return true;
			return (canMoveHorizontally && shouldMoveHorizontally) || (canMoveVertically && shouldMoveVertically);
		}
	}

	// Moves the content by the given amount (in the panel's space).
	public virtual void MoveRelative(Vector3 relative)
	{
		if (panel == null) { transform.localPosition += relative; return; }
		Transform t = panel.transform;
		t.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		panel.clipOffset = co;
	}

	// Puts the content at the given fractions of its scrollable range (0,0 = the top-left edge in view).
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (panel == null) return;
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = panel.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = b.min.x + hx, right = b.max.x - hx, bottom = b.min.y + hy, top = b.max.y - hy;
		if (panel.clipping == UIDrawCall.Clipping.SoftClip)
		{
			left -= panel.clipSoftness.x; right += panel.clipSoftness.x;
			bottom -= panel.clipSoftness.y; top += panel.clipSoftness.y;
		}
		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);
		if (!canMoveHorizontally) ox = clip.x;
		if (!canMoveVertically) oy = clip.y;
		MoveRelative(new Vector3(clip.x - ox, clip.y - oy, 0f));
		currentMomentum = Vector3.zero;
	}

	// Back to the start of the content (the edge named by contentPivot).
	[ContextMenu("Reset Clipping Position")]
	public void ResetPosition()
	{
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
	}

	public void DisableSpring() { SpringPanel sp = NGUITools.Find<SpringPanel>(gameObject); if (sp != null) sp.enabled = false; }

	// Keeps the content inside the clip region; true when it had to move.
	public bool RestrictWithinBounds(bool instant) => RestrictWithinBounds(instant, true, true);
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		if (panel == null) return false;
		Bounds b = bounds;
		Vector4 clip = panel.finalClipRegion;
		Vector3 constraint = NGUIMath.ConstrainRect(new Vector2(b.min.x, b.min.y), new Vector2(b.max.x, b.max.y),
			new Vector2(clip.x - clip.z * 0.5f, clip.y - clip.w * 0.5f), new Vector2(clip.x + clip.z * 0.5f, clip.y + clip.w * 0.5f));
		if (!horizontal) constraint.x = 0f;
		if (!vertical) constraint.y = 0f;
		if (constraint.sqrMagnitude < 0.1f) return false;
		if (!instant && dragEffect == DragEffect.MomentumAndSpring)
			SpringPanel.Begin(panel.gameObject, panel.transform.localPosition + constraint, 13f);
		else
			MoveRelative(constraint);
		return true;
	}

	public void Press(bool pressed)
	{
		if (pressed && !shouldMove) return;
		if (mPressed == pressed) return;
		mPressed = pressed;
		if (pressed)
		{
			currentMomentum = Vector3.zero;
			DisableSpring();
		}
		else
		{
			if (mDragStarted)
			{
				mDragStarted = false;
				if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None) RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
				onDragFinished?.Invoke();
			}
			if (centerOnChild != null && centerOnChild.enabled) centerOnChild.Recenter();
		}
	}

	// Moves the content with the current touch's movement.
	public void Drag()
	{
		if (!mPressed || UICamera.currentTouch == null) return;
		if (!mDragStarted)
		{
			mDragStarted = true;
			onDragStarted?.Invoke();
		}
		Vector2 d = UICamera.currentTouch.delta;
		Vector3 offset = new Vector3(canMoveHorizontally ? d.x : 0f, canMoveVertically ? d.y : 0f, 0f);
		if (movement == Movement.Custom) offset = new Vector3(d.x * customMovement.x, d.y * customMovement.y, 0f);
		MoveRelative(offset);
	}

	public void Scroll(float delta)
	{
		if (!enabled || !shouldMove) return;
		float amount = delta * scrollWheelFactor * 100f;
		MoveRelative(canMoveVertically ? new Vector3(0f, -amount, 0f) : new Vector3(amount, 0f, 0f));
		if (restrictWithinPanel) RestrictWithinBounds(true);
	}

	public void OnPan(Vector2 delta)
	{
		if (!enabled || !shouldMove) return;
		MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f));
		if (restrictWithinPanel) RestrictWithinBounds(true);
	}
}

/// <summary>
/// Forwards only presses. NGUI's also forwards drag and scroll events, so Drag and Scroll here run
/// only when called directly.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
	[NonSerialized] UIScrollView mScroll;

	// The scroll view this object drags (the nearest one above it unless set).
	public UIScrollView scrollView
	{
		get
		{
			if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
			return mScroll;
		}
		set => mScroll = value;
	}

	void OnPress(bool pressed) { if (scrollView != null && enabled && NGUITools.GetActive(gameObject)) scrollView.Press(pressed); }
}
