// Stand-in for NGUI's SpringPanel and UICenterOnChild: move a scroll view's panel to a target position over frames.
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	[NonSerialized] public OnFinished onFinished;

	[NonSerialized] UIPanel mPanel;
	[NonSerialized] UIScrollView mDrag;

	void Start()
	{
		mPanel = NGUITools.Find<UIPanel>(gameObject);
		mDrag = NGUITools.Find<UIScrollView>(gameObject);
	}

	void Update() => AdvanceTowardsPosition();

	protected virtual void AdvanceTowardsPosition()
	{
		if (mPanel == null) Start();
		// This stub uses scaled Time.deltaTime, so the spring stops while timeScale is 0. NGUI's
		// SpringPanel uses RealTime.deltaTime.
		float delta = Time.deltaTime;
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, delta);
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		t.localPosition = after;
		Vector3 offset = after - before;
		// NGUI also refreshes the scroll view's scrollbars after each move, which this stub never
		// does with mDrag.
		if (mPanel != null)
		{
			Vector2 co = mPanel.clipOffset;
			co.x -= offset.x;
			co.y -= offset.y;
			mPanel.clipOffset = co;
		}
		if (done)
		{
			enabled = false;
			if (onFinished != null)
			{
				current = this;
				try { onFinished(); }
				finally { current = null; }
			}
		}
	}

	// Starts (or redirects) the spring of the object's panel towards pos, in the panel's local space.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	[NonSerialized] public SpringPanel.OnFinished onFinished;

	[NonSerialized] UIScrollView mScrollView;
	[NonSerialized] GameObject mCenteredObject;

	public GameObject centeredObject => mCenteredObject;

	UIScrollView scrollView
	{
		get
		{
			if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			return mScrollView;
		}
	}

	void OnEnable() { if (scrollView != null) scrollView.centerOnChild = this; }

	// Centres on the child nearest to the middle of the clip region.
	[ContextMenu("Execute")]
	public void Recenter()
	{
		UIScrollView sv = scrollView;
		if (sv == null || sv.panel == null) return;
		UIPanel panel = sv.panel;
		Vector4 clip = panel.finalClipRegion;
		Vector3 center = panel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f));
		Transform closest = null;
		float min = float.MaxValue;
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (!c.gameObject.activeInHierarchy) continue;
			float d = (c.position - center).sqrMagnitude;
			if (d < min) { min = d; closest = c; }
		}
		CenterOn(closest, center);
	}

	public void CenterOn(Transform target)
	{
		UIScrollView sv = scrollView;
		if (sv == null || sv.panel == null) return;
		Vector4 clip = sv.panel.finalClipRegion;
		CenterOn(target, sv.panel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f)));
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		UIScrollView sv = scrollView;
		if (target == null || sv == null || sv.panel == null) return;
		Transform panelTrans = sv.panel.transform;
		mCenteredObject = target.gameObject;
		Vector3 cp = panelTrans.InverseTransformPoint(target.position);
		Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
		Vector3 localOffset = cp - cc;
		if (!sv.canMoveHorizontally) localOffset.x = 0f;
		if (!sv.canMoveVertically) localOffset.y = 0f;
		localOffset.z = 0f;
		sv.currentMomentum = Vector3.zero;
		SpringPanel.Begin(sv.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
	}
}
