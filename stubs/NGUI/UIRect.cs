// Stand-in for NGUI's UIRect: the base of widgets and panels (cached transform, alpha, anchors).
using System;
using UnityEngine;

/// <summary>
/// Anchors here have no target and are never applied, unlike NGUI's.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public float relative = 0f;
		public int absolute = 0;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	[NonSerialized] public AnchorPoint leftAnchor = new AnchorPoint(0f);
	[NonSerialized] public AnchorPoint rightAnchor = new AnchorPoint(1f);
	[NonSerialized] public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	[NonSerialized] public AnchorPoint topAnchor = new AnchorPoint(1f);

	public GameObject cachedGameObject => gameObject;
	public Transform cachedTransform => transform;

	public abstract float alpha { get; set; }

	public virtual void ParentHasChanged() { }
}
